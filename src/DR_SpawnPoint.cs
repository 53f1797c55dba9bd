using UnityEngine;

public class DR_SpawnPoint : MonoBehaviour 
{
	// Use this for initialization
	public int GroupID;
	public CHARACTERS defaultPlayerType = CHARACTERS.NONE;
	public DINOS defaultDinoType = DINOS.MEGARAPTOR;
	public int idNumber;
	public CHARACTER_CATEGORY category;
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () {
		// Runs every frame, so any collider on this object or its children is kept disabled,
		// including ones enabled later. Only the first found is affected.
		Collider child;

		child = gameObject.GetComponentInChildren<Collider>();
		if(child != null)
				child.enabled = false;

	}
}
