/*
 * Drives the camera that follows the player's flying dino in a first-person or third-person mode,
 * and adds screen-wide effects. UpdateProperties takes the target and its camera offsets from the
 * dino's DFMainController. Update keeps retrying Initialize until a target exists, then ages the
 * hurt flash. LateUpdate publishes this component as the static instance, places the camera for
 * the current mode, then applies shake, motion blur and field-of-view smoothing from public static
 * fields. justChangedToFirstPerson links the modes: entering first person captures the current
 * offset and turns fog off, and returning to third person restores the saved fog state.
 */
using UnityEngine;
using System.Collections;

public class FlyingDinoCamera : AvatarMainCamera
{
	// singleton
	public				static FlyingDinoCamera instance;
	
	/// <summary>
	/// Target field of view; LateUpdate steps Camera.main toward it each frame.
	/// </summary>
	public				static float fov = 60f;

	/// <summary>
	/// Remaining shake in seconds; while positive, every frame adds a random offset of up to
	/// shakeAmount.
	/// </summary>
	public				static float Shake;
	public				static bool blur;
	
	/// <summary>
	/// Copied to the MotionBlur effect, which is enabled only above 0.1.
	/// </summary>
	public				static float blurAmount;

	public				Transform target;						// this should be the flying dino
	/// <summary>
	/// Degrees added to the target's yaw in third person, wrapped back into 0 to 360 each frame.
	/// </summary>
	public				float yawOffSet;						
	
	// hurt image
	public				Texture2D hurtTexture;
	
	public				float shakeAmount = 0.2f;
	public				float shakeDecreaseFactor = 1;
	
	public				float blurStep = 0.05f;
	public				float blurStepDecrese = 0.01f;	
	
	/// <summary>
	/// Degrees per frame added while the view is narrower than fov.
	/// </summary>
	public				float fovStep = 1;
	/// <summary>
	/// Degrees per frame removed while the view is wider than fov.
	/// </summary>
	public				float fovStepDecrease = 0.2f;

	MotionBlur			motionBlurEffect;
	
	ScreenOverlay		hurtOverlay;
	public				System.Collections.ArrayList allCams = new System.Collections.ArrayList();

    public				bool isFirstPerson = false;

    public              float distanceMin = 2f;
    public              float distanceMax = 100f;

    public              float distance = 10f;
    public              float heightMin = -40f;
    public              float heightMax = 40f;
    public              float height = 5f;
    public              float heightDamping = 2f;
    public              float distanceDamping = 6f;
    public              float rotationDamping = 3f;

    public				Vector3 firstPersonOffSet;
    public              Vector3 thirdPersonOffSet;
   
    public              Vector3 TP_AimOffSet;

	/// <summary>
	/// True while in third person; the first-person branch runs its entry code once on seeing true,
	/// then sets it false.
	/// </summary>
	bool				justChangedToFirstPerson = true;
	
	/// <summary>
	/// First-person offset in target-local space, eased toward firstPersonOffSet.
	/// </summary>
	public				Vector3 currOffSet;
	Vector3				finalOffSet;
	/// <summary>
	/// Snap threshold: an offset axis within this distance of its goal jumps straight to it.
	/// </summary>
	public				float minDist = 8f;
	/// <summary>
	/// Fraction of the gap closed per frame, not scaled by frame time.
	/// </summary>
	public				float slerpFactor = 0.03f; // bigger the factor the faster the slerp
    Vector3             wantedAngle;
    Vector3             currentAngle;

	
	/// <summary>
	/// Fog state saved on entering first person and restored on leaving it.
	/// </summary>
	bool				lastGlobalFogState = true;

    Vector3 tmpPos = Vector3.zero;
    Vector3 tmpAimPos = Vector3.zero;
    Quaternion tmpRot = Quaternion.identity;

    bool isInitialized = false;
	
	// hurt vars
	static bool isHurt = false;
	static float hurtIntensity;
	static float hurtStartTime;
	static float hurtDuration = 1f;
	
	/// <summary>
	/// Height and distance come from the third-person offset's y and z, e.g. (0, 5, 12) gives
	/// height 5 and distance 12; without a DFMainController the old values stay.
	/// </summary>
	public void UpdateProperties(SetupGame setupGame)
	{
		if (setupGame.avatarAndDino != null && setupGame.avatarAndDino.dino != null)
		{
			target = setupGame.avatarAndDino.dino.transform;
		}
		
		if(target != null)
		{
			DFMainController dinoProperties = target.GetComponent<DFMainController>();
			
			if(dinoProperties != null)
			{
				firstPersonOffSet.Set(dinoProperties.CameraFirstPersonOffSet.x, 
									  dinoProperties.CameraFirstPersonOffSet.y, 
									  dinoProperties.CameraFirstPersonOffSet.z);
				
				
				thirdPersonOffSet.Set(dinoProperties.CameraThirdPersonOffSet.x, 
									  dinoProperties.CameraThirdPersonOffSet.y, 
									  dinoProperties.CameraThirdPersonOffSet.z);
				
				TP_AimOffSet.Set(dinoProperties.CameraThirdPersonLookAtOffSet.x, 
									  dinoProperties.CameraThirdPersonLookAtOffSet.y, 
									  dinoProperties.CameraThirdPersonLookAtOffSet.z);
				height = thirdPersonOffSet.y;
                distance = thirdPersonOffSet.z;
			}
		}
		
	}
	
	/// <summary>
	/// Snaps the camera onto the target once; with no target it returns and Update tries again next
	/// frame.
	/// </summary>
	public void Initialize()
	{
		if(target == null)
			return;

		transform.position = new Vector3(target.transform.position.x, target.transform.position.y, target.transform.position.z);
		transform.rotation = target.transform.rotation;
		isInitialized = true;
	}

	
	public void Start() 
	{
		// Finds the first ScreenOverlay whose texture name contains hurt_image and keeps it
		// switched off.
		ScreenOverlay[] overlays = GetComponents<ScreenOverlay>();
		for (int i = 0; i < overlays.Length; i++)
		{
			if (overlays[i].texture.name.Contains("hurt_image"))
			{
				hurtOverlay = overlays[i];
				hurtOverlay.enabled = false;
				break;
			}
		}	
	}
	
	/// <summary>
	/// Starts a red flash at full alpha for duration seconds from now; calling again restarts it.
	/// </summary>
	public static void ShowHurtImage(float duration)
	{
		isHurt = true;
		hurtStartTime = Time.time;
		hurtDuration = duration;
		hurtIntensity = 1f;
	}
	
	void SetOutOfBounds(bool isOutOfBouds)
	{
		// Toggles the grayscale effect if the component exists.
		GrayscaleEffect grayscaleEffect = (GrayscaleEffect)GetComponent(typeof(GrayscaleEffect));
		
		if (grayscaleEffect != null) {

			grayscaleEffect.enabled = isOutOfBouds;		
		}
	}

	
	void Update()
	{
		if (!isInitialized)
		{
			Initialize();
			return;
		}

		if (isHurt) {
			// Ends the flash after its duration; until then alpha drops 0.01 per frame, so at 60
			// fps it reaches 0 after about 1.7 s.
			if (hurtStartTime + hurtDuration < Time.time) {
				isHurt = false;
			}
			else {
				hurtIntensity -= 0.01f;
				if (hurtIntensity < 0)
					hurtIntensity = 0;
			}
		}


	}

    void OnGUI()
    {
        if (target == null)
            return ;

        if (isHurt && hurtTexture != null)
        {
            // Tints GUI drawing red with the fading alpha and stretches the texture over the whole
            // screen.
            GUI.color = new Color(1, 0, 0, hurtIntensity);
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), instance.hurtTexture);
        }
    }

    /// <summary>
    /// On its first call after third person it only records the camera's target-space position and
    /// disables fog; placement starts on the next call.
    /// </summary>
    public void LateUpdateFirstPerson()
    {
        
        if (justChangedToFirstPerson)
        {
            finalOffSet.Set(firstPersonOffSet.x, firstPersonOffSet.y, firstPersonOffSet.z);
            // start from the camera's current position relative to the target
            currOffSet = target.transform.InverseTransformPoint(transform.position);

            MyGlobalFog global = GetComponent<MyGlobalFog>();
            if (global != null)
            {
                lastGlobalFogState = global.enabled;
                global.enabled = false;
            }

            justChangedToFirstPerson = false;
        }
        else
        {
            // Eases z first; x and y start moving only once z has snapped. With factor 0.03, z =
            // 40 and goal 0 become 38.8 next frame.
            if (Mathf.Abs(currOffSet.z - firstPersonOffSet.z) > minDist)
            {
                currOffSet.z = Mathf.Lerp(currOffSet.z, firstPersonOffSet.z, slerpFactor);
            }
            else
            {
                currOffSet.z = firstPersonOffSet.z;

                if (Mathf.Abs(currOffSet.x - firstPersonOffSet.x) > minDist)
                {
                    currOffSet.x = Mathf.Lerp(currOffSet.x, firstPersonOffSet.x, slerpFactor);
                }
                else
                {
                    currOffSet.x = firstPersonOffSet.x;
                }

                if (Mathf.Abs(currOffSet.y - firstPersonOffSet.y) > minDist)
                {
                    currOffSet.y = Mathf.Lerp(currOffSet.y, firstPersonOffSet.y, slerpFactor);
                }
                else
                {
                    currOffSet.y = firstPersonOffSet.y;
                }

            }
			
			wantedAngle.Set(target.eulerAngles.x, 
							target.eulerAngles.y, 
							target.eulerAngles.z);

			currentAngle.Set(transform.eulerAngles.x, 
							 transform.eulerAngles.y, 
							 transform.eulerAngles.z);


            // LerpAngle takes the short way round 360, so the camera never spins the long way to
            // match the target.
            currentAngle.x = Mathf.LerpAngle(currentAngle.x, wantedAngle.x, rotationDamping * Time.deltaTime);
            currentAngle.y = Mathf.LerpAngle(currentAngle.y, wantedAngle.y, rotationDamping * Time.deltaTime);
            currentAngle.z = Mathf.LerpAngle(currentAngle.z, wantedAngle.z, rotationDamping * Time.deltaTime);

            // Convert the angle into a rotation
            Quaternion currentRotation = Quaternion.Euler(currentAngle.x, currentAngle.y, currentAngle.z);

            transform.rotation = currentRotation;

			// The offset is rotated by the target's rotation so the camera rides with the dino.
			transform.position = target.position + target.rotation * currOffSet;
        }

    }

    public void LateUpdateThirdPerson()
    {
        //  YAW OFFSET
        if (yawOffSet < 0f)
        {
            yawOffSet += 360f;
        }

        if ( yawOffSet > 360f)
        {
            yawOffSet -= 360f;
        }

        //	DISTANCE (from dino)
        distance = Mathf.Clamp(distance, distanceMin, distanceMax );

        //	HEIGHT
        height = Mathf.Clamp(height, heightMin, heightMax);

        // Places the camera behind and above the target, smoothing only the yaw.
        tmpRot = Quaternion.identity;
        //	ROTATION
        float wantedRotationAngle = target.eulerAngles.y + yawOffSet;

        // LerpAngle closes rotationDamping * deltaTime of the yaw gap, e.g. 3 * 0.016 is about 5
        // percent per frame.
        float currentRotationAngle = transform.eulerAngles.y;

        // smooth the dino's rotation
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

        tmpRot.eulerAngles.Set(0,currentRotationAngle,0);

        float wantedHeight = target.position.y + height;
        // The height offset is the raw height field, applied along the tilted up axis below rather
        // than in world y.
        float currentHeight = height;

        // we want to keep the height the same as the flying dino so that the dino always appears on the same
        // position on the screen vertically.
        // we are moving the cam up and down to solve the problem
        tmpPos.Set(transform.position.x,
                   target.position.y,
                   transform.position.z);

        // offset from the target
        float currentDistance = Vector3.Distance(tmpPos, target.position);

            // With distanceDamping at 1 or more (default 6), Lerp clamps t to 1 and
            // currentDistance becomes distance exactly.
            currentDistance = Mathf.Lerp(currentDistance, distance, distanceDamping);
       

       
        // Frame with the target's pitch and the smoothed yaw but no roll; the camera sits
        // currentDistance back and height up along it.
        Quaternion qTest = Quaternion.Euler(target.transform.eulerAngles.x,
                                            currentRotationAngle,
                                            0);
        // set position to Target
        transform.position = target.position;
        // offset back
        transform.position -= (qTest * Vector3.forward) * currentDistance;
        // offset the height
        transform.position += (qTest * Vector3.up) * currentHeight;
		
		// The aim point is offset from the target along world axes, not the dino's own.
		tmpAimPos = target.position + TP_AimOffSet;
        transform.LookAt(tmpAimPos);
        
        // Restores fog only on the first third-person frame after leaving first person.
        if (!justChangedToFirstPerson)
        {
            MyGlobalFog global = GetComponent<MyGlobalFog>();
            if (global != null)
            {
                global.enabled = lastGlobalFogState;
            }
        }

        justChangedToFirstPerson = true;

    }

	void LateUpdate() 
	{
		if (target == null)
		{
			return;
		}
		
		// instance is set only once a target exists; OnGUI draws its texture through it.
		instance = this;
        if (isFirstPerson)
        {
            LateUpdateFirstPerson();
        }
        else
        {
            LateUpdateThirdPerson();
        }

		// this handles screen shake for explosion
		if(Shake > 0)
		{
			// Shake is added after placement, so it jitters the final position each frame.
			transform.position += Random.insideUnitSphere * shakeAmount;
			Shake -= Time.deltaTime * shakeDecreaseFactor;
		}
		else
			Shake = 0;
		
		// change the blurry effect
		if (motionBlurEffect == null)
		{
			// Looked up lazily, so blur changes take effect from the frame after the component is
			// found.
			motionBlurEffect = (MotionBlur)gameObject.GetComponent(typeof(MotionBlur));
		}
		else 
		{

			motionBlurEffect.enabled = blurAmount > 0.1f;
			motionBlurEffect.blurAmount = blurAmount;
		}
				
		// adjust the camera's fov
		// damping the fov - thats just fancy extra words for "smoothing"
		float myfov = Camera.main.fieldOfView;
		// Within 1 degree of fov it snaps; otherwise it moves by a fixed step per frame. Going
		// from 80 to 60 at 0.2 takes about 95 frames.
		if ( myfov < fov - 1 )
		{
			myfov += fovStep;
		}
		else if ( myfov > fov + 1 )
		{
			myfov -= fovStepDecrease;
			
		}
		else
		{
			myfov = fov;
		}
		
		Camera.main.fieldOfView = myfov;
	}

    /// <summary>
    /// Alternative third-person placement: holding the right mouse button lets mouse X, Y and the
    /// wheel change yaw, height and distance, with fixed clamps.
    /// </summary>
    public void LateUpdateThirdPerson_old()
    {

        // guard clause 1
        if (Input.GetMouseButton(1))
        {
            yawOffSet += Input.GetAxisRaw("Mouse X");
            distance -= Input.GetAxisRaw("Mouse ScrollWheel") * 10;
            height += Input.GetAxisRaw("Mouse Y");
        }

        //  DIRECTION ANGEL

        if (yawOffSet < 0f)
        {
            yawOffSet += 360f;
        }

        if (yawOffSet > 360f)
        {
            yawOffSet -= 360f;
        }

        //	DISTANCE (from dino)
        distance = Mathf.Clamp(distance, 5, 100);

        //	HEIGHT
        height = Mathf.Clamp(height, -40, 40);

        //	ROTATION
        float wantedRotationAngle = target.eulerAngles.y + yawOffSet;

        //  HEIGHT

        float wantedHeight = target.position.y + height;

        float currentRotationAngle = transform.eulerAngles.y;
        float currentHeight = transform.position.y;


        // offset from the target
        float currentDistance = Vector3.Distance(transform.position, target.position);

        float distanceOffset = Mathf.Abs(currentDistance - distance);
        // if the distance between the offset and current position is small DO NOT LERP!
        if (distanceOffset < 0.25f)
        {
            currentDistance = distance;
        }
        else
        {
            currentDistance = Mathf.Lerp(currentDistance, distance, distanceDamping * Time.deltaTime);
        }

        // smooth the dino's rotation
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

        // Height is a world y eased toward the target's y plus height, and it replaces the
        // camera's y after the backward offset.
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

        // offset the rotation angle
        Quaternion qRotOffset = Quaternion.Euler(0,
                                currentRotationAngle,
                                 0);

        // set position to Target
        transform.position = target.position;
        // offset back
        transform.position -= (qRotOffset * Vector3.forward) * currentDistance;
        // adjust the head

        transform.position = new Vector3(transform.position.x,
                                         currentHeight,
                                         transform.position.z);


        // Looks at the target's pivot, not at an aim offset.
        transform.LookAt(target);

        if (!justChangedToFirstPerson)
        {
            MyGlobalFog global = GetComponent<MyGlobalFog>();
            if (global != null)
            {
                global.enabled = lastGlobalFogState;
            }
        }

        justChangedToFirstPerson = true;

    }
}
