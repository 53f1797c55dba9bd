using UnityEngine;

/// <summary>
/// The rider on a dino: which character it is and which dino it rides.
/// </summary>
public class DriverController : MonoBehaviour {
	public CHARACTERS charType = CHARACTERS.MAX;
	public DINOS DinoType = DINOS.BABY_TREX;
}
