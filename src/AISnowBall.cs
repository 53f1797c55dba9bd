/*
 * Launched projectile that flies toward a point and homes on a tracked transform while far from
 * it. HitTarget places and aims it, sets the flags and schedules its destruction, and Update moves
 * it each frame until it is destroyed. Update recognises a pass when the distance to the target
 * starts to grow. On a pass it stops re-aiming and either tells the target's DFMainController once
 * that it was dodged (AI-fired) or destroys itself (player-fired). Within hit range it calls
 * HitByStone on the target's controller and destroys itself.
 */
using UnityEngine;


public class AISnowBall : MonoBehaviour 
{
	private Transform dino;
	private Transform pickupObj;
	private bool startMoving = false;
	private bool isSkyHunter = false;

	private Vector3 targetPos = new Vector3();
	private Vector3 startPos = new Vector3();

	public float movingSpeed = 60;

	private float lifeTime = 2;

	protected bool disableHit = false;
	private float RangeMainDino = 5f;

	/// <summary>
	/// Distance to the target on the previous frame. It starts at 1000 so the first frame counts as
	/// approaching, and a later increase marks a pass.
	/// </summary>
	private float lastDistToTarget = 1000;

	private bool changeDir = true;

	private bool isMissedMsgSent = false;
	private bool isFromAI = true;
	// Use this for initialization
	public virtual void Start () 
	{
		// With integer arguments Random.Range excludes the upper bound, so this always yields 5.
		RangeMainDino = Random.Range(5,6);
	}
	
	/// <summary>
	/// Moves one straight step toward the stored aim point at movingSpeed units per second. Update
	/// calls it when the tracked transform is gone, since a destroyed Unity object also compares
	/// equal to null.
	/// </summary>
	public void FireAnyWay()
	{
		Vector3 target = targetPos - transform.position;
		transform.position += target.normalized * movingSpeed * Time.deltaTime;
	}


	// Update is called once per frame
	public virtual void Update () 
	{
		if(startMoving == true)
		{
			if(dino == null)
			{
				FireAnyWay();
				return;
			}
			float distToDino = Vector3.Distance(transform.position, dino.position);

			Vector3 target = targetPos - transform.position;

			float allowedDist = 70;
			if(isSkyHunter)
			{
				allowedDist = 10;
			}
			if(!isFromAI)
			{
				allowedDist = 2;
			}
			// While farther than allowedDist (70, 10 for a sky hunter, 2 when player-fired), this
			// frame heads straight at the target and the aim point is moved ahead of it. When
			// closer, or after a pass, the ball keeps flying to the last aim point.
			if( changeDir && distToDino > allowedDist )
			{
				target = dino.transform.position - transform.position;

				if(isFromAI)
				{
					targetPos =dino.position + dino.forward * 15;

				}
				else
				{
					targetPos =dino.position + dino.forward;

				}
			}

			transform.position += target.normalized * movingSpeed * Time.deltaTime;
		
			if(distToDino > lastDistToTarget)
			{
				changeDir = false;
				if(isFromAI)
				{
					// The dodge notice is sent at most once, and only if the closest approach was
					// under 100.
					if ((isMissedMsgSent == false) && ( lastDistToTarget < 100))
					{
						DFMainController aiController = dino.GetComponent<DFMainController>();
						
						if(aiController != null)
						{
							aiController.OnSnowBallAvoided();
						}
						isMissedMsgSent = true;
					}
					
				}
				else
				{
					Object.DestroyObject(gameObject);
				}
			}
			else
			{
				lastDistToTarget = distToDino;
			}

			// Hit radius is 5 when player-fired and RangeMainDino when AI-fired, and a sky hunter
			// uses 150 over both.
			float allowedHitDist = 5;

			if(isFromAI)
			{
				allowedHitDist = RangeMainDino;
			}

			if(isSkyHunter)
			{
				allowedHitDist = 150;
			}


			if(distToDino < allowedHitDist)
			{
				if(disableHit == false)
				{
					if(isFromAI)
					{
						DFMainController aiController = dino.GetComponent<DFMainController>();

						// If the target lacks the expected controller, the ball is not destroyed
						// here and keeps flying until its timed destroy.
						if(aiController != null)
						{
							aiController.HitByStone(transform);

							Object.DestroyObject(gameObject);
						}
					}
					else
					{
						AIFlyingDinoController aiController = dino.GetComponent<AIFlyingDinoController>();
						
						if(aiController != null)
						{
							aiController.HitByStone(transform);
							
							Object.DestroyObject(gameObject);
						}
					}

				}
				else
				{
					Object.DestroyObject(gameObject);
				}
			}
		}
	}
	
	public virtual void HitTarget(Transform pickup, Transform trans, bool fromAI, bool isSkyHuter)
	{
		isFromAI = fromAI;
		 pickupObj = pickup;

		dino = trans;
		isSkyHunter = isSkyHuter;
		
		// Starts 3 units above the pickup. It aims 250 ahead of the target when AI-fired and 150
		// behind it when player-fired, or 500 along the pickup's forward when there is no target.
		transform.position =   new Vector3(pickupObj.transform.position.x,
		                                            pickupObj.transform.position.y + 3,
		                                            pickupObj.transform.position.z); 
		
		startPos.Set(transform.position.x, transform.position.y, transform.position.z);
		
		
		if(dino != null)
		{
			if(fromAI)
			{
				targetPos = dino.position + dino.forward * 250;
			}
			else
			{
				targetPos = dino.position - dino.forward*150;
				
			}
			
		}
		else
		{
			targetPos = pickupObj.transform.position + pickupObj.transform.forward * 500;
		}

		
		startMoving = true;

		if(isSkyHunter)
		{
			// A sky hunter shot lives 10 seconds longer (12 from the default 2) at speed 150. The
			// timed destroy reads the final lifetime, so it must follow this step.
			lifeTime = lifeTime + 10;
			movingSpeed = 150;
		}
		
		Destroy(gameObject, lifeTime);
	}

    public virtual void OnTriggerEnter(Collider col )
    {
        Debug.Log(col.name);

        if (col != null)
        {
            Debug.Log(col.name);
            Object.DestroyObject(gameObject);
        }
    }
}
