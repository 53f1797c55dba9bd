/*
 * Helper that, during the base ACTION phase, repeatedly throws copies of fruitGO at nearby enemy
 * dinos. PickUPBase.Update calls OnAction each frame, and OnAction drives a three-step cycle.
 * CreateObject makes a hidden projectile, and FindDino picks the nearest eligible target for the
 * current game mode. After half the clip length, ThrowObjectDC or ThrowObjectDF hands the
 * projectile to NicoFruitScr.HitTarget and the cycle restarts. Update keeps an unthrown projectile
 * above the helper, and OnUnInitialize destroys it if the action ends first.
 */
using UnityEngine;

public class Nico : PickUPBase
{
	/// <summary>
	/// Flight-mode loop bound, read from allAIDinos on the first FindDino call that finds it zero;
	/// Start resets it.
	/// </summary>
	private int dinocount = 0;
	public enum ACTION_STATES
	{
		CREATE_THROW_OBJECT,
		FIND_DINO,
		THROW_OBJECT_AT_DINO
	}
	private ACTION_STATES currActionState;
	
	private GameObject objectToThrow;
	
	private AIFlyingDinoController enemyDinoDF;
    private Controller enemyDinoDC;
	
	private float lastEnemyDinoDist;
	
	private System.Collections.Generic.List<Controller> dinos;
	
	private bool bDinoFound;
	private float throwStartTime;
	private bool startThrowAnim;
	private float animationDuration = 2f;
	private float nextStoneHitDelay = 0.2f;
	private float hittingRange = 50f;
	public float hittingRangeMax = 400.0f;
	public float hittingRangeMin = 40.0f;
	public float gapBtwSnowBalls = 1.5f;
	private float throwDelay = 0.5f;
	
	private Vector3 enemyPos = new Vector3();
	
	public override void Start()
	{
		myTyp = PICKUPS.NICO_PICKUP;

		animation["young_nico_01"].wrapMode = WrapMode.Once;
		// Clip length serves twice: as the per-dino cooldown after StoneHitTime, and, halved, as
		// the delay before a throw is released.
		animationDuration = animation["young_nico_01"].length;
		animation.Play("young_nico_01");

		base.Start();
		dinocount=0;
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
		// Freezes the clip only before any target has been found; RestoreAnim rewinds and resumes
		// only after one has.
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
		// No prefab means nothing to throw, so the base state moves to UN_INITIALIZE and the
		// action ends.
		if(fruitGO == null)
		{
			currPickupState = pickup_state.UN_INITIALIZE;
			return;
		}
		objectToThrow = (GameObject)Instantiate(fruitGO, transform.position, transform.rotation);
		
		if(objectToThrow != null && AttachToBone(objectToThrow))
		{
			// The projectile stays inactive until released, and it ignores collisions with the
			// helper's own collider.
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
		// New searches wait gapBtwSnowBalls after the last throw began, e.g. a throw at t=10 with
		// a 1.5 s gap blocks searching until t=11.5.
		if(throwStartTime + gapBtwSnowBalls > Time.time)
		{
			return;
		}
		
		startThrowAnim = true;
		// Start value above both default ranges (50 and 400), so the first in-range candidate
		// becomes the nearest.
		lastEnemyDinoDist = 1000f;
		
		enemyDinoDF = null;
        enemyDinoDC = null;		
		
		// Chase mode selects the nearest non-avatar racer on lap 3 or below that is off cooldown
		// and closer than hittingRange.
		if(SetupGame.setupGame.gameMode == GAME_MODE.DINO_CHASE)
		{
			if(dinocount==0)
			{
				dinocount=Controller.allControllers.Count;
			}
			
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
				
				if(dino.lapNumber > 3)
				{
					// these ones are out of the race
					continue;
				}
				
				if(dino.StoneHitTime + animationDuration < Time.time)
				{
					float dist = Vector3.Distance(transform.position, dino.transform.position);
					if(dist < hittingRange)
					{
						if(dist < lastEnemyDinoDist)
						{
							enemyDinoDC = dino;
							lastEnemyDinoDist = dist;
						}
					}
				}
			}
		}
		else if(SetupGame.setupGame.gameMode == GAME_MODE.DINO_FLIGHT)
		{
			// Flight mode skips sky hunters and dinos not flying, and accepts only distances
			// strictly between hittingRangeMin and hittingRangeMax.
			if(dinocount==0)
			{
				dinocount=AIFlyingDinoController.allAIDinos.Count;
			}
			for(int i=0; i<dinocount; i++)
			{
				AIFlyingDinoController dino=(AIFlyingDinoController)AIFlyingDinoController.allAIDinos[i];
				if(dino.isSkyHunter)
				{
					continue;
				}
				
				if(!dino.IsFlying())
				{	
					continue;	
				}
				
				if(dino.StoneHitTime + animationDuration < Time.time)
				{
					float dist = Vector3.Distance(transform.position, dino.transform.position);
					if(dist < hittingRangeMax && (dist > hittingRangeMin))
					{
						if(dist < lastEnemyDinoDist)
						{
							enemyDinoDF = dino;
							lastEnemyDinoDist = dist;
						}
					} 	
				}
			}
		}
		
		// On a hit, the throw timer starts, the state advances and the clip replays from the
		// beginning.
		if((enemyDinoDC != null) || (enemyDinoDF != null))
		{
			throwStartTime = Time.time;
			currActionState = ACTION_STATES.THROW_OBJECT_AT_DINO;
			bDinoFound = true;
			RestoreAnim();
			animation.Play("young_nico_01");
		}
	}
	
	
	public void ThrowObjectDC()
	{		
		// check is dino still alive
		if(enemyDinoDC == null)
		{
			currActionState = ACTION_STATES.FIND_DINO;
			return;
		}
		
		// The aim point takes the helper's own height, so the look rotation stays level; each call
		// turns 30% of the remaining angle.
		enemyPos.Set(enemyDinoDC.transform.position.x, transform.position.y, enemyDinoDC.transform.position.z);
		
		transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(enemyPos - transform.position), 0.3f);
		if(startThrowAnim)
		{
			startThrowAnim = false;
		}
		
		DetachFromBone(objectToThrow);
				
		// Only a clone carrying NicoFruitScr is launched and activated; any other clone is
		// destroyed. Either way the cycle returns to creating a new projectile.
		NicoFruitScr fruitScr = objectToThrow.GetComponent<NicoFruitScr>();
		if(fruitScr != null)
		{
			fruitScr.HitTarget(transform, enemyDinoDC.transform);
			objectToThrow.active = true;
		}
		else
		{
			DestroyObject(objectToThrow);
		}
		
		objectToThrow = null;
		currActionState = ACTION_STATES.CREATE_THROW_OBJECT;
	}
	
	/// <summary>
	/// Flight-mode counterpart of ThrowObjectDC, aimed at the dino chosen from allAIDinos.
	/// </summary>
	public void ThrowObjectDF()
	{		
		// check is dino still alive
		if(enemyDinoDF == null)
		{
			currActionState = ACTION_STATES.FIND_DINO;
			return;
		}
		
		enemyPos.Set(enemyDinoDF.transform.position.x, transform.position.y, enemyDinoDF.transform.position.z);
		
		transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(enemyPos - transform.position), 0.3f);
		if(startThrowAnim)
		{
			startThrowAnim = false;
		}
		
		DetachFromBone(objectToThrow);
				
		NicoFruitScr fruitScr = objectToThrow.GetComponent<NicoFruitScr>();
		if(fruitScr != null)
		{
			fruitScr.HitTarget(transform, enemyDinoDF.transform);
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
		// Removes a projectile that was made but never thrown before the base cleanup runs.
		if(objectToThrow != null)
		{
			DestroyObject(objectToThrow);
		}
		objectToThrow = null;
		
		base.OnUnInitialize();
	}
	
	public override void OnAction()
	{
		// The base call may already switch the pickup to UN_INITIALIZE, but the switch below still
		// runs this frame.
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
			// Release waits half the clip after the target was found, e.g. a 2 s clip throws 1 s
			// after throwStartTime. In any other game mode the state is left unchanged.
			if(throwStartTime + animationDuration*0.5f < Time.time)
			{
				if(SetupGame.setupGame.gameMode == GAME_MODE.DINO_CHASE)
				{
					ThrowObjectDC();
				}
				else if(SetupGame.setupGame.gameMode == GAME_MODE.DINO_FLIGHT)
				{
					ThrowObjectDF();
				}
			}
			break;
		}
	}
	
	public override void Update()
	{
		base.Update();
		
		if(objectToThrow != null)
		{
			// Held projectile follows the helper one unit higher.
			objectToThrow.transform.position = new Vector3(transform.position.x, transform.position.y + 1f, transform.position.z);
		}
	}
}
