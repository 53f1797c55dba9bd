/*
 * Drops rocks from above onto the path beside the sky hunter. Update runs a state machine. IDLE
 * waits for a sky hunter, a path and a rock prefab, and for the hunter to reach rocks_StartIndex.
 * ACTION cycles through creating a rock, choosing where it lands and where it falls from, and
 * throwing it, one step per frame. Reaching rocks_EndIndex switches to UNINITIALIZE, which does
 * nothing, so throwing stops. Fields carry the pending rock and its computed spawn point and
 * direction between steps.
 */
using UnityEngine;

public class VolcanicRockManager : MonoBehaviour {

    private enum AI_States
    {
        IDLE,
        ACTION,
        UNINITIALIZE
    }
    public AIFlyingDinoController skyHunter;
    public GameObject rockObject;
    public pathFixed pathObject;
    
    private AI_States curState = AI_States.IDLE;
    private enum ActionStates
    {
        CREATE_ROCK,
        DETERMINE_ROCK_PATH,
        THROW_ROCK
    }
    private ActionStates currActionState = ActionStates.CREATE_ROCK;
    public bool isDummy = false;
    public bool forTesting = false;
    GameObject objectToThrow;
    Camera mainCam;
    public int rocks_StartIndex = -1;
    public int rocks_EndIndex = -1;
    float throwStartTime = 0;
    public float timeDelayBetweenRocks = 1.5f;

    Vector3 tmpPos = new Vector3();
    public float rockStartHeight = 300;
    public float minRadiusFromNode = 4;
    public float maxRadiusFromNode = 20;
    public float radiusFromHunter = 20;
    public float rockLifeTime = 5;
    public float rockSpeed = 100;
    public float spawnXOffSet = 50;
    public float spawnZOffSet = 50;
    Vector3 offSet = new Vector3();
    Quaternion tmpRot = new Quaternion();
    Vector3 pointOnRockPath = new Vector3();
    Vector3 rockSpawnPoint = new Vector3();
    Vector3 rockMoveDir = new Vector3();
    Vector3 tmpDir = new Vector3();
    bool isleft = true;

    Vector3 tmpPos1 = new Vector3();
    Vector3 tmpPos2 = new Vector3();
    Vector3 tmpPos3 = new Vector3();
    
    void Awake()
    {
    }
    
    void Start()
    {
 
    }

    public void OnCreateObject()
    {
        if (!forTesting)
        {
            int currNodeIndex = skyHunter.GetCurrentPathNode();
            if (currNodeIndex < 0)
            {
                return;
            }
        }
        // Throttles creation: with timeDelayBetweenRocks at 1.5 and a throw at t = 10, no new rock
        // is made until Time.time passes 11.5.
        if (throwStartTime + timeDelayBetweenRocks >= Time.time)
        {
            return;
        }
        // The rock is spawned 2000 units above the manager and kept inactive until thrown, and
        // collisions with the manager's own collider are ignored.
        tmpPos = new Vector3(transform.position.x, transform.position.y + 2000, transform.position.z);
        objectToThrow = (GameObject)Instantiate(rockObject, tmpPos, transform.rotation);
        if (objectToThrow != null)
        {
            objectToThrow.active = false;
            Collider objCol = objectToThrow.GetComponent<Collider>();
            if (collider != null && objCol != null)
            {
                Physics.IgnoreCollision(objCol, collider);
            }
            currActionState = ActionStates.DETERMINE_ROCK_PATH;
        }
    }
    public void Test_OnDetermineRockPath()
    {
        if (mainCam == null)
        {
            mainCam = Camera.mainCamera;
        }
        if (mainCam == null)
        {
            return;
        }
    }
    public void OnDetermineRockPath()
    {
        if (objectToThrow == null)
        {
            currActionState = ActionStates.CREATE_ROCK;
            return;
        }
        // In testing mode the state stays at DETERMINE_ROCK_PATH, so this branch repeats every
        // frame while the rock is still inactive.
        if (forTesting)
        {
            Test_OnDetermineRockPath();
            return;
        }

        VolcanicRock volRockScript = objectToThrow.GetComponent<VolcanicRock>();
        if (volRockScript == null)
            return;

        int curNodeIndex = skyHunter.GetCurrentPathNode();
        //decide rock side
        float multiplier = 1;
        // Sides alternate per rock. When isleft is true the offset is negated, then the flag
        // flips, and the rock receives the flipped value.
        if (isleft)
        {
            multiplier = -1;
        }
        isleft = !isleft;
        volRockScript.isLeftSide = isleft;
        //get a point on the path
        float ang = Random.Range(0f, 360f);
        // Only the x of offSet is set, so the landing point lies beside the current node, between
        // min and max radius across the path heading.
        offSet.x = Random.Range(minRadiusFromNode, maxRadiusFromNode) * multiplier;
        // Reads the node two ahead of the sky hunter. On either of the last two nodes the index
        // is kept at the last node and the heading is taken over the final two path segments.
        int aheadIndex = Mathf.Min(curNodeIndex + 2, pathObject.nodes.Length - 1);
        Transform tmpTrans = pathObject.nodes[aheadIndex].transform;
        tmpPos1.Set(tmpTrans.position.x, 0, tmpTrans.position.z);
        tmpTrans = pathObject.nodes[Mathf.Max(aheadIndex - 2, 0)].transform;
        tmpPos2.Set(tmpTrans.position.x, 0, tmpTrans.position.z);
        tmpTrans = pathObject.nodes[curNodeIndex].transform;
        // The heading is flattened to the ground plane, so the rotation turns the sideways offset
        // horizontally.
        tmpRot = Quaternion.LookRotation((tmpPos1 - tmpPos2).normalized, Vector3.up);
        pointOnRockPath = tmpTrans.position + tmpRot * offSet;

        
        //get spawn point of rock
        tmpPos3.Set(transform.position.x, pointOnRockPath.y, transform.position.z);
        // Points horizontally from the landing point toward the manager. The rock starts 5 to
        // spawnXOffSet units along this line and rockStartHeight above the landing point, for
        // example up to 50 across and 300 up, so it falls steeply.
        tmpDir = (tmpPos3 - pointOnRockPath).normalized;
        rockSpawnPoint = pointOnRockPath + tmpDir * Random.Range(5,spawnXOffSet);
        rockSpawnPoint.Set(rockSpawnPoint.x, pointOnRockPath.y + rockStartHeight, rockSpawnPoint.z);
        //get rock movedir
        rockMoveDir = (pointOnRockPath - rockSpawnPoint).normalized;
        //set to throw
        currActionState = ActionStates.THROW_ROCK;
    }
    
    public void OnThrowObject()
    {
        VolcanicRock volRockScript = objectToThrow.GetComponent<VolcanicRock>();
        if (volRockScript == null)
            return;
        // Recording the throw time here starts the delay checked in OnCreateObject.
        throwStartTime = Time.time;
        objectToThrow.active = true;
        volRockScript.StartMoving(skyHunter, rockSpawnPoint, rockMoveDir, rockLifeTime, rockSpeed,radiusFromHunter, isDummy);
        // Dropping the reference leaves the rock to its own script, and the next cycle creates a
        // new one.
        objectToThrow = null;
        currActionState = ActionStates.CREATE_ROCK;
    }
    private void OnAction()
    {
        switch (currActionState)
        {
            case ActionStates.CREATE_ROCK:
                OnCreateObject(); break;
            case ActionStates.DETERMINE_ROCK_PATH:
                OnDetermineRockPath(); break;
            case ActionStates.THROW_ROCK:
                OnThrowObject(); break;
        }
        // Checked after every step, and an end index of -1 never ends the action.
        if (rocks_EndIndex > -1 && rocks_EndIndex <= skyHunter.GetCurrentPathNode())
        {
            curState = AI_States.UNINITIALIZE;
        }
    }
    public void GetSkyHuter()
    {
        for (int i = 0; i < AIFlyingDinoController.allAIDinos.Count; i++)
        {
            // Takes the first entry in allAIDinos that is marked isSkyHunter.
            AIFlyingDinoController dino = (AIFlyingDinoController)AIFlyingDinoController.allAIDinos[i];
            if (dino.isSkyHunter)
            {
                skyHunter = dino;
                break;
            }
        }
    }
    private void OnIdle()
    {
        if (skyHunter == null)
        {
            GetSkyHuter();
        }
        // Stays idle until all three references are set, and a missing sky hunter is looked up
        // again each frame.
        if (pathObject == null || skyHunter == null || rockObject == null)
        {
            return;
        }
        if (rocks_StartIndex == -1)
        {
            return;
        }
        // Action starts once the hunter reaches node rocks_StartIndex. A start index of -1
        // disables rocks entirely.
        if (rocks_StartIndex <= skyHunter.GetCurrentPathNode())
        {
            curState = AI_States.ACTION;
        }
    }
    private void OnUninitialize()
    {

    }
	void Update () {
        // One handler runs per frame, so a rock needs at least three ACTION frames from creation
        // to throw.
        switch (curState)
        {
            case AI_States.IDLE:
                {
                    OnIdle();
                    break;
                }
            case AI_States.ACTION:
                {
                    OnAction();
                    break;
                }
            case AI_States.UNINITIALIZE:
                {
                    OnUninitialize();
                    break;
                }
        }
	}
}
