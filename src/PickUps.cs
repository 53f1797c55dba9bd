using UnityEngine;

public class PickUps : MonoBehaviour 
{

	
	public static  int PickCount;	
	// Use this for initialization
	public virtual void Start () {
		// The shared count starts again with each run; a pickup that spawns once the run has
		// started keeps it.
		SetupGame sg = SetupGame.setupGame;
		if (sg == null || sg.rm == null || sg.rm.raceState < RACE_STATES.RACE_STARTED)
			PickCount = 0;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
