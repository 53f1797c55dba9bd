using UnityEngine;

/// <summary>
/// Five crystals in a line along the track, sideOffset to the right of it (left when negative).
/// </summary>
public class CrystalPattern_Straight : CrystalPattern {
	public CrystalPattern_Straight(float sideOffset) {
		offsets = new Vector3[5];
		for(int i = 0; i < offsets.Length; i++)
			offsets[i] = new Vector3(sideOffset, 1.5f, i * 4.0f);
	}
}
