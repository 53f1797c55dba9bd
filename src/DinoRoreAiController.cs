/*
 * Drives a computer-controlled racing dinosaur: once the race starts it runs forward, tilts to
 * match the ground slope, jumps by a physics impulse and lands when its vertical speed is low.
 * Hitting a rock stops it until the player comes near, and raising the arena switch flag hands it
 * over to a showdown component. Each Update runs the player state machine and the base update,
 * then publishes the head node's transform in a static field that HitTarget moves toward.
 * ChangeState is the single path between move states, and it cross-fades the matching clip from
 * m_animation.
 */
using UnityEngine;
/// <summary>
/// Dino rore ai controller.
/// </summary>
public class DinoRoreAiController : DinoController{
	public  enum DinoMoveState{ Idle=0, Run, Slide,JumpIn,JumpOut, Roar,Hurt,  max_Count }
	private enum DinoAnimState{ None=0, Idle, Run, Rore, JumpIn, JumpOut , Die, Hurt , Slide}
    public  enum DinoPickups{Gem=0,Nikko,Twitch,Spike}
 	private Animation m_AnimationController;
    private Vector3 m_moveDirection;
// state of the player
 	private DinoMoveState m_CurrStae;
    private RaycastHit hit;
 	public bool IsanimatedMove;
   	public GameObject RoarScanner;
	public   QuadBez JumpCurve=null;
  	private PlatformCamera 	m_CameraController;
    private Vector3 jumpStartPos;
	/// <summary>
	/// Indexed by (int)DinoMoveState; the seven slots cover Idle through Hurt, and Start fills
	/// them, with Slide reusing the run clip.
	/// </summary>
	public string[] m_animation = new string[7];
	private float timer;
	/// <summary>
	/// Static, so one jump flag is shared by every instance; while it is true, UpdateOnProgress
	/// neither tilts nor translates the dino and physics carries it.
	/// </summary>
	public static bool jumping=false;
	private float startTime;
    // Stop the dino once the game over (no update call)
    public static bool stopUpdate=false;
	private Vector3 m_forwardDirection;
	/// <summary>
	/// Written every frame from the head node so HitTarget can move objects toward it; Start sets
	/// it to null first.
	/// </summary>
	public static Transform AiTransform;
	private GameObject Player;
	private bool isGameStarted;
	private float groundDist;

	public override void Start () 
	{
		hasPath=false;
		StublePlayer=false;
		StubleStartTime=0f;
        stopUpdate = false;


        
        m_animation[(int) DinoMoveState.Idle		]=IDLE;
        m_animation[(int) DinoMoveState.Run			]=RUN;
        m_animation[(int) DinoMoveState.Slide		]=RUN;
        m_animation[(int) DinoMoveState.JumpIn		]=JUMP_START;
        m_animation[(int) DinoMoveState.JumpOut		]=JUMP_END;
		m_animation[(int) DinoMoveState.Hurt		]="hurt_up_01";
        m_animation[(int) DinoMoveState.Roar     	]="roar_Ext_01";

        
		m_Speed=20.4f;
        m_moveDirection = transform.forward;
		ChangeState(DinoMoveState.Idle);
	    // The animation component is fetched after the ChangeState(Idle) call above, so that call
	    // skips the cross-fade behind OnstateChanged's null check.
	    m_AnimationController =gameObject.GetComponent<Animation>();
		m_CameraController	=gameObject.GetComponent<PlatformCamera>();
	
		JumpCurve=new QuadBez(new Vector3(0f,0f,0f), new Vector3(0f,0f,0f), new Vector3(0f,0f,0f));
		m_forwardDirection=new Vector3(0f,0f,1f);

        AiTransform=null;
		base.Start();
		// Update reads Player.transform every frame, so the hierarchy must contain a node named
		// head_J.
		Player=FindChildNode("head_J");
	}
	
	public void UpdateProperties(SetupGame   setupGame , ref DR_SpawnPoint spwPoint)
	{
	
	}
		
	///<sumumary>
	/// Starts running once the race has started
	/// </sumumary>
	private void StartGame()
	{
	bool bValue=false;
	// Without a SetupGame instance the dino starts at once; otherwise it waits until the race
	// manager reports started or running, and PlayerStateMachine retries each frame while idle.
	if(SetupGame.setupGame !=null)
		bValue=  SetupGame.setupGame.rm.raceState == RACE_STATES.RACE_STARTED || SetupGame.setupGame.rm.raceState == RACE_STATES.RACE_RUNNING;
	else 
		bValue=true;
	if(bValue==true)
	{
		m_currentPlayerState=EDinoPlayerState.eDinoPlayerState_running;
		updateLapTime=true;
		GameStartTime=lapStartTime=Time.time;
        	isGameStarted = true;
	}
	}
	public void CheckGameOver()
	{
		// Editor-only shortcut: pressing F forces the game-ended state.
		if( Application.isEditor &&  Input.GetKeyDown(KeyCode.F))
		{
			m_currentPlayerState=EDinoPlayerState.eDinoPlayerState_gameEnded;
		}
	}
	
	///<sumumary>
	/// Player State Machine 
	/// </sumumary>
	public override void PlayerStateMachine()
	{
		switch(m_currentPlayerState)
		{
		case EDinoPlayerState.eDinoPlayerState_idle:
					StartGame();
				break;
		case EDinoPlayerState.eDinoPlayerState_running:
			if(isGameStarted)
				{
					CheckGameOver();    
					UpdateOnProgress();
					m_LapTime+=Time.deltaTime;
        		}
			break;
		case EDinoPlayerState.eDinoPlayerState_gameEnded:
			// This case is reached every frame after the game ends, and the flag makes OnGameOver
			// run just once.
			if(isGameOverForFirst)
			{	
				OnGameOver();
				isGameOverForFirst=false;
			}
			break;
		default:
			break;
		}
	}
	bool StublePlayer;
	float StubleStartTime;

	public void UpdateOnProgress()
	{
		// After a rock hit the dino stands still (OnCollisionEnter sets speed 0) until the player
		// is within 30 units, then it resumes running at 20.
		if (StublePlayer) 
		{
			if(Vector3.Distance(gameObject.transform.position,DinoRoreController.PlayerTransform.position)<30)
			{
				StublePlayer=false;
				
				ChangeState(DinoMoveState.Run);
				m_Speed=20f;
			}
			StubleStartTime+=Time.deltaTime;
		}
		
		if(!jumping)
		{
		// calculateSlope returns radians, 57.29578 converts them to degrees, and its negation
		// cancels the one here: a ground normal with z 0.5 gives asin 0.5236 rad, returned as
		// -0.5236, so the target is +30 degrees about X. Slerp by 0.05 closes 5% of the remaining
		// angle each frame.
		TargetRot=Quaternion.AngleAxis(calculateSlope()*57.29578f*-1f,new Vector3(1f,0f,0f));
		finalRot=Quaternion.Slerp(transform.rotation,TargetRot,0.05f);
		transform.rotation=finalRot;
		}

		// An idle dino is switched to running, which also covers the Idle state set after a
		// respawn.
		if(m_CurrStae ==  DinoMoveState.Idle)
		{
			ChangeState(DinoMoveState.Run);
		}
        if (!jumping)
        {
            // Moves m_Speed units per second along m_moveDirection; skipped during jumps.
            transform.Translate(m_moveDirection * m_Speed * Time.deltaTime);
        }
	}
    

    Quaternion finalRot=Quaternion.identity;
    Quaternion TargetRot=Quaternion.identity;
    bool isGameOverForFirst=true;
	///<sumumary>
	/// one time event when the game over about to start 
	/// state will be changed to game over. 
	/// Accessibility Mode   : public
	/// </sumumary>
	public void OnGameOver()
	{
	}
	
	///<sumumary>
	/// This methodClass - State machine of the local player and updation of animation data.
	/// Accessibility Mode   : Private
	/// override :   DinoController
	/// </sumumary>
	public override void  Update()
	{
        // stopUpdate halts the racing logic, but the arena switch check below still runs.
        if (!stopUpdate)
        {
            PlayerStateMachine();
            base.Update();
			AiTransform=Player.transform;
        }

        // When the arena flag is raised, the dino jumps to the showdown AI pose, starts its roar,
        // gains AiShowDownComponents and disables this script; clearing the flag stops the switch
        // from happening again.
        if (swicthTobattleArena.Switchtobatlearena)
        {
            gameObject.transform.position = ShowdownInit.m_AiPos.position;
            gameObject.transform.rotation = ShowdownInit.m_AiPos.rotation;
            ChangeState(DinoMoveState.Roar);
            gameObject.AddComponent<AiShowDownComponents>();
            this.enabled = false;
            swicthTobattleArena.Switchtobatlearena = false;
        }
	}
	void FixedUpdate()
	{
       // An extra constant downward force of 20 keeps the body pressed to the ground, except while
       // respawning.
       if ( ReSpawn.IsAiInRespaawnState() == false)
       {
           rigidbody.AddForce(Vector3.down * 20f);
       }
 
        
    }

	private void ChangeState( DinoMoveState   estate)
	{
		// Repeating the current state does nothing, except for JumpIn, so OnstateChanged runs
		// again for each new jump.
		if( m_CurrStae!=  estate || estate== DinoMoveState.JumpIn)
		{
			m_CurrStae=estate;
			OnstateChanged(m_CurrStae);
		}
	}
	///<sumumary>
	///  we need to modify the player animation based on state 
	///  Accessibility Mode   :	private
	/// </sumumary>
	private void  OnstateChanged( DinoMoveState estate)
	{
		if(m_AnimationController)
		{
			// The clip is looked up by state index; the one-shot states below set their clip to
			// WrapMode.Once so it stops after one play.
			m_AnimationController.CrossFade(m_animation[(int)m_CurrStae]);
		}
		switch(estate)
		{
		case DinoMoveState.Idle:
			break;
		case DinoMoveState.Run:
			break;	
		case DinoMoveState.JumpIn:
			m_AnimationController [m_animation[(int)m_CurrStae]].wrapMode = WrapMode.Once;
		break;
		case DinoMoveState.JumpOut:
			m_AnimationController [m_animation[(int)m_CurrStae]].wrapMode = WrapMode.Once;
			break;
		case DinoMoveState.Roar:
			m_AnimationController [m_animation[(int)m_CurrStae]].wrapMode = WrapMode.Once;
			break;
		case DinoMoveState.Hurt:
			m_AnimationController [m_animation[(int)m_CurrStae]].wrapMode = WrapMode.Once;
			break;
		}
	}
	public void ReleaseJump()
	{
        // Ends a jump: zeroes velocity, clears the shared jumping flag and restores a forward move
        // direction before running again.
        m_CameraController.ChaangeCameraMode(PlatformCamera.CameraModes.NORMAL);
		gameObject.GetComponent<Rigidbody>().velocity=new Vector3(0,0,0);
		jumping=false;
		timer=0f;	
		m_moveDirection.y=0f;
		IsanimatedMove=false;
		m_moveDirection = transform.forward;
        ChangeState(DinoMoveState.Run);
	}
	///<sumumary>
	/// Moves the dino upwards and forwards with a jump force.
	/// Animation state will be transited to jump.
	///  Accessibility Mode   :public
	/// </sumumary>
public	void  InitiateJump ()
	{	
       	ChangeState(DinoMoveState.JumpIn);
		jumpStartPos =transform.position;

        // VelocityChange ignores mass. Local up plus forward is added to a fixed world offset;
        // when facing world +Z this gives (0,1,0)+(0,0,1)+(0,20,17) = (0,21,18).
        Vector3 ForceAdd=transform.up+transform.forward; 
        ForceAdd+= new Vector3(0f,20f,17f);
      	gameObject.GetComponent<Rigidbody>().AddForce(ForceAdd , ForceMode.VelocityChange);

		startTime=0f;
		jumpStartPos=transform.position;
		jumping=true;
		timer=0f;
	}
	
	void Rore()
	{
      
	}
	void  OnCollisionEnter ( Collision collision  )
	{
	
	if(collision.gameObject.name.Contains("NicoRockPrefab_DR"))
		{
		StublePlayer=true;
		StubleStartTime=0f;
		m_Speed=0f;
		ChangeState(DinoMoveState.Hurt);	
		Destroy(collision.gameObject);
		}
		// Any contact with a vertical speed under 4 counts as a landing.
		if(jumping==true)
		{
			if(rigidbody.velocity.y<4)
			{
				ReleaseJump();
			}
		}

		if(m_currentPlayerState == EDinoPlayerState.eDinoPlayerState_running )
		{ 
			// Touching a respawn object moves the dino to its AI respawn point with zero velocity;
			// ReleaseJump switches to Run, and UpdateOnProgress turns the following Idle back into
			// Run.
			if( collision.gameObject.GetComponent<ReSpawn>())
			{
                gameObject.GetComponent<Rigidbody>().velocity=new Vector3(0,0,0);
                transform.position = collision.gameObject.GetComponent<ReSpawn>().GetAiRespwanPint().position;
					ReleaseJump();
                    ChangeState(DinoMoveState.Idle);
			}

			if(ReSpawn.IsAiInRespaawnState()== false && jumping==true && rigidbody.velocity.y<4)
			{
				ReleaseJump();
			}
		
		}
		
	}
	///<summary>
	/// calculates the slope of the ground below
	/// </summary>
float calculateSlope()
	{
		// The ray starts 2 units above the pivot so ground just under the pivot is still hit; the
		// result is minus the arcsine of the hit normal's Z component, in radians.
		Vector3 rayOrigin =transform.position+Vector3.up*2;
		Physics.Raycast(rayOrigin,Vector3.down,out hit);
		return  -1*(Mathf.Asin(hit.normal.z));
	}
	
	
	///<sumumary>
	/// Find a node in the hier
	///
	/// Accessibility Mode   :
	///
	///</sumumary>
GameObject FindChildNode(string nodename)
	{
	// GetComponentsInChildren includes this object's own transform; the first name match in that
	// order wins, and null is returned when none matches.
	Transform[] ts = gameObject.GetComponentsInChildren<Transform>();
	foreach (Transform t in ts) 
	{
		if(t.name==nodename)
			return t.gameObject;
	}
		 	return null;		
	}
}
