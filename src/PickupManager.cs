using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plain object driven by SetupGame: holds the pickup prefabs, creates and counts the helpers the
/// icons bring (at most maxAllowedCount of a kind at once), and brings taken icons back as their
/// PICKUP_BEHAVIOUR says.
/// </summary>
[System.Serializable]
public class PickupManager {
	public PickupInfo[] pickupsInfo = new PickupInfo[0];
	private List<PickUPBase> activePickups = new List<PickUPBase>();
	private List<PickupIcon> takenIcons = new List<PickupIcon>();

	public void Start() {
		activePickups.Clear();
		takenIcons.Clear();
	}

	public void Update() {
		for(int i = takenIcons.Count - 1; i >= 0; i--) {
			PickupIcon icon = takenIcons[i];
			if(icon == null) {
				takenIcons.RemoveAt(i);
			} else if(icon.behaviour == PICKUP_BEHAVIOUR.RESPAWN_AFTER_INTERVAL && icon.usedTime + icon.respawnInterval < Time.time) {
				takenIcons.RemoveAt(i);
				icon.Reset();
			}
		}
	}

	public void OnDisable() {
		foreach(PickUPBase pickup in activePickups) {
			if(pickup != null)
				Object.Destroy(pickup.gameObject);
		}
		activePickups.Clear();
		takenIcons.Clear();
	}

	/// <summary>Icons that come back at a new lap come back; icons of one lap go; the lap's crystals show.</summary>
	public void OnNewLapStarted(int lap) {
		for(int i = takenIcons.Count - 1; i >= 0; i--) {
			PickupIcon icon = takenIcons[i];
			if(icon == null) {
				takenIcons.RemoveAt(i);
			} else if(icon.behaviour == PICKUP_BEHAVIOUR.RESPAWN_ON_LAP_START) {
				takenIcons.RemoveAt(i);
				icon.Reset();
			} else if(icon.behaviour == PICKUP_BEHAVIOUR.SPAWN_FOR_ONE_LAP) {
				takenIcons.RemoveAt(i);
				Object.Destroy(icon.gameObject);
			}
		}
		if(CrystalManager.crystalMng != null)
			CrystalManager.crystalMng.OnNewLapStarted(lap);
	}

	public void JustPickedUp(PickupIcon icon) {
		if(!takenIcons.Contains(icon))
			takenIcons.Add(icon);
	}

	private GameObject GetPrefab(PICKUPS pickupTyp) {
		PICKUP_TYPE typ;
		if(pickupTyp == PICKUPS.NICO_PICKUP)
			typ = PICKUP_TYPE.NICO;
		else if(pickupTyp == PICKUPS.TWICH_PICKUP)
			typ = PICKUP_TYPE.TWICH;
		else
			return null;
		foreach(PickupInfo info in pickupsInfo) {
			if(info != null && info.pickupTyp == typ)
				return info.pickupPrefab;
		}
		return null;
	}

	/// <summary>False while the most helpers of this kind allowed at once are out.</summary>
	public bool CanTakePickup(PICKUPS pickupTyp) {
		GameObject prefab = GetPrefab(pickupTyp);
		if(prefab == null)
			return true;
		PickUPBase template = prefab.GetComponent<PickUPBase>();
		int max = template != null ? template.maxAllowedCount : 1;
		int count = 0;
		activePickups.RemoveAll(p => p == null);
		foreach(PickUPBase pickup in activePickups) {
			if(pickup.myTyp == pickupTyp)
				count++;
		}
		return count < max;
	}

	/// <summary>Creates the helper of this kind for the racer, or null when none may come.</summary>
	public PickUPBase CreatePickUp(PICKUPS pickupTyp, Controller contr) {
		GameObject prefab = GetPrefab(pickupTyp);
		if(prefab == null || !CanTakePickup(pickupTyp))
			return null;
		GameObject go = (GameObject)Object.Instantiate(prefab, contr.transform.position, contr.transform.rotation);
		PickUPBase pickup = go.GetComponent<PickUPBase>();
		if(pickup == null) {
			Object.Destroy(go);
			return null;
		}
		pickup.myTyp = pickupTyp;
		pickup.dino = contr;
		activePickups.Add(pickup);
		return pickup;
	}

	public void RemovePickUp(PICKUPS pickupTyp, PickUPBase pickup) {
		activePickups.Remove(pickup);
	}
}
