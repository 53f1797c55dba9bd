using UnityEngine;

public class SpawnPointScript : MonoBehaviour {	
	public int idNumber ;
	// In which category character belongs to
	public CHARACTER_CATEGORY category ;
	public GameObject defaultPlayer ;
	public GameObject defaultDino ;
	public bool forceDefault = false;
	[HideInInspector]
	public float distanceFromPath =0.0f;
	[HideInInspector]
	public bool isLeftSideToPath = true;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Every frame this disables the first collider found on this object or a child, so it
		// stays off even if something re-enables it.
		Collider col = gameObject.GetComponentInChildren<Collider>();
		if(col != null)
		{	
			col.enabled = false;
		}
	}
}
