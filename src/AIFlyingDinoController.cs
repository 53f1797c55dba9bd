/*
 * Flies an enemy flying creature along a shared node path near the player's mount, throws
 * projectiles at the player and, for sky hunters, pushes volcanic rocks at it. Every instance
 * registers in the static allAIDinos list, and grouped members attach to a leader with the same
 * groupID. Each frame Update calls UpdateAIState, which moves through IDLE, MOVE_ON_PATH, then
 * FALL_BEHIND or DEAD. While on the path, MoveOnPath steers with UpdateTrans and OnAction runs the
 * throw cycle (create, find, throw). UpdateProperties must run first so that Initialize can find
 * the path, the player's DFMainController and the spawn nodes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AIFlyingDinoController : MonoBehaviour, IPickUpHandler
{
	
	/// <summary>
	/// Dinos with the same groupID coordinate throws in FindDino, and members join the leader that
	/// has their groupID in AddToGroup.
	/// </summary>
	public int groupID;
	public bool isQueenFelena;
	public bool isSkyHunter;
	public bool isGroupLeader;
	/// <summary>
	/// Assigned in UpdateProperties, and Initialize waits until it is set and its nodes are
	/// created.
	/// </summary>
	private pathFixed myPath;
	private bool isLastPointReached;
	/// <summary>
	/// Index into myPath.nodes of the node being flown toward. It is set to -1 on init, then to
	/// firstNodeIndex-1 on trigger so that the first GetNextPoint lands on firstNodeIndex.
	/// </summary>
	private int currNodeIndex;
	public bool isMainDragon;
	private static AIFlyingDinoController mainBird;
    /// <summary>
    /// The player's mount, taken from SetupGame. Its current path node drives the trigger, the end
    /// of the wave and speed matching.
    /// </summary>
    private DFMainController DinoMain;
	private  AIBirdAnimControl animController;
    private CharacterController controller;
	 
	
	
	public DINOS dinoType = DINOS.RHAMPHORYNCHUS;
	public DriverController driver;
	public Transform _DriverTransform;
	
	public bool loopInPath = true;
	bool isPointReached = true;
	
	public float MaxAngle = 180f;
	public GameObject snowBallGO;
	/// <summary>
	/// Starts at CREATE_THROW_OBJECT, the enum's first value. Sky hunters are switched to
	/// WAIT_FOR_VOLCANIC_ROCK in Initialize.
	/// </summary>
	private ACTION_STATES currActionState;
	private GameObject objectToThrow;
	/// <summary>
	/// Read by other dinos in FindDino, so that ungrouped dinos sharing a groupID space their
	/// throws by throwDelay.
	/// </summary>
	private float throwStartTime;
	private bool startThrowAnim;
	bool forFirst = true;
    [HideInInspector]
    public float Health = 100;
	/// <summary>
	/// Overwritten in Initialize by role: 20 for sky hunters, 35 for the queen and 51 otherwise.
	/// </summary>
	public float healthReducePerHit = 20;
	

	private float volcanicRockStartTime;
	public float hittingRangeMax = 400;
	public float hittingRangeMin = 80;
	private bool volcanicRockInRange;
	private VolcanicRock volcanicRock;
	float animationDuration = 1;
	float throwDelay = 2;
	
	private Vector3 enemyPos = new Vector3();
	public float pushTowardsPlayerDelay = 0.5f;
	
	/// <summary>
	/// Minimum seconds between two accepted rocks in VolcanicRockInRadius.
	/// </summary>
	private float volcanicRockDelay = 3.5f;
	private bool playLeftAnim = true;
	
	public float volcanicRockLifeTime = 5;
	public float volcanicRockSpeed = 110;
	
	public bool canShoot;
	/// <summary>
	/// Minimum seconds between shot grants handed out by a leader in ControlShooting.
	/// </summary>
	float gapBtwShoots = 2;
	float lastShootTime;
	/// <summary>
	/// Index of the last group slot given a shot, where the group count itself means the leader.
	/// The same slot is never granted twice in a row.
	/// </summary>
	int lastIndex = -1;
    /// <summary>
    /// Time of the last hit that played hurt feedback. Hits inside stoneHitRecoverDuration after it
    /// still cost health but give no feedback, and they also block rock pushes.
    /// </summary>
    protected float stoneHitTime;
    public float stoneHitRecoverDuration = 2;

	public Node spawnNode;
	public Node triggerNode;
	public Node firstNode;
	public Node endNode;
	/// <summary>
	/// Indices of the four nodes within myPath.nodes, resolved by GetRequiredNodeIndex. A value of
	/// -1 means the node was not found.
	/// </summary>
	private int spawnIndex = -1;
	private int triggerNodeIndex = -1;
	private int firstNodeIndex = -1;
	private int endNodeIndex = -1;
	private bool readyForMove;
	/// <summary>
	/// Offset from each path node, applied in the node's own rotation frame. Falling behind scales
	/// it by 200.
	/// </summary>
	public Vector3 pointOffSet = new Vector3();
	
	public float minSpeed = 10f;
	public float maxSpeed = 150f;
	public float accel = 50f;
	/// <summary>
	/// If the player's remaining race distance exceeds this dino's by more than this amount, the
	/// dino drops to minSpeed so the player can catch up.
	/// </summary>
	public float distFromPlayer = 100;
	private bool isInitialized;
	public Material tmpMat;
	protected SoundManager soundMgr;
	private Vector3 targetPoint = new Vector3();
    
    /// <summary>
    /// Segment from spPrevPoint to spTargetPoint, and this dino's projection onto it, used to
    /// measure remaining distance along the path.
    /// </summary>
    private Vector3 spPointOnLine = new Vector3();
    private Vector3 spTargetPoint = new Vector3();
    private Vector3 spPrevPoint = new Vector3();
    private Vector3 spMyPos = new Vector3();
    private Vector3 tmpNextNodePos = new Vector3();

	public float maxRollAngle = 60f;
	public float minMoveRate = 0.5f;
	public float maxMoveRate = 1f;
	public float wantedMoveRate = 1f;
	public float currentMoveRate = 1f;
	public float moveRateIncrement = 0.05f;
	private Vector3 tmpVec = new Vector3();
	public float minTurnRate = 1.5f;
	public float maxTurnRate = 2.5f;
	public float requiredTurnRate = 1.5f;
	public float currentTurnRate = 1.5f;
	public float turnRateIncrement = 0.05f;
    
    public float curSpeed;
    private float reqSpeed;
	public float dotProd;

	public float rollIncrement = 0.1f;

    /// <summary>
    /// Distance from the projected point to the current target node. Added to the node's
    /// distToEndNode, it gives GetRemainingRaceDistance.
    /// </summary>
    float distToTargetOnSpline;
    float distanceToEndNode;
    float distanceToNextNode;
    public float targetAngleRatio;
	bool lastTurningLeft;
	Vector3 direction = new Vector3();
	Quaternion lastReqRot;
	
	public float wantedRoll;
	public float currRoll;
	public float diffRoll;
    public float nodeRadious = 1;

	/// <summary>
	/// Cleared once the dino passes firstNodeIndex. From then on it flies tail-first toward its
	/// target points.
	/// </summary>
	bool isMovingForward = true;

	/// <summary>
	/// Static list shared by every instance. Start adds each dino once and OnDestroy removes it.
	/// Grouping and throw spacing scan it.
	/// </summary>
	public static ArrayList allAIDinos = new ArrayList();
	/// <summary>
	/// Filled only on a leader. Members remove themselves when they fall behind or die, and the
	/// leader ends the wave once this list is empty.
	/// </summary>
	public List<AIFlyingDinoController> myGroup = new List<AIFlyingDinoController>();
	
    public int GetCurrentPathNode()
    {
        return currNodeIndex;
    }
	/// <summary>
	/// Depth-first search of parent's descendants for a child with the given name. A direct match
	/// returns true at once, and otherwise each child's subtree is searched in turn with reqTrans
	/// passed along by ref.
	/// </summary>
	public bool GetTransByName(string name, Transform parent, ref Transform reqTrans)
	{
		int count = parent.GetChildCount();
		bool res = false;
		for(int i=0; i<count; i++)
		{
			Transform chd = parent.GetChild(i);
			if(chd.name == name)
			{
				reqTrans = chd;
				return true;
			}
			
			res = GetTransByName(name, chd, ref reqTrans);
		}
		
		return res;
		
	}
	
	/// <summary>
	/// Mounts a rider: finds the "chest_J" bone under this object, moves the player's root onto it,
	/// turns the root to face backwards (identity, then 180 degrees about Y) and parents the root
	/// to the bone. It returns false when the bone is not found.
	/// </summary>
	public bool AddPlayer(GameObject player)
	{
		if(gameObject == null)
			return false;
		
		driver = player.GetComponent<DriverController>();
		if(driver)
		{
			driver.DinoType = dinoType;
		}
		Transform selfObject = null;
		GetTransByName("chest_J", gameObject.transform, ref selfObject);
		if(selfObject)
		{
			
			player.transform.root.transform.position = new Vector3(selfObject.position.x, selfObject.position.y, selfObject.position.z);
			
			player.transform.root.transform.rotation = Quaternion.identity;
			player.transform.root.transform.Rotate(0,180,0);
			player.transform.root.parent = selfObject;
			
			_DriverTransform = player.transform;
			return true;
		}
		return false;
	}
	
	public bool AttachToBone(GameObject obj)
	{
		return true;
	}
	
	public bool DetachFromBone(GameObject obj)
	{
		return true;
	}
	
	/// <summary>
	/// First step of the throw cycle. It spawns a hidden projectile at this dino, stops it
	/// colliding with this dino's own collider, then moves on to FIND_DINO. Nothing happens without
	/// a projectile prefab.
	/// </summary>
	public void CreateObject()
	{
		if(snowBallGO == null)
		{
			return;
		}
		
		objectToThrow = (GameObject)Instantiate(snowBallGO, transform.position, transform.rotation);
		if(objectToThrow != null && AttachToBone(objectToThrow))
		{
			
			objectToThrow.active = false;
			Collider cld = objectToThrow.GetComponent<Collider>();
			if(collider != null && cld != null)
			{
				Physics.IgnoreCollision(cld, this.collider);
				Debug.Log("Ignore collision called");
			}
			currActionState = ACTION_STATES.FIND_DINO;
		}
	}
	
	public void RestoreAnim()
	{
	}
	
	/// <summary>
	/// Decides whether to begin a throw. Leaders and members of a group wait for canShoot, which
	/// ControlShooting grants. Dinos without a group throw on their own, but only when the player
	/// is between hittingRangeMin and hittingRangeMax away.
	/// </summary>
	public void FindDino()
	{
        if(DinoMain == null)
        {
            return;
        }
        
        if(DinoMain.m_currentPlayerState == EDinoPlayerState.eDinoPlayerState_gameEnded)
        {
            return;
        }
        
        if(isGroupLeader || myLeader != null)
        {
            
            
            if(canShoot)
            {
                startThrowAnim = true;
                throwStartTime = Time.time;
                currActionState = ACTION_STATES.THROW_OBJECT_AT_DINO;
                RestoreAnim();
                canShoot = false;
            }
            return;
        }
        startThrowAnim = true;
		// Example: with the defaults 80 and 400, a player 250 units away can be targeted, while
		// one 50 or 450 units away cannot.
		float distanceFromDino = Vector3.Distance(transform.position, DinoMain.transform.position);
		if(distanceFromDino < hittingRangeMax)
		{
            if (distanceFromDino > hittingRangeMin)
            { 
                {
                    bool projectileIsFree = false;
                    bool hasGroupMate = false;
                    // Each dino with the same groupID can set or clear projectileIsFree, so the
                    // last one that changes it decides. Dinos with no such mate always throw.
                    for (int i = 0; i < allAIDinos.Count; i++)
                    {
                        AIFlyingDinoController othrDino = (AIFlyingDinoController)allAIDinos[i];
                        if (othrDino != this && othrDino.groupID == this.groupID)
                        {
                            hasGroupMate = true;
                            if (throwStartTime <= othrDino.throwStartTime)
                            {
                                if (othrDino.throwStartTime + throwDelay < Time.time)
                                {
                                    projectileIsFree = true;
                                }
                            }
                            else
                            {
                                projectileIsFree = false;
                            }
                        }
                    }
                    if (projectileIsFree || !hasGroupMate)
                    {
                        throwStartTime = Time.time;
                        currActionState = ACTION_STATES.THROW_OBJECT_AT_DINO;
                        RestoreAnim();
                    }
                }
            }
		}
		
	}
	
	/// <summary>
	/// Launches the projectile prepared by CreateObject toward the player's current position and
	/// plays the shoot sound. If the prefab has no AISnowBall component, the object is destroyed.
	/// In either case the cycle returns to CREATE_THROW_OBJECT.
	/// </summary>
	public void ThrowObject()
	{
        if(DinoMain == null)
        {
            return;
        }
        
		enemyPos.Set(DinoMain.transform.position.x, DinoMain.transform.position.y, DinoMain.transform.position.z);
		
		if(startThrowAnim)
		{
			startThrowAnim = false;
		}
		
		DetachFromBone(objectToThrow);
		AISnowBall snwBall = objectToThrow.GetComponent<AISnowBall>();
		if(snwBall != null)
		{
			snwBall.HitTarget(transform, DinoMain.transform, true, false);
			objectToThrow.active = true;
			if (this.audio != null)
			{
				if (this.audio.isPlaying == true)
				{
					this.audio.Stop();
				}
				this.audio.clip = soundMgr.Shoot;
				this.audio.Play();
			}
		}
		else
		{
			DestroyObject(objectToThrow);
		}
		objectToThrow = null;
		currActionState = ACTION_STATES.CREATE_THROW_OBJECT;
	}
	
	/// <summary>
	/// Offers a rock to a sky hunter. It is accepted only while waiting, after the hurt recovery
	/// window and at least volcanicRockDelay seconds after the last rock. An accepted rock is
	/// launched at the player at once, and the left or right push animation follows the rock's
	/// side.
	/// </summary>
	public bool VolcanicRockInRadius(VolcanicRock rock)
	{
        if(rock == null || currActionState != ACTION_STATES.WAIT_FOR_VOLCANIC_ROCK)
        {
            return false;
        }
        
        if(stoneHitTime + stoneHitRecoverDuration > Time.time)
        {
            return false;
        }
        
		if(volcanicRockStartTime + volcanicRockDelay > Time.time)
			return false;
        
        volcanicRock = rock;
        volcanicRockStartTime = Time.time;
        volcanicRockInRange = true;
        // OnPushVolcanicRock launches the rock and puts the state back to WAIT_FOR_VOLCANIC_ROCK,
        // so the next rock is gated only by the timers above.
        OnPushVolcanicRock();
        playLeftAnim = rock.isLeftSide;
        
        if (animController != null)
        {
            if (playLeftAnim)
            {
                animController.isPushVolcanicRockLeft = true;
            }
            else
            {
                animController.isPushVolcanicRockRight = true;
            }
        }
		
		return true;
	}
	
	private void OnWaitForVolcanicRock()
	{
	}
	
	private void OnVolcanicRockInRange()
	{
        if (animController != null && !animController.isPushVolcanicRockLeft)
        {
           animController.isPushVolcanicRockLeft = true;
        }
        
        
        if(volcanicRockStartTime + pushTowardsPlayerDelay< Time.time)
		{
			currActionState = ACTION_STATES.PUSH_VOLCANIC_ROCK;
		}
	}
	
	/// <summary>
	/// Launches the held rock at the player with the configured lifetime and speed and then drops
	/// it. Both branches return to waiting.
	/// </summary>
	private void OnPushVolcanicRock()
	{
            if(DinoMain != null && volcanicRock != null)
            {
                volcanicRock.HitTarget(DinoMain.transform, volcanicRockLifeTime, volcanicRockSpeed);
                volcanicRock = null;
            currActionState = ACTION_STATES.WAIT_FOR_VOLCANIC_ROCK;
		}
        else
        {
            currActionState = ACTION_STATES.WAIT_FOR_VOLCANIC_ROCK;
        }
	}
	
	/// <summary>
	/// Only the leader hands out shots, at most one every gapBtwShoots seconds. Random.Range with
	/// ints excludes the upper bound, so the draw is -1 to grpCnt. A draw of grpCnt picks the
	/// leader, and any other draw is clamped to a member slot. Example: with two members, a draw of
	/// 2 picks the leader, -1 or 0 picks member 0 and 1 picks member 1. The pick is skipped if it
	/// repeats the previous slot or if that dino is not flying the path.
	/// </summary>
	private void ControlShooting()
	{
		if(isGroupLeader == false)
			return;
		
		if(lastShootTime + gapBtwShoots > Time.time)
			return;
		int grpCnt = myGroup.Count;
		int maxIndex = Random.Range(-1, grpCnt+1);
		if(maxIndex == grpCnt)
		{
            if(currState != AIStates.MOVE_ON_PATH)
            {
                return;
            }
            if(lastIndex == maxIndex)
            {
                return;
            }
    		lastIndex = maxIndex;
			lastShootTime = Time.time;
			canShoot = true;

			return;
		}
		maxIndex = Mathf.Clamp(maxIndex, 0, myGroup.Count-1);
		if(maxIndex < myGroup.Count && myGroup[maxIndex] != null)
		{
	        if(myGroup[maxIndex].currState != AIStates.MOVE_ON_PATH)
	        {
	            return;
	        }
			if(lastIndex == maxIndex)
			{
			        return;
			}
			lastIndex = maxIndex;
			myGroup[maxIndex].canShoot = true;
			lastShootTime = Time.time;
		}
			
		
	}
	/// <summary>
	/// Advances the throw and rock cycle by one step each frame. ControlShooting runs in every
	/// throw state so that a leader keeps granting shots.
	/// </summary>
	public void OnAction()  	
	{
		switch(currActionState)
		{
		case ACTION_STATES.CREATE_THROW_OBJECT:
			ControlShooting();
			CreateObject();
			break;
		case ACTION_STATES.FIND_DINO:
			ControlShooting();
			FindDino();
			break;
		case ACTION_STATES.THROW_OBJECT_AT_DINO:
			ControlShooting();
			// The projectile leaves half an animation after the throw starts, which is 0.5 s with
			// animationDuration = 1.
			if(throwStartTime + animationDuration*0.5f < Time.time)
			{
				ThrowObject();
			}
			break;
		case ACTION_STATES.WAIT_FOR_VOLCANIC_ROCK:
			OnWaitForVolcanicRock();
			break;
		case ACTION_STATES.VOLCANIC_ROCK_IN_RANGE:
			OnVolcanicRockInRange();
			break;
		case ACTION_STATES.PUSH_VOLCANIC_ROCK:
			OnPushVolcanicRock();
			break;
		default:
			break;
		}

	}
	
    public float StoneHitTime
    {
        get
        {
            return stoneHitTime;
        }
    }


	/// <summary>
	/// Health drops on every hit until it reaches zero. The recovery window only limits the hurt
	/// sound and animation. Example: a regular dino losing 51 per hit dies on the second hit (100,
	/// 49, -2), and a queen losing 35 dies on the third (100, 65, 30, -5).
	/// </summary>
	public void HitByStone(Transform stone)
	{
        {
            if (Health <= 0)
                return;
            
        	Health -= healthReducePerHit;
			if(Health <= 0)
			{
				// Makes the end node equal to the current node, so that MOVE_ON_PATH's check
				// switches this dino to DEAD on the same update.
				endNodeIndex = currNodeIndex;
                if(DinoMain != null)
                {
                    DinoMain.OnEnemyKilled(this);
				}
			}
            
            if(stoneHitTime + stoneHitRecoverDuration > Time.time)
            {
                return;
            }

            if (this.audio != null)
            {
                if (this.audio.isPlaying == true)
                {
                    this.audio.Stop();
                }
                this.audio.clip = soundMgr.dinoHurt;
                this.audio.Play();
            }
            
            stoneHitTime = Time.time;
            if (animController != null)
            {
                animController.isHurt = true;
                animController.hurtTime = Time.time;
            }
		}
       
	}
    
	/// <summary>
	/// Runs once all dependencies exist (path, created nodes, player mount) and is retried from
	/// IDLE until then. AddToGroup comes before GetRequiredNodeIndex because a member copies its
	/// leader's nodes, and those must be resolved to indices.
	/// </summary>
	private void Initialize()
	{
		if(isInitialized)
			return;
		
		if(myPath == null)
		{
			return;
		}
		if(myPath.nodesCreated == false)
		{
			return;
		}
		
		if(DinoMain == null)
		{
			return;
		}

		curSpeed = (DinoMain.AirSpeedMax + DinoMain.AirSpeedMin)/4;

		AddToGroup();
		GetRequiredNodeIndex();
		MoveToSpawnPoint();
		curSpeed = 40;
		currNodeIndex = -1;
		isLastPointReached = false;
		isPointReached = false;
		forFirst = true;

		if(isSkyHunter)
		{
			currActionState = ACTION_STATES.WAIT_FOR_VOLCANIC_ROCK;
			healthReducePerHit = 20;
		}
		else if(isQueenFelena == true)
		{
			healthReducePerHit = 35;
		}
		else
		{
			healthReducePerHit = 51;
        }

		isInitialized = true;
	}
	/// <summary>
	/// Takes the player mount, the path, the projectile prefab and this spawn point's nodes, role,
	/// group and offset from the game setup. It then tries to initialize. It returns early without
	/// a player mount.
	/// </summary>
	public void UpdateProperties(SetupGame setupGame, ref SpawnPointScript_DF spwPoint)
	{
        if (setupGame.avatarAndDino != null && setupGame.avatarAndDino.dino != null)
        {
            DinoMain =  setupGame.avatarAndDino.dino.GetComponent<DFMainController>();
			if(DinoMain == null)
			{
				return;
			}
			   if(tmpMat != null)
			   {
				tmpMat.SetFloat("_Shininess",setupGame.defalutShineness);
			   }
        }
        else
        {
            return;
        }
		myPath = setupGame.df_Path;
		snowBallGO = setupGame.df_Throw_AISnowBall;
		
		spawnNode = spwPoint.aiSpawnNode;
		triggerNode = spwPoint.aiTriggerNode;
		firstNode = spwPoint.aiFirstNode;
		endNode = spwPoint.aiEndNode;
		isSkyHunter = spwPoint.isSkyHunter;
		isQueenFelena = spwPoint.isQueenFelena;
		isGroupLeader = spwPoint.isGroupLeader;
		groupID = spwPoint.GroupID;
        
		pointOffSet.Set(spwPoint.OffSetFromPath.x, spwPoint.OffSetFromPath.y, spwPoint.OffSetFromPath.z);
 
		Initialize();
	}

    /// <summary>
    /// Registers this dino in the shared list without duplicates and caches its animation
    /// controller, character controller and sound manager.
    /// </summary>
    public void Start()
    {
		bool found = false;
		for(int i=0; i<allAIDinos.Count; i++)
		{
			if((AIFlyingDinoController)allAIDinos[i] == this)
			{
				found = true;
				break;
			}
		}
		if(found == false)
			allAIDinos.Add(this);
		
		animController = (AIBirdAnimControl)GetComponentInChildren(typeof(AIBirdAnimControl));
		controller = (CharacterController)GetComponent(typeof(CharacterController));

        GameObject soundMgrObj = GameObject.Find("SoundManager");
        if (soundMgrObj != null)
        {
            soundMgr = soundMgrObj.GetComponent<SoundManager>();
        }
    }
	
	/// <summary>
	/// Returns true within nodeRadious of the offset target point. As a side effect it projects the
	/// current position onto the segment to the node, and that projection gives
	/// distToTargetOnSpline.
	/// </summary>
	private bool targetPointReached()
	{
		if(targetPoint != Vector3.zero)
		{
            spMyPos.Set(transform.position.x, transform.position.y, transform.position.z);
            dotProd = Vector3.Dot(spMyPos - spPrevPoint, (spTargetPoint - spPrevPoint).normalized);
            spPointOnLine = spPrevPoint + (spTargetPoint - spPrevPoint).normalized * dotProd;
            distToTargetOnSpline = Vector3.Distance(spPointOnLine, spTargetPoint);

			distanceToNextNode = Vector3.Distance(transform.position, targetPoint);
			
			return (distanceToNextNode < nodeRadious);
		}
		
		return false;
	}

    /// <summary>
    /// Smaller means further along the path. UpdateTrans compares it with the player's value to
    /// hold position.
    /// </summary>
    public float GetRemainingRaceDistance()
    {
        return distanceToEndNode + distToTargetOnSpline;
    }

    public bool IsFlying()
    {
        return currState == AIStates.MOVE_ON_PATH;
    }

	
	/// <summary>
	/// Steps to the next node. Without looping, it stops on the last node and flags the end of the
	/// path. The new segment starts at the last projected point, or at this dino's position the
	/// first time. The target is the node position plus pointOffSet rotated by the node.
	/// </summary>
	private bool GetNextPoint()
	{
		currNodeIndex++;
		if(currNodeIndex >= myPath.nodes.Length)
		{
			if(loopInPath)
			{
				currNodeIndex = 0;
			}
			else
			{
				currNodeIndex = myPath.nodes.Length-1;
				isLastPointReached = true;
				return false;
			}
		}

		if(currNodeIndex < myPath.nodes.Length)
		{
			Transform curNode = myPath.nodes[currNodeIndex].transform;
			distanceToEndNode = myPath.nodes[currNodeIndex].distToEndNode;
            if (spPointOnLine == Vector3.zero)
            {
                spPrevPoint.Set(transform.position.x, transform.position.y, transform.position.z);
            }
            else
            {
                spPrevPoint.Set(spPointOnLine.x, spPointOnLine.y, spPointOnLine.z);
            }
            spTargetPoint.Set(curNode.position.x, curNode.position.y, curNode.position.z);
			targetPoint = curNode.position + (curNode.rotation * pointOffSet);
			isPointReached = false;
		}
		
		return true;
	}
	
	/// <summary>
	/// Steers and moves toward targetPoint each frame. The yaw error sets the turn rate, roll and
	/// move rate, and the race-distance gap sets the speed.
	/// </summary>
	public void UpdateTrans()
	{
		Vector3 relativePt = transform.InverseTransformPoint(targetPoint);
		
    	// Angle of the target in local space, for example a point straight to the right gives 90
    	// degrees. With MaxAngle 180, that makes targetAngleRatio 0.5.
    	float targetAngle = Mathf.Atan2(relativePt.x, relativePt.z) * Mathf.Rad2Deg;
    	
		targetAngle = Mathf.Clamp(targetAngle, -MaxAngle, MaxAngle);
		
		// When flying tail-first, the angle is shifted by MaxAngle so that it measures the error
		// against the backward heading.
		if (!isMovingForward)
        {
			if (targetAngle > 0)
			{
				targetAngle -= MaxAngle;
			}
			else
			{
				targetAngle += MaxAngle;
			}
		}
		
		targetAngleRatio = Mathf.Abs (targetAngle) / MaxAngle;
		bool currentTurningLeft = targetAngle < 0;
		// A change in turn direction resets the turn rate to its minimum, and it then builds up
		// again by turnRateIncrement each frame.
		if(lastTurningLeft !=  currentTurningLeft)
		{
			currentTurnRate = minTurnRate;
			lastTurningLeft = currentTurningLeft;
		}
		
		if(currentTurnRate < requiredTurnRate)
		{
			currentTurnRate += turnRateIncrement;
		}
		currentTurnRate = Mathf.Clamp(currentTurnRate, minTurnRate, maxTurnRate);
    
        if(isMovingForward)
	    {
            direction = targetPoint - transform.position;
        }
	    else
	    {
            // Tail-first, the body faces away from the target and moves along negative forward.
            direction = transform.position - targetPoint;
        }
	    
    	Quaternion targetRot =  Quaternion.LookRotation(direction);
    	Quaternion currRot = Quaternion.LookRotation(transform.forward, Vector3.up);
	    transform.rotation = Quaternion.Slerp(transform.rotation, targetRot, Time.deltaTime * currentTurnRate);
	    // Only the sign of wantedRoll minus currRoll is used, so roll changes by rollIncrement
	    // degrees per frame. Roll is skipped when the wanted roll is within 1 degree.
	    wantedRoll = targetAngleRatio * 180f;
	    if(!currentTurningLeft)
	    {
	        wantedRoll *= -1;
	    }
	    currRoll = transform.eulerAngles.z;
	    if (currRoll > 180)
			currRoll -= 360;
		float dir = 1;
		if(wantedRoll <= currRoll)
		{
			dir = -1;
		}
		if(Mathf.Abs(wantedRoll) > 1)
		{
			transform.Rotate(0, 0, rollIncrement*dir);
		}
		
	    // Sharper turns slow movement down. Example: a ratio of 0.5 with minMoveRate 0.5 wants
	    // 1.0, while a target dead behind (ratio 1) wants 0.5.
	    wantedMoveRate = minMoveRate + (1-targetAngleRatio);
	    if(currentMoveRate < wantedMoveRate)
	    {
	        currentMoveRate += moveRateIncrement;
	    }
	    else if(currentMoveRate > wantedMoveRate)
	    {
	        currentMoveRate -= moveRateIncrement;
	    }
	    currentMoveRate = Mathf.Clamp(currentMoveRate, minMoveRate, maxMoveRate);
	    
	    reqSpeed = maxSpeed;
	    if(DinoMain != null)
	    {
            // Example: player remaining 500 and this dino 350 gives 150, which is above
            // distFromPlayer 100, so the dino drops to minSpeed until the player catches up.
            float raceDiff = DinoMain.GetRemainingRaceDistance() - GetRemainingRaceDistance();
            if(raceDiff > distFromPlayer)
            {
                reqSpeed = minSpeed;           
            }
	    }
        reqSpeed = Mathf.Clamp(reqSpeed, minSpeed, maxSpeed);
        if(curSpeed < reqSpeed)
        {
            curSpeed += accel * Time.deltaTime;
        }
        else if(curSpeed > reqSpeed)
        {
            curSpeed -= accel * Time.deltaTime;
        }
	    curSpeed = Mathf.Clamp(curSpeed, minSpeed, maxSpeed);	    
	    
	    if(isMovingForward)
	    {
            controller.Move(transform.forward * (currentMoveRate * curSpeed) * Time.deltaTime);
	    }
        else
        {
            controller.Move(transform.forward * -(currentMoveRate * curSpeed) * Time.deltaTime);
        }   
	}
	
	/// <summary>
	/// Picks the first target once, advances to the next target when the current one is reached and
	/// otherwise steers. The frame in which a target is reached skips UpdateTrans.
	/// </summary>
	private void MoveOnPath()
	{
		if(isLastPointReached)
			return;
		
		if(myPath == null)
			return;
		
		if(myPath.nodesCreated == false)
			return;
		
		if(forFirst)
		{
			GetNextPoint();
			forFirst = false;
		}

		if(targetPointReached())
		{
			isPointReached = true;
			GetNextPoint();
		}
		if(isPointReached == false)
		{
			UpdateTrans();
		}
		
		Debug.DrawLine(transform.position, targetPoint, Color.white);
		Debug.DrawLine(myPath.nodes[currNodeIndex].transform.position, targetPoint, Color.green);
	}
	
	/// <summary>
	/// Resolves the four node references to indices in the path. Moving is allowed once the trigger
	/// and first nodes are found. Scanning stops at the first index where the end node has also
	/// been seen.
	/// </summary>
	public void GetRequiredNodeIndex()
	{
		if(myPath != null)
		{
			for(int i=0; i<myPath.nodes.Length; i++)
			{
				if(myPath.nodes[i] == spawnNode)
				{
					spawnIndex = i;
				}
				if(myPath.nodes[i] == triggerNode)
				{
					triggerNodeIndex = i;
				}
				if(myPath.nodes[i] == firstNode)
				{
					firstNodeIndex = i;
				}
				if(myPath.nodes[i] == endNode)
				{
					endNodeIndex = i;
				}
				if(triggerNodeIndex > -1 && firstNodeIndex > -1)
				{
					readyForMove = true;
					if(endNodeIndex > -1)
					{
						break;
					}
				}
			}
			if(readyForMove == false)
			{
				Debug.Log("Required path Nodes not found ......" + name);
			}
		}
		else
		{
			Debug.Log("Path not assigned to " + name);
		}
	}
	
	/// <summary>
	/// Places the dino at the offset spawn node, facing the first node. It needs both of those
	/// indices.
	/// </summary>
	private void MoveToSpawnPoint()
	{
		if(spawnIndex > -1 && firstNodeIndex > -1)
		{
			Node spawn = myPath.nodes[spawnIndex];
			Node first = myPath.nodes[firstNodeIndex];
			
			transform.position = spawn.transform.position + (spawn.transform.rotation * pointOffSet);
			transform.rotation = Quaternion.LookRotation(first.transform.position - spawn.transform.position);
		}
	}
	
    public AIBirdAnimControl GetAnimController()
    {
        return animController;
    }

    public void Update()
    {
        UpdateAIState();
    }
    
	/// <summary>
	/// IDLE waits for the trigger, MOVE_ON_PATH flies and attacks, FALL_BEHIND leaves the player,
	/// and DEAD drops away.
	/// </summary>
	private enum AIStates{
		IDLE,
		MOVE_ON_PATH,
		FALL_BEHIND,
		DEAD
	}
       
    private enum AIMoveStates
    {
        FIRST_NODE,
        SYNC_MAIN_DINO
    }

    public enum ACTION_STATES
    {
        CREATE_THROW_OBJECT,
		FIND_DINO,
		THROW_OBJECT_AT_DINO,
		WAIT_FOR_VOLCANIC_ROCK,
		VOLCANIC_ROCK_IN_RANGE,
        PUSH_VOLCANIC_ROCK
    }
    
    /// <summary>
    /// Adds a mate to this leader's group, ignoring duplicates.
    /// </summary>
    private void AddMeToGroup(AIFlyingDinoController teamMate)
    {
        foreach(AIFlyingDinoController dino in myGroup)
        {
            if (dino == teamMate)
                return;
        }
        
        myGroup.Add(teamMate);
    }
    
    /// <summary>
    /// Removes every entry matching the mate. The index steps back after each removal so the
    /// shifted next entry is still checked.
    /// </summary>
    private void RemoveMeFrompGroup(AIFlyingDinoController teamMate)
    {
        for (int i = 0; i < myGroup.Count; i++)
        {
            if (myGroup[i] == teamMate)
            {
                myGroup.RemoveAt(i);
                i--;
            }
        }
    }
    bool fallBehindforFirst = true;
    bool waitForTeamToFinish = false;
    bool isDeadForFirst = true;
    
    float fallBehindDist = 50;
    float moveAheadDist = 50;    
    AIFlyingDinoController myLeader;
    /// <summary>
    /// Leaders, queens and sky hunters stay ungrouped. Any other dino joins each registered leader
    /// with its groupID, takes that leader's nodes and records it as myLeader.
    /// </summary>
    private void AddToGroup()
    {
        if (isGroupLeader || isQueenFelena || this.isSkyHunter)
        {
            return;
        }
        for (int i = 0; i < allAIDinos.Count; i++)
        {
            AIFlyingDinoController dino = (AIFlyingDinoController)allAIDinos[i];
            if (dino.isGroupLeader)
            {
                if (dino.groupID == this.groupID)
                {
                    dino.AddMeToGroup(this);
                    
                    spawnNode = dino.spawnNode;
                    triggerNode = dino.triggerNode;
                    firstNode = dino.firstNode;
                    endNode = dino.endNode;
                    myLeader = dino;
                }
            }
        }
    }
    
    AIStates currState;
    bool isDeadTargetPointReached;
    Transform curTrans;
	/// <summary>
	/// Per-frame state machine. Each "ForFirst" flag makes one-time entry work run only on the
	/// first frame of FALL_BEHIND or DEAD.
	/// </summary>
	void UpdateAIState()
	{
		switch (currState)
		{
        case AIStates.IDLE:
                //We update initialization in idle state, so its also updated when a new player is created. (level complete case)
                Initialize();
                
				// Starts the attack when the player reaches the trigger node. Only a leader or an
				// ungrouped dino announces the wave, so a group announces it once.
				if(isInitialized && readyForMove && DinoMain.GetCurrentPathNode() == triggerNodeIndex)
				{
					currNodeIndex = firstNodeIndex-1;
					currState = AIStates.MOVE_ON_PATH;
					if(isGroupLeader == true || myLeader == null)
					{
						DinoMain.OnAtackWaveStarted(groupID);
					}
				}
			break;
			
		case AIStates.MOVE_ON_PATH:
			maxMoveRate = 1;
		    // After passing the first node the dino turns to tail-first flight and restarts from
		    // zero speed.
		    if(isMovingForward == true && currNodeIndex > firstNodeIndex)
		    {
		        isMovingForward = false;
                if(animController != null)
                {
                    animController.isMovingForward = isMovingForward;
                }
		        curSpeed = 0;
		    }
			// The player reaching the end node sends this dino away even if it has not got there.
			if(endNodeIndex > 0 && DinoMain.GetCurrentPathNode() == endNodeIndex)
			{
				currState = AIStates.FALL_BEHIND;
				
			}
			MoveOnPath();
			OnAction();
			if(currNodeIndex == endNodeIndex)
			{
				if(Health <= 0)
				{
					currState = AIStates.DEAD;
				}
				else
				{
					currState = AIStates.FALL_BEHIND;
				}
			}
			break;
		case AIStates.FALL_BEHIND:
			ControlShooting();
			// Ending the wave: a leader waits until its group is empty, a member leaves its
			// leader's group, and an ungrouped dino ends the wave at once.
			if(fallBehindforFirst)
			{
				if(isGroupLeader)
				{
					waitForTeamToFinish = true;
				}
				else
				{
					if(myLeader == null)
					{
						DinoMain.OnAttackWaveEnded(groupID);
					}
					else
					{
						myLeader.RemoveMeFrompGroup(this);
					}
				}
				// Scaling the offset pushes later target points far off the path, for example from
				// (1,0,0) to (200,0,0), so the dino veers away.
				pointOffSet = pointOffSet*200;
				GetNextPoint();
				fallBehindforFirst = false;
			}
			if(waitForTeamToFinish && myGroup.Count == 0)
			{
				DinoMain.OnAttackWaveEnded(groupID);
				waitForTeamToFinish = false;
			}
			// Keeps flying at half move rate for two more nodes past the end, then disables itself
			// unless it still waits for its group.
			if(currNodeIndex < endNodeIndex + 2)
			{
				maxMoveRate = 0.5f;
				MoveOnPath();
			}
			else
			{
				transform.position.Set(0,0,0);
				if(!waitForTeamToFinish)
                enabled = false;
			}
			break;
		case AIStates.DEAD:
			ControlShooting();
			if(isDeadForFirst)
			{
				if(isGroupLeader)
				{
					waitForTeamToFinish = true;
				}
				else
				{
					if(myLeader == null)
					{
						DinoMain.OnAttackWaveEnded(groupID);
					}
					else
					{
						myLeader.RemoveMeFrompGroup(this);
					}
				}
				// Sets a point 600 units below the last target. The dino then flies there at 50
				// units per second while spinning 10 degrees per frame.
				targetPoint = new Vector3(targetPoint.x, targetPoint.y - 600, targetPoint.z);
				
				isDeadForFirst = false;
			}
			if(waitForTeamToFinish && myGroup.Count == 0)
			{
				DinoMain.OnAttackWaveEnded(groupID);
				waitForTeamToFinish = false;
			}
			
			if(isDeadTargetPointReached)
			{
				transform.position.Set(0,0,0);
				if(!waitForTeamToFinish)
                enabled = false;
			}
			else
			{
				if(Vector3.Distance(transform.position, targetPoint) > nodeRadious)
				{
					direction = (targetPoint - transform.position).normalized;
					Quaternion targetRot =  Quaternion.LookRotation(direction);
					Quaternion currRot = Quaternion.LookRotation(transform.forward);
					
					transform.rotation = Quaternion.Slerp(transform.rotation, targetRot, Time.deltaTime * currentTurnRate);
					transform.Rotate(0, 0, 10);
                    
                    controller.Move(direction * 50 * Time.deltaTime);
				}
				else
				{
					isDeadTargetPointReached = true;
				}
			}
			break;
		default:
			break;
		}
	}
	
    /// <summary>
    /// Starts path flight directly, without the trigger-node check in IDLE.
    /// </summary>
    public void OnStartTrigger()
    {
        currState = AIStates.MOVE_ON_PATH;
    }

    public void OnReverseTrigger()
    {
    }

    /// <summary>
    /// Removes this dino from the shared list, so later scans do not see destroyed instances.
    /// </summary>
    private void OnDestroy()
    {
        allAIDinos.Remove(this);
    }
    
    /// <summary>
    /// Pickups are accepted and reported as taken but change no state here. Only health logs the
    /// pickup.
    /// </summary>
    public bool AddHealth(float amount)
    {
		Debug.Log("Health pickedup.. by" + name);
        return true;
    }

    public bool AddBoost(float amount)
    {
        return true;
    }

    public bool AddLighting(float amount)
    {
        return true;
    }

    public bool AddFireBall(float amount)
    {
        return true;
    }

    public bool AddShield(float amount)
    {
        return true;
    }

}
