/*
 * Keeps a camera behind and above the first player's dino: Update binds the target once one
 * exists, copies its camera settings from DinoController, and hooks jump, crouch and collision
 * callbacks. Those callbacks only change shared targets such as height, reqYOffSet, heightDamping
 * and the shake state. LateUpdate then eases rotation, distance and height toward those targets,
 * places the camera, lifts it over ground, and aims it with an optional vertical shake. Update
 * also runs the FPS overlay and a fullscreen key.
 */
using UnityEngine;
using System.Collections;


public class ThirdPersonCamera_DC : AvatarMainCamera
{
    public static float fov = 60.0f;
    public static float Shake;
    public static bool blur;
    public static float blurAmount;

    public float shakeAmount = 0.2f;    // Decrease in efficiency over time.
    public float shakeDecreaseFactor = 1.0f;
    public float blurStep = 0.05f;
    public float blurStepDecrese = 0.01f;
    public float fovStep = 1.0f;
    public float fovStepDecrease = 0.2f;
    public System.Collections.ArrayList allCams = new System.Collections.ArrayList();

    public bool IsMainCamer()
    {
        return true;
    }

    //MAPS
    public Transform cam;
    public Transform target;
    public float distance = 10.0f;  //the distance behind the target
    private float initialHeight = 5.0f;
    public float height = 5.0f; //the height above the target
    public float jumpHeight = 9.0f; //the height above the target (while jumping)
    public float reqYOffSet = 3.0f; //the height above the target's position
    public float crouchHeight = 0.0f;
    /// <summary>
    /// Offset restored when a jump or crouch ends; Update overwrites it from the dino's settings.
    /// </summary>
    private float InitialYOffSet = 3.0f;
    public float JumpYOffSet = 0.0f;
    public float CrouchYOffSet = 0.0f;

    /// <summary>
    /// Aim offset actually used this frame; each LateUpdate eases it toward reqYOffSet, or toward
    /// jumpCameraAimOffset while jumping.
    /// </summary>
    private float YOffSet = 3.0f;
    public float YOffSetDamping = 2.0f;

    /// <summary>
    /// Both curves are evaluated at jumpStatTime, the seconds since the last jump started.
    /// </summary>
    public AnimationCurve jumpCameraAimOffset = new AnimationCurve();
    public AnimationCurve jumpCameraOffSet = new AnimationCurve();

    private bool isJumping = false;
    private float jumpStatTime = 10.0f;
    /// <summary>
    /// Target height minus camera height at takeoff; with target y 2 and camera y 7 it is -5,
    /// keeping the camera about 5 above the target plus jumpCameraOffSet.
    /// </summary>
    private float jumpStartValue = 0.0f;

    public float heightDamping = 2.0f;  //how quickly the camera catches up with the target's height when it moves vertiacally
    public float distanceDamping = 6.0f; //how quickly the camera catches up with the distance target when it moves forward/retreats
    public float rotationDamping = 3.0f; //how quickly the camera catches up with the target when it rotates left/right

    public float yawOffSet = 90.0f;

    private Vector3 targetPos = new Vector3();
    private float currentDistance = 10.0f;

    public SetScreen SetScreenObj = null;

    private SetupGame setupGame;

    private float accum = 0.0f; // FPS accumulated over the interval
    private int frames = 0; // Frames drawn over the interval
    public float updateInterval = 0.5f; // Update interval in seconds
    private float timeleft; // Left time for current interval
    private bool bDisplayFPS = false;
    private string fpsString;


    public int crouchCount = 0;

    private float lastHeight = 0.0f;
    private float lastYOffSet = 0.0f;
    private float lastHeightDamping = 0.0f;

    /// <summary>
    /// collisionCallBack starts a shake only if more than nextShakeDelay seconds have passed since
    /// the last start; each shake lasts shakeDuration.
    /// </summary>
    private float shakeStartTime = 0.0f;
    private float shakeDuration = 0.3f;
    private float nextShakeDelay = 3.0f;
    private bool isCameraShakeOn = false;
    private float currShakeAmplitude = 0.0f;
    public float jumpCameraDuration = 1.0f;
    public float shakeAmplitude = 0.0f;
    public float shakeSpeed;

    // Use this for initialization
    void Start()
    {

        setupGame = FindObjectOfType(typeof(SetupGame)) as SetupGame;
        SetScreenObj = FindObjectOfType(typeof(SetScreen)) as SetScreen;
    }

    void Trace()
    {
        RaycastHit hit;
        if (Physics.Raycast(target.position, transform.position, out hit))
        {
            Debug.Log(hit.collider.gameObject.name);
            transform.position = hit.point;
        }
    }

    void OnGUI()
    {
        if (bDisplayFPS)
        {
            GUI.Label(new Rect(400, 200, 100, 100), new GUIContent(fpsString, string.Empty));
        }
      
    }

    void displayFPS()
    {
        // Only in the editor, B toggles the overlay.
        if(Application.isEditor)
        if (Input.GetKeyDown(KeyCode.B))
        {
            bDisplayFPS = !bDisplayFPS;
        }

        timeleft -= Time.deltaTime;
        // Each frame adds timeScale/deltaTime, so accum/frames is the mean rate; at deltaTime 0.02
        // over 25 frames that is 1250/25 = 50 FPS.
        accum += Time.timeScale / Time.deltaTime;
        ++frames;

        // Interval ended - update GUI text and start new interval
        if (timeleft <= 0.0)
        {
            // display two fractional digits (f2 format)
            float fps = accum / frames;
            string format = System.String.Format("{0:F2} FPS", fps);
            fpsString = format;

            timeleft = updateInterval;
            accum = 0.0f;
            frames = 0;
        }

    }

    void SetScreen()
    {
        if (SetScreenObj != null)
        {
            // GetKey is true on every frame the key is held, so SetFullScreen runs each of those
            // frames.
            if (Input.GetKey(KeyCode.Y))
            {
                SetScreenObj.SetFullScreen();
            }
        }
    }

    void Update()
    {
        displayFPS();
        SetScreen();

        // Runs while target is null, so a target is bound on the first frame the first player list
        // has an entry.
        if (target == null && setupGame != null && setupGame.playerAndDino[0].Count > 0)
        {
         
            target = setupGame.playerAndDino[0][0].dino.transform;

            if (target != null)
            {
                DinoController dc = target.GetComponent<DinoController>();
                if (dc != null)
                {
                    // Chained assignments set both the working value and the value restored after
                    // jumps and crouches.
                    initialHeight = height = dc.cameraHeight;
                    distance = dc.cameraDistance;
                    jumpHeight = dc.cameraJumpHeight;
                    crouchHeight = dc.cameraCrouchHeight;

                    InitialYOffSet = reqYOffSet = dc.cameraYOffSet;
                    JumpYOffSet = dc.cameraJumpYOffSet;
                    CrouchYOffSet = dc.cameraCrouchYOffSet;

                    // Assigning replaces any delegates already set on this controller.
                    dc.jumpDelegate = jumpCallBack;
                    dc.crouchDelegate = crouchCallBack;
                    dc.collisionDelegate = collisionCallBack;
                }
            }
        }
    }

    /// <summary>
    /// true swaps in jump height and offset and saves heightDamping; false restores the initial
    /// values and the damping saved by the last true call.
    /// </summary>
    public void jumpCallBack(bool isJumping)
    {
        if (isJumping)
        {
            height = jumpHeight;
            lastYOffSet = reqYOffSet;
            reqYOffSet = JumpYOffSet;
            lastHeightDamping = heightDamping;
            heightDamping = 0.5f;
            this.isJumping = true;
            jumpStatTime = 0.0f;
            jumpStartValue = target.position.y - transform.position.y;
        }
        else
        {
            height = initialHeight;
            reqYOffSet = InitialYOffSet;
            heightDamping = lastHeightDamping;
            this.isJumping = false;
        }
    }

    /// <summary>
    /// crouchCount tracks nested crouches, but height and offset are switched on every call
    /// whatever the count.
    /// </summary>
    public void crouchCallBack(bool isCrouching)
    {
        if (isCrouching)
        {
            lastYOffSet = reqYOffSet;
            height = crouchHeight;
            reqYOffSet = CrouchYOffSet;
            crouchCount++;
        }
        else
        {
            crouchCount--;
            height = initialHeight;
            reqYOffSet = InitialYOffSet;
        }
    }

    public void collisionCallBack(float amount)
    {
        if (shakeStartTime + nextShakeDelay < Time.time)
        {
            isCameraShakeOn = true;
            shakeStartTime = Time.time;
            // The clamped impact scales shakeAmplitude, so amount 2 with amplitude 0.5 gives 0.5.
            float v = Mathf.Clamp(amount, 0.0f, 1.0f);
            currShakeAmplitude = shakeAmplitude * v;
        }
    }

    /// <summary>
    /// Setting true here reuses the old shakeStartTime; if that shake's duration has passed,
    /// LateUpdate clears the flag on the next frame.
    /// </summary>
    public void enableCamShake(bool flag)
    {
        isCameraShakeOn = flag;
    }

    // Update is called once per frame
    void LateUpdate() { 
        if (!target)
            return; 
 
        // A single wrap step, so -30 becomes 330; values past ±720 need several frames.
        if (yawOffSet < 0) 
        { 
            yawOffSet += 360.0f; 
        } 
 
        if (yawOffSet > 360.0f) 
        { 
            yawOffSet -= 360.0f; 
        } 

        distance = Mathf.Clamp(distance, 5.0f, 100.0f);

        jumpStatTime += Time.deltaTime;

        if (!isJumping)
        {
            // Outside a jump the aim offset eases at three times the jump rate.
            YOffSet = Mathf.Lerp(YOffSet, reqYOffSet, 3.0f * Time.deltaTime);
            targetPos.Set(target.position.x, target.position.y + YOffSet, target.position.z);
        }
        else
        {
            YOffSet = Mathf.Lerp(YOffSet, jumpCameraAimOffset.Evaluate(jumpStatTime), Time.deltaTime);
            targetPos.Set(target.position.x, target.position.y + YOffSet, target.position.z);
        }

        // The camera yaw follows the target's yaw plus yawOffSet; with 90 the camera faces 90
        // degrees from the target's heading.
        float wantedRotationAngle = target.eulerAngles.y + yawOffSet;
        float currentRotationAngle = transform.eulerAngles.y;
        // LerpAngle takes the short way across 0/360.
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

        currentDistance = Mathf.Lerp(currentDistance, distance, distanceDamping * Time.deltaTime);

        height = Mathf.Clamp(height, -4.0f, 40.0f); 
 
        float wantedHeight = target.position.y + height; 
        float currentHeight = transform.position.y; 

        if (!isJumping)
        {
            currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
        }
        else 
        {
            // During a jump damping is bypassed; with jumpStartValue -5 and a curve value of 1,
            // the camera sits 6 above the target.
            currentHeight = target.position.y - jumpStartValue + jumpCameraOffSet.Evaluate(jumpStatTime);
        }
        // Set the height of the camera

        Quaternion rotation = Quaternion.Euler(0, currentRotationAngle, 0);
        transform.position = targetPos;
        // Only yaw sets the horizontal spot; the y taken from targetPos is replaced with
        // currentHeight below.
        transform.position -= rotation * Vector3.forward * currentDistance; 
 
        // When the camera would sink below the aim point, a ray runs down to one unit under
        // currentHeight; from y 5 with currentHeight 2 it is 4 long, and a hit at y 3 keeps the
        // camera at 4.
        if (currentHeight < transform.position.y)
        {
            RaycastHit hit;
            Vector3 ve = new Vector3(transform.position.x, currentHeight - 1.0f, transform.position.z);
            Debug.DrawLine(ve, transform.position, Color.white);
            if (Physics.Raycast(transform.position, Vector3.down, out hit, Vector3.Distance(transform.position, ve)))
            {
                // Red marks a ray that hit; white marks the full probe.
                Debug.DrawLine(ve, transform.position, Color.red);
                currentHeight = hit.point.y + 1.0f;
            }
        }

        transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);
        // Always look at the target

        if (isCameraShakeOn)
        {
            // While shaking, the look point bobs between 0 and currShakeAmplitude above targetPos;
            // on the frame the shake ends no LookAt runs, so the previous rotation stays.
            if (shakeStartTime + shakeDuration > Time.time)
            {
                transform.LookAt(new Vector3(targetPos.x, targetPos.y + Mathf.PingPong(Time.time * shakeSpeed, currShakeAmplitude), targetPos.z));
            }
            else
                isCameraShakeOn = false;
        }
        else
            transform.LookAt(targetPos);

    }
}
