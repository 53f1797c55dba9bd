/*
 * Keeps a camera turned toward the AI dino flagged as the main dragon. The static
 * AIFlyingDinoController.allAIDinos list is scanned at Start and again in each LateUpdate while no
 * target is set. If several dinos carry the flag, the last one in the list wins. The look rotation
 * is applied only while the Camera component is enabled.
 */
using UnityEngine;

public class CinematicCamera : MonoBehaviour {

	public GameObject target;
	public float range = 100f;
	
	bool addToCamList = true;
	
	// Use this for initialization
	void Start () 
	{
		// target the main dragon among the AI dinos
		if(AIFlyingDinoController.allAIDinos.Count > 0)
		{
			for(int i = 0; i < AIFlyingDinoController.allAIDinos.Count; i++)
			{
				AIFlyingDinoController ai = (AIFlyingDinoController)AIFlyingDinoController.allAIDinos[i];
				if ( ai.isMainDragon )
				{
					target = ai.gameObject;
				}
			}
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	
	void LateUpdate()
	{
		if (addToCamList && FlyingDinoCamera.instance != null)
		{
			addToCamList = false;
		}
		
		if (target != null)
		{
			if (camera.enabled)
				transform.rotation = Quaternion.LookRotation(target.transform.position - transform.position);
		}
		else
		{
			if(AIFlyingDinoController.allAIDinos.Count > 0)
			{
				for(int i = 0; i < AIFlyingDinoController.allAIDinos.Count; i++)
				{
					AIFlyingDinoController ai = (AIFlyingDinoController)AIFlyingDinoController.allAIDinos[i];
					if ( ai.isMainDragon )
					{
						target = ai.gameObject;
					}
				}
			}
		}
	}
}
