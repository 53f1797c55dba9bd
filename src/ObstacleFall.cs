/*
 * Starts the obstacle's scrollDown fall when a DinoRoreAiController enters.
 */
using UnityEngine;

public class ObstacleFall : MonoBehaviour 
{
	public  GameObject obstale;
	
	
	void OnTriggerEnter(Collider Entity)
	{
			if(Entity.GetComponent<DinoRoreAiController>())
			{
				obstale.GetComponent<scrollDown>().canScroll = true;
			}
	}
}
