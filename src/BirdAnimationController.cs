/*
 * Plays flight animations on a bird's legacy Animation component and repeats each clip change on
 * the driver of the FlyingDinoController found on the root object. Start caches the root's
 * CharacterController and that controller, and picks a random start delay of 0 to 2 seconds.
 * Update plays currAnimation once after that delay, then each frame picks a clip from flags set
 * elsewhere (gameOver, gameRunning, isHurt, isBoosting, isMovingForward) and from the root's
 * pitch. At normal forward speed it alternates on timers: about 1.5 seconds of gliding, then at
 * least 2 seconds of flapping.
 */
using UnityEngine;

public class BirdAnimationController : MonoBehaviour 
{
	public const string FLY_FORWARD = "fly_01";
	public const string FLY_LEFT = "fly_left_01";
	public const string FLY_RIGHT = "fly_right_01";
	/// <summary>
	/// Uses the same clip name as FLY_FORWARD, so both play one clip.
	/// </summary>
	public const string FLY_BACK = "fly_01";
	public const string GLIDE = "glide_01";
	public const string GLIDE_LEFT = "glide_left_01";
	public const string GLIDE_RIGHT = "glide_right_01";
	public const string HURT_UP = "hurt_up_01";
	public const string HURT_DOWN = "hurt_down_01";
	public const string HURT_LEFT = "hurt_left_01";
	public const string HURT_RIGHT = "hurt_right_01";
	public const string BOOST_PREPARE = "boost_preparation_01";
	public const string BOOST = "boost_01";
	
	public string currAnimation = GLIDE;
	private bool playAnimation = true;
	
	private Transform target;
	private float startTime;
	/// <summary>
	/// Random stagger so that several birds do not start their first clip in the same frame.
	/// </summary>
	private float startDelay;
	
	private CharacterController charCont;
	private FlyingDinoController birdCont;
	
	public float boostSpeed = 40f;
	/// <summary>
	/// Seconds of gliding before flapWings is set again.
	/// </summary>
	private float glideIdleDuration = 1.5f;
	/// <summary>
	/// Minimum seconds of flapping, measured from flapStartTime, before gliding is allowed.
	/// </summary>
	private float flapDuration = 2f;
	
	private bool gliding;
	private float glidStartTime;
	private float flapStartTime;
	
	private bool flapWings;
	
	[HideInInspector]
	public bool isMovingForward = true;
	[HideInInspector]
	public bool isHurt = false;
	[HideInInspector]
	public bool isBoosting = false;
	[HideInInspector]
	public float hurtTime = .0f;
	
	private float flapTransTime = 1f;
	private float glideTransTime = 1f;
	
	[HideInInspector]
	public bool gameOver = false;
	[HideInInspector]
	public bool gameRunning = false;
	
	// Use this for initialization
	void Start () 
	{
		if (gameObject != null)
		{
			// The hierarchy root is the object whose velocity and pitch drive the clip choice.
			target = gameObject.transform.root;
			
			if (target != null)
			{
				charCont = target.gameObject.GetComponent<CharacterController>();
				birdCont = target.gameObject.GetComponent<FlyingDinoController>();
			}
		}
		
		//slow hurt animation
		animation[HURT_UP].speed = 0.8f;
		
		startDelay = Random.Range(0f, 2f);
		startTime = Time.time;
	}
	
	/// <summary>
	/// Blends to animStr over duration seconds when isCrossFade is true, or switches at once with
	/// Play otherwise, and applies the same call to the driver's Animation so the rider keeps in
	/// step with the mount.
	/// </summary>
	public void UpdateAnimation(string animStr, float duration, bool isCrossFade)
	{
		if (isCrossFade)
		{
			this.animation.CrossFade(animStr, duration);
			
			//animate our mount too
			if (birdCont != null && birdCont.driver != null)
			{
				birdCont.driver.animation.CrossFade(animStr, duration);
			}
		}
		else
		{
			this.animation.Play(animStr);
			
			//animate our mount too
			if (birdCont != null && birdCont.driver != null)
			{
				birdCont.driver.animation.Play(animStr);
			}
		}
	}
	
	// Update is called once per frame
	void Update () 
	{		
		if (playAnimation)
		{
			// Nothing plays until the random delay has passed; the return below also skips the
			// state logic on the frame the first clip starts.
			if ((startTime + startDelay) < Time.time)
			{
				animation.Play(currAnimation);
				playAnimation = false;
			}
			
			return;
		}
		
		if (target == null)
		{
			return;
		}

		if (gameOver || !gameRunning)
		{
			UpdateAnimation(GLIDE, 1f, true);
			return;
		}
		
		//game running, now animate
		//fly hurt animations play wathever we are doing right now... once complete we start our moving animations again..		
		if (isHurt && !animation.IsPlaying(HURT_UP))
		{
			// The hurt clip is started once and isHurt is cleared, so the flag cannot restart the
			// clip while it plays.
			UpdateAnimation(HURT_UP, 1f, false);
			isHurt = false;
		}
		else if (animation.IsPlaying(HURT_UP))
		{
			// While hurt plays, the flap timer keeps restarting, so flapping lasts flapDuration
			// after the hurt clip ends.
			flapStartTime = Time.time;
			flapWings = true;
			return;
		}
		else
		{	
			//just move normally.. 
			if (isMovingForward)
			{
				// Boosting, or a speed above boostSpeed, shows the glide pose.
				if (isBoosting || (charCont != null && charCont.velocity.magnitude > boostSpeed))
				{
					UpdateAnimation(GLIDE, 0.5f, true);
					
					Debug.Log(charCont.velocity.magnitude.ToString());
				}
				else
				{
					// Flaps when the timer asks for it, or when the root's x Euler angle lies
					// between 265 and 359, which is a nose-up pitch of about 1 to 95 degrees.
					if (flapWings || (target.eulerAngles.x > 265 && target.eulerAngles.x < 359))
					{
						UpdateAnimation(FLY_FORWARD, flapTransTime, true);
						
						// The first flapping frame after a glide starts the flap timer.
						if (gliding)
						{
							flapStartTime = Time.time;
							gliding = false;
						}
						else
						{
							// Example: flapping starts at t=10, so flapWings clears once t is past
							// 12 and the next frame glides unless the bird still climbs.
							if (flapStartTime + flapDuration < Time.time)
							{
								flapWings = false; //enable glide to be played..
							}
						}
					}
					else //just glide
					{
						UpdateAnimation(GLIDE, glideTransTime, true);
						
						if (!gliding)
						{
							glidStartTime = Time.time;
							gliding = true;
						}
						else
						{
							// Example: gliding starts at t=20, so flapWings is set once t is past
							// 21.5.
							if (glidStartTime + glideIdleDuration < Time.time)
							{
								//enable flap wings now...
								flapWings = true;
							}
						}
					}
				}
			}
			else
			{	
				UpdateAnimation(FLY_FORWARD, 0.5f, true);
			}
		}		
	}
}
