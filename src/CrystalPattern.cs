using UnityEngine;

/// <summary>
/// A group of crystals laid at a point of the track, facing along the track: each offset is
/// (right, up, forward) from the point. Subclasses give the shape.
/// </summary>
public class CrystalPattern {
	public static int crystalID = 1;
	protected Vector3[] offsets = new Vector3[0];

	public int GetNoOfCrystals() {
		return offsets.Length;
	}

	/// <summary>Makes the crystals for lap lapNo and returns how many it made.</summary>
	public virtual int CreatePattern(Vector3 pos, Vector3 dir, GameObject crystal, ref CrystalManager mng, int lapNo) {
		if(crystal == null)
			return 0;
		Vector3 forward = dir.normalized;
		Vector3 right = Vector3.Cross(Vector3.up, forward).normalized;
		Quaternion rot = Quaternion.LookRotation(forward);
		int made = 0;
		foreach(Vector3 o in offsets) {
			Vector3 p = pos + right * o.x + Vector3.up * o.y + forward * o.z;
			GameObject go = (GameObject)Object.Instantiate(crystal, p, rot);
			go.name = "Crystal_" + crystalID;
			crystalID++;
			if(mng != null)
				mng.AddCrystal(go, lapNo);
			made++;
		}
		return made;
	}
}
