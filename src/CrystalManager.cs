using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the crystals laid along the track by lap: only the crystals of the current lap show;
/// when a new lap starts, the ones left from earlier laps go and that lap's crystals show.
/// </summary>
public class CrystalManager {
	public static CrystalManager crystalMng;
	private List<List<GameObject>> crystalsByLap = new List<List<GameObject>>();
	private int currentLap = 1;

	public CrystalManager() {
		crystalMng = this;
	}

	public void AddCrystal(GameObject crystal, int lapNo) {
		while(crystalsByLap.Count <= lapNo)
			crystalsByLap.Add(new List<GameObject>());
		crystalsByLap[lapNo].Add(crystal);
		crystal.SetActive(lapNo == currentLap);
	}

	public void OnNewLapStarted(int lap) {
		currentLap = lap;
		for(int l = 0; l < crystalsByLap.Count; l++) {
			foreach(GameObject crystal in crystalsByLap[l]) {
				if(crystal == null)
					continue;
				if(l < lap)
					Object.Destroy(crystal);
				else
					crystal.SetActive(l == lap);
			}
			if(l < lap)
				crystalsByLap[l].Clear();
		}
	}
}
