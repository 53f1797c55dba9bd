/*
 * Drives the player dinosaur through a race. PlayerStateMachine, run from Update, waits for the
 * race to start, then each frame moves the dino along its direction, tilts it to the ground slope,
 * and reads taps and swipes to jump or roar. Movement is tracked as a DinoMoveState whose changes,
 * made only through ChangeState, cross-fade the matching clip in m_animation. A jump begins with
 * an upward velocity change and ends in ReleaseJump on the next collision or respawn, with the
 * static jumping flag blocking new input in between. Health is static and shared with pickups
 * through RefillHealth and GetPlayerHealth, and reaching zero ends the game as a loss.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Timers;

public class DinoRoreController : DinoController
{
    //Dino Pickups
    public enum DinoPickups { Gem = 0, Nikko = 1, Twitch = 2, Spike = 3 }

    //Parts
    GameObject Par_01;
    GameObject Par_02;

    //Dino COntroller components
    Animation m_AnimationController;
    Vector3 m_moveDirection = Vector3.zero;
    private enum DinoAnimState { None, Idle, Run, Rore, JumpIn, JumpOut, Die, Slide, Hurt}
    public enum DinoMoveState { Idle = 0, Run, Slide, JumpIn, JumpOut, Dead, Roar , Hurt, max_Count }
    
    /// <summary>
    /// Current move state; only ChangeState writes it, and UpdateOnProgress switches on it each
    /// frame.
    /// </summary>
    DinoMoveState m_CurrStae;
    /// <summary>
    /// Static so other scripts can read it; true from InitiateJump until ReleaseJump, and while
    /// true tap input is ignored.
    /// </summary>
    public static bool jumping = false;
    RaycastHit hit;

    /// <summary>
    /// Clip names indexed by (int)DinoMoveState; the eight slots cover Idle (0) through Hurt (7),
    /// so max_Count equals the length.
    /// </summary>
    public string[] m_animation = new string[8];
    
    /// <summary>
    /// When true, the JumpIn state places the dino on JumpCurve instead of letting the rigidbody's
    /// jump impulse move it.
    /// </summary>
    public bool IsanimatedMove = false;
    public GameObject RoarScanner;
    public QuadBez JumpCurve;

    PlatformCamera m_CameraController;

    public AudioClip Roarsound;
    //Jump positions
    Vector3 jumpStartPos;
    public AnimationEventHandler m_AnimationEventHandler;
    float timer;
    
    float startTime;
    private Vector3 m_forwardDirection;
    Quaternion finalRot = Quaternion.identity;
    Quaternion TargetRot = Quaternion.identity;
    /// <summary>
    /// Refreshed every Update so NicoBehaviour and NicoFriendAssit can follow the player without
    /// holding a reference.
    /// </summary>
    public static Transform PlayerTransform;
    
    PlayerDinoProfile currDino;

    bool isGameOverForFirst = true;
    bool isGameStarted = false;
    /// <summary>
    /// Static, so RefillHealth and GetPlayerHealth work without an instance; Start resets it to 500
    /// each time a controller starts.
    /// </summary>
    private static float playerHealth = 500f;
    private static float PlayerMaxHealth = 500f;

    /// <summary>
    /// Mouse positions at button press and release; checkdistance compares them to tell a tap from
    /// a drag.
    /// </summary>
    private Vector3 temp;
    private Vector3 temp1;
    float distance;
    /// <summary>
    /// Set by checkdistance for a short tap and consumed in the same frame by UpdateOnProgress;
    /// while it is set, swipe roars are skipped.
    /// </summary>
    bool iscanjump;
    float groundDist;
    /// <summary>
    /// X coordinate the player is pinned to in level 11.
    /// </summary>
    float constpos = -6f;

    //Update Properties
    public void UpdateProperties(SetupGame setupGame, ref DR_SpawnPoint spwPoint)
    {

    }

    public override void Start()
    {

        GameManager.stopGameUpdate = false;
        hasPath = false;
        playerHealth = 500f;
        PlayerMaxHealth = playerHealth;
        m_animation[(int)DinoMoveState.Idle] = IDLE;
        m_animation[(int)DinoMoveState.Run] = RUN;
        m_animation[(int)DinoMoveState.Slide] = RUN;
        m_animation[(int)DinoMoveState.JumpIn] = JUMP_START;
        m_animation[(int)DinoMoveState.JumpOut] = JUMP_END;
        m_animation[(int)DinoMoveState.Dead] = "hurt_up_01";
        m_animation[(int)DinoMoveState.Hurt] = "hurt_up_01";
        m_animation[(int)DinoMoveState.Roar] = "roar_Ext_01";

        RoarScanner = GameObject.Find("RoreStarter");
        
        m_Speed = 20.4f;
        m_moveDirection = transform.forward;

        // This has effect only if the player state is already running; see ChangeState.
        ChangeState(DinoMoveState.Idle);

        m_AnimationController = gameObject.GetComponent<Animation>();
        m_CameraController = gameObject.GetComponent<PlatformCamera>();
        JumpCurve = new QuadBez(new Vector3(0, 0, 0), new Vector3(0, 0, 0), new Vector3(0, 0, 0));
        m_forwardDirection = new Vector3(0.0f, 0.0f, 1.0f);
        GameObject audioObj = GameObject.Find("SoundManager");
        soundMgr = audioObj.GetComponent<SoundManager>();
        if (soundMgr == null)
        {
            Debug.LogError("soundMgr manager is NULL");
        }

        base.Start();
        // Copies dinoType into the shared profile status after base.Start has run.
        PlayerStatus eStatus = PlayerProfile.profile.playerStatus;
        eStatus.dinoTyp = dinoType;
        if (m_AnimationEventHandler == null)
        {
            m_AnimationEventHandler = gameObject.GetComponent<AnimationEventHandler>();
        }
       
    }

    //Start Game
    void StartGame()
    {
        // Without a SetupGame instance the game starts at once; otherwise it waits until the race
        // manager reports started or running, and it is polled every frame from the idle state.
        bool started = false;
        //Check for whether to start game or not
        if (SetupGame.setupGame != null)
        {
            started = (((SetupGame.setupGame.rm.raceState == RACE_STATES.RACE_STARTED) || (SetupGame.setupGame.rm.raceState == RACE_STATES.RACE_RUNNING)));
        }
        else
        {
            started = true;
        }

        if (started == true)
        {
            // Moving to running also unlocks ChangeState, and lap timing starts from this frame's
            // time.
            m_currentPlayerState = EDinoPlayerState.eDinoPlayerState_running;

            //Start Timer
            updateLapTime = true;
            GameStartTime = lapStartTime = Time.time;
            isGameStarted = true;
        }
    }


    public void CheckGameOver()
    {

        // Editor-only shortcut: F fills the pickup and track counters and ends the game at once.
        if (Application.isEditor)
        {
            if (Input.GetKeyDown(KeyCode.F) == true)
            {
                PickUps.PickCount = 100;
                GemPickUp.GemsCollected = 100;
                PlayerProfile.profile.currTrack.RoarGems = 50;
                PlayerProfile.profile.currTrack.ObstaclesDestroyed = 23;

                m_currentPlayerState = EDinoPlayerState.eDinoPlayerState_gameEnded;
            }
        }

        // Health at or below zero moves to gameEnded; OnGameOver then runs on the next
        // state-machine pass.
        if (playerHealth <= 0f)
        {
            m_currentPlayerState = EDinoPlayerState.eDinoPlayerState_gameEnded;
        }
    }

    /// <summary>
    /// Runs once, guarded by isGameOverForFirst: it saves, signals completion, records a win or
    /// loss by remaining health, then shows the matching effect through GameEnd, which reads the
    /// status just stored.
    /// </summary>
    public void OnGameOver()
    {
        // save this in local profile
        PlayersaveDta.m_PlayerSaveData.SaveData();

        //Signal game completed
        PlayerProfile.profile.OnGameCompleted();

        ChangeState(DinoMoveState.Idle);

        if (playerHealth <= 0f)
        {
            PlayerBatlleStatus.SetPlayerBattleStatus(PlayerRaceStatus.PLAYER_LOSE);
        }
        else
        {
            PlayerBatlleStatus.SetPlayerBattleStatus(PlayerRaceStatus.PLAYER_WON);
        }

        GameEnd.ShowParticleFx(PlayerBatlleStatus.GetplayerRaceStatus());
    }

    /// <summary>
    /// State machine for player 
    /// </summary>
    public override void PlayerStateMachine()
    {
        // Idle polls StartGame; running advances movement and lap time; gameEnded calls OnGameOver
        // only on its first pass.
        switch (m_currentPlayerState)
        {
            case EDinoPlayerState.eDinoPlayerState_idle:
                //Wait for game to sstart
                StartGame();
                break;
            case EDinoPlayerState.eDinoPlayerState_running:
                if (isGameStarted == true)
                {
                    CheckGameOver();
                    UpdateOnProgress();
                    m_LapTime += Time.deltaTime;
                }
                break;
            case EDinoPlayerState.eDinoPlayerState_gameEnded:
                if (isGameOverForFirst == true)
                {
                    OnGameOver();
                    isGameOverForFirst = false;
                }
                break;
        }
    }

    public void UpdateOnProgress()
    {
        // The first running frame, and the frame after a respawn sets Idle, both switch straight
        // to Run.
        if (m_CurrStae == DinoMoveState.Idle)
        {
            ChangeState(DinoMoveState.Run);
        }

        // While a respawn is in progress, no movement, state return or input is handled.
        if (ReSpawn.IsInRespaawnState() == false)
        {
            switch (m_CurrStae)
            {
                case DinoMoveState.Run:
                    // calculateSlope returns radians; multiplying by 180/PI gives degrees, and the
                    // sign flip sets the pitch around world X. On flat ground the normal has z =
                    // 0, so the target is no rotation.
                    TargetRot = Quaternion.AngleAxis(calculateSlope() * (180 / Mathf.PI) * -1, new Vector3(1, 0, 0));
                    // A Slerp factor of 0.05 closes 5% of the remaining angle each frame,
                    // smoothing the tilt.
                    finalRot = Quaternion.Slerp(transform.rotation, TargetRot, 0.05f);
                    transform.rotation = finalRot;
                    // Translate reads m_moveDirection in the object's local space, scaled to
                    // m_Speed units per second.
                    transform.Translate(m_moveDirection * m_Speed * Time.deltaTime);
                    break;
                case DinoMoveState.JumpIn:
                    jump();
                    if (IsanimatedMove == true)
                    {
                        // With an animated move, jump() has stored a curve point in
                        // m_moveDirection, so the dino is placed on it directly.
                        transform.position = m_moveDirection;
                    }
                    break;
                case DinoMoveState.JumpOut:
                    break;
                case DinoMoveState.Hurt:

                    break;
                case DinoMoveState.Dead:

                    break;
                case DinoMoveState.Roar:
                    break;
            }

            //Return to Idle
            if (m_CurrStae == DinoMoveState.Roar || m_CurrStae == DinoMoveState.Hurt)
            {
                // Roar and Hurt return to Run once their clip has played for more than half a
                // second.
                if (m_AnimationController[m_animation[(int)m_CurrStae]].time > 0.5f)
                {
                    ChangeState(DinoMoveState.Run);
                }
            }

            // A full roar meter (100) lets any active horizontal swipe roar: the sound plays, the
            // meter is reduced by 100 and RoarScanner is started.
            if (PlayerHUD_DR.GetRoarMeterValue() == 100 && iscanjump == false)
            {
                foreach (Touch touch in Input.touches)
                {
                    if ((touch.phase == TouchPhase.Ended) || (touch.phase == TouchPhase.Canceled))
                    {
                        continue;
                    }
                    // Only a nonzero horizontal delta counts; a still touch does nothing.
                    if ((touch.deltaPosition.x < 0.0f) || (touch.deltaPosition.x > 0.0f))
                    {
                        PlayAudioFile(Roarsound);
                        PlayerHUD_DR.ComputeRoarPercentage(-1 * 100);
                        Rore();
                    }
                }
            }

            // Tap-to-jump is read only when no jump is in progress and GameManager has not stopped
            // game updates.
            if (jumping == false && GameManager.stopGameUpdate == false)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    temp = Input.mousePosition;
                }

                if (Input.GetMouseButtonUp(0))
                {
                    temp1 = Input.mousePosition;
                    checkdistance();
                }

                // checkdistance runs before this test, so a tap becomes JumpIn in the same frame
                // the button is released.
                if (iscanjump == true)
                {
                    ChangeState(DinoMoveState.JumpIn);
                    iscanjump = false;
                }
            }
        }

    }
    
    /// <summary>
    /// A press and release less than 50 pixels apart counts as a tap: pressing at (100,200) and
    /// releasing at (130,240) gives exactly 50, so no jump.
    /// </summary>
    private void checkdistance()
    {
        distance = Vector3.Distance(temp, temp1);
         Mathf.Abs(distance);
         if (distance < 50f)
         {
             iscanjump = true;
         }
   

    }
    /// <summary>
    /// The state machine runs before the arena switch and base.Update, and PlayerTransform is
    /// refreshed after base.Update so readers see this frame's position.
    /// </summary>
    public override void Update()
    {
        PlayerStateMachine();
        // On switching to the battle arena, any jump is cleared, the dino is moved to the showdown
        // spot and roars, PlayerShowDownComponents is added, and this controller disables itself
        // so its Update stops running.
        if (swicthTobattleArena.Switchtobatlearena)
        {
            ReleaseJump();
            gameObject.transform.position = ShowdownInit.M_playerpos.position;
            gameObject.transform.rotation = Quaternion.identity;
            gameObject.transform.rotation = ShowdownInit.M_playerpos.rotation;
            ChangeState(DinoMoveState.Roar);
            gameObject.AddComponent<PlayerShowDownComponents>();
            this.enabled = false;
        }
        base.Update();
        PlayerTransform = gameObject.transform;
        // In level 11 the x coordinate is pinned to constpos every frame.
        if (Application.loadedLevel == 11)
        {
            PlayerTransform.position = new Vector3(constpos, PlayerTransform.position.y, PlayerTransform.position.z);
        }
    }

    void FixedUpdate()
    {
        if ((m_currentPlayerState == EDinoPlayerState.eDinoPlayerState_running) && (ReSpawn.IsInRespaawnState() == false))
        {
            // While racing outside a respawn, a force of 20 is applied along the dino's own down
            // axis every physics step.
            rigidbody.AddForce(-transform.up * 20);
        }
    }

    //Method To Change The Anim State
    public void ChangeState(DinoMoveState estate)
    {
        // Requests outside the running player state are ignored, so the move state and animation
        // only change during a race.
        if (m_currentPlayerState == EDinoPlayerState.eDinoPlayerState_running)
        {
            m_CurrStae = estate;
            OnstateChanged(m_CurrStae);
        }
    }

    private void OnstateChanged(DinoMoveState estate)
    {
        if (m_AnimationController)
        {
            // Cross-fades to the clip for the new state before any per-state setup.
            m_AnimationController.CrossFade(m_animation[(int)m_CurrStae]);
        }
        switch (estate)
        {
            case DinoMoveState.Run:

                break;
            case DinoMoveState.JumpIn:
                // Entering JumpIn starts the jump physics; the JumpIn, JumpOut, Roar, Dead and
                // Hurt clips play once instead of looping, which lets Roar and Hurt be timed back
                // to Run.
                InitiateJump();
                m_AnimationController[m_animation[(int)m_CurrStae]].wrapMode = WrapMode.Once;
                break;
            case DinoMoveState.JumpOut:
                m_AnimationController[m_animation[(int)m_CurrStae]].wrapMode = WrapMode.Once;
                break;
            case DinoMoveState.Roar:
                m_AnimationController[m_animation[(int)m_CurrStae]].wrapMode = WrapMode.Once;
                break;
            case DinoMoveState.Dead:
                m_AnimationController[m_animation[(int)m_CurrStae]].wrapMode = WrapMode.Once;
                break;
            case DinoMoveState.Hurt:
                m_AnimationController[m_animation[(int)m_CurrStae]].wrapMode = WrapMode.Once;
                break;
        }
    }

    //Jump
    void jump()
    {
        // Without an animated move only the start position is noted; with one, the dino follows
        // JumpCurve, and advancing timer by half of deltaTime makes t run from 0 to 1 in two
        // seconds.
        if (IsanimatedMove == false)
        {
            jumpStartPos = transform.position;
        }
        else
        {
 
            m_moveDirection = JumpCurve.Interp(timer);
            timer += 0.5f * Time.deltaTime;
        }
       
    }

    /// <summary>
    /// Ends any jump: restores the normal camera, stops the rigidbody, clears jumping and the curve
    /// timer, faces movement forward again, and returns to Run while racing.
    /// </summary>
    public void ReleaseJump()
    {
        m_CameraController.ChaangeCameraMode(PlatformCamera.CameraModes.NORMAL);
        gameObject.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
        jumping = false;
        timer = 0;
        m_moveDirection.y = 0;
        IsanimatedMove = false;
        m_moveDirection = transform.forward;
        ChangeState(DinoMoveState.Run);
    }

    /// <summary>
    /// Without an animated move, a velocity change of local up plus forward plus (0, 19, 17)
    /// launches the dino; on flat ground facing +Z that is (0, 20, 18). jumping stays true until
    /// ReleaseJump.
    /// </summary>
    public void InitiateJump()           
    {
        if (IsanimatedMove == false)
        {
            jumpStartPos = transform.position;
            Vector3 target = transform.up + transform.forward;
            target += new Vector3(0, 19, 17);
            gameObject.GetComponent<Rigidbody>().AddForce(target, ForceMode.VelocityChange);
        }
        startTime = 0;
        jumpStartPos = transform.position;
        jumping = true;
        timer = 0;
    }

    private void Rore()
    {
            // RoarScanner was found by name in Start; activating it and setting m_InitateTimer
            // hands the roar over to RoreObjects.
            RoarScanner.SetActive(true);
            RoarScanner.GetComponent<RoreObjects>().m_InitateTimer = true;
    }

    /// <summary>
    /// Respawn
    /// goind to handle collisions here for re spawns and all
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
        
        // Collisions are handled only while racing.
        if (m_currentPlayerState == EDinoPlayerState.eDinoPlayerState_running)
        {
            
            // Touching a ReSpawn object stops the dino, moves it to that object's spawn point and
            // clears any jump; UpdateOnProgress later switches the Idle set here back to Run.
            if (collision.gameObject.GetComponent<ReSpawn>())
            {

                GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
                transform.position = collision.gameObject.GetComponent<ReSpawn>().GetSpawnPoint().position;
                ReleaseJump();
                ChangeState(DinoMoveState.Idle);

            }

            // Any other contact while airborne, outside a respawn, is treated as landing.
            if (ReSpawn.IsInRespaawnState() == false)
            {
                if (jumping == true)
                {
                    ReleaseJump();
                }
            }

        }
    }

    float calculateSlope()
    {
        // Casting down from two units above the position reads the ground normal; a normal with z
        // = 0.5 gives -Asin(0.5) = -0.5236 radians (30 degrees).
        Vector3 origin = transform.position + (Vector3.up * 2);
        Physics.Raycast(origin, Vector3.down, out hit);
        return -1 * Mathf.Asin(hit.normal.z);
    }

    /// <summary>
    /// Reduce Remaining Healtth
    /// </summary>
    /// <param name="damageTaken"></param>
    public void PlayerHurt(float damageTaken)
    {
        // Hurt is set before the damage is applied; if health drops to zero or below, the state
        // becomes Dead and CheckGameOver ends the game on the next running frame. From 500, three
        // hits of 200 leave -100.
        ChangeState(DinoMoveState.Hurt);
        playerHealth -= damageTaken;
        
        if (playerHealth <= 0)
        {
            ChangeState(DinoMoveState.Dead);
        }
    }

    public static int GetPlayerHealth()
    {
        // Percentage of max health with integer-truncated operands: 250 of 500 gives 250 * 100 /
        // 500 = 50.
        return (int)(((int)playerHealth) * 100f / (int)PlayerMaxHealth);
    }

    public static void RefillHealth()
    {
        // Sets health back to the maximum recorded in Start.
        playerHealth = (int)PlayerMaxHealth;
    }

    private void PlayAudioFile(AudioClip eClip)
    {
        // The current clip is stopped before the swap so the new sound starts at once.
        if (audio.isPlaying)
        { 
            audio.Stop();
        }
        audio.clip = eClip;
        GetComponent<AudioSource>().Play();             // Play Audio
    }
}
