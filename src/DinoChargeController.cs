/*
 * Drives the player's dinosaur racer on a Unity rigidbody, from idle start through three laps to
 * the finish. Update runs a small state machine (idle, running, jumping, crouching), reads tap,
 * key and tilt input in Move, and handles the race-end sequence. FixedUpdate consumes the state
 * and flags Update sets (reqSpeed, JumpPressed, m_currentPlayerState): it pushes the body toward
 * reqSpeed and plays scripted jumps along the jumpY curve. Collision callbacks keep isGrounded and
 * offGround in step with contact on the object named "Terrain". Pickups arrive through
 * OnPickUpTouched, and lap completion writes the player's stats to the profile.
 */
using UnityEngine;
using System.Collections;

public class DinoChargeController : DinoController {
	
	private Vector3 m_PrevDir = Vector3.zero;
	private Vector3 m_CurDir = Vector3.zero;
	
	//---PickUP Based Code :: start
	private PickupManager pickupMng = null;
	
	//---Only for testing
	private bool isBoostOn = false;
	private float boostStartTime = 0.0f;
	/// <summary>
	/// A boost lasts boostDuration seconds from boostStartTime. A Spike taken at 30 s ends once
	/// Time.time passes 45 s.
	/// </summary>
	private float boostDuration = 15.0f;
	/// <summary>
	/// Replaced by the pickup's amount in OnSpikePickupTouched; while boosting, reqSpeed may rise
	/// to MaxSpeed plus this value.
	/// </summary>
	public float boostSpeedAdd = 20.0f;
	public float boostAcceleration=10.0f;
	//---Only for testing.
	
	public GameObject[] particles;
	public AudioClip[]	sounds;
	
	//---PickUP Based Code :: end
	
	//player stats
	public float Acceleration = 6.0f;
	/// <summary>
	/// Besides capping reqSpeed, this is the divisor for the speed fractions that drive run
	/// animation speed and TurnSpeed.
	/// </summary>
	public float MaxSpeed = 50.0f;
	/// <summary>
	/// Overwritten every running physics step from MinTurnSpeed and MaxTurnSpeed, so an Inspector
	/// value only matters before the race starts. It is used as degrees per second in Move.
	/// </summary>
	public float TurnSpeed = 80.0f;
	public float MaxTurnSpeed = 40.0f;
	public float MinTurnSpeed = 30.0f;
	/// <summary>
	/// Lower clamp on reqSpeed during laps 1 to 3; after the last lap the floor becomes 0.
	/// </summary>
	public float MinSpeed = 10.0f;
	
	public float StrafeSpeed = 10.0f;
	public float CollisionSpeedReductionFactor=1.0f;
	/// <summary>
	/// Applied as extra downward acceleration, both inside the thrust force and separately while
	/// airborne or jumping.
	/// </summary>
	public float GravitationalForce = 20.0f;
	public float JumpHeight = 20.0f;
	/// <summary>
	/// Seconds the enlarged crouch collider stays before the stored size is restored.
	/// </summary>
	public float TimeToCrouch = 2.0f;
	public float JumpDelay = 0.1f;
	
	public float CrouchBlendTime = 1.0f;
	public float breakingSpeed = 1.0f;
	
	private bool isBraking = false;
	public AnimationCurve jumpCameraAimOffset = new AnimationCurve();
	public AnimationCurve jumpCameraOffSet = new AnimationCurve();
	
	//---Jump
	[HideInInspector]
	public float m_JumpStartY=0.0f;
	
	/// <summary>
	/// Set at each takeoff from speed and curve length; the default here is overwritten before use.
	/// </summary>
	public float jumpDistance = 50.0f;
	/// <summary>
	/// Despite the name, this holds distance covered so far in the jump, not a fraction. The
	/// difference from jumpLastDistPerc is the forward step applied each physics step.
	/// </summary>
	public float jumpDistPerc=0.0f;
	public float jumpLastDistPerc=0.0f;
	/// <summary>
	/// Time of the last key in jumpY, read at takeoff.
	/// </summary>
	public float jumpAnimDuration = 0.0f;
	/// <summary>
	/// 1 from takeoff (JumpAnimationController crossfades to JUMP_START while 1), 0 after landing.
	/// </summary>
	private int jumpState = 0;
	//+++PRIVATE MEMBERS+++
	private RaceManager m_RaceManager;
	private Controller DinoAIController;//--Not used now.
	private CapsuleCollider DinoCollider;//---Main Collider
	/// <summary>
	/// Authored capsule radius and centre height, captured in Awake so crouching can put them back.
	/// </summary>
	private float colliderPrevRadius = 0.0f;
	private float colliderPrevYOffSet = 0.0f;
	/// <summary>
	/// The one collider currently excluded from contact with this one via Physics.IgnoreCollision.
	/// Terrain contact and wall contact re-enable it and clear this.
	/// </summary>
	private Collider lastCollider = null;
	
	[HideInInspector]
	public bool JumpPressed = false;
	/// <summary>
	/// Takeoff time and height; jump height each step is CurrY plus jumpY at the elapsed time.
	/// </summary>
	private float CurrTime = 0;
	private float CurrY = 0;
	
	/// <summary>
	/// Cleared by SetCameraShakeTime after its delay.
	/// </summary>
	public bool DinoCollision = false;
	
	/// <summary>
	/// After leaving terrain, Update forces isGrounded false for this many seconds.
	/// </summary>
	public float NoGroundCheckTime=0.2f;
	
	private Vector3 startPos = new Vector3();
	/// <summary>
	/// Velocity before takeoff, put back on landing.
	/// </summary>
	private Vector3 prevVel = new Vector3();
	private Vector3 tmpPosVec= Vector2.zero;
	
	GameObject camera;
	
	//---Ground Check Parameters :: START
	float UngroundedInstant=0.0f;
	//---Ground Check Parameters :: END
	
	//---Animation Events 
	private bool hasLeftGround = false;
	/// <summary>
	/// Keeps CheckForJumpLand from starting JUMP_END more than once per jump; takeoff resets it.
	/// </summary>
	private bool jumpLandAnimStarted = false;
	
	//---Animation Event Handler
	private AnimationEventHandler AnimEventHandler;
	/// <summary>
	/// raceCompleted triggers the finish sequence once in Update and is then cleared. bRaceOver
	/// stays true and stops the crouch animation.
	/// </summary>
	public bool raceCompleted;
	public bool bRaceOver = false;
	
	private bool bPerformAction = false;
	
	
	/// <summary>
	/// This method is called when Nico pickup is captured
	/// </summary>
	/// <returns>true, if handled successfully</returns>
	private bool OnNicoTouched(PickupIcon pickupIcon) {
		// If the icon or its spawn list is null, spawning is skipped, but the sound still plays
		// and the call returns true.
		if(null!=pickupIcon && null!=pickupIcon.spawnPoint) {
			// When the manager gives no pickup, the call returns false at once with no sound and
			// no state change.
			PickUPBase pickup=pickupMng.CreatePickUp(PICKUPS.NICO_PICKUP, this);
			if(null==pickup) {
				return false;
			}
			// Uses the first spawn point raised by spawnPointYOffSet, so the list needs at least
			// one entry.
			Vector3 spawnPos=pickupIcon.spawnPoint[0].position +
				new Vector3(0,pickupIcon.spawnPointYOffSet,0);
			// If placement fails, the new pickup is passed to RemovePickUp before returning false.
			if(!pickup.SpawnAtLocation(spawnPos,pickupIcon.spawnPoint[0].rotation,this,
				pickupIcon.spawnPoint,pickupIcon.MoveSpeed)) {
				pickupMng.RemovePickUp(PICKUPS.NICO_PICKUP, pickup);
				return false;
			}
			// Records which helper is active; the boost expiry in FixedUpdate resets it to NONE.
			FriendAssist = PICKUPS.NICO_PICKUP;
			
			//Analytic events :
			ApplicationManager.AnalyticEventCalled( EVENT_ID.NIKKO_PICKED );
		}
		
		// The single AudioSource is stopped before its clip is swapped, so the pickup sound starts
		// from its beginning.
		if(audio.isPlaying) {
			audio.Stop();
		}
		audio.clip = soundMgr.Nico;
		audio.Play();
		return true;
	}
	
	/// <summary>
	/// This method is called when Spike pickup is captured
	/// </summary>
	/// <returns>true, if handled successfully</returns>
	private bool OnSpikePickupTouched(PickupIcon pickupIcon) {
		//---Spike specific Functionality.
		isBoostOn = true;
		// Starts or restarts the boost window; a second Spike during a boost resets the start
		// time, giving a full duration from now.
		boostStartTime = Time.time;
		// For example, amount 20 with MaxSpeed 50 lets reqSpeed reach 70 until the boost ends.
		boostSpeedAdd = pickupIcon.amount;
		FriendAssist = PICKUPS.SPIKE_PICKUP;
		//Analytic events :
		ApplicationManager.AnalyticEventCalled( EVENT_ID.SPIKE_PICKED );
		
		if(audio.isPlaying) {
			audio.Stop();
		}
		audio.clip = soundMgr.Spike;
		audio.Play();
		return true;
	}
	
	private bool bBoostParActive = false;
	GameObject BoostPar;
	/// <summary>
	/// This method plays the boost effect when SpikePickup is taken.
	/// </summary>
	private void PlayBoostEffect() {
		// Runs each Update. The particle object is created only on the first boost, two units
		// above the dino and parented so it follows; later boosts only toggle emission.
		if(isBoostOn) {
			if(null!=particleMgr.BoostParticle && !bBoostParActive){
				bBoostParActive = true;
				BoostPar = (GameObject)Instantiate(particleMgr.BoostParticle,
					transform.position+Vector3.up*2.0f,Quaternion.identity);
				
				BoostPar.transform.parent = transform;
				BoostPar.transform.localRotation = Quaternion.Euler(90.0f,180.0f,0);
			}
			//Play the effect
			if(null!=BoostPar && !BoostPar.GetComponent<ParticleEmitter>().emit) {
				BoostPar.GetComponent<ParticleEmitter>().emit = true;
			}
		}
		else {
			//---Stop If there is any particle effect going on.
			if(null!=BoostPar && BoostPar.GetComponent<ParticleEmitter>().emit) {
				BoostPar.GetComponent<ParticleEmitter>().emit = false;
			}
		}
	}
	
	/// <summary>
	/// This method is called when Twich pickup is captured
	/// </summary>
	/// <returns>true, if handled successfully</returns>
	private bool OnTwichTouched(PickupIcon pickupIcon) {
		if(null!=pickupIcon && null!=pickupIcon.spawnPoint) {
			PickUPBase pickup=pickupMng.CreatePickUp(PICKUPS.TWICH_PICKUP, this);
			if(null==pickup) {
				return false;
			}
			
			Vector3 spawnPos=pickupIcon.spawnPoint[0].position +
				new Vector3(0,pickupIcon.spawnPointYOffSet,0);
			if(!pickup.SpawnAtLocation(spawnPos,pickupIcon.spawnPoint[0].rotation,this,
				pickupIcon.spawnPoint,pickupIcon.MoveSpeed)) {
				pickupMng.RemovePickUp(PICKUPS.TWICH_PICKUP, pickup);
				return false;
			}
			// The shortcut side is copied from the icon only after placement succeeded.
			pickup.ShortCut_ToLeft = pickupIcon.ShortCut_ToLeft;
			FriendAssist = PICKUPS.TWICH_PICKUP;
			
			//Analytic events :
			ApplicationManager.AnalyticEventCalled( EVENT_ID.TWITCH_PICKED );
		}
		
		if(audio.isPlaying) {
			audio.Stop();
		}
		audio.clip = soundMgr.Twitch;
		audio.Play();
		return true;
	}
	
	
	/// <summary>
	/// This method is called when Crystal pickup is captured
	/// </summary>
	/// <returns>true, if handled successfully</returns>
	private bool OnCrystalTouched(PickupIcon pickup) {
		if(null!=particleMgr && null!=particleMgr.FireWorks){
			// Fireworks spawn one unit above the dino when the particle manager has them.
			Instantiate(particleMgr.FireWorks,transform.position+Vector3.up,transform.rotation);
		}
		//---Sound code added
		if(audio.isPlaying) {
			audio.Stop();
		}
		audio.clip = soundMgr.gemPickup;
		audio.Play();
		//---Sound code end.
		CrystalsCollected++;
		return true;
	}
	
	/// <summary>
	/// A pickup the manager refuses is not handled; otherwise each handled case gives the result.
	/// </summary>
	public override bool OnPickUpTouched(PICKUPS pickupTyp, PickupIcon pickupIcon) {
		// The manager is fetched lazily on the first touch. If SetupGame has none, every touch
		// returns false.
		if(null==pickupMng) {
			pickupMng = SetupGame.setupGame.pickUpMng;
		}
		bool bresult = false;
		if(null!=pickupMng) {
			// A refused pickup returns false without running a handler. A permitted type not
			// listed below returns true with no effect.
			bresult = pickupMng.CanTakePickup(pickupTyp);
			if(bresult)
			switch(pickupTyp) {
				case PICKUPS.CRYSTAL:
					bresult= OnCrystalTouched(pickupIcon);
					break;
				case PICKUPS.NICO_PICKUP:
					bresult= OnNicoTouched(pickupIcon);
					// Usage counters rise only when the handler succeeded and a profile exists.
					if(bresult && null!=PlayerProfile.profile){
						PlayerProfile.profile.playerStatus.nicoUsed++;
					}
					break;
				case PICKUPS.SPIKE_PICKUP:
					bresult= OnSpikePickupTouched(pickupIcon);
					if(bresult && null!=PlayerProfile.profile){
						PlayerProfile.profile.playerStatus.spikeUsed++;
					}
					break;
				case PICKUPS.TWICH_PICKUP:
					bresult=OnTwichTouched(pickupIcon);
					if(bresult && null!=PlayerProfile.profile){
						PlayerProfile.profile.playerStatus.twichUsed++;
					}
					break;
			}
		}
		return bresult;
	}
	
	// Internal, do not call this function!
	void Awake () {
		// Runs before Start and before any crouch, so the stored size is the authored one.
		DinoCollider = GetComponent<CapsuleCollider>();
		if(DinoCollider!=null) {
			colliderPrevRadius=DinoCollider.radius;
			colliderPrevYOffSet=DinoCollider.center.y;
		}
	}
	
	// Use this for initialization
	public override void Start () {
		
		// Base setup runs first; everything below relies on it.
		base.Start();
		GameManager.stopGameUpdate = false;
		
		// Found by name; if absent, camera stays null and ChangeCamera does nothing.
		camera=GameObject.Find("DC_Cam_prefab");
		isAvatar=true;
		
		DinoCollision=false;
		// Physics never rotates the body; turning is done only by transform.Rotate in Move and by
		// the snaps in respawn and wall contact.
		rigidbody.freezeRotation = true;
		
		// Starts idle; PlayerStateMachine moves to running once the race state allows.
		m_currentPlayerState = EDinoPlayerState.eDinoPlayerState_idle;
		
		animation[IDLE].wrapMode=WrapMode.Loop;
		animation[RUN].wrapMode=WrapMode.Loop;
		animation[RUN_LEFT].wrapMode=WrapMode.Loop;
		animation[RUN_RIGHT].wrapMode=WrapMode.Loop;
		
		animation[JUMP_START].wrapMode=WrapMode.Once;
		animation[JUMP_END].wrapMode=WrapMode.Once;
		
		animation[DUCK_RUN].wrapMode=WrapMode.Loop;
		animation[BREAK_RUN].wrapMode=WrapMode.Loop;
		
		animation[HURT_DOWN].wrapMode=WrapMode.Once;
		
		animation["hurt_up_01"].wrapMode=WrapMode.Once;
		
		// IDLE sits on layer -1 under the run and jump clips on layer 1, and the hurt clips on
		// layer 10 override both. SyncLayer keeps layer-1 clips playing in step so blends between
		// them line up.
		animation[IDLE].layer=-1;
		animation[RUN].layer=1;
		animation[RUN_LEFT].layer=1;
		animation[RUN_RIGHT].layer=1;
		
		animation[DUCK_RUN].layer = 1;
		animation[BREAK_RUN].layer = 1;	
		
		animation[JUMP_START].layer=1;
		animation[JUMP_END].layer=1;
		
		animation.SyncLayer(1);
		
		animation[HURT_DOWN].layer=10;
		animation["hurt_up_01"].layer=10;
		animation.SyncLayer(10);
		
		animation.Stop();
		animation.Play(IDLE);
		
		// The rider model gets the same wrap modes and layers so both meshes animate alike.
		if(_DriverTransform!=null){
			_DriverTransform.animation[IDLE].wrapMode=WrapMode.Loop;
			_DriverTransform.animation[RUN].wrapMode=WrapMode.Loop;
			_DriverTransform.animation[RUN_LEFT].wrapMode=WrapMode.Loop;
			_DriverTransform.animation[RUN_RIGHT].wrapMode=WrapMode.Loop;
			
			_DriverTransform.animation[JUMP_START].wrapMode=WrapMode.Once;
			_DriverTransform.animation[JUMP_END].wrapMode=WrapMode.Once;
			
			_DriverTransform.animation[DUCK_RUN].wrapMode=WrapMode.Loop;
			_DriverTransform.animation[BREAK_RUN].wrapMode=WrapMode.Loop;
			
			_DriverTransform.animation[HURT_DOWN].wrapMode=WrapMode.Once;
			
			_DriverTransform.animation["hurt_up_01"].wrapMode=WrapMode.Once;
			
			_DriverTransform.animation[IDLE].layer=-1;
			_DriverTransform.animation[RUN].layer=1;
			_DriverTransform.animation[RUN_LEFT].layer=1;
			_DriverTransform.animation[RUN_RIGHT].layer=1;
			
			_DriverTransform.animation[DUCK_RUN].layer = 1;
			_DriverTransform.animation[BREAK_RUN].layer = 1;	
			
			_DriverTransform.animation[JUMP_START].layer=1;
			_DriverTransform.animation[JUMP_END].layer=1;
			
			_DriverTransform.animation.SyncLayer(1);
			
			_DriverTransform.animation[HURT_DOWN].layer=10;
			_DriverTransform.animation["hurt_up_01"].layer=10;
			_DriverTransform.animation.SyncLayer(10);
			
			_DriverTransform.animation.Stop();
			
			_DriverTransform.animation.Play(IDLE);
		}

		// A dinoType found in the library returns early, skipping only the reset of the two
		// direction vectors below.
		if(DinoLibrary.IsInitialized()){
			for(int i=0;i<DinoLibrary.dl.dinoInfo.Length;i++){
				if(DinoLibrary.dl.dinoInfo[i].dinoType == dinoType){
					return;
				}
			}
		}
		//store prev and current dir forward ray
		m_PrevDir = Vector3.zero;
		m_CurDir = Vector3.zero;
	}
	
	public void ApplyRespawnForce(){
		// While bHasRespawned is set, each physics step adds 400 units/s² of downward
		// acceleration. RestoreGravitationalForce clears the flag once the dino is grounded.
		if(true == bHasRespawned){
			rigidbody.AddForce(Vector3.down * 400.0F,ForceMode.Acceleration);
			Debug.Log("Restoring Force");
		}
	}
	
	public void RestoreGravitationalForce(){
		if(bHasRespawned && isGrounded){
			Debug.Log("Normal Gravitational Force Restored");
			bHasRespawned = false;
		}	
	}
	
	/// <summary>
	/// Casts 1 unit down from the capsule's bottom (position minus radius). A hit starts JUMP_END
	/// on both models once and ends isJumping.
	/// </summary>
	public void CheckForJumpLand(){
		if(jumpLandAnimStarted == false ){
			CapsuleCollider capCollider = gameObject.GetComponent<CapsuleCollider>();
			float capsuleRadius = 0.0f;
			float maxCheckDistance=1.0f;
			if(capCollider!=null){
				capsuleRadius=capCollider.radius;
			}
			RaycastHit hitInfo;
			Vector3 sPoint = new Vector3(transform.position.x,
				transform.position.y-capsuleRadius,transform.position.z);
			if(Physics.Raycast(sPoint,-Vector3.up,out hitInfo,maxCheckDistance)){
				animation.Play(JUMP_END);
				_DriverTransform.animation.Play(JUMP_END);
				jumpLandAnimStarted = true;
				isJumping = false;
			}
		}
	}
	
	public float currMass = 1.0F;
	public float currSpeedThreshold = 2.0f;
	public float forwardAcceleration = 300.0f;
	private int canjumpcounter = 2;
	
	public float wallsHitMinSpeed = 10.0f;
	public float otherDinoHitMinSpeed = 15.0f;
	
	void FixedUpdate() {
		
		if(AnimEventHandler==null){
			// Looked up by name each physics step until found.
			AnimEventHandler = (AnimationEventHandler)GetComponent("AnimationEventHandler");
		}
		
		ApplyRespawnForce();
		RestoreGravitationalForce();
		
		if(rigidbody.isKinematic == false){
			Vector3 currDinoVelocity = rigidbody.velocity;
			// Upward speed above 7.5 is cut to 7.5, e.g. velocity (3, 12, 20) becomes (3, 7.5,
			// 20); kinematic bodies are left alone.
			if(currDinoVelocity.y  > 7.5f){
				rigidbody.velocity = new Vector3(rigidbody.velocity.x,7.5f,rigidbody.velocity.z);
			}
		}
		
		if(m_currentPlayerState == EDinoPlayerState.eDinoPlayerState_running) {
			
			// currSpeed is the measured speed, while reqSpeed is the target the code below
			// enforces.
			currSpeed = rigidbody.velocity.magnitude;
			float currSpeedPerc = currSpeed / MaxSpeed;
			// Always measured against MaxSpeed, so during a boost it can exceed 1 (reqSpeed 60
			// gives 1.2) before runAnimSpeed is evaluated.
			float reqSpeedPerc=reqSpeed/MaxSpeed;
			
			// Laps 1 to 3 accelerate; past lap 3 the target only falls, down to 0.
			if(lapNumber <= 3) {
				if(isBoostOn) {
					// Expiry is checked before the increment, so the final boosted step still gets
					// boost acceleration.
					if( (boostStartTime + boostDuration) < Time.time) {
						isBoostOn = false;
						FriendAssist = PICKUPS.NONE;
					}


					// Two additions per step: with boostAcceleration 10 and a 0.02 s physics step,
					// reqSpeed gains 0.4 per step, about 20 per second.
					reqSpeed += boostAcceleration * Time.deltaTime;
					reqSpeed += boostAcceleration * Time.deltaTime;
					reqSpeed = Mathf.Clamp(reqSpeed, MinSpeed, MaxSpeed + boostSpeedAdd);
					
					// TurnSpeed is then scaled against the boosted top speed.
					currSpeedPerc = currSpeed / (MaxSpeed+boostSpeedAdd);
				}
				else {
					// With Acceleration 6 and a 0.02 s step, reqSpeed gains 0.24 per step, about
					// 12 per second, clamped to MinSpeed..MaxSpeed.
					reqSpeed += Acceleration * Time.deltaTime;
					reqSpeed += Acceleration * Time.deltaTime;
					reqSpeed = Mathf.Clamp(reqSpeed, MinSpeed, MaxSpeed);
					
					currSpeedPerc = currSpeed / MaxSpeed;
				}
			}
			else {
				// Finished dinos slow at Acceleration per second; from 50 that takes about 8.3 s
				// to reach 0.
				reqSpeed -= Acceleration * Time.deltaTime;
				reqSpeed = Mathf.Clamp(reqSpeed, 0, MaxSpeed);
				currSpeedPerc = currSpeed / MaxSpeed;
			}
			
			if(rigidbody.isKinematic == false){	
				float strafeVal = Input.GetAxis("Horizontal");
				float addMass = 1.0f / 60.0f;
				
				strafeVal = 0.6F;	
				
				// Thrust is applied only while below target. It combines a constant sideways term
				// (0.6 × StrafeSpeed), downward gravity and forward thrust.
				if(currSpeed < reqSpeed) {
					rigidbody.AddForce
							(
								transform.right*strafeVal*StrafeSpeed + Vector3.down * GravitationalForce+
									rigidbody.transform.forward*forwardAcceleration , ForceMode.Acceleration
							);
				}
				
				if(currSpeed < 2.0f){
					rigidbody.velocity=-rigidbody.velocity;
					rigidbody.angularVelocity=Vector3.zero;
				}
				
				// The target is enforced by rescaling velocity to exactly reqSpeed while keeping
				// its direction, so reqSpeed 0 stops the body.
				if(currSpeed  > reqSpeed){
					rigidbody.velocity = rigidbody.velocity.normalized * reqSpeed;
				}
				
				// Airborne steps get gravity again on top of any thrust term.
				if(!isGrounded){
					rigidbody.AddForce(Vector3.down * GravitationalForce , ForceMode.Acceleration);
				}
			}
			
			// Run clip playback speeds come from the runAnimSpeed curve at the target-speed
			// fraction.
			animation[RUN].speed = runAnimSpeed.Evaluate(reqSpeedPerc);
			animation[BREAK_RUN].speed = runAnimSpeed.Evaluate(reqSpeedPerc);
			
			animation[RUN_LEFT].speed = runAnimSpeed.Evaluate(reqSpeedPerc);
			animation[RUN_RIGHT].speed = runAnimSpeed.Evaluate(reqSpeedPerc);
			
			// For example, currSpeedPerc 0.5 gives 30 + (40 − 30) × 0.5 = 35 degrees per second.
			TurnSpeed = MinTurnSpeed + (MaxTurnSpeed - MinTurnSpeed) * currSpeedPerc;
			
			if(isCrouching) {
				// A physics-side timeout for crouching: once TimeToCrouch has passed since
				// ChangeCollider started, the authored collider is restored here as well.
				// crouchDelegate hears the state every step while crouching, including the step it
				// ends.
				if((crouchStartTime + TimeToCrouch) < Time.time) {
					if(null!=DinoCollider) {
						DinoCollider.radius = colliderPrevRadius;
						DinoCollider.center = new Vector3(DinoCollider.center.x, colliderPrevYOffSet, DinoCollider.center.z);
					}
					isCrouching = false;
				}
				if(null!=crouchDelegate) {
					crouchDelegate(isCrouching);
				}
			}
		}
		//jumpTest changes
		else if(m_currentPlayerState == EDinoPlayerState.eDinoPlayerState_jumping) {			
			// Takeoff setup runs once, on the first jumping step after the press.
			if(JumpPressed == true) {
				
				CurrTime = Time.time;
				CurrY = rigidbody.position.y;
				jumpAnimDuration = jumpY[jumpY.length-1].time;
				
                // Gravity is switched off and velocity zeroed, so height follows the jumpY curve
                // through MovePosition rather than the physics solver.
                rigidbody.useGravity= false;
				
				jumpState = 1;
				jumpStartDuration = 0.0f;
				
				prevVel.Set(rigidbody.velocity.x, rigidbody.velocity.y, rigidbody.velocity.z);
				rigidbody.velocity = Vector3.zero;
				
				jumpDistPerc = jumpLastDistPerc= 0.0f;
				
				startPos.Set(transform.position.x,transform.position.y,transform.position.z);		
				
				// Distance is (speed + 10) × curve length, clamped to speed ± 15. Speed 30 over 1
				// s gives 40, within [15, 45]; speed 10 over 2 s gives 40, clamped to 25.
				jumpDistance = (currSpeed+10.0f)*jumpAnimDuration;
				jumpDistance = Mathf.Clamp(jumpDistance,currSpeed-15,currSpeed+15);
				
				jumpLandAnimStarted = false;
				
				if(jumpDelegate != null){
					jumpDelegate(true);
				}
                isJumping = true;
			}
			
			float jumpOffsetY = jumpY.Evaluate(Time.time - CurrTime);
			if(Time.time - CurrTime < jumpAnimDuration) {
				
				// Distance grows linearly with time: 40 over 1 s is 20 at 0.5 s. Only the
				// increment since the last step is added along forward.
				jumpDistPerc = jumpDistance * ((Time.time - CurrTime)/jumpAnimDuration);
				Vector3 tmpMoveAmt = new Vector3(rigidbody.position.x, CurrY + jumpOffsetY, rigidbody.position.z) + 
					(transform.forward * (jumpDistPerc-jumpLastDistPerc));
				rigidbody.MovePosition(tmpMoveAmt);
				
				jumpLastDistPerc = jumpDistPerc;
				
				rigidbody.AddForce(Vector3.down * GravitationalForce , ForceMode.Acceleration);
			}
			else {
				rigidbody.AddForce(Vector3.down * GravitationalForce , ForceMode.Acceleration);
			}
			// Landing needs half the curve elapsed and ground contact, so contact at takeoff
			// cannot end the jump at once. Landing puts back pre-jump velocity and gravity and
			// returns to running.
			if(Time.time - CurrTime > (jumpAnimDuration/2.0f) && isGrounded){
				rigidbody.velocity = new Vector3(prevVel.x, prevVel.y, prevVel.z);
                m_currentPlayerState = EDinoPlayerState.eDinoPlayerState_running;
				rigidbody.useGravity=true;
				jumpState = 0;
				if(jumpDelegate != null){
					jumpDelegate(false);
				}
                isJumping = false;
			}
			// Cleared every jumping step so the takeoff block cannot repeat.
			JumpPressed = false;
		}
	}
	
	public void UpdateGameStatus(){
		
	}
	
	public override void OnLapCompleted() {
		base.OnLapCompleted();
		Debug.Log("lapcompleted :: "+lapNumber);
		//---To show a message
		if(lapNumber==2 && null!=particleMgr.Lap2) {
			MessageProperties msgProp=new MessageProperties();
			TextList.GetString(AppStrings.MSG_LAP_2, ref msgProp.msg);
			msgProp.endFntSize=100;
			//---Default values are appropriate for the given message.
			if(null!=ApplicationManager.appMng &&
				null!=ApplicationManager.appMng.textDisplay) {
					ApplicationManager.appMng.textDisplay.displayMessage(msgProp);
				}
		}
		if(lapNumber==3 && null!=particleMgr.LastLap) {
			MessageProperties msgProp=new MessageProperties();
			TextList.GetString(AppStrings.MSG_FINAL_LAP, ref msgProp.msg);
			msgProp.endFntSize=100;
			//---Default values are appropriate for the given message.
			if(null!=ApplicationManager.appMng &&
				null!=ApplicationManager.appMng.textDisplay) {
					ApplicationManager.appMng.textDisplay.displayMessage(msgProp);
				}
		}
		// Passing lap 3 finishes the race; Update plays the finish sequence once the dino is
		// grounded.
		if(lapNumber>3) {
			raceCompleted = true;
			//-----
			//---Don't play the win effect, the win effect should be played when the
			//---dino reaches the end node.
			bRaceOver = true;
			//-----
			
			//---Update the user's record
			if(null!=PlayerProfile.profile) {
				PlayerStatus status=PlayerProfile.profile.playerStatus;
				status.crystalPicked=CrystalsCollected;
				// myRacePosition is zero-based, so position 0 is stored as finishedAt 1.
				status.finishedAt=myRacePosition+1;
				status.bestLapTime=bestLapTime;
				status.gameDuration=totalTime;
				status.raceCompleted=true;
				status.dinoTyp = dinoType;
				PlayerProfile.profile.OnGameCompleted();
				// Lap timing stops only when a profile exists.
				updateLapTime = false;
			}
			//---Update the user's record : end
		}
	}
	
	private void ChangeCamera(){
		// Switches from the follow camera to an orbit camera around this dino, initialising the
		// orbit before enabling it.
		if(null!=camera) {
			//----Dont do this changes here , not a good architectural design.
			camera.GetComponent<ThirdPersonCamera_DC>().enabled=false;
			//----
			camera.GetComponent<OrbitCamera_DC>().LookAtTransform = transform;
			camera.GetComponent<OrbitCamera_DC>().Initialize();
			camera.GetComponent<OrbitCamera_DC>().enabled=true;
		}
	}
	
	private bool lastIsWrongDir = false;
	private float wrongDirStartTime = 0.0f;
	private bool reSpawn = false;
	private float wrongDirWaitDuration = 2.0f;
	
	public void CheckForWrongDirection() {
		// Edge detection: the start time is stamped only when wrong direction begins, not on every
		// frame of it.
		if(lastIsWrongDir != isInWrongDirection) {
			if(isInWrongDirection) {
				wrongDirStartTime = Time.time;
			}
			lastIsWrongDir = isInWrongDirection;
		}
		// After 2 s of continuous wrong direction, the dino is placed back on the path: index 1
		// targets the side path, 0 the main one.
		if(isInWrongDirection && ((wrongDirStartTime+wrongDirWaitDuration) < Time.time)) {
			
			reSpawn=true;
			int pathIndex = 0;
			if(currState == Controller.PathState.ON_SIDE_PATH)
				pathIndex = 1;
			
			//---Just raycast down to neareset ground.
			CapsuleCollider capCollider = GetComponent("CapsuleCollider") as CapsuleCollider;
			// Raised by half the capsule radius above the ground hit, or by 2 when there is no
			// capsule.
			float capsuleRadius = 2.0f;
			if(capCollider!=null){
				capsuleRadius=capCollider.radius * 0.5f;
			}
			RaycastHit hitInfo;
			// Casts down from 1000 units above the target point. With no hit nothing changes and
			// reSpawn stays true, so the next frame tries again.
			Vector3 sPoint = new Vector3(targetPoint[pathIndex].x,targetPoint[pathIndex].y+1000.0f,targetPoint[pathIndex].z);
			if(Physics.Raycast(sPoint,-Vector3.up,out hitInfo)){
				pointOnLine[0]=Vector3.zero;
				pointOnLine[1]=Vector3.zero;
				//---Snap to terrain
				transform.rotation =
					Quaternion.LookRotation(targetDir[pathIndex],Vector3.up);
				transform.position =
					new Vector3(hitInfo.point.x,hitInfo.point.y+capsuleRadius,hitInfo.point.z);
				// Zero target speed becomes MinSpeed on the next running physics step because of
				// the clamp there.
				reqSpeed=0;
				if(null!=rigidbody) {
					rigidbody.velocity = Vector3.zero;
				}
				//---Snap to terrain
				isInWrongDirection = reSpawn = false;
				forceNextPoint=true;
				distanceToNextNode = 0.0f;
			}
		}
		
	}
	
	/// <summary>
	/// The same ground snap as the wrong-direction respawn, but immediate, run when an "OutOfRange"
	/// object is hit.
	/// </summary>
	public void RespawnOnOutOfRange() {
					
		reSpawn=true;
		int pathIndex = 0;
		if(currState == Controller.PathState.ON_SIDE_PATH)
			pathIndex = 1;
		
		//---Just raycast down to nearest ground.
		CapsuleCollider capCollider = GetComponent("CapsuleCollider") as CapsuleCollider;
		float capsuleRadius = 2.0f;
		if(capCollider!=null){
			capsuleRadius=capCollider.radius * 0.5f;
		}
		RaycastHit hitInfo;
		Vector3 sPoint = new Vector3(targetPoint[pathIndex].x,targetPoint[pathIndex].y+1000.0f,targetPoint[pathIndex].z);
		if(Physics.Raycast(sPoint,-Vector3.up,out hitInfo)){
			pointOnLine[0]=Vector3.zero;
			pointOnLine[1]=Vector3.zero;
			//---Snap to terrain
			transform.rotation =
				Quaternion.LookRotation(targetDir[pathIndex],Vector3.up);
			transform.position =
				new Vector3(hitInfo.point.x,hitInfo.point.y+capsuleRadius,hitInfo.point.z);
			reqSpeed=0;
			if(null!=rigidbody) {
				rigidbody.velocity = Vector3.zero;
			}
			//---Snap to terrain
			isInWrongDirection = reSpawn = false;
			forceNextPoint=true;
			distanceToNextNode = 0.0f;
		}
		Debug.Log("Respawn after out of range ");
	}
	
	// Update is called once per frame
	public override void Update () {
		
		// The boost effect is updated before base.Update, then the state machine and
		// wrong-direction check run.
		PlayBoostEffect();
		base.Update();
		
		PlayerStateMachine();
		
		//---Check if dino is going in wrong direction for very long time.
		CheckForWrongDirection();
		//---Dino wrong direction check completed.
		
		if(Application.isEditor && Input.GetKey(KeyCode.F)){
				m_LapTime = 100;
				PlayerProfile.profile.playerStatus.beatenOwnRecord = true;
				 lapNumber = 3;
				 myRacePosition=0;
				 CrystalsCollected=200;
				OnLapCompleted();
		}
		
		// Grace period: within NoGroundCheckTime of leaving terrain, isGrounded is forced false
		// each frame.
		if(offGround &&
			(Time.time-UngroundedInstant) < NoGroundCheckTime) {
			isGrounded=false;
		}
		
		// The finish sequence waits until the dino is grounded and running, then runs once. Making
		// the body kinematic also skips the force blocks in FixedUpdate guarded by isKinematic.
		if(raceCompleted && isGrounded && m_currentPlayerState == EDinoPlayerState.eDinoPlayerState_running ) {
			reqSpeed = 0.0f;
			isBoostOn = false;
			
			animation.Play(IDLE,PlayMode.StopAll);
			_DriverTransform.animation.Play(IDLE,PlayMode.StopAll);
			rigidbody.isKinematic = true;
			
			Vector3 firePos = GameObject.Find("Race_End_Explosion_Position").transform.position;
			if(particleMgr.Race_End_Explosion != null) {
				GameObject firework = (GameObject)Instantiate( particleMgr.Race_End_Explosion ,
					firePos , Quaternion.identity );
			}
			
			ChangeCamera();
			// finishedAt was written in OnLapCompleted; 1 shows the win message, anything else the
			// finished message.
			if(PlayerProfile.profile.playerStatus.finishedAt==1 &&
				null!=particleMgr.RaceWon) {
				
				MessageProperties msgProp=new MessageProperties();
				TextList.GetString(AppStrings.MSG_WIN_MESSAGE, ref msgProp.msg);
				msgProp.endFntSize=100;
				//---Default values are appropriate for the given message.
				if(null!=ApplicationManager.appMng &&
					null!=ApplicationManager.appMng.textDisplay) {
						ApplicationManager.appMng.textDisplay.displayMessage(msgProp);
					}
			}
			else {
				MessageProperties msgProp=new MessageProperties();
				TextList.GetString(AppStrings.MSG_RACE_FINISHED, ref msgProp.msg);
				msgProp.endFntSize=100;
				//---Default values are appropriate for the given message.
				if(null!=ApplicationManager.appMng &&
					null!=ApplicationManager.appMng.textDisplay) {
						ApplicationManager.appMng.textDisplay.displayMessage(msgProp);
					}
			}
			
			// Cleared so the sequence does not repeat.
			raceCompleted = false;
		}
	}
	private void PlayerStateMachine() {
		// Crouch returns to running in the same frame. RunnigAnimationController runs before Move,
		// and Move clears and sets the turn flags, so the run animation reflects the previous
		// frame's turn.
		switch(m_currentPlayerState){
			case EDinoPlayerState.eDinoPlayerState_idle:
				StartGame();
				break;
			case EDinoPlayerState.eDinoPlayerState_running:
				CrouchAnimationController();
				RunnigAnimationController();
				Move();
				break;
			case EDinoPlayerState.eDinoPlayerState_jumping:
				JumpAnimationController();
				Move();
				break;
			case EDinoPlayerState.eDinoPlayerState_crouching:
				Crouch();
				break;
		}
	}
	
	private void StartGame() {
		bool bStart=false;
		// Without SetupGame the race starts immediately; otherwise only in RACE_STARTED or
		// RACE_RUNNING.
		if(null!=SetupGame.setupGame) {
			bStart = ( SetupGame.setupGame.rm.raceState == RACE_STATES.RACE_STARTED ||
				SetupGame.setupGame.rm.raceState == RACE_STATES.RACE_RUNNING );
		}
		else {
			bStart=true;
		}
		if(bStart) {
			m_currentPlayerState = EDinoPlayerState.eDinoPlayerState_running;
			//---Update LapTime
			updateLapTime = true;
			if(updateLapTime) {
				GameStartTime = lapStartTime = Time.time;
			}
		}
	}
	
	private void JumpAnimationController() {
		// The crossfade is reissued every frame during takeoff, and jumpStartDuration counts its
		// time.
		if( jumpState == 1 ) {
			animation.CrossFade(JUMP_START, 0.2f);
			
			if(_DriverTransform!=null){
				_DriverTransform.animation.CrossFade(JUMP_START, 0.2f);
			}
			
			jumpStartDuration += Time.deltaTime;
		}
		else if(jumpState == 2) {
		}
	}
	
	private void InAirAnimationController() {
		jumpState = 2;
	}
	
	private void Crouch() {
		// Each call starts its own coroutine. A second crouch before the first ends starts
		// another, and the first still restores the collider at its own deadline.
		isCrouching = true;
		StartCoroutine(ChangeCollider(TimeToCrouch));
        m_currentPlayerState = EDinoPlayerState.eDinoPlayerState_running;
	}
	
	float crouchStartTime = 0.0f;
	
	private IEnumerator ChangeCollider(float forTime) {
		if(crouchDelegate != null){
			crouchDelegate(isCrouching);
		}
		// The crouch shape uses radius 2 and centre height 2, replaced after forTime seconds by
		// the values from Awake.
		DinoCollider.radius = 2.0f;
		DinoCollider.center = new Vector3(DinoCollider.center.x,2.0f,DinoCollider.center.z);
		crouchStartTime = Time.time;
		yield return new WaitForSeconds(forTime);
		isCrouching = false;
		DinoCollider.radius = colliderPrevRadius;
		DinoCollider.center = new Vector3(DinoCollider.center.x,colliderPrevYOffSet,DinoCollider.center.z);
		if(crouchDelegate != null){
			crouchDelegate(isCrouching);
		}
	}
	
	private bool turningRight = false;
	private bool turningLeft = false;
	
	private void Move() {
		
		// Cleared each call so only this frame's input marks a turn.
		turningLeft = turningRight = false;
		
		//---If the dino has finished its race., then it should not turn.
		if(lapNumber>3) {
			return;
		}
		
		if(isGrounded){
			float vertVal = Input.GetAxis("Vertical");
			vertVal = 0.6F;
			if(!bDisableAction && !GameManager.stopGameUpdate) {
				// Presses with the pointer within 100 pixels of the screen top are ignored; Unity
				// measures mousePosition.y from the bottom.
				if(Input.mousePosition.y < Screen.height-100.0f) {
					if(Input.GetKeyDown(KeyCode.Space) 
						|| Input.GetKeyDown(KeyCode.RightShift)
						|| Input.GetMouseButtonDown(0)) {
						// Inside a Crouch_01 trigger (bCrouch set in OnTriggerStay), the press
						// crouches instead of jumping.
						if(bCrouch) {
							m_currentPlayerState = EDinoPlayerState.eDinoPlayerState_crouching;
						}
						else {
							m_currentPlayerState = EDinoPlayerState.eDinoPlayerState_jumping;
							JumpPressed = true;
						}
					}
					else if(Application.isEditor && Input.GetKeyDown(KeyCode.C)) {
						m_currentPlayerState = EDinoPlayerState.eDinoPlayerState_crouching;
					}
				}
			}
		}
		
		// Turning needs a positive target speed. Keyboard and tilt are checked separately, so both
		// pointing right rotate twice in one frame. Tilt has a ±0.1 dead zone.
		if(reqSpeed > 0.0F){
			if(Input.GetAxis("Horizontal") > 0.0F){
				transform.Rotate(0,TurnSpeed * Time.deltaTime,0);
				turningRight = true;
			}
			else if(Input.GetAxis("Horizontal") < 0.0F){
				transform.Rotate(0, -TurnSpeed * Time.deltaTime,0);
				turningLeft = true;
			}
			float maxAccel = 0.1f;
			float minAccel = -0.1f;
			if(Input.acceleration.x < minAccel){
				transform.Rotate(0,-TurnSpeed*Time.deltaTime,0);
				turningLeft = true;
			}
			else if(Input.acceleration.x > maxAccel){
				transform.Rotate(0,TurnSpeed*Time.deltaTime,0);
				turningRight = true;
			}
		}
	}
	
	float mapAccelromter(float inValue){
		// Worked value: input 0.59 gives −0.4 × 0.5 = −0.2.
		float retValue = (-0.4f * (inValue - 0.09F)/1.0f);
		retValue = retValue;
		return retValue;
	}
	
	private void RunnigAnimationController() {
		// Priority is right turn, left turn, running above 1.5, then idle, where the run clips
		// fade to zero weight over 0.3 s.
		if(!isCrouching && !isBraking) {
			if(turningRight ) {
				animation.Blend(RUN_RIGHT, 0.9f, 0.3f);
				if(_DriverTransform!=null){
					_DriverTransform.animation.Blend(RUN_RIGHT, 0.9f, 0.3f);
				}
			}
			else if(turningLeft ){
				animation.Blend(RUN_LEFT, 0.9f, 0.3f);
				if(_DriverTransform!=null){
					_DriverTransform.animation.Blend(RUN_LEFT, 0.9f, 0.3f);
				}
			}
			else if(currSpeed > 1.5f){
				animation.CrossFade(RUN);
				if(_DriverTransform!=null){
					_DriverTransform.animation.CrossFade(RUN);
				}
			}
			else {
				animation.CrossFade(IDLE);
				animation.Blend(RUN, 0, 0.3f);
				animation.Blend(BREAK_RUN, 0, 0.3f);
				animation.Blend(RUN_LEFT, 0, 0.3f);
				animation.Blend(RUN_RIGHT, 0, 0.3f);
				
				if(_DriverTransform!=null){
					_DriverTransform.animation.CrossFade(IDLE);
					_DriverTransform.animation.Blend(RUN, 0, 0.3f);
					_DriverTransform.animation.Blend(BREAK_RUN, 0, 0.3f);
					_DriverTransform.animation.Blend(RUN_LEFT, 0, 0.3f);
					_DriverTransform.animation.Blend(RUN_RIGHT, 0, 0.3f);
				}
			}
		}
	}
	
	float jumpStartDuration = 0.0f;
	
	private void CrouchAnimationController(){
		// The duck animation is kept off once the race is over.
		if(isCrouching && !bRaceOver){
			animation.CrossFade(DUCK_RUN,CrouchBlendTime);
			if(_DriverTransform != null){
				_DriverTransform.animation.CrossFade(DUCK_RUN,CrouchBlendTime);
			}
		}
		
	}
	
	private IEnumerator SetCameraShakeTime(float forTime){
		// Clears the collision flag after the given delay.
		yield return new WaitForSeconds(forTime);
		DinoCollision = false;		
	}
	
	public float GetRemainingRaceDistance() {
		//if raceManager==null, no point in finding total race distance.
		//or if the dino has finished the race, we are not interested in the value
		if(null!=mainPath && lapNumber<=3) {
			float totalRemainingDist =
				mainPath.distances[0]*(3-lapNumber);
			totalRemainingDist += (distanceToNextNode + distanceToEndNode);
		
			return totalRemainingDist;
		}
		return 0.0f;
	}
	
	void OnCollisionEnter(Collision collision) {
		// Collision callbacks do nothing while this component is disabled.
		if(!enabled) { return; }
		if(collision.gameObject.name.Contains("OutOfRange")) {
			RespawnOnOutOfRange();
			return;
		}
		
		// Terrain contact only counts here when the dino is off the ground and jumping.
		if(collision.gameObject.name == "Terrain") {
			if(!offGround || m_currentPlayerState != EDinoPlayerState.eDinoPlayerState_jumping) {
				return;
			}
		}
		
		// Other Controllers fire collisionDelegate with the impact magnitude here and again with
		// 0.5 below, so such a hit reports twice.
		Controller contObj=collision.gameObject.GetComponent<Controller>();
		if(null!=contObj && null!=collisionDelegate) {
			collisionDelegate(collision.impactForceSum.magnitude);
		}
		
		// Hitting "trunks2" plays the hurt clip on layer 10 and reports 1.0.
		if(collision.gameObject.name == "trunks2") {
			animation.CrossFade("hurt_up_01");
			if(_DriverTransform!=null){
				_DriverTransform.animation.CrossFade("hurt_up_01");
			}
			if(null!=collisionDelegate) {
				collisionDelegate(1.0f);
			}
		}
		else if(null!=collision.gameObject.GetComponent<Controller>() && null!=collisionDelegate) {
			collisionDelegate(0.5f);
		}
	}
	
	
	void OnCollisionStay(Collision collision) {
		
		if(!enabled) { return; }
		
		// Terrain contact marks the dino grounded on every contact step and re-enables any ignored
		// collider.
		if (collision.gameObject.name == "Terrain") {
			offGround = false;
			isGrounded = true;
			
			//---If there is an object with which ignore collision, then clear it.
			if(null!=collider && null!=lastCollider) {
				Physics.IgnoreCollision(lastCollider, collider, false);
				lastCollider = null;
			}
			//---If there is an object with which ignore collision, then clear it. : end
		}
		else {
			//---Spark sytem
			if(null!=particleMgr.SparkParticle && null!= collision.gameObject.GetComponent<Controller>()){
				Instantiate(particleMgr.SparkParticle, collision.contacts[0].point, Quaternion.identity);
			}
			Controller otherCont=collision.gameObject.GetComponent<Controller>();
			if(null!=otherCont) {
				Vector3 dirToOtherDino=(otherCont.transform.position-transform.position).normalized;
				// A negative dot product means the other dino is behind, so this one gains 2; one
				// ahead costs 2. The floor then applies: reqSpeed 16 hit from ahead drops to 14,
				// then rises to 15.
				float otherDinoForward=Vector3.Dot(transform.forward, dirToOtherDino);
				if(otherDinoForward < 0.0f) {
					reqSpeed+=2.0f;
				}
				else {
					reqSpeed-=2.0f;
				}
				if(reqSpeed < otherDinoHitMinSpeed) {
					reqSpeed = otherDinoHitMinSpeed;
				}
				
				//---If there is no ground collision, then ignore the collision.
				if( !isGrounded && null!=collider && null!=collision.collider) {
					if(null!=lastCollider) {
						Physics.IgnoreCollision(lastCollider, collider, false);
						lastCollider = null;
					}
					else {
						Physics.IgnoreCollision(collider, collision.collider);
						lastCollider = collision.collider;
					}
				}
				//---If there is no ground collision, then ignore the collision. : end
			}
			else {
				//---Adjust the dir of movement again.
				if(currState == PathState.ON_SIDE_PATH) {
					transform.rotation =
						Quaternion.LookRotation(
							Vector3.Lerp(transform.forward,targetDir[1],0.09f)
							);
				}
				else if(currState == PathState.ON_MAIN_PATH) {
					transform.rotation =
						Quaternion.LookRotation(
							Vector3.Lerp(transform.forward,targetDir[0],0.05f)
							);
				}
				reqSpeed -= 0.1f;
				if(reqSpeed < 0)
					reqSpeed=0.0f;
				
				//---If there is an object with which ignore collision, then clear it.
				if(null!=collider && null!=lastCollider) {
					Physics.IgnoreCollision(lastCollider, collider, false);
					lastCollider = null;
				}
				//---If there is an object with which ignore collision, then clear it. : end
			}
		}
		
	}
	
	void OnCollisionExit(Collision collision) {

		if(!enabled) { return; }
		
		if (collision.gameObject.name == "Terrain") {
			// Leaving terrain starts the grace period read in Update.
			offGround = true;
			UngroundedInstant=Time.time;
		}
   }
	
	bool bCrouch = false;
	bool bSmokeParAct = false;
	public override void OnTriggerStay(Collider other) {
		if(!enabled) { return; }
		
		base.OnTriggerStay(other);
		// bCrouch is set only while moving inside Crouch_01, and any trigger exit clears it.
		if(other.gameObject.name == "Crouch_01" && reqSpeed>0.0f) {
			bCrouch = true;
		}
		//---Dust thingy: START
		if(lapNumber==3 && other.gameObject.name.Contains("Race_End") && !bSmokeParAct) {
			Vector3 smokePos = GameObject.Find("Smoke_Spawn_Position_00").transform.position;
			Vector3 smokePos2 = GameObject.Find("Smoke_Spawn_Position_01").transform.position;
			if(particleMgr.Race_End_Smoke != null){
				Instantiate(particleMgr.Race_End_Smoke,smokePos,Quaternion.Euler(-90,0,0));
				Instantiate(particleMgr.Race_End_Smoke,smokePos2,Quaternion.Euler(-90,0,0));
			}
			bSmokeParAct = true;
		}
		//---Dust thingy: END
	}
	
	void OnTriggerEnter(Collider other) {
		if(!enabled) { return; }
		
		// Entry goes through the base TriggerEnter method, not OnTriggerEnter.
		base.TriggerEnter(other);
	}
	
	void OnTriggerExit(Collider other) {
		if(!enabled) { return; }
		
		base.OnTriggerExit(other);
		bCrouch=false;
	}
}
