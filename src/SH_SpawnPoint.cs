/*
 * An empty MonoBehaviour: its Start and Update bodies do nothing.
 */
using UnityEngine;

public class SH_SpawnPoint : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
