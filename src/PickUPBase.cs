/*
 * Base state machine for spawned helper pickups. Update dispatches on currPickupState through
 * SPAWNNING, WAITING_FOR_PLAYER, ACTION, UN_INITIALIZE and DISPOSED, then calls Move in every
 * state. A SpawnAtLocation overload places the object, binds a Controller and can supply a
 * transform path or point list. Start looks up the scene particle and sound managers. Subclasses
 * override OnAction and call base to keep the timeout; OnUnInitialize clears the dino's
 * FriendAssist and, in chase mode, deregisters from the pickup manager.
 */
using UnityEngine;

public class PickUPBase : MonoBehaviour
{
	public enum pickup_state
	{
		NONE,
		SPAWNNING,
		WAITING_FOR_PLAYER,
		ACTION,
		UN_INITIALIZE,
		DISPOSED
	}
	public Controller dino;
	public PICKUPS myTyp;
	public GameObject fruitGO;
	
	/// <summary>
	/// Transform path followed when usePointList is false.
	/// </summary>
	private Transform[] path;
	public bool usePointList = false;
	
	// Access to particles and sounds in the scene
	private ParticleManager particleMgr = null;
	private SoundManager soundMgr = null;
	
	public int maxAllowedCount=2;
	
	public float spawnDistance=100f; // distance to the player to spawn the nico...
	public float frontDinoMaxDistance=50f; // spawn in a nearby location
	public float actionStartDistance=80f;
	public bool ShortCut_ToLeft=true;
	protected float spawnTime;
	/// <summary>
	/// Current lifecycle stage; each SpawnAtLocation overload sets it back to SPAWNNING.
	/// </summary>
	protected pickup_state currPickupState = pickup_state.SPAWNNING;
	protected float spawnDuration = 0.5f;
	public float actionDuration = 10f;			// how log does the nico do it's job...
	private float actionStartTime;
	
	public Vector3[] pointList=new Vector3[1];
	/// <summary>
	/// Movement begins toward index 1, so element 0 of either list is never a target.
	/// </summary>
	private int CurrentPathNode = 1;
	/// <summary>
	/// Within this distance a node counts as reached and the next one becomes the target.
	/// </summary>
	private float NodeRadius = 5f;
	
	public float Speed = 10f;
	
	private ParticleInstance nicoTrail;
	private ParticleInstance twitchTrail;
	private ParticleInstance trail;
	
	public virtual bool SpawnAtLocation(Vector3 loc, Quaternion rot, Controller contr)
	{
		dino=contr;
		transform.position = new Vector3(loc.x, loc.y, loc.z);
		transform.rotation = rot;
		
		spawnTime = Time.time;
		currPickupState = pickup_state.SPAWNNING;
		
		return true;
	}
	
	public virtual bool SpawnAtLocation(Vector3 loc, Quaternion rot, Controller contr, Transform[] path, float MoveSpeed)
	{
		dino=contr;
		transform.position = new Vector3(loc.x, loc.y, loc.z);
		transform.rotation = rot;
		
		spawnTime = Time.time;
		currPickupState = pickup_state.SPAWNNING;
		this.path = path;
		
		Speed=MoveSpeed;
		
		return true;
	}	
	
	
	public virtual bool SpawnAtLocation(Vector3 loc, Quaternion rot, Controller contr, Vector3[] points, float MoveSpeed)
	{
		dino=contr;
		transform.position = new Vector3(loc.x, loc.y, loc.z);
		transform.rotation = rot;
		
		spawnTime = Time.time;
		currPickupState = pickup_state.SPAWNNING;
		
		pointList=points;
		Speed=MoveSpeed;
		// Only this overload switches Move to pointList; the others leave usePointList as it was.
		usePointList=true;
		
		return true;
	}
	
	public virtual void Start()
	{
		// The lookup runs only while both managers are null, and the sound manager is searched
		// only if a ParticleManager object exists.
		if(particleMgr == null && soundMgr == null)
		{
			GameObject _particles = GameObject.Find("ParticleManager");
			if(_particles != null)
			{
				particleMgr = _particles.GetComponent<ParticleManager>();
				if(particleMgr == null)
				{
				}
				
				GameObject _sounds = GameObject.Find("SoundManager");
				if(_sounds != null)
				{
					soundMgr = _sounds.GetComponent<SoundManager>();
					if(soundMgr == null)
					{
					}
				}
			}
		}
	}
	
	public virtual void OnSpawnning()
	{
		if(dino == null)
		{
			// Without a bound controller, the first avatar in Controller.allControllers is
			// adopted.
			foreach(Controller conts in Controller.allControllers)
			{
				if(conts.isAvatar)
				{
					dino = conts;
					break;
				}
			}
		}
		
		// Waiting starts after spawnDuration, e.g. spawned at t=3 it waits from just after t=3.5.
		if(spawnTime + spawnDuration < Time.time)
		{
			currPickupState = pickup_state.WAITING_FOR_PLAYER;
		}
	}
	
	public virtual void OnWaitingForPlayer()
	{
		if(dino == null) return;
		// ACTION begins once the dino is within actionStartDistance; the timestamp starts the
		// actionDuration timer.
		if(Vector3.Distance(transform.position, dino.transform.position) < actionStartDistance)
		{
			actionStartTime = Time.time;
			currPickupState = pickup_state.ACTION;
		}
	}
	
	public virtual void OnAction()
	{
		// Timeout: an action started at t=5 with the default 10 s ends once Time.time passes 15.
		if(actionStartTime + actionDuration < Time.time)
		{
			currPickupState = pickup_state.UN_INITIALIZE;
		}
	}
	
	public virtual void OnUnInitialize()
	{
		// With no dino this returns before DISPOSED is set, so the state stays UN_INITIALIZE and
		// this runs again next frame.
		if (dino == null)
			return;
		
		dino.FriendAssist = PICKUPS.NONE;

		if(ApplicationManager.appMng != null && ApplicationManager.appMng.currGameMode==GAME_MODE.DINO_CHASE)
		{
			SetupGame.setupGame.pickUpMng.RemovePickUp(myTyp, this);
			//Move the trail far from viewport
			if(trail != null)
			{
				// The trail instance comes from the particle manager, so it is moved out of view
				// rather than destroyed.
				trail.gObject.transform.position = new Vector3(0,-100,0);
			}
		}
		
		currPickupState = pickup_state.DISPOSED;
	}
	
	bool destroyForFirst=true;
	// Update is called once per frame
	public virtual void Update()
	{
		switch(currPickupState)
		{
		case pickup_state.SPAWNNING:
			OnSpawnning();
			break;
		case pickup_state.WAITING_FOR_PLAYER:
			OnWaitingForPlayer();
			break;
		case pickup_state.ACTION:
			OnAction();
			break;
		case pickup_state.UN_INITIALIZE:
			OnUnInitialize();
			break;
		case pickup_state.DISPOSED:
			// The flag limits this to a single DestroyObject call, which removes the object after
			// a 2 s delay.
			if(destroyForFirst)
			{
				Debug.Log("Still not disposed... remove me");
				DestroyObject(gameObject, 2f);
				destroyForFirst=false;
			}
			break;
		}
		
		// Movement and trail updates run regardless of lifecycle state.
		Move ();
	}
	
	private void Move()
	{
		if(particleMgr != null) {
			// The trail is chosen by pickup type, cached once found, and moved with the pickup
			// below.
			if(myTyp == PICKUPS.NICO_PICKUP)
			{
				if(nicoTrail == null && particleMgr.NicoTrail != null)
				{
					nicoTrail = particleMgr._nicoTrail;
				}
				//Hook to the NicoTrail
				trail=nicoTrail;
			}
			if(myTyp == PICKUPS.TWICH_PICKUP)
			{
				if(twitchTrail == null && particleMgr.NicoTrail != null)
				{
					twitchTrail = particleMgr._twitchTrail;
				}
				trail=twitchTrail;
			}
		}

		if(usePointList)
		{
			// Move along the points if there are any left
			if(pointList!=null && CurrentPathNode < pointList.Length)
			{
				// Step toward the current node, e.g. Speed 10 at 0.02 s per frame moves 0.2 units.
				transform.position += (((pointList[CurrentPathNode] - transform.position).normalized * Time.deltaTime * Speed));

				if(trail != null)
				{
					trail.gObject.transform.position = transform.position;
				}
				
				// Once within NodeRadius, the index advances; after the last node, movement stops.
				if(Vector3.Magnitude(pointList[CurrentPathNode] - transform.position) < NodeRadius) {
					CurrentPathNode++;
				}
			}
		} else {
			if(path!=null && CurrentPathNode < path.Length)
			{
				transform.position += ((path[CurrentPathNode].position - transform.position).normalized * Time.deltaTime * Speed);
				if(trail != null)
				{
					trail.gObject.transform.position = transform.position;
				}
				if(Vector3.Magnitude(path[CurrentPathNode].position - transform.position) < NodeRadius) {
					CurrentPathNode++;
				}
			}
		}
	}
}
