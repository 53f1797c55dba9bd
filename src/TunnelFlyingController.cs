/*
 * Flies a dinosaur through a tunnel with a CharacterController. Each frame gameInput reads axes
 * and touches, unless aiControlled is set, in which case Turn and PitchUpDown supply the axes.
 * UpdateFlying then rolls the body and slides it sideways and vertically from the current roll and
 * pitch, and Update pushes it forward at speed. Speed is eased toward a window from reqMinSpeed to
 * reqMaxSpeed, and boost and obstacle pickups swap that window and the acceleration for a timed
 * period while driving the static FlyingDinoCamera effects. The first collision while the ground
 * trigger is clear stops the flight and turns on gravity.
 */
using UnityEngine;

public class TunnelFlyingController : DinoController, IBirdController, IPickUpHandler {
	protected bool aiControlled=false;
	
	public float Axis_UpDown=0f;
	public float Axis_LeftRight=0f;
	public bool isTurning = false;
	public bool isMovingUpDown = false;
	
	public bool Button_Fire1=false;
	public bool Button_Fire2=false;
	public bool Button_Jump=false;
	
	/// <summary>
	/// speed is eased toward the range reqMinSpeed to reqMaxSpeed at currAccel units per second
	/// each second; the pickups change all three.
	/// </summary>
	public  float speed,reqMinSpeed,reqMaxSpeed, currAccel;
	public  float crashforce=1000f,AirSpeedMax=80f,AirSpeedMin=60f,accelNormal=20f;

	public  bool isBoosting=false;
	public  float boostAirSpeedMax=140f,boostAirSpeedMin=120f,accelBoost=50f,BoostDuration=3.0f;
	private float BoostStartTime;
	public  bool isObstructed=false;
	public  float obstacleAirSpeedMax=40f,obstacleAirSpeedMin=20f,accelObstacle=50f,ObstacleDuration=2.0f;
	private float ObstacleStartTime;
	
	public  float upDownMinSpeed=30,turnAirMinSpeed=30, belowMinSpeedMult=300,aboveMaxSpeedMult=200;
	
	public  float rollTurnRate=100f,revRollRate=80,revRollRateIdle=100;
	public  float pitchTurnRate=80,revPitchRate=50,revPitchRateIdle=50;
	private float pitchThreshold=0.3f;
	public  float turnRateAir=100f,turnRateGround=30f;
	public  float rotationx=0f,rotationy=0f,rotationz=0f;
	private float uplift=0;
	private float pseudogravitation=-0.3f;
	public  float rightleftsoft=0;
	public  float rightleftsoftabs=0;
	public  float upDownSoft=0;
	public  float upDownSoftabs=0;
	private Vector3 tmpTurnDir =new Vector3 ();
	private Vector3 tmpTurnPos = new Vector3 ();
	
	private float divesalto=0;
	private float diveblocker=0;
	
	
public override void Start () 
{	
	hasPath = false;
	
	rotationx=rotationy=rotationz=0f;
	Vector3 v3Temp=transform.position;
	v3Temp.Set(200f,transform.position.y,transform.position.z);
	speed=AirSpeedMin;
	reqMinSpeed=AirSpeedMin;
	reqMaxSpeed=AirSpeedMax;
	currAccel=accelNormal;

	// Starting directly in the running state means Update flies from the first frame, at the
	// normal minimum speed.
	m_currentPlayerState =EDinoPlayerState.eDinoPlayerState_running;

	base.Start();
}

	public void Turn(bool left,float steerAmount)
	{
		
		steerAmount=Mathf.Clamp(steerAmount,0f,1f);
		if(left) steerAmount*=-1f;
		Axis_LeftRight=steerAmount;
		
		// Sets speed directly from the steering amount: with the default 30, steer 0.5 gives 30 +
		// 30*0.5 = 45 and full steer gives 30; Update then eases it back toward the window.
		speed=turnAirMinSpeed+turnAirMinSpeed*(1f-Mathf.Abs(steerAmount));
		
		if(steerAmount!=0) isTurning=true;
		
	}
	
	public void PitchUpDown(bool up,float pitchAmount)
	{
		
		pitchAmount=Mathf.Clamp(pitchAmount,0f,1f);
		if(up) pitchAmount*=-1f;
		Axis_UpDown=pitchAmount;
		
		float temp=upDownMinSpeed+upDownMinSpeed*(1f-Mathf.Abs(pitchAmount));
		
		// Pitching can only lower speed: full pitch caps it at 30 and half pitch at 45.
		if(temp<speed) speed=temp;
			
			if(pitchAmount!=0) isMovingUpDown=true;
		
	}
	
	
	private void gameInput()
	{
		if(aiControlled==false)
		{
				Axis_LeftRight = Input.GetAxisRaw ("Horizontal");
				Axis_UpDown=Input.GetAxisRaw ("Vertical");
			
			isTurning=Input.GetButton("Horizontal");
			isMovingUpDown = Input.GetButton("Vertical");
			
			Button_Fire1=Input.GetButton("Fire1");
			Button_Fire2=Input.GetButton("Fire2");
			Button_Jump=Input.GetButton("Jump");

			// Any active touch overrides the axes with ±1 by drag direction; with several touches
			// the last one listed wins.
			foreach(Touch touch in Input.touches) 
			{
				if(touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled)
				{	  
				  	if(touch.deltaPosition.x>0)  Axis_LeftRight=1;
				  	
				  	if(touch.deltaPosition.x<0) Axis_LeftRight=-1;
					
					if(touch.deltaPosition.y>0)  Axis_UpDown=1;
				  	
				  	if(touch.deltaPosition.y<0) Axis_UpDown=-1;
				}
			}

		}
		dinoAngley=transform.eulerAngles.y;

	}
	
	private static float dinoAngley=0;
	
	public void UpdateFlying()
	{
		rotationx=transform.eulerAngles.x;
		rotationy=transform.eulerAngles.y;
		rotationz=transform.eulerAngles.z;
		
		CharacterController CharController=(CharacterController)GetComponent(typeof(CharacterController));
		
		// These slide values were computed further down on the previous frame.
		CharController.Move(Vector3.up * 0.5f * upDownSoft);
		
		// transform.right is flattened to the current height, so the sideways slide stays
		// horizontal whatever the roll.
		tmpTurnPos = transform.position + transform.right;
		tmpTurnPos.Set(tmpTurnPos.x,transform.position.y,tmpTurnPos.z);
		tmpTurnDir = (tmpTurnPos - transform.position).normalized;

		CharController.Move(tmpTurnDir * 0.5f * rightleftsoft);
 		
		// Roll input is damped by the current bank and dive: at rightleftsoft 0.99 only 1% of
		// rollTurnRate remains.
		transform.Rotate(0,0,Time.deltaTime*rollTurnRate*(1f-rightleftsoftabs-diveblocker)*Axis_LeftRight*(-1f));

		// Euler angles lie in [0,360), so a bank is read from two ranges: a roll of 45 gives
		// -45*0.022 = -0.99, a roll of 315 gives 7.92 - 315*0.022 = 0.99, and 360 gives 0 because
		// 7.92 = 360*0.022.
		if ((Axis_LeftRight<=0)&&(rotationz>0)&&(rotationz<90)) 
		{
		rightleftsoft=((rotationz)/100)*2.2f*(-1f); 
		}

		if ((Axis_LeftRight>=0)&&(rotationz>270))
		{
		rightleftsoft=7.92f-rotationz*(2.2f)/100;
		}
		rightleftsoft=Mathf.Clamp(rightleftsoft, -1f, 1f);
		// A 0.01 dead zone snaps small values to zero.
		if (rightleftsoft>(-0.01)&&rightleftsoft<0.01) rightleftsoft=0;
		
		rightleftsoftabs=Mathf.Abs(rightleftsoft);
		
		
		if ((Axis_UpDown<=0)&&(rotationx>0)&&(rotationx<90)) 
		{
		upDownSoft=((rotationx)/100)*2.2f*(-1f);
		}
		
		if ((Axis_UpDown>=0)&&(rotationx>270))
		{
		upDownSoft=7.92f-rotationx*(2.2f)/100;
		}
		upDownSoft=Mathf.Clamp(upDownSoft, -1f, 1f);
		if (upDownSoft>(-0.01f)&&upDownSoft<0.01f) upDownSoft=0f;
		

		/*--to revert dinosaur when no turning-------------------*/
		
		if ((rotationx<90)) divesalto=(rotationx/100);
		if ((rotationx>90)) divesalto=-0.2f;
		if ((rotationx<90))
		{
			diveblocker=rotationx/200;
		}
		else
		{diveblocker=0;}
		
		if (rotationz<180&&Axis_LeftRight>0)
		{
		transform.Rotate(0,0,rightleftsoft*Time.deltaTime*revRollRate);
		}
		else if (rotationz>180&&Axis_LeftRight<0)
		{
		transform.Rotate(0,0,rightleftsoft*Time.deltaTime*revRollRate);
		}	
		
		
		
		// Without turn input the roll eases back toward level at a rate scaled by the bank;
		// between 135 and 225 degrees no correction is applied.
		if(!isTurning)
		{
			if (rotationz<135)
			transform.Rotate(0,0,rightleftsoftabs*Time.deltaTime*-revRollRateIdle);
			else if (rotationz>225)
			transform.Rotate(0,0,rightleftsoftabs*Time.deltaTime*revRollRateIdle);
			
		}
		
	}
	 
	
	public override void Update()
	{
	
		 gameInput();
		
		 if(m_currentPlayerState == EDinoPlayerState.eDinoPlayerState_running)
		{
			
			 UpdateFlying();
		  	CharacterController CharController=(CharacterController)GetComponent(typeof(CharacterController));
			CharController.Move(transform.forward * speed * Time.deltaTime);
			
			// Negative speed is clamped to zero, then speed accelerates below the window or
			// decelerates above it; a boost from 60 at acceleration 50 reaches the 120 minimum in
			// 1.2 seconds.
			if(speed<0) speed=0;

			if(speed<reqMinSpeed) speed+=(currAccel*Time.deltaTime);
			if(speed>reqMaxSpeed) speed-=(currAccel*Time.deltaTime);
			
			 // Each effect ends once its duration has passed since the pickup time, restoring the
			 // normal window and acceleration.
			 if(isObstructed && (ObstacleStartTime+ObstacleDuration)<Time.time)
			{
				reqMinSpeed=AirSpeedMin;
				reqMaxSpeed=AirSpeedMax;
				currAccel=accelNormal;
				isObstructed=false;
			}
			
			
			if(isBoosting && (BoostStartTime+BoostDuration)<Time.time)
			{
				reqMinSpeed=AirSpeedMin;
				reqMaxSpeed=AirSpeedMax;
				currAccel=accelNormal;
				isBoosting=false;
				FlyingDinoCamera.blur=false;
				FlyingDinoCamera.fov=60;
			}
			
			float blurAmount=0;
			
			if(speed>AirSpeedMax) 
			{
			// With default values a speed of 90 gives 90*100/60*0.01 = 1.5, which is capped at
			// 0.7; at or below AirSpeedMax the blur amount is 0.
			blurAmount=speed*100/(boostAirSpeedMax-AirSpeedMax)*0.01f;
			if(blurAmount>0.7f) blurAmount=0.7f;
			}
			FlyingDinoCamera.blurAmount=blurAmount;
			
			if(Application.isEditor)
			{
				// Held editor keys call these every frame, but the guards in AddBoost and
				// AddObstacle ignore repeats while the effect is active.
				if (Input.GetKey("1"))
				AddBoost(6);
				if (Input.GetKey("2"))
				AddObstacle(3);
			}
	  }
		
		
		base.Update();
	}
	
	public bool AddHealth(float amount)
	{
		Debug.Log("Health pickedup.. by"+name);
		return true;
	}
	public bool AddBoost(float amount)
	{
		// A boost cannot be restarted while one runs, but it does cancel an obstacle slowdown;
		// amount overwrites BoostDuration in seconds.
		if(isBoosting==true) return false;
		isObstructed=false;
		Debug.Log("Boost pickedup.. by"+name);
		reqMinSpeed=boostAirSpeedMin;
		reqMaxSpeed=boostAirSpeedMax;
		currAccel=accelBoost;
		BoostDuration=amount;
		BoostStartTime=Time.time;
		isBoosting=true;
		FlyingDinoCamera.Shake=2f;
		FlyingDinoCamera.blur=true;
		FlyingDinoCamera.fov=100;

		return true;
	}
	public bool AddObstacle(float amount)
	{
		// An obstacle replaces an active boost and restores the normal field of view, but it is
		// refused while another obstacle is active.
		if(isObstructed==true)  return false;
		if(isBoosting) FlyingDinoCamera.fov=60;
		isBoosting=false;
		reqMinSpeed=obstacleAirSpeedMin;
		reqMaxSpeed=obstacleAirSpeedMax;
		currAccel=accelObstacle;
		ObstacleDuration=amount;
		ObstacleStartTime=Time.time;
		isObstructed=true;
		FlyingDinoCamera.blur=true;
		FlyingDinoCamera.Shake=1.25f;
		FlyingDinoCamera.ShowHurtImage(1.5f);
	
		return true;
	}
	public bool AddLighting(float amount)
	{
		Debug.Log("Lightining pickedup.. by"+name);
		return true;
	}
	
	public bool AddFireBall(float amount)
	{
		Debug.Log("FireBall pickedup.. by"+name);
		return true;
	}
	
	public bool AddShield(float amount)
	{
		Debug.Log("Shield pickedup.. by"+name);
		return true;
	}
	
private void OnCollisionEnter(Collision collision)
{
	// groundtrigger.triggered is static, so only a collision while it is clear stops the flight:
	// crashforce is multiplied by the impact speed (1000 at speed 60 becomes 60000), speed drops
	// to 0 and gravity takes over.
	if(groundtrigger.triggered==0)
	{
		groundtrigger.triggered=1;
		crashforce*=speed;
		speed=0;
		rigidbody.useGravity=true;	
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

	
}
