using UnityEngine;


/// <summary>
/// Static flag shared by all instances, set on trigger enter and cleared on exit.
/// </summary>
public class Sensorfront : MonoBehaviour 
{
	public static int sensorfront=0;	
	
	void  OnTriggerEnter (Collider other)
	{
	sensorfront=1;
	
	}
	void  OnTriggerExit (Collider other)
	{
	sensorfront=0;
	}
	
}
