using UnityEngine;

/// <summary>
/// One entry of PickupManager.pickupsInfo: a prefab and its kind.
/// </summary>
[System.Serializable]
public class PickupInfo {
	public PICKUP_TYPE pickupTyp;
	public GameObject pickupPrefab;
}
