using UnityEngine;

/// <summary>
/// Five crystals low in a line under a duck obstacle.
/// </summary>
public class CrystalPattern_Crouch : CrystalPattern {
	public CrystalPattern_Crouch() {
		offsets = new Vector3[5];
		for(int i = 0; i < offsets.Length; i++)
			offsets[i] = new Vector3(0.0f, 0.8f, (i - 2) * 3.0f);
	}
}
