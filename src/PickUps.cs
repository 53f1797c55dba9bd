using UnityEngine;

public class PickUps : MonoBehaviour 
{

	
	public static  int PickCount;	
	// Use this for initialization
	public virtual void Start () {
		// Every pickup resets the shared count in Start, so it only counts pickups made after the
		// last one spawned.
		PickCount = 0;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
