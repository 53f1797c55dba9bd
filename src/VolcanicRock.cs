/*
 * Moves a rock along its forward axis from a given spawn point in two phases. StartMoving first
 * sends it toward the sky hunter until it is within the trigger radius, within 30 units
 * vertically, and the hunter's VolcanicRockInRadius returns true. If HitTarget has been called by
 * then, the rock waits a quarter second and then homes on the given transform while spinning about
 * its forward axis. Within 15 units it calls HitByStone on that object's DFMainController.
 * Otherwise it destroys itself, and each phase schedules destruction after its own lifetime.
 */
using UnityEngine;

public class VolcanicRock : MonoBehaviour {

    float lifeTime = 5.0f;
    float speed = 50.0f;
    float radiusFromHunter = 50;
    private bool isMoving = false;
    private float startTime = 0;
    Vector3 spawnPoint = new Vector3();
    bool forFirst = true;
    public AIFlyingDinoController skyHunter;
    private bool isMovingTowardsSkyHunter = false;
    private bool isDummy = false;
    [HideInInspector]
    public bool isLeftSide = false;
    Vector3 targetPos = new Vector3();
    Vector3 targetDir = new Vector3();
    bool forfirst = true;

    float targetHitSpeed;
    float targetHitLifeTime;
    Transform dino;
    bool moveTowardsTarget = false;
    Vector3 newPos = new Vector3();
    float hitStartTime = 0;
    bool changeDir = true;
    float directionChangeDist = 100;
    float lastDistToTarget = 1000;
    
    void Awake()
    {
    }
	// Use this for initialization
	void Start () {
        // Start runs before the first Update, so the forFirst step in Update undoes this reset to
        // the origin.
        transform.position = new Vector3();	
	}
    public void StartMoving(AIFlyingDinoController sky_Hunter, Vector3 pos, Vector3 dir, float life_Time, float rockSpeed, float triggerRadius, bool dummy)
    {
        isMovingTowardsSkyHunter = true;
        skyHunter = sky_Hunter;
        spawnPoint = new Vector3(pos.x, pos.y, pos.z);
        transform.position = new Vector3(spawnPoint.x, spawnPoint.y, spawnPoint.z); 
        transform.rotation = Quaternion.LookRotation(dir);
        isMoving = true;
        lifeTime = life_Time;
        // Schedules destruction after the given lifetime, and the homing phase schedules another
        // one when it begins.
        DestroyObject(gameObject, life_Time);
        speed = rockSpeed;
        startTime = Time.time;
        radiusFromHunter = triggerRadius;
        isDummy = dummy;
    }
    public virtual void HitTarget(Transform trans, float life_Time, float rockSpeed)
    {
        dino = trans;
        if (dino != null)
        {
            // Aims at a point 15 units behind the target along its forward vector. With a null
            // transform, the previous aim is kept.
            targetPos = dino.position - dino.forward*15;
            targetDir = (targetPos - transform.position).normalized;
        }
        hitStartTime = Time.time;
        targetHitSpeed = rockSpeed;
        targetHitLifeTime = life_Time;
        moveTowardsTarget = true;
    }
	// Update is called once per frame
    float rollAngle = 0;
    int enableTrailCount = 0;
	void Update () {
        if (isMoving)
        {
            if (forFirst)
            {
                transform.position = new Vector3(spawnPoint.x, spawnPoint.y, spawnPoint.z); 
                newPos = new Vector3(spawnPoint.x, spawnPoint.y, spawnPoint.z);
                forFirst = false;
            }

            // Counts moving frames. The trail is enabled on the eleventh frame (count 10), and the
            // counter stops at 11, so this happens once.
            if (enableTrailCount <= 10)
            {
                if (enableTrailCount == 10)
                {
                    TrailRenderer tRend = this.GetComponent<TrailRenderer>();
                    if (tRend != null)
                    {
                        tRend.enabled = true;
                        tRend.time = 2;
                    }
                }
                enableTrailCount++;
            }
            transform.position = transform.position + transform.forward * speed * Time.deltaTime;
            if (isMovingTowardsSkyHunter)
            {
                // This is a second step in the same frame, so in this phase the rock covers twice
                // speed times deltaTime, for example 100 units per second at speed 50.
                transform.position = transform.position + transform.forward * speed * Time.deltaTime;
                if (!isDummy)
                {
                    float dist = Vector3.Distance(skyHunter.transform.position, transform.position);
                    if (dist < radiusFromHunter)
                    {
                        if (Mathf.Abs(skyHunter.transform.position.y - transform.position.y) < 30 &&
                            skyHunter.VolcanicRockInRadius(this))
                        {
                            isMovingTowardsSkyHunter = false;
                        }
                    }
                }
            }
            else if (moveTowardsTarget)
            {
                
                // Roll grows 20 degrees per frame and wraps: 340, 360, then 380 becomes 0.
                rollAngle += 20;
                if (rollAngle > 360)
                {
                    rollAngle = 0;
                }
                // For the first 0.25 seconds after HitTarget, the rock keeps its old heading and
                // speed.
                if (hitStartTime + 0.25f < Time.time)
                {
                    if (forfirst)
                    {
                        transform.rotation = Quaternion.LookRotation((targetPos - transform.position).normalized);
                        speed = targetHitSpeed;
                        startTime = Time.time;
                        lifeTime = targetHitLifeTime;
                        DestroyObject(gameObject, lifeTime);
                        forfirst = false;
                    }

                    float dist = Vector3.Distance(dino.position, transform.position);

                    // While changeDir holds and the target is more than directionChangeDist (100)
                    // away, the rock re-aims straight at it each frame.
                    if (changeDir && dist > directionChangeDist)
                    {
                        transform.rotation = Quaternion.LookRotation((dino.position - transform.position).normalized);
                        targetPos = dino.position + dino.forward * 15;
                    }
                    // lastDistToTarget starts at 1000 and tracks the closest distance so far. On
                    // the first frame the distance grows, re-aiming stops for good.
                    if (dist > lastDistToTarget)
                    {
                        changeDir = false;
                    }
                    else
                    {
                        lastDistToTarget = dist;
                    }
                    if (dist < 15)
                    {
                        DFMainController dfMain = dino.GetComponent<DFMainController>();
                        if (dfMain != null)
                        {
                            dfMain.HitByStone(transform);

                            DestroyObject(gameObject, 0.1f);
                            isMoving = false;
                            moveTowardsTarget = false;
                        }
                    }
                }
                 // Keeps pitch and yaw from the heading and applies only the roll on z.
                 transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, rollAngle);
            }
            else
            {
                // Reached when the hunter phase has ended and HitTarget has not started homing.
                DestroyObject(gameObject, 0.1f);
                isMoving = false;
            }
           
            
        }



	}
}
