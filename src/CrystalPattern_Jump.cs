using UnityEngine;

/// <summary>
/// Five crystals in an arc over a jump obstacle.
/// </summary>
public class CrystalPattern_Jump : CrystalPattern {
	public CrystalPattern_Jump() {
		offsets = new Vector3[5];
		for(int i = 0; i < offsets.Length; i++) {
			float z = (i - 2) * 4.0f;
			offsets[i] = new Vector3(0.0f, 2.0f + 6.0f * (1.0f - (z * z) / 64.0f), z);
		}
	}
}
