using UnityEngine;


/// <summary>
/// Static flag shared by all instances, set on trigger enter and cleared when the last collider exits.
/// </summary>
public class Sensorfront : MonoBehaviour 
{
	public static int sensorfront=0;	
	private static int insideCount=0;
	
	void  OnTriggerEnter (Collider other)
	{
	insideCount++;
	sensorfront=1;
	
	}
	void  OnTriggerExit (Collider other)
	{
	insideCount--;
	sensorfront = insideCount > 0 ? 1 : 0;
	}
	
}
