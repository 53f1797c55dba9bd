using UnityEngine;
/// <summary>
/// Logs the number of direct children once at start.
/// </summary>
public class CountObjects : MonoBehaviour {

// Use this for initialization


void Start () 
	{
		Debug.Log(transform.childCount);
	}
	// Update is called once per frame
void Update () 
	{
	
	}
}
