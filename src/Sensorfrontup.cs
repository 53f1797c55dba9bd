/*
 * Static flag shared by all instances: 1 after a trigger enter, 0 after exit.
 */
using UnityEngine;

public class Sensorfrontup : MonoBehaviour {

	
   public static	int sensorfrontup=0;
	
	
	void OnTriggerEnter (Collider other)
	{	
		sensorfrontup=1;
	}
	void OnTriggerExit (Collider other)
    {
		sensorfrontup=0;
	}
			
}
