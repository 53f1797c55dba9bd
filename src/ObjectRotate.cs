using UnityEngine;

 /// <summary>
 /// Spins the object around Y at rotateRate degrees per second while it is visible.
 /// </summary>
 public class ObjectRotate: MonoBehaviour{
 
	 public float rotateRate = 45f;
     
     private float yRotation = 5.0f;
	 public float xRotate=275f;
     
     
    void Update(){
         
         
         // This is an absolute rotation, starting from some initial yRotatation.
         // You could also use transform.Rotate() to do an incremental rotation.
	    
	     yRotation+=(rotateRate*Time.deltaTime);
	     // Sets absolute angles each frame, so any rotation applied elsewhere is overwritten.
	     transform.eulerAngles = new Vector3(xRotate, yRotation, 0);
	    
     }
     public void OnBecameVisible()
     {
	     // Disabling while unseen stops Update, and the spin picks up again where it stopped.
	     enabled=true;
     }
     public void OnBecameInvisible()
     {
	     enabled=false;
     }
}
