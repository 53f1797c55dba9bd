using UnityEngine;

/// <summary>
/// Empty component; attaching it to an object adds no behaviour.
/// </summary>
public class NewBehaviourScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
