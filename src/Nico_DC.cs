/*
 * Chase-mode throwing helper. During ACTION, OnAction cycles through three steps. It creates a
 * hidden copy of fruitGO and picks the nearest eligible racer from Controller.allControllers. Half
 * a clip length later it launches the copy through NicoFruitScr_DC.HitTarget. No gap separates
 * searches, so a new target is sought as soon as the next projectile exists.
 */
using UnityEngine;

public class Nico_DC : PickUPBase
{
	public enum ACTION_STATES
	{
		CREATE_THROW_OBJECT,
		FIND_DINO,
		THROW_OBJECT_AT_DINO
	}
	private ACTION_STATES currActionState;
	
	private GameObject objectToThrow;
	
	/// <summary>
	/// Chosen target; it is cleared at the start of every search.
	/// </summary>
	private Controller enemyDino;
	private float lastEnemyDinoDist;
	
	private System.Collections.Generic.List<Controller> dinos;
	
	private bool bDinoFound;
	private float throwStartTime;
	private bool startThrowAnim;
	/// <summary>
	/// Replaced by the clip length in Start.
	/// </summary>
	private float animationDuration = 1f;
	private float nextStoneHitDelay = 0.2f;
	private float hittingRange = 50f;
	private float throwDelay = 0.5f;
	
	private Vector3 enemyPos = new Vector3();
	
	public override void Start()
	{
		myTyp = PICKUPS.NICO_PICKUP;

		animation["young_nico_01"].wrapMode = WrapMode.Once;
		animationDuration = animation["young_nico_01"].length;
		animation.Play("young_nico_01");

		base.Start();
	}
	
	public bool AttachToBone(GameObject obj)
	{
		return true;
	}
	
	public bool DetachFromBone(GameObject obj)
	{
		return true;
	}
	
	public void StopAnim()
	{
		if(!bDinoFound)
		{
			animation["young_nico_01"].speed = 0;
		}
	}
	
	public void RestoreAnim()
	{
		if(bDinoFound)
		{
			animation.Rewind("young_nico_01");
			animation["young_nico_01"].speed = 1;
		}
	}
	
	public void CreateObject()
	{
		if(fruitGO == null)
		{
			currPickupState = pickup_state.UN_INITIALIZE;
			return;
		}
		objectToThrow = (GameObject)Instantiate(fruitGO, transform.position, transform.rotation);
		
		if(objectToThrow != null && AttachToBone(objectToThrow))
		{
			objectToThrow.active = false;
			Collider thrownCollider = objectToThrow.GetComponent<Collider>();
			if(collider != null && thrownCollider != null)
			{
				Physics.IgnoreCollision (thrownCollider, collider);
				Debug.Log("Ignore collision called");
			}
			currActionState = ACTION_STATES.FIND_DINO;
		}
		else
		{
			currPickupState = pickup_state.UN_INITIALIZE;
		}
	}
	
	public void FindDino()
	{
		startThrowAnim = true;
		// Start value above hittingRange (50), so the first candidate in range is taken as the
		// nearest.
		lastEnemyDinoDist = 1000f;
		
		enemyDino = null;

		if(dinos == null)
		{
			dinos = Controller.allControllers;
		}
		
		for(int i = 0 ; i < dinos.Count; i++)
		{
			Controller dino=dinos[i];
			if(dino.isAvatar)
			{
				continue;
			}
			
			// Racers past lap 3 are skipped, and so are avatars.
			if(dino.lapNumber > 3)
			{
				// these ones are out of the race
				continue;
			}
			
			// Cooldown check: a dino hit at t=4 with a 1 s clip becomes eligible again only after
			// t=5.
			if(dino.StoneHitTime + animationDuration < Time.time)
			{
				float dist = Vector3.Distance(transform.position, dino.transform.position);
				if(dist < hittingRange)
				{
					if(dist < lastEnemyDinoDist)
					{
						enemyDino = dino;
						lastEnemyDinoDist = dist;
					}
				}
			}
		}
		
		if(enemyDino != null)
		{
			throwStartTime = Time.time;
			currActionState = ACTION_STATES.THROW_OBJECT_AT_DINO;
			bDinoFound = true;
			RestoreAnim();
			animation.Play("young_nico_01");
		}
	}
	
	
	public void ThrowObject()
	{		
		// check is dino still alive
		if(enemyDino == null)
		{
			currActionState = ACTION_STATES.FIND_DINO;
			return;
		}
		
		// Aim stays at the helper's height and turns 30% of the remaining angle toward the target.
		enemyPos.Set(enemyDino.transform.position.x, transform.position.y, enemyDino.transform.position.z);
		
		transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(enemyPos - transform.position), 0.3f);
		if(startThrowAnim)
		{
			startThrowAnim = false;
		}
		
		DetachFromBone(objectToThrow);
				
		// Only a clone with NicoFruitScr_DC is activated and launched; any other clone is
		// destroyed before the cycle restarts.
		NicoFruitScr_DC fruitScr = objectToThrow.GetComponent<NicoFruitScr_DC>();
		if(fruitScr != null)
		{
			fruitScr.HitTarget(transform, enemyDino.transform);
			objectToThrow.active = true;
		}
		else
		{
			DestroyObject(objectToThrow);
		}
		
		objectToThrow = null;
		currActionState = ACTION_STATES.CREATE_THROW_OBJECT;
	}
	
	public override void OnUnInitialize()
	{
		// Destroys a held, unthrown projectile so none is left when the action times out.
		if(objectToThrow != null)
		{
			DestroyObject(objectToThrow);
		}
		objectToThrow = null;
		
		base.OnUnInitialize();
	}
	
	public override void OnAction()
	{
		base.OnAction();
		switch(currActionState)
		{
		case ACTION_STATES.CREATE_THROW_OBJECT:
			CreateObject();
			break;
		case ACTION_STATES.FIND_DINO:
			FindDino();
			break;
		case ACTION_STATES.THROW_OBJECT_AT_DINO:
			// Throw is released once half the clip has passed since the target was found.
			if(throwStartTime + animationDuration*0.5f < Time.time)
			{
				ThrowObject();
			}
			break;
		}
	}
	
	public override void Update()
	{
		base.Update();
		
		if(objectToThrow != null)
		{
			// Carries the inactive projectile one unit above the helper until it is thrown.
			objectToThrow.transform.position = new Vector3(transform.position.x, transform.position.y + 1f, transform.position.z);
		}
	}
}
