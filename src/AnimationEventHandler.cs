/*
 * Turns animation events on a dino into footstep, splash, hurt and rider-voice effects.
 * PlayFootstep, PlayHurt, startJump and PlayBoostEffects only set bool fields. Each frame, Update
 * runs the Process methods, which read those fields together with the DinoController's speed,
 * water, jump and crouch state, then play clips and place particles. Start must run first: it
 * finds the ParticleManager and SoundManager scene objects by name and caches the controller that
 * the Process methods read. Footstep and hurt requests are cleared when handled. Jump and crouch
 * sounds use latches that rearm once that state ends.
 */
using UnityEngine;

//
//  this is set as a component on the bone prefabs of the dinos so that the artists can call methods animating
//  the dinos from the animation wizard
//

public class AnimationEventHandler : MonoBehaviour 
{
    protected	SoundManager			soundMgr;
    protected	ParticleManager			particleMgr;

    /// <summary>
    /// Assigned in Start only if the DinoController is enabled; ProcessFootStep reads speed and
    /// water state through it.
    /// </summary>
    Controller							currentController;
    DinoController						dinoController;

    GameObject							particleRun;
    Transform							runTransform;
    /// <summary>
    /// Seconds left before another water trail particle may spawn; 0 means ready.
    /// </summary>
    float                               waterParticleTime;
    float                               waterInterval = 0.1f;
    /// <summary>
    /// Which footstep clip plays next: 0 is left, 1 is right.
    /// </summary>
    int                                 foot;

    GameObject							particleBoost;
    Transform							boostTransform;

    /// <summary>
    /// Raised by PlayHurt and cleared by ProcessHurt on the next Update.
    /// </summary>
    bool                                bPlayHurt;
    bool                                bPlayFootstep;
    bool								jumpStart;
    /// <summary>
    /// Latch so the rider's jump voice plays once per jump.
    /// </summary>
    bool								jumpSoundPlayed;
    /// <summary>
    /// Latch for the crouch voice; ProcessCrouch and crouchCompleted both clear it.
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
        // GameObject.Find looks these objects up by name, so both must exist in the scene when
        // this component starts.
        particleMgr = manager.GetComponent<ParticleManager>();
        if (particleMgr == null)
            Debug.LogError("Particle manager is NULL");

        manager = GameObject.Find ("SoundManager");
		soundMgr = manager.GetComponent<SoundManager>();
		if (soundMgr == null)
			Debug.LogError("soundMgr manager is NULL");

        dinoController = GetComponent<DinoController>();
        if (dinoController == null)
            Debug.LogError("problem with dinos dinocontroller");

        if (dinoController.enabled)
        {
            currentController = dinoController;
        }
	}

	
	/// <summary>
	/// Each Process method consumes the flag its event raised.
	/// </summary>
	void Update()
	{
		// Runs once per frame, and each request is a bool rather than a count, so several events
		// of one kind between two frames are handled once.
		ProcessFootStep();
		ProcessHurt();
		ProcessJump();
		ProcessCrouch();
	}

	
	void ProcessFootStep()
	{	
	    // reset the particle time 
        if (waterParticleTime != 0)
        {
            // Counts the cooldown down by frame time and clamps it at 0 so the equality test below
            // can fire.
            waterParticleTime -= Time.deltaTime;

            if (waterParticleTime < 0)
                waterParticleTime = 0;
        }
		
		// Creates the run particle on the first frame; after that the same instance is moved for
		// each step rather than spawned again.
		if(particleRun == null)
		{		
			if (particleMgr.DinoRun != null)
            	particleRun = (GameObject)Instantiate(particleMgr.DinoRun);
            
			runTransform = transform.Find("pelvis_J");
		}
        
        // A point 10 units ahead along the dino's forward axis and 0.5 below along its up axis;
        // used for splashes and the step particle.
        Vector3 waterTrailParticlePosition = (transform.position + transform.forward * 10 - transform.up*0.5f);

        // water trail particle
        if (currentController.bInWater 
            && currentController.currSpeed > 5
            && waterParticleTime == 0)
        {
            // Spawns at most one splash per waterInterval while in water above speed 5; at 60 fps
            // the 0.1 s interval allows one about every 6 frames.
            if (particleMgr.DinoRunWater != null)
                    Instantiate(particleMgr.DinoRunWater, waterTrailParticlePosition, Quaternion.identity);

            waterParticleTime = waterInterval;
        }
		
		// The request is cleared only in this branch, so a footstep event raised at speed 10 or
		// less stays pending until the dino goes faster.
		if (currentController.currSpeed > 10 && bPlayFootstep)
		{
            bPlayFootstep = false;
			
            Quaternion rot = new Quaternion(0,0,0,0);
			rot.eulerAngles = new Vector3(90,transform.eulerAngles.y,0);
                    
			// Puts the shared run particle at the step point with the dino's rotation, tipped 90
			// degrees about its local x axis.
			particleRun.transform.position = waterTrailParticlePosition;
            particleRun.transform.rotation = transform.rotation;
            particleRun.transform.Rotate( 90, 0, 0);

            AudioClip clip = null;

            // play different foot step for water
            if (currentController.bInWater)
            {
                // In water a clip is chosen only when the controller has a driver; otherwise clip
                // stays null and foot does not advance.
                if (dinoController.driver != null)
                {
                    // Clips come from DinoSounds entry 0 whatever the dino type.
                    if (foot == 0)
                        clip = soundMgr.DinoSounds[0].waterStepLeft;

                    if (foot == 1)
                        clip = soundMgr.DinoSounds[0].waterStepRight;
                }
            }
            else
            {
                if (foot == 0)
                    clip = soundMgr.DinoSounds[0].leftFoot;

                if (foot == 1)
                    clip = soundMgr.DinoSounds[0].rightFoot;
            }

            if (clip  != null)
            {
                // Uses this object's AudioSource; Play restarts it, so a new step cuts off one
                // still sounding.
                audio.clip = clip;
                audio.Play();
                // Advances only after a clip was found, then wraps from 2 back to 0 to alternate
                // left and right.
                foot++;
                // if we're just playing two foot steps alternate then we reset the counter
                // to play the foot steps again
                if (foot > 1)
                    foot = 0;
            }
			

		}
		
		// reset the step position to be hidden
		else if( currentController.currSpeed < 10)
		{
            // Below speed 10 the particle is parked at y = -100 to hide it; at exactly 10 it is
            // neither moved to the step nor hidden.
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
            // Cleared before the null check, so the request is dropped if there is no particle
            // manager.
            bPlayHurt = false;
			if(particleMgr == null)
				return;

			if (dinoController.driver != null)
			{
				int soundIndex;
				// The rider's clip is drawn at random from MaxHurt when charType is
				// AVATAR_DRAGON_MAX_FLYING, otherwise from the other hurt array, and played on the
				// driver's own AudioSource.
				if (dinoController.driver.charType == GameConstants.AVATAR_DRAGON_MAX_FLYING)
                {
                    soundIndex = Random.Range(0, soundMgr.MaxHurt.Length - 1);
                    dinoController.driver.audio.clip = soundMgr.MaxHurt[soundIndex];
                }
                else
                {
					soundIndex = Random.Range( 0, soundMgr.LeenaHurt.Length - 1 );
					dinoController.driver.audio.clip = soundMgr.LeenaHurt[soundIndex];
				}
				
				dinoController.driver.audio.Play();
			}
			
			// The dino's hurt clip is picked by casting its dinoType to an index into DinoSounds.
			audio.clip = soundMgr.DinoSounds[(int)dinoController.dinoType].hurt;
			audio.Play();
			
			Transform tailTransform = transform.Find("pelvis_J/tail_01_J/tail_02_J/tail_03_J");

			int random = Random.Range( 0, particleMgr.dinoHitParticle.Length -1 );
			// Hands the hit particle to the ParticleManager at this transform.
			particleMgr.startHurtParticle( transform, false );
		
		}
	}
	
	
	//---------------------------------------------------------//
	//	EVENTS													//
	//---------------------------------------------------------//
	
	protected void PlayFootstep()
	{
		// Animation event target; only requests a step that ProcessFootStep handles on a later
		// Update.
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
    /// Plays one rider voice clip each time isJumping becomes true, with looping turned off; the
    /// latch clears on the first frame it is false.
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
    /// Rearms the crouch latch, so another crouch sound can play even while isCrouching stays true.
    /// </summary>
    public void crouchCompleted()
    {
        crouchSoundPlayed = false;
    }

    /// <summary>
    /// Same latch pattern as ProcessJump and the same jump clip arrays, but it leaves the driver's
    /// loop setting unchanged.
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
		// Being virtual, a subclass can replace how a hurt is requested; here it only raises the
		// flag.
		bPlayHurt = true;
	}
}
