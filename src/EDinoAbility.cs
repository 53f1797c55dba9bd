/*
 * Names three dino abilities with fixed values 0, 1 and 2.
 */
using UnityEngine;

public enum EDinoAbility
{
	eDinoAbility_Speed			 			= 0,
	eDinoAbility_Acceleration			 	= 1,
	eDinoAbility_Agility			        = 2
	
}
