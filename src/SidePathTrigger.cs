using UnityEngine;

public class SidePathTrigger : MonoBehaviour {	
	// SIDE PATH to be taken 
	public int sidePathID = -1;
	/// <summary>
	/// Both fields default to -1, meaning unset.
	/// </summary>
	public int sidePathNodeIndex = -1;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
