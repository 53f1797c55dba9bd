using UnityEngine;
public class HitTarget : MonoBehaviour {


Transform Target;


public void SetTarget    (Transform etarget)
	{
	Target=etarget;
	}	

// Update is called once per frame
void  Update (){
	// moving the bullet towards the dino position
	if(Target!=null)
	{
		// Moves toward the static AI transform, not Target; Target only gates the move. The step
		// is 4 units per frame, independent of frame rate.
		gameObject.transform.position=Vector3.MoveTowards(gameObject.transform.position,DinoRoreAiController.AiTransform.position,4);
	}
}
}
