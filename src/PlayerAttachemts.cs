/*
 * Holds the roar effect object assigned in the inspector.
 */
using UnityEngine;

public class PlayerAttachemts : MonoBehaviour {

	public GameObject RoarFx;
}
