using UnityEngine;

public class SpawnPointScript_DF : MonoBehaviour {	
	public int GroupID ;
	// determines order in which controller assigned
	public int idNumber ;
	// In which category character belongs to
	public CHARACTER_CATEGORY category ;
	
	// Default player type
	public CHARACTERS defaultPlayerType = CHARACTERS.NONE;
	
	// Default dino
	public DINOS defaultDinoType = DINOS.RHAMPHORYNCHUS;
	
	public GameObject defaultPlayer ;
	public GameObject defaultDino ;
	
	public Node aiSpawnNode ;
	public Node aiTriggerNode ;
	public Node aiFirstNode ;
	public Node aiEndNode ;
	
	public bool isQueenFelena = false;
	public bool isSkyHunter = false;
	public bool isGroupLeader = false;
	public Vector3 OffSetFromPath = new Vector3();
	
	// Use this for initialization
	void Start () {
		if(isGroupLeader == false)
		{	
			// A queen or sky hunter spawn always becomes a group leader; a true value set in the
			// inspector is never cleared.
			isGroupLeader = isQueenFelena || isSkyHunter;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// The first collider found is disabled again every frame.
		Collider col = gameObject.GetComponentInChildren<Collider>();
		if(col != null)
		{	
			col.enabled = false;
		}
		
	}
}
