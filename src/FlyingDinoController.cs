/*
 * Flight controller that moves a dino through its CharacterController. Each Update reads input
 * unless aiControlled is set, then, while the player state is running, steers the transform in
 * UpdateFlying and moves it forward at speed. Speed is then eased into the band between
 * reqMinSpeed and reqMaxSpeed at currAccel. Boost and obstacle pickups swap those three values for
 * a timed window and drive FlyingDinoCamera effects, and Update restores the normal values when
 * the window ends. Turn and PitchUpDown let outside code set the axes instead of input, and they
 * also lower the speed.
 */
using UnityEngine;

public class FlyingDinoController : DinoController, IBirdController, IPickUpHandler
{
	protected bool aiControlled = false;
	
	public float Axis_UpDown;
	public float Axis_LeftRight;
	public bool isTurning = false;
	public bool isMovingUpDown = false;
	public bool Button_Fire1 = false;
	public bool Button_Fire2 = false;
	public bool Button_Jump = false;

    public float crashforce = 1000.0f;

	public float speed = 0.0f;
	/// <summary>
	/// Target speed band and acceleration that Update eases speed toward. Start, expiry and the
	/// boost and obstacle methods switch these three together.
	/// </summary>
	public float reqMinSpeed;
	public float reqMaxSpeed;
	public float AirSpeedMax = 80.0f;
	public float AirSpeedMin = 60.0f;
    public float accelNormal = 20.0f;

	public float currAccel;

	public bool isBoosting = false;
	private float BoostStartTime = 0;
    public float boostAirSpeedMax = 140.0f;
    public float boostAirSpeedMin = 120.0f;
    public float accelBoost = 50.0f;
    public float BoostDuration = 3.0f;
	

	public bool isObstructed = false;
	private float ObstacleStartTime = 0;
    public float obstacleAirSpeedMax = 40.0f;
    public float obstacleAirSpeedMin = 20.0f;
    public float accelObstacle = 50.0f;
    public float ObstacleDuration = 2.0f;



	public float upDownMinSpeed = 30.0f;
	public float turnAirMinSpeed = 30.0f;
	public float belowMinSpeedMult = 300.0f;
	public float aboveMaxSpeedMult = 200.0f;
	public float rollTurnRate = 100.0f;
	public float revRollRate = 80.0f;
	public float revRollRateIdle = 100.0f;
	
	public float pitchTurnRate= 80.0f;
	public float revPitchRate = 50.0f;
	public float revPitchRateIdle = 50.0f;
	/// <summary>
	/// Pitch in degrees inside which the idle pitch return treats the dino as level.
	/// </summary>
	private float pitchThreshold = 0.3f;
	
	
	public float rotationx = 0.0f;
	public float rotationy = 0.0f;
	public float rotationz = 0.0f;
	private float uplift = 0.0f;
	/// <summary>
	/// Turn factor in -1..1 derived from the current roll. It drives yaw and reduces further roll
	/// input, and it keeps its old value on frames where no roll branch matches.
	/// </summary>
	public float rightleftsoft = 0.0f;	
	public float rightleftsoftabs = 0.0f;
    public float rot = 0.0f;
	/// <summary>
	/// Dive factor: pitch/100 below 90 degrees, else -0.2. It scales how fast the dino keeps
	/// diving.
	/// </summary>
	private float divesalto = 0.0f;
	/// <summary>
	/// Pitch/200 below 90 degrees, else 0. It weakens roll input while nose-down.
	/// </summary>
	private float diveblocker = 0.0f;



	public float turnRateAir = 100.0f;
	public float turnRateGround = 30.0f;

	float pseudogravitation = -0.3f;

	[HideInInspector]
	
	public bool invertUpDown = true;
	
	static int gameover = 0;
	
	/// <summary>
	/// Static, so shared by every instance. gameInput writes the yaw into it each frame, even under
	/// AI control.
	/// </summary>
	private static float dinoAngley = 0;
	
	public override void Start ()
	{		
		hasPath = false;

		rotationx = rotationy = rotationz = 0;
		Vector3 dest = transform.position;
		dest.Set(200 ,transform.position.y,transform.position.z);

		// Flight starts at the low end of the normal band. SetupGame, when present, overrides the
		// inspector's invert flag before base.Start runs.
		speed = AirSpeedMin;
		reqMinSpeed = AirSpeedMin;
		reqMaxSpeed = AirSpeedMax;
		currAccel = accelNormal;
		m_currentPlayerState =  EDinoPlayerState.eDinoPlayerState_running;

		if(SetupGame.setupGame != null)
		{
			invertUpDown = SetupGame.setupGame.InvertUpDownControl;
		}

		base.Start();

	}
	
	/// <summary>
	/// Steer amount is clamped to 0..1 and negated for left. Speed becomes
	/// turnAirMinSpeed*(2-|steer|), so with the default 30, steer 0.5 gives 45 and full steer gives
	/// 30. isTurning is only ever set true here.
	/// </summary>
	public void Turn( bool left, float steerAmount)
	{
		steerAmount = Mathf.Clamp( steerAmount, 0.0f, 1.0f);
		if( left)
		{
			steerAmount *= -1.0f;
		}
		
		Axis_LeftRight = steerAmount;
		speed = turnAirMinSpeed + turnAirMinSpeed * (1-Mathf.Abs(steerAmount));
		if(steerAmount != 0)
		{
			isTurning = true;
		}
	}
	
	/// <summary>
	/// Pitch is negated for up. The derived value upDownMinSpeed*(2-|pitch|) can only lower speed,
	/// so full pitch with the default 30 cuts speed 60 down to 30.
	/// </summary>
	public void PitchUpDown( bool up, float pitchAmount)
	{
		pitchAmount = Mathf.Clamp( pitchAmount,0.0f, 1.0f);
		if( up)
		{
			pitchAmount *= -1.0f;
		}
		
		
		Axis_UpDown = pitchAmount;
		
		float NewMinSpeed = upDownMinSpeed + upDownMinSpeed * (1-Mathf.Abs(pitchAmount));
		
		if(NewMinSpeed < speed)
		{
			speed = NewMinSpeed;
		}
		
		if( pitchAmount != 0 )
		{
			isMovingUpDown = true;
		}
	}

	private void gameInput()
	{
		if(aiControlled == false)
		{
			Axis_LeftRight = Input.GetAxisRaw("Horizontal");
			Axis_UpDown = Input.GetAxisRaw("Vertical");
			
			if(invertUpDown == true)
			{
				Axis_UpDown *= -1;
			}
			

			isTurning = Input.GetButton("Horizontal");
			isMovingUpDown = Input.GetButton("Vertical");
		
			
			Button_Fire1 =  Input.GetButton("Fire1");
			Button_Fire2 = Input.GetButton("Fire2");
			Button_Jump = Input.GetButton("Jump");


			foreach(Touch touch1 in Input.touches)
			{
				// Each touch that has not ended overrides the axes with its movement direction,
				// and the last such touch wins. Swiping up gives -1 and is not affected by
				// invertUpDown.
				if( touch1.phase == TouchPhase.Ended || touch1.phase == TouchPhase.Canceled )
				{
					continue;
				}

				
				if(touch1.deltaPosition.x > 0)
				{
					Axis_LeftRight =  1;
				}

				if(touch1.deltaPosition.x < 0)
				{
					Axis_LeftRight =  -1;
				}


				if(touch1.deltaPosition.y > 0)
				{
					Axis_UpDown =  - 1;

				}
				else if(touch1.deltaPosition.y < 0)
				{
					Axis_UpDown =  +1;

				}

			}



#region SkiTilt Support
			// On a device that reports tilt (a desktop reports none), tilt beyond 0.2 either way
			// steers fully; inside the dead zone it zeroes steering, which also cancels key and
			// touch steering.
			if(Input.acceleration != Vector3.zero)
			if(Input.acceleration.x > 0.2f)
			{
				Axis_LeftRight = 1;

			}
			else if (Input.acceleration.x < -0.2f)
			{
				Axis_LeftRight = -1;
			}
			else if(Input.acceleration.x < 0.2f)
			{
				if(Input.acceleration.x > -0.2f)
				{
					Axis_LeftRight  = 0;
				}
			}
#endregion



		}
		dinoAngley = transform.eulerAngles.y;
	}
	
	public void UpdateFlying()
	{
		rotationx = transform.eulerAngles.x;
		rotationy = transform.eulerAngles.y;
		rotationz = transform.eulerAngles.z;

		// Both pitch branches need speed above upDownMinSpeed. Nose-up or neutral pitch applies
		// only while pitch reads below 90 or above 270 degrees.
		if ( (Axis_UpDown <= 0) && (speed > upDownMinSpeed))
		{
			if(rotationx > 270 || rotationx <90)
			{
				transform.Rotate(Axis_UpDown * Time.deltaTime * pitchTurnRate, 0,0);	//up and down
			}
		}



		if ((Axis_UpDown > 0) && (speed > upDownMinSpeed))
		{
			// Dive rate scales by 0.8-divesalto. At 40 degrees nose-down the factor is 0.4, so the
			// dive steepens ever more slowly.
			transform.Rotate((0.8f - divesalto)*(Axis_UpDown * Time.deltaTime * pitchTurnRate), 0,0);
		}
		
		
		// Yaw comes from bank rather than directly from input, at turnRateAir*rightleftsoft/2
		// degrees per second around world up.
		transform.Rotate(0,
		                 Time.deltaTime * turnRateAir * ((rightleftsoft/2.0f))  ,
		                 0,Space.World);
		
		// Roll input is weakened as the bank deepens and as the nose drops. With bank factor 0.66
		// and diveblocker 0.2, only 0.14 of rollTurnRate remains.
		transform.Rotate(0,
		                 0,
		                 Time.deltaTime * rollTurnRate * (1 - rightleftsoftabs - diveblocker) * Axis_LeftRight * -1);
		
		if(Axis_LeftRight <= 0)
		{
			if(rotationz > 0)
			{
				if(rotationz <90)
				{
					// Maps roll to the turn factor. Roll 30 gives -0.66, and roll 330 gives
					// 7.92-7.26=0.66, so both sides are symmetric around 0 or 360.
					rightleftsoft = rotationz * 2.2f/100 * -1;
				}
			}
		}
		
		if(Axis_LeftRight >= 0)
		{
			if (rotationz >270)
			{
				rightleftsoft = 7.92f - rotationz * 2.2f/100;
			}
		}
		
		
		rightleftsoft = Mathf.Clamp(rightleftsoft,-1,1);
		
		// Tiny values snap to 0, so yaw and idle roll return stop near level.
		if(rightleftsoft > -0.01 && rightleftsoft < 0.01)
		{
			rightleftsoft = 0;
		}

		
		
		rightleftsoftabs = Mathf.Abs(rightleftsoft);
		
		if (rotationx <90)
		{
			divesalto = rotationx / 100;
		}
		
		if (rotationx > 90)
		{
			divesalto = -0.2f;
		}
		
		if (rotationx < 90)
		{
			
			diveblocker = rotationx / 200;
			
		}
		else
		{
			diveblocker = 0;
		}


		
		// When steering against the current bank, an extra roll by the bank factor at revRollRate
		// speeds the return toward level.
		if( rotationz < 180 && Axis_LeftRight  > 0)
		{
			transform.Rotate(0,0,rightleftsoft * Time.deltaTime * revRollRate);
		}
		
		if( rotationz > 180 && Axis_LeftRight < 0 )
		{
			transform.Rotate(0,0,rightleftsoft * Time.deltaTime * revRollRate);
		}



		// With no turn input, roll eases back toward level at a rate scaled by the bank factor.
		// Rolls between 135 and 225 degrees are left alone.
		if( isTurning == false)
		{
			if(rotationz < 135 )
			{
				transform.Rotate(0,0,rightleftsoftabs * Time.deltaTime * -revRollRateIdle);
			}
		
			if(rotationz > 225 )
			{
				transform.Rotate(0,0,rightleftsoftabs * Time.deltaTime * revRollRateIdle);
			}
		}
		 
		if(isMovingUpDown == false)
		{
			float rotateBackX =  Time.deltaTime * revPitchRateIdle;

			if(rotationx > pitchThreshold && rotationx < 180)
			{
				// The pitch return steps revPitchRateIdle per second toward 0 without
				// overshooting. Pitch 0.5 with a step of 0.8 rotates by -0.5, not -0.8.
				rotateBackX = (rotationx - rotateBackX) < 0 ? -rotationx : -rotateBackX;

			}
			else if(rotationx < (360 - pitchThreshold) && rotationx > 180)
			{
				rotateBackX = (rotationx + rotateBackX) > 360 ? 360 - rotationx : rotateBackX;
			}
			else
			{
				rotateBackX = 0;
			}

			transform.Rotate(rotateBackX , 0, 0);	//up and down

		}


	}
	
	public override void Update () 
	{
		gameInput();
		
		if(m_currentPlayerState == EDinoPlayerState.eDinoPlayerState_running)
		{
			
			UpdateFlying();
			
			CharacterController controller = (CharacterController)GetComponent(typeof(CharacterController));
			controller.Move(transform.forward * speed * Time.deltaTime);
			// Speed is clamped only after the move, so this frame has already used the unclamped
			// value.
			if(speed < 0)
			{
				speed = 0;
			}
			
			
			
			
			// Speed eases by at most currAccel per second toward the band; inside the band it is
			// left unchanged.
			if(speed < reqMinSpeed)
			{
				speed += currAccel * Time.deltaTime;
			}
			
			if(speed > reqMaxSpeed)
			{
				speed -= currAccel * Time.deltaTime;
			}



			// Timed effects end once their start plus duration has passed, restoring the normal
			// band. Ending a boost also resets the camera blur and field of view.
			if(isObstructed == true && ((ObstacleStartTime + ObstacleDuration) < Time.time))
			{
				reqMinSpeed = AirSpeedMin;
				reqMaxSpeed = AirSpeedMax;
				currAccel = accelNormal;
				isObstructed = false;
			}
			
			if(isBoosting == true && ((BoostStartTime + BoostDuration) < Time.time))
			{
				reqMinSpeed = AirSpeedMin;
				reqMaxSpeed = AirSpeedMax;
				currAccel = accelNormal;
				isBoosting = false;
				FlyingDinoCamera.blur = false;
				FlyingDinoCamera.fov = 60.0f;
			}
			
			float blurAmount = 0;
			
			if(speed > AirSpeedMax)
			{
				// This reduces to speed/(boostAirSpeedMax-AirSpeedMax). With the defaults any
				// speed above 80 gives at least 1.33, so the 0.7 cap applies.
				blurAmount = speed * 100 / (boostAirSpeedMax - AirSpeedMax) * 0.01f;
				if(blurAmount > 0.7)
				{
					blurAmount = 0.7f;
				}
			}
			
			FlyingDinoCamera.blurAmount = blurAmount;

			
			if(Application.isEditor)
			{
				if(Input.GetKey("1"))
				{
					// Editor-only test keys. Holding a key calls the method each frame, but it is
					// refused while that effect is active.
					AddBoost(6);
				}
				if(Input.GetKey("2"))
				{
					AddObstacle(3);
				}
			}

		}
		// The base update runs in every state, not only while running.
		base.Update ();
	}
	
	void OnCollisionEnter (Collision collision) 
	{
		// groundtrigger.triggered gates this to the first collision. crashforce is scaled by the
		// speed at impact before speed is zeroed and gravity takes over.
		if(groundtrigger.triggered == 0)
		{
			groundtrigger.triggered = 1;
            crashforce = crashforce * speed;
			speed = 0;
			gameover = 1;
			rigidbody.useGravity = true;
		}
	}
	
	
	public float GetCurrentSpeed()
	{
		return speed;
	}
	
	public float GetCurrentPitch()
	{
		return 0;
	}

	public bool AddHealth(float amount)
	{
		Debug.Log("Health pickedup.. by" + name);
		return true;
	}

	/// <summary>
	/// Refused while already boosting. amount becomes the boost length in seconds, and any
	/// obstruction is cancelled.
	/// </summary>
	public	bool AddBoost(float amount)
	{
		if(isBoosting == true)
		{
			return false;
		}

		isObstructed = false;
		Debug.Log("Boost pickedup.. by" + name);

		reqMinSpeed = boostAirSpeedMin;
		reqMaxSpeed = boostAirSpeedMax;
		currAccel = accelBoost;

		BoostDuration = amount;
		BoostStartTime = Time.time;
		isBoosting = true;

		FlyingDinoCamera.Shake = 2;
		FlyingDinoCamera.blur = true;
		FlyingDinoCamera.fov = 100.0f;

		return true;
	}

	/// <summary>
	/// Refused while already obstructed. An active boost is cancelled, and its wide field of view
	/// is reset first.
	/// </summary>
	public	bool AddObstacle(float amount)
	{

		if(isObstructed == true)
		{
			return false;
		}
		
		if(isBoosting == true)
		{
			FlyingDinoCamera.fov = 60.0f;
		}
		isBoosting = false;
		
		reqMinSpeed = obstacleAirSpeedMin;
		reqMaxSpeed = obstacleAirSpeedMax;
		currAccel = accelObstacle;
		
		ObstacleDuration = amount;
		ObstacleStartTime = Time.time;
		isObstructed = true;

		FlyingDinoCamera.blur = true;
		FlyingDinoCamera.Shake = 1.25f;
		FlyingDinoCamera.ShowHurtImage(1.5f);

		return true;
	}

	/// <summary>
	/// These pickup handlers only log and return true, accepting the pickup without any state
	/// change.
	/// </summary>
	public	bool AddLighting(float amount)
	{
		Debug.Log("Lightining pickedup.. by" + name);
		return true;
	}
	public	bool AddFireBall(float amount)
	{
		Debug.Log("FireBall pickedup.. by" + name);
		return true;
	}

	public	bool AddShield(float amount)
	{
		Debug.Log("Shield pickedup.. by" + name);
		return true;
	}

}
