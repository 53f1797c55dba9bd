/*
 * When an AI dinosaur enters this trigger, its current jump is cleared and a new jump is started.
 */
using UnityEngine;

public class AiJump : MonoBehaviour {

    void OnTriggerEnter(Collider Entity)
    {
		if (Entity.GetComponent<DinoRoreAiController>())
		{
        Entity.GetComponent<DinoRoreAiController>().ReleaseJump();
        Entity.GetComponent<DinoRoreAiController>().SendMessage("InitiateJump");	
		}
    }

}
