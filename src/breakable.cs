/*
 * Destructible obstacle: trigger contact from a DinoRoreController hurts that player by 50 and
 * breaks the obstacle, and a particle hit breaks it once and destroys the particle object.
 * Breaking spawns the optional broken and particle prefabs and plays the sound, then destroys this
 * object.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class Breakable : MonoBehaviour {

  public bool IsBroken
{
	get{return  isBroken;}
}	 
private float Damage=50f;
    // OBJECT       
private bool  isBroken=false;
    //The transform that will be instantiated when this object has been broken.
public Transform broken ;
public Transform brokenParticle;
public float cleanTime=10;
	private const float RoreDistance =100f;
public static int ObstablesDestroyed=0;
public static int TotalBroken=0;
public static bool didPlayerCollide=false;
public AudioClip breakSound;
	private bool ObstacleExsists=true;
void  Update ()
{
	}

void Start()
{
	ObstacleExsists=true;
	// Every instance's Start resets these shared values, while TotalBroken keeps counting.
	ObstablesDestroyed=0;
	didPlayerCollide=false;
	if(broken==null)
	{
		Debug.LogWarning(" Broken object missing ");				
	}	

}
void OnTriggerEnter (Collider collider)
{	
	if(collider.gameObject.GetComponent<DinoRoreController>())
	{	
	didPlayerCollide=true;
	collider.gameObject.GetComponent<DinoRoreController>().m_AnimationEventHandler.PlayHurt();

	collider.gameObject.GetComponent<DinoRoreController>().PlayerHurt(Damage);

		setBreak();
	}
}


public void setBreak()
{
	isBroken = true;
	TotalBroken++;
	
	if(broken!=null)
	{
			//Instantiate the broken prefab at this object's position and rotation.
		 Transform explosion=(Transform) Instantiate(broken, transform.position, transform.rotation);
	}
	
	if(brokenParticle!=null)
	{
		Transform explosion=(Transform) Instantiate(brokenParticle, transform.position, transform.rotation);
	}	
	
	if(breakSound!=null)
	{
		AudioSource.PlayClipAtPoint(breakSound,transform.position);	
		
	}	
	
	Destroy(gameObject);
}

void  OnParticleCollision  (GameObject other){

// Keeps the same obstacle from being counted twice before Destroy takes effect.
if(ObstacleExsists==true)
{
ObstacleExsists=false;
ObstablesDestroyed++;
Destroy (other);
setBreak();
}

    }
}
