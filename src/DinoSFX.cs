/*
 * Serializable set of footstep, water-step and hurt clips for one dinosaur kind.
 */
using UnityEngine;

[System.Serializable]
public class DinoSFX {
	public AudioClip leftFoot;
	public AudioClip rightFoot;
	public AudioClip waterStepLeft;
	public AudioClip waterStepRight;
	public AudioClip hurt;
	public AudioClip hurtLand;
	
	/// <summary>
	/// Defaults to QUETZALCOATLUS unless assigned.
	/// </summary>
	public DINOS type = DINOS.QUETZALCOATLUS;
}
