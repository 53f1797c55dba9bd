using UnityEngine;

/// <summary>
/// Base of the player dinos of every mode: player state, managers, animation names, movement flags,
/// camera values and hooks, and the path tracking of Controller for racers that have a path.
/// </summary>
public class DinoController : Controller {
	public const string IDLE = "idle_01";
	public const string RUN = "run_01";
	public const string RUN_LEFT = "run_left_01";
	public const string RUN_RIGHT = "run_right_01";
	public const string JUMP_START = "jump_start_01";
	public const string JUMP_END = "jump_end_01";
	public const string DUCK_RUN = "duck_run_01";
	public const string BREAK_RUN = "break_run_01";
	public const string HURT_DOWN = "hurt_down_01";

	public EDinoPlayerState m_currentPlayerState = EDinoPlayerState.eDinoPlayerState_idle;
	public bool hasPath = true;
	protected SoundManager soundMgr;
	protected ParticleManager particleMgr;

	public float m_Speed;
	public float reqSpeed;
	public bool isGrounded, offGround, bHasRespawned, bDisableAction, isJumping, isCrouching;
	public AnimationCurve runAnimSpeed = new AnimationCurve(new Keyframe(0f, 0.5f), new Keyframe(1f, 1.5f));
	public AnimationCurve jumpY = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.4f, 6f), new Keyframe(0.8f, 0f));

	public float cameraHeight = 5.0f, cameraDistance = 10.0f, cameraJumpHeight = 9.0f, cameraCrouchHeight = 0.0f;
	public float cameraYOffSet = 3.0f, cameraJumpYOffSet = 0.0f, cameraCrouchYOffSet = 0.0f;
	public System.Action<bool> jumpDelegate, crouchDelegate;
	public System.Action<float> collisionDelegate;

	/// <summary>Finds the scene's SoundManager and ParticleManager and registers the racer.</summary>
	public virtual void Start() {
		GameObject go = GameObject.Find("SoundManager");
		if(go != null)
			soundMgr = go.GetComponent<SoundManager>();
		go = GameObject.Find("ParticleManager");
		if(go != null)
			particleMgr = go.GetComponent<ParticleManager>();
		SetupGame sg = SetupGame.setupGame;
		if(sg != null && sg.avatarAndDino != null && sg.avatarAndDino.dino == gameObject)
			isAvatar = true;
		Register();
	}

	/// <summary>Path tracking and lap time; the subclasses run their own state machine.</summary>
	public virtual void Update() {
		if(!hasPath)
			return;
		UpdatePath();
		UpdateLapTime();
	}

	/// <summary>Starts running once the race has started.</summary>
	public virtual void PlayerStateMachine() {
		if(m_currentPlayerState != EDinoPlayerState.eDinoPlayerState_idle)
			return;
		SetupGame sg = SetupGame.setupGame;
		if(sg == null || sg.rm == null || sg.rm.raceState == RACE_STATES.RACE_STARTED || sg.rm.raceState == RACE_STATES.RACE_RUNNING) {
			m_currentPlayerState = EDinoPlayerState.eDinoPlayerState_running;
			updateLapTime = true;
			GameStartTime = lapStartTime = Time.time;
		}
	}

	/// <summary>Takes a crystal; other pickups are handled by the mode's controller.</summary>
	public virtual bool OnPickUpTouched(PICKUPS pickupTyp, PickupIcon pickupIcon) {
		if(pickupTyp != PICKUPS.CRYSTAL)
			return false;
		CrystalsCollected++;
		return true;
	}

	public void TriggerEnter(Collider other) {
		EnterSidePath(other);
	}
}
