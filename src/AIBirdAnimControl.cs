using UnityEngine;

public class AIBirdAnimControl : MonoBehaviour
{
    public const string FLY_FORWARD = "fly_01";
    public const string FLY_BACK = "fly_01";
    public const string GLIDE = "glide_01";
    public const string HURT_UP = "hurt_up_01";
    public const string HURT_DOWN = "hurt_down_01";
    public const string HURT_LEFT = "hurt_left_01";
    public const string HURT_RIGHT = "hurt_right_01";
    public const string BREAK_ANIM = "break_01";
    public const string PUSH_ROCK_LEFT = "attack_left_01";
    public const string PUSH_ROCK_RIGHT = "attack_right_01";

    /// <summary>
    /// Name of the clip that Update starts once the random start delay has passed; it is played at
    /// speed 1.5.
    /// </summary>
    public string currAnimation = FLY_FORWARD;
    private Transform target;
    private bool playAnimation = true;
    private float startTime;
    private float startDelay;
    private CharacterController charCont;
    private AIFlyingDinoController birdCont;
    private bool gliding;
    private float glidStartTime;
    /// <summary>
    /// Seconds the bird may glide before Update sets flapWings and switches back to flapping.
    /// </summary>
    private float glideIdleDuration = 1.0f;
    private float flapStartTime;
    /// <summary>
    /// Seconds of flapping, counted from flapStartTime, before flapWings is cleared and gliding may
    /// resume.
    /// </summary>
    private float flyIdleDuration = 2.0f;
    private bool flapWings = false;

    [HideInInspector]
    public bool isHurt = false;
    [HideInInspector]
    public float hurtTime = 0.0f;

    public enum HURT_SIDE
    {
        HURT_UP,
        HURT_DOWN,
        HURT_LEFT,
        HURT_RIGHT
    }

    [HideInInspector]
    public HURT_SIDE hurtSide;
    [HideInInspector]
    public bool gameOver = false;
    [HideInInspector]
    public bool isPushVolcanicRockLeft;
    [HideInInspector]
    public bool isPushVolcanicRockRight;

    /// <summary>
    /// Threshold compared against the CharacterController's velocity magnitude; any faster speed
    /// selects the glide clip.
    /// </summary>
    public float boostSpeed = 40.0f;
    [HideInInspector]
    public bool isMovingForward = true;

    void Start()
    {
        if(gameObject != null)
        {
            // The controllers are looked up on the root of the hierarchy, not on this object, so
            // this component can sit on a child model.
            target = gameObject.transform.root;
            if(target != null)
            {
                charCont = target.gameObject.GetComponent<CharacterController>();
                birdCont = target.gameObject.GetComponent<AIFlyingDinoController>();
            }
        }

        animation[HURT_UP].speed = .8f;
        animation[HURT_DOWN].speed = .8f;
        animation[HURT_LEFT].speed = .7f;
        animation[HURT_RIGHT].speed = .7f;
        animation[PUSH_ROCK_LEFT].speed = 1.5f;
        animation[PUSH_ROCK_RIGHT].speed = 1.5f;
        // A random 0 to 2 second delay before the first clip, so several birds started together do
        // not flap in step.
        startDelay = Random.Range(0.0f, 2.0f);
        startTime = Time.time;
    }

    /// <summary>
    /// With isCrossFade false the duration argument is ignored and the clip starts at once.
    /// </summary>
    public void UpdateAnimation(string animStr, float duration, bool isCrossFade)
    {
        if (isCrossFade)
            animation.CrossFade(animStr, duration);
        else
            animation.Play(animStr);
    }

    void Update()
    {
        // Until the start delay has passed, nothing else in Update runs.
        if (playAnimation)
        {
            if (startTime + startDelay < Time.time)
            {
                animation.Play(currAnimation);
                animation[currAnimation].speed = 1.5f;
                playAnimation = false;
            }

            return;
        }

        if (target == null)
            return;

        if (gameOver)
        {
            UpdateAnimation(GLIDE, 1, true);
            return;
        }

        // While a hurt-up or push clip plays, the flap timer keeps restarting, so once the clip
        // ends the bird flaps for a further flyIdleDuration before it can glide.
        if (animation.IsPlaying(HURT_UP) ||
            animation.IsPlaying(PUSH_ROCK_LEFT) || animation.IsPlaying(PUSH_ROCK_RIGHT))
        {
            flapStartTime = Time.time;
            flapWings = true;
            return;
        }

        if (isHurt)
        {
            if (!animation.IsPlaying(HURT_UP) || animation.IsPlaying(HURT_DOWN) ||
            animation.IsPlaying(HURT_RIGHT) || animation.IsPlaying(HURT_LEFT))
            {
                // The range gives -1 to 4. After the clamp, both -1 and 0 become HURT_UP, and 4
                // has no enum member, so it falls to the default case. No clip is played then, but
                // isHurt is still cleared.
                int side = Random.Range(-1, 5);
                side = Mathf.Clamp(side, (int)HURT_SIDE.HURT_UP, 4);
                hurtSide = (HURT_SIDE)side;
                switch (hurtSide)
                {
                    case HURT_SIDE.HURT_UP:
                        UpdateAnimation(HURT_UP, 1, false);
                        break;
                    case HURT_SIDE.HURT_DOWN:
                        UpdateAnimation(HURT_DOWN, 1, false);
                        break;
                    case HURT_SIDE.HURT_LEFT:
                        UpdateAnimation(HURT_LEFT, 1, false);
                        break;
                    case HURT_SIDE.HURT_RIGHT:
                        UpdateAnimation(HURT_RIGHT, 1, false);
                        break;
                    default:
                        break;
                }

                isHurt = false;
                return;
            }
        }

        if (isPushVolcanicRockLeft && !animation.IsPlaying(PUSH_ROCK_LEFT))
        {
            UpdateAnimation(PUSH_ROCK_LEFT, 1, false);
            isPushVolcanicRockLeft = false;
            return;
        }

        if (isPushVolcanicRockRight && !animation.IsPlaying(PUSH_ROCK_RIGHT))
        {
            UpdateAnimation(PUSH_ROCK_RIGHT, 1, false);
            isPushVolcanicRockRight = false;
            return;
        }

        // Checked only after the hurt and push requests, so those clips take priority over the
        // braking clip.
        if (!isMovingForward)
        {
            animation.CrossFade(BREAK_ANIM, 0.5f);
            return;
        }

        //apply boost speed animation if any
        if (charCont != null)
        {
            if (charCont.velocity.magnitude > boostSpeed)
            {
                animation.CrossFade(GLIDE, 0.5f);
                Debug.Log(charCont.velocity.magnitude.ToString());
                return;
            }
        }

        // An X angle between 265 and 359 equals a pitch of roughly -95 to -1 degrees. In that band
        // the bird flaps whatever the flap timer says.
        if (flapWings || (target.eulerAngles.x > 265 && target.eulerAngles.x < 359))
        {
            animation.CrossFade(FLY_FORWARD, .5f);
            // Example of the cycle: the bird glides from t=0, flapWings turns on after t=1,
            // flapping starts and resets the timer, and at about t=3 flapWings turns off, so
            // gliding resumes.
            if (gliding)
            {
                flapStartTime = Time.time;
                gliding = false;
            }
            else if (flapStartTime + flyIdleDuration < Time.time)
                flapWings = false;
        }
        else
        {
            animation.CrossFade(GLIDE, 1);
            if (!gliding)
            {
                glidStartTime = Time.time;
                gliding = true;
            }
            else if (glidStartTime + glideIdleDuration < Time.time)
                flapWings = true;
        }
    }
}
