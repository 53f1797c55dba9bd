/*
 * Handles the same animation events as the player-only version, for a dino that carries both a
 * DinoController and a DinoAIController. Start makes the enabled one currentController, and the AI
 * controller wins if both are enabled. Footsteps, splashes and the dino's hurt clip follow
 * currentController. The rider voice lines and the jump and crouch state still come from the
 * DinoController. Event methods raise bool fields that Update's Process calls consume each frame.
 * A footstep sound starts only while this object's AudioSource is silent.
 */
using UnityEngine;

//
//  this is set as a component on the bone prefabs of the dinos so that the artists can call methods animating
//  the dinos from the animation wizard
//

public class AnimationEventHandler_DC : MonoBehaviour 
{
    protected	SoundManager			soundMgr;
    protected	ParticleManager			particleMgr;

    /// <summary>
    /// Either controller, chosen in Start; speed, water state and dinoType are read through it.
    /// </summary>
    Controller							currentController;
    DinoAIController					aiController;
    DinoController						dinoController;
    
    GameObject							particleRun;
    Transform							runTransform;
    /// <summary>
    /// Splash cooldown in seconds, counted down to 0 each frame.
    /// </summary>
    float                               waterParticleTime;
    float                               waterInterval = 0.1f;
    /// <summary>
    /// Footstep alternation: 0 plays the left clip and 1 the right one.
    /// </summary>
    int                                 foot;

    GameObject							particleBoost;
    Transform							boostTransform;

    /// <summary>
    /// Hurt request, raised by PlayHurt and consumed by ProcessHurt.
    /// </summary>
    bool                                bPlayHurt;
    bool                                bPlayFootstep;
    bool								jumpStart;
    /// <summary>
    /// Latch that limits the jump voice to once per jump.
    /// </summary>
    bool								jumpSoundPlayed;
    /// <summary>
    /// Latch for the crouch voice, also cleared by crouchCompleted.
    /// </summary>
    bool								crouchSoundPlayed;

    bool								bPlayBoost;

	//---------------------------------------------------------//
	//	METHODS													//
	//---------------------------------------------------------//

	void Start()
	{
        // get the particle manager to get a handle on the particles that we should be creating
        GameObject manager = GameObject.Find("ParticleManager");
        // Both managers are found by scene object name and must exist before this Start runs.
        particleMgr = manager.GetComponent<ParticleManager>();
        if (particleMgr == null)
            Debug.LogError("Particle manager is NULL");

        manager = GameObject.Find ("SoundManager");
		soundMgr = manager.GetComponent<SoundManager>();
		if (soundMgr == null)
			Debug.LogError("soundMgr manager is NULL");

        dinoController = GetComponent<DinoController>();
        // Both controller components must be on this object; Start dereferences each one after
        // logging when it is missing.
        aiController = GetComponent<DinoAIController>();
        if (dinoController == null)
            Debug.LogError("problem with dinos dinocontroller");

        if (aiController == null)
            Debug.LogError("problem with dinos aicontroller");

        if (dinoController.enabled)
        {
            currentController = dinoController;
        }

        // Checked after the DinoController, so an enabled AI controller replaces it as
        // currentController.
        if (aiController.enabled)
        {
            currentController = aiController;
        }
	}

	
	void Update()
	{
		// Each Process call reads state that animation events or the controllers set since the
		// last frame.
		ProcessFootStep();
		ProcessBoost();
		ProcessHurt();
        ProcessJump();
        ProcessCrouch();
	}

	
	void ProcessFootStep()
	{	
	    // reset the particle time 
        if (waterParticleTime != 0)
        {
            // Keeps the splash cooldown from going below 0, so the == 0 test can fire.
            waterParticleTime -= Time.deltaTime;

            if (waterParticleTime < 0)
                waterParticleTime = 0;
        }
		
		// Lazily creates the single run particle instance that each step moves.
		if(particleRun == null)
		{		
			if (particleMgr.DinoRun != null)
            	particleRun = (GameObject)Instantiate(particleMgr.DinoRun);
            
			runTransform = transform.Find("pelvis_J");
		}
        
        // Step and splash point: 10 units along the dino's forward axis and 0.5 down its up axis.
        Vector3 waterTrailParticlePosition = (transform.position + transform.forward * 10 - transform.up*0.5f);

        // water trail particle
        if (currentController.bInWater 
            && currentController.currSpeed > 5
            && waterParticleTime == 0)
        {
            // Splash only when in water, faster than 5 and off cooldown; each spawn restarts the
            // 0.1 s wait.
            if (particleMgr.DinoRunWater != null)
                    Instantiate(particleMgr.DinoRunWater, waterTrailParticlePosition, Quaternion.identity);

            waterParticleTime = waterInterval;
        }
		
		// A pending step waits, still flagged, until speed exceeds 10.
		if (currentController.currSpeed > 10 && bPlayFootstep)
		{
            bPlayFootstep = false;
			
            Quaternion rot = new Quaternion(0,0,0,0);
			rot.eulerAngles = new Vector3(90,transform.eulerAngles.y,0);
                    
			// Moves the shared particle to the step point and tilts it 90 degrees about its local
			// x axis.
			particleRun.transform.position = waterTrailParticlePosition;
            particleRun.transform.rotation = transform.rotation;
            particleRun.transform.Rotate( 90, 0, 0);

            // While a clip is still playing, the step is dropped: the request is already cleared
            // and foot does not advance.
            if (!audio.isPlaying)
            {
                AudioClip clip = null;

                // play different foot step for water
                if (currentController.bInWater)
                {
                    // In water, a step clip is chosen only when the DinoController has a driver.
                    if (dinoController.driver != null)
                    {
                        if (foot == 0)
                            clip = soundMgr.DinoSounds[0].waterStepLeft;

                        if (foot == 1)
                            clip = soundMgr.DinoSounds[0].waterStepRight;
                    }
                }
                else
                {
                    // On land, foot picks the left or right clip from DinoSounds entry 0.
                    if (foot == 0)
                        clip = soundMgr.DinoSounds[0].leftFoot;

                    if (foot == 1)
                        clip = soundMgr.DinoSounds[0].rightFoot;
                }

                if (clip != null)
                {
                    audio.clip = clip;
                    if (!audio.isPlaying)
                    {
                        audio.Play();
                    }
                    // Switches feet after a clip is set, wrapping 2 back to 0.
                    foot++;
                    // if we're just playing two foot steps alternate then we reset the counter
                    // to play the foot steps again
                    if (foot > 1)
                        foot = 0;
                }
            }
		}
		
		// reset the step position to be hidden
		else if( currentController.currSpeed < 10)
		{
            // At speeds below 10 the particle is hidden at y = -100.
            particleRun.transform.position = new Vector3(0,-100,0);
		}
		
		
	}
	
	
	void ProcessBoost()
	{
		if (particleBoost == null)
		{
		}
		
		if (bPlayBoost)
		{
		}
	}
	
	
	void ProcessHurt()
	{
		if (bPlayHurt)
		{
            // The request is consumed even when the particle manager is missing and nothing plays.
            bPlayHurt = false;
			if(particleMgr == null)
				return;

			if (dinoController.driver != null)
			{
				int soundIndex;
                // Picks the rider's clip at random from MaxHurt for AVATAR_DRAGON_MAX_FLYING,
                // otherwise from the other hurt array, and plays it on the driver's AudioSource.
                if (dinoController.driver.charType == GameConstants.AVATAR_DRAGON_MAX_FLYING)
                {
                    soundIndex = Random.Range(0, soundMgr.MaxHurt.Length - 1);
                    dinoController.driver.audio.clip = soundMgr.MaxHurt[soundIndex];
                }
                else
                {
                    soundIndex = Random.Range(0, soundMgr.LeenaHurt.Length - 1);
                    dinoController.driver.audio.clip = soundMgr.LeenaHurt[soundIndex];
                }
				
				dinoController.driver.audio.Play();
			}
			
			// Unlike the rider's line, the dino's hurt clip uses the active controller's dinoType,
			// which can be the AI controller's.
			audio.clip = soundMgr.DinoSounds[(int)currentController.dinoType].hurt;
			audio.Play();
			
			Transform tailTransform = transform.Find("pelvis_J/tail_01_J/tail_02_J/tail_03_J");

			int random = Random.Range( 0, particleMgr.dinoHitParticle.Length -1 );
			// The hit particle is spawned by the ParticleManager at this transform.
			particleMgr.startHurtParticle( transform, false );
		
		}
	}
	
	
	//---------------------------------------------------------//
	//	EVENTS													//
	//---------------------------------------------------------//
	
	protected void PlayFootstep()
	{
		// Animation event target; the step happens on a later Update in ProcessFootStep.
		bPlayFootstep = true;
	}

    protected void startJump()
    { 
        jumpStart = true;
    }

    protected void startCrouch()
    { 
        
    }

    /// <summary>
    /// Plays a random jump clip on the driver once per jump, with looping off; the latch resets
    /// when isJumping is false.
    /// </summary>
    protected void ProcessJump()
    {
        if (dinoController.isJumping)
        {
            if ( dinoController.driver != null
                && dinoController != null
                && !jumpSoundPlayed)
            {
                int soundIndex;
                if (dinoController.driver.charType == GameConstants.AVATAR_DRAGON_MAX_FLYING)
                {
                    soundIndex = Random.Range(0, soundMgr.MaxJumpSuccess.Length - 1);
                    dinoController.driver.audio.clip = soundMgr.MaxJumpSuccess[soundIndex];
                }
                else
                {
                    soundIndex = Random.Range(0, soundMgr.LeenaJumpSuccess.Length - 1);
                    dinoController.driver.audio.clip = soundMgr.LeenaJumpSuccess[soundIndex];
                }

                dinoController.driver.audio.loop = false;
                dinoController.driver.audio.Play();
                jumpSoundPlayed = true;
            }
        }
        else
        {
            jumpSoundPlayed = false;
        }
    }

    /// <summary>
    /// Rearms the crouch latch, allowing another crouch sound while still crouching.
    /// </summary>
    public void crouchCompleted()
    {
        crouchSoundPlayed = false;
    }

    /// <summary>
    /// Uses the same clip arrays as ProcessJump, keeps the driver's loop setting, and plays once
    /// until the latch clears.
    /// </summary>
    void ProcessCrouch()
    {
        if (dinoController.isCrouching)
        {
            if (dinoController.driver != null
                && dinoController != null
                && !crouchSoundPlayed)
            {
                int soundIndex;
                if (dinoController.driver.charType == GameConstants.AVATAR_DRAGON_MAX_FLYING)
                {
                    soundIndex = Random.Range(0, soundMgr.MaxJumpSuccess.Length - 1);
                    dinoController.driver.audio.clip = soundMgr.MaxJumpSuccess[soundIndex];
                }
                else
                {
                    soundIndex = Random.Range(0, soundMgr.LeenaJumpSuccess.Length - 1);
                    dinoController.driver.audio.clip = soundMgr.LeenaJumpSuccess[soundIndex];
                }

                dinoController.driver.audio.Play();
                crouchSoundPlayed = true;
            }
        }
        else
        {
            crouchSoundPlayed = false;
        }
    }

    protected void PlayFootStepTurning()
    {
    }
	
	protected void PlayBoostEffects()
	{
		bPlayBoost = true;
	}
	
	void PlayBrakeEffects()
	{
	}
	
	// may want to do this via message so that multiple animations could call it
	public virtual void PlayHurt()
	{
		// Virtual, so a subclass may override it; here it only raises the hurt flag.
		bPlayHurt = true;
	}
}
