/*
 * Drives the player's flying dino through a race with a per-frame state machine: idle waits for
 * setup and the race start, running updates checkpoints, spline following, pickups, throwing and
 * the game-over checks, and game ended reports the results once. Progress is tracked two ways: by
 * node index on myPath, which grants bonus time at checkpoints, and by segment index on
 * splinePoints, which steers and clamps position. A node counts as passed once the spline index
 * goes past that node's nearIndexOnSpline. Throwing cycles through three action states: spawn a
 * hidden snowball, pick a target and wait for a short click, then release. UpdateProperties must
 * supply the skin and path before Initialize can succeed.
 */
using UnityEngine;

public class DFMainController : FlyingDinoController
{
    #region PRIVATE_VARIABLES

    /// <summary>
    /// Overwritten by UpdateProperties; OnGUI uses it to decide whether the crosshair is drawn at
    /// all.
    /// </summary>
    DF_GAME_TYPE gameType = DF_GAME_TYPE.CHECK_POINT_BASED;
    /// <summary>
    /// Set only when a non-looping path runs out of nodes; it ends the game in CheckGameOver, picks
    /// the win text in OnGameOver and stops StartGame from running again.
    /// </summary>
    bool isLastPointReached = false;

    /// <summary>
    /// Index of the first checkpoint node at or after currNodeIndex, found by the forward scan in
    /// GetNextPoint; keeps its old value when that scan finds none.
    /// </summary>
    int nextCheckPointIndex = 0;

    BirdAnimationController animController = null;
    GUISkin gSkin = null;
    GameObject nicoPrefab = null;
    GameObject snowBallGO = null;
    pathFixed myPath = null;
    /// <summary>
    /// True when the node currently targeted is itself the next checkpoint, which is the only case
    /// in which targetPointReached judges a touch.
    /// </summary>
    bool nextPointIsCheckPoint = false;
    /// <summary>
    /// Set in targetPointReached when the dino passes a checkpoint close enough, and consumed
    /// (reset) by GetNextPoint when it grants the bonus time.
    /// </summary>
    bool isCheckPointTouched = false;
    /// <summary>
    /// Spline point index paired with the current node; passing it in currIndx means the node is
    /// reached.
    /// </summary>
    int nearIndexOnSpline = 0;
    float distToTargetOnSpline = 0;
    GameObject audioMang = null;
    SphereCollider currColl = null;
    AnimationEventHandler AnimEventHandler = null;

    #endregion

    #region Members to process path spline points

    /// <summary>
    /// Polyline the dino flies along; while null, or with fewer than two points, UpdateSplinePath
    /// does nothing and the spline is never initialized.
    /// </summary>
    [HideInInspector]
    public System.Collections.Generic.List<Vector3> splinePoints = null;
    #endregion

    #region PUBLIC_VARIABLES
    /// <summary>
    /// Indexed by the LABLE_ constants below; Initialize and the crosshair code write to all four
    /// slots, so every entry must be assigned.
    /// </summary>
    public ControlBase[] controls = new ControlBase[4];
    /// <summary>
    /// Counts down in CheckGameOver; reaching zero ends the game, and each granted checkpoint bonus
    /// adds timeToNextCheckPoint.
    /// </summary>
    public float timeRemaining;
    public float totalRaceDuration;
    /// <summary>
    /// Slot indices into controls; CONTROLS_COUNT matches the array length of four.
    /// </summary>
    const int LABLE_TIME_REMAINING = 0;
    const int LABLE_GAME_OVER = 1;
    const int LABLE_CROSS_HIRE = 2;
    const int LABLE_CROSS_HIRE_IDLE = 3;
    const int CONTROLS_COUNT = 4;

    /// <summary>
    /// When true the node index wraps to 0 after the last real node; when false the race ends there
    /// with isLastPointReached.
    /// </summary>
    public bool loopInPath = true;

    /// <summary>
    /// Stays -1 until the first GetNextPoint call, which moves it to node 0 and grants the starting
    /// time bonus.
    /// </summary>
    public int currNodeIndex = -1;

    [HideInInspector]
    public float Health = 100.0f;
    public float healthReducePerHit = 10;

    /// <summary>
    /// Horizontal distance within which passing a checkpoint counts as touching it; during an
    /// attack wave the allowance grows by 10.
    /// </summary>
    public float nodeRadious = 1.0f;
    public float timeToNextCheckPoint; //if player is able to touch a next checkpoint ahead of time we can give him some additional time

    /// <summary>
    /// Current node position plus pointOffSet; a zero vector means no node has been chosen yet, so
    /// targetPointReached reports false.
    /// </summary>
    Vector3 target_Point = Vector3.zero;
    Vector3 tmpTargetPoint = Vector3.zero;

    /// <summary>
    /// Spline-following state: spPrevPoint and spTargetPoint are the ends of the current segment,
    /// and spPointOnLine is the dino's projection onto that line (zero until the first projection).
    /// </summary>
    Vector3 spTargetPoint = Vector3.zero;
    Vector3 spTargetDir = Vector3.zero;
    Vector3 spPointOnLine = Vector3.zero;
    Vector3 spPrevPoint = Vector3.zero;
    Vector3 spMyPos = Vector3.zero;
    Vector3 spDirToLine = Vector3.zero;
    /// <summary>
    /// Turn rates in degrees per second used by LimitToBoundaries.
    /// </summary>
    float yawTurnSpeed = 60;
    float pitchTurnSpeed = 60;
    /// <summary>
    /// Maximum distance allowed between the dino and its projection on the current segment before
    /// LimitToBoundaries pulls it back.
    /// </summary>
    public float tunnelRadius = 25;
    bool isSplinePathInitialized = false;

    /// <summary>
    /// Distance from the projection to the segment end, and from the dino to its projection; both
    /// are recomputed each running frame by OnSplinePath.
    /// </summary>
    public float spDistNextNode = 0;
    public float spDistToLine = 0;

    public float dotProd = 0;
    public float dotProd2 = 0;

    public float yawMax = 30;
    public float pitchMax = 30;

    public Vector3 pointOffSet = new Vector3(0, 0, 0);

    Vector3 pos1;
    Vector3 pos2;

    /// <summary>
    /// While true, StartGame calls MoveToFirstPoint every idle frame; MoveToFirstPoint clears it
    /// once it has placed the dino.
    /// </summary>
    bool setPosition = true;
    /// <summary>
    /// Index into splinePoints of the current segment's end point; targetPointReached compares it
    /// with the node's nearIndexOnSpline.
    /// </summary>
    int currIndx = 0;


    /// <summary>
    /// Distance band in which FindDino accepts a target; seeing a sky hunter raises the maximum to
    /// 600, and nothing in this class lowers it again.
    /// </summary>
    public float hittingRangeMax = 400;
    public float hittingRangeMin = 40;
    float spDistToTarget = 0;
    /// <summary>
    /// spLastNode is set once the spline index wraps; spJustInitialized makes the first segment
    /// start at the dino's own position.
    /// </summary>
    bool spLastNode = false;
    bool spJustInitialized = false;
    Vector3 enemyDinoScreenPos = Vector3.zero;

    public float curYaw = 0;

    /// <summary>
    /// Seconds after a throw starts before a new press or release is accepted.
    /// </summary>
    public float gapBtwSnowBalls = 1.5f;
    Vector3 dirToDino = Vector3.zero;
    Vector3 dinoPos = Vector3.zero;
    Vector3 myTmpPos = Vector3.zero;
    Vector3 myTmpDir = Vector3.zero;
    Vector3 mousePos = Vector3.zero;
    /// <summary>
    /// Used twice: dinos hit by a stone within this many seconds are skipped as targets, and half
    /// of it is the delay between starting a throw and releasing the snowball.
    /// </summary>
    float animationDuration = 0.2f;
    public float stoneHitRecoverDuration = 1.0f;
    /// <summary>
    /// Seconds of boost added by successive spike pickups; the index advances once per pickup,
    /// stays on the last step, and resets when the boost runs out.
    /// </summary>
    float[] speedBoostSteps = new float[] { 2.2f, 2.2f, 2.2f, 3.5f, 3.0f };
    float oldNearClip = 1;
    /// <summary>
    /// Seconds the twitch shield lasts after pickup; it blocks stone hits and orb obstruction and
    /// drives the shine pulse.
    /// </summary>
    float shieldDuration = 10;
    /// <summary>
    /// Ensures the game-ended work (shine reset and OnGameOver) runs on just one frame.
    /// </summary>
    bool isGameOverForFirst = true;
    /// <summary>
    /// Trail lifecycle flags for CheckSpeedBoost: startTrailer waits to enable trails, stopTrails
    /// allows the single disable once the trail time runs out.
    /// </summary>
    bool stopTrails = true;
    bool startTrailer = true;

    /// <summary>
    /// Throw cycle driven by OnAction: CreateObject moves to FIND_DINO, FindDino moves to
    /// THROW_OBJECT_AT_DINO on a valid click, and ThrowObject returns to CREATE_THROW_OBJECT.
    /// </summary>
    public enum ACTION_STATES
    {
        CREATE_THROW_OBJECT = 0,
        FIND_DINO,
        THROW_OBJECT_AT_DINO
    }

    #endregion

    #region Members to process path points
    /// <summary>
    /// Reports whether the spline index has gone past the current node's spline index. For example,
    /// with nearIndexOnSpline 5 the node is reached once currIndx is 6. Because CheckPointsUpdate
    /// calls GetNextPoint on that same frame, a checkpoint touch is judged only at the moment of
    /// passing.
    /// </summary>
    bool targetPointReached()
    {
        if (target_Point != Vector3.zero)
        {
            // The node is lifted to the dino's own height, so the distance ignores altitude: dino
            // at (0, 50, 0) and node at (3, 0, 4) gives 5.
            tmpTargetPoint.Set(target_Point.x, transform.position.y, target_Point.z);
            distanceToNextNode = Vector3.Distance(transform.position, tmpTargetPoint);
            // Distance along the track from the projected point to the node, added to the node's
            // distance-to-end by GetRemainingRaceDistance.
            distToTargetOnSpline = Vector3.Distance(spPointOnLine, target_Point);
            bool v = (nearIndexOnSpline < currIndx);
            if (v && nextPointIsCheckPoint)
            {
                // With the default radius of 1, a checkpoint is touched within 1 unit horizontally
                // in normal flight and within 11 units during an attack wave.
                if (attackWaveStarted)
                    isCheckPointTouched = (distanceToNextNode < (nodeRadious + 10));
                else
                    isCheckPointTouched = (distanceToNextNode < nodeRadious);
            }
            return v;
        }

        return false;
    }

    /// <summary>
    /// Advances to the next path node. Before moving, it pays the bonus time if the node being left
    /// is a checkpoint that was touched, and on the very first call (index -1) it always pays it.
    /// It then updates the checkpoint lookahead, the remaining distance and target_Point. It
    /// returns false only when a non-looping path has no nodes left.
    /// </summary>
    bool GetNextPoint()
    {
        //If we are on track currently
        if (currNodeIndex >= 0)
        {
            //if current node belongs to a checkpoint
            if (myPath.nodes[currNodeIndex].isCheckPoint)
            {
                //check if checkpoint is touched
                if (isCheckPointTouched)
                {
                    //Give this player the extra bonus time
                    timeRemaining += timeToNextCheckPoint;
                    //make it false again
                    isCheckPointTouched = false;

                    // audio is the legacy Component.audio shortcut; stopping any current clip
                    // first lets the bonus sound restart immediately.
                    if (audio != null)
                    {
                        if (audio.isPlaying)
                        {
                            audio.Stop();
                        }
                        audio.clip = soundMgr.timeIndicator;
                        audio.Play();
                    }
                }
            }
        }
        else
        {
            timeRemaining += timeToNextCheckPoint;
        }

        currNodeIndex++;
        // The last array entry is only an end marker, so valid targets are 0 to Length-2. With 10
        // nodes, moving to 9 wraps to 0 when looping, or else stays at 8 and ends the race.
        if (currNodeIndex >= myPath.nodes.Length - 1) //last node is just an identifier for end point (no transform!)
        {
            if (loopInPath)
                currNodeIndex = 0;
            else
            {
                currNodeIndex = myPath.nodes.Length - 2;
                isLastPointReached = true; return false;
            }
        }

        if (currNodeIndex < myPath.nodes.Length)
        {
            pathFixed._instance.SetCurrentNode(currNodeIndex);

            nextPointIsCheckPoint = false;

            //traverse through next nodes and find next "checkpoint"
            for (int i = currNodeIndex; i < myPath.nodes.Length; i++)
            {
                if (myPath.nodes[i].isCheckPoint)
                {
                    nextCheckPointIndex = i;

                    currColl = myPath.nodes[i].GetComponent<SphereCollider>();
                    pathFixed._instance.SetCheckPointNode(nextCheckPointIndex);
                    break;
                }
            }

            // Only the node that is itself the next checkpoint is judged for a touch when it is
            // passed.
            nextPointIsCheckPoint = (currNodeIndex == nextCheckPointIndex);

            Transform node = myPath.nodes[currNodeIndex].transform;

            // Precomputed per node; GetRemainingRaceDistance adds the distance still left to this
            // node.
            distanceToEndNode = myPath.nodes[currNodeIndex].distToEndNode;

            target_Point.Set(node.position.x + pointOffSet.x, node.position.y + pointOffSet.y, node.position.z + pointOffSet.z);

            nearIndexOnSpline = myPath.nodes[currNodeIndex].nearIndexOnSpline;
        }

        return true;
    }

    /// <summary>
    /// Moves at most one node per frame, since GetNextPoint runs once when the current node is
    /// reached.
    /// </summary>
    void CheckPointsUpdate()
    {
        if (targetPointReached())
        {
            GetNextPoint();
        }
    }

    /// <summary>
    /// Puts the dino back on the node before the current one, facing the current node. At index 0
    /// the previous index wraps to the last array entry when looping, or else stays 0.
    /// </summary>
    public void Respawn()
    {
        int preNodeIndex = currNodeIndex - 1;
        int currNode = currNodeIndex;

        if (preNodeIndex < 0)
        {
            if (loopInPath)
                preNodeIndex = myPath.nodes.Length - 1;
            else
                preNodeIndex = 0;
        }

        if (preNodeIndex < myPath.nodes.Length)
        {
            Transform preNode = myPath.nodes[preNodeIndex].transform;
            Transform curNode = myPath.nodes[currNode].transform;

            transform.rotation = Quaternion.LookRotation(curNode.position - preNode.position);
            transform.position = new Vector3(preNode.position.x, preNode.position.y, preNode.position.z);
        }
    }

    /// <summary>
    /// Called by GetSplinePathNextNode after the spline index has wrapped; it does nothing in this
    /// class.
    /// </summary>
    public override void OnLapCompleted()
    {
    }
    #endregion

    #region Spline Follow
    /// <summary>
    /// Starts the next segment, from the old target to splinePoints[currIndx]. When the index runs
    /// past the end it wraps to 0 and sets spLastNode; that flag is not cleared here, so every
    /// later advance also calls OnLapCompleted. Direction and length are measured from the latest
    /// projection when one exists, or else from spPrevPoint.
    /// </summary>
    void GetSplinePathNextNode()
    {
        if (spLastNode)
            OnLapCompleted();

        int nextIndx = currIndx;
        if (nextIndx >= splinePoints.Count)
        {
            nextIndx = currIndx = 0;
            spLastNode = true;
        }

        spPrevPoint.Set(spTargetPoint.x, spTargetPoint.y, spTargetPoint.z);
        spTargetPoint.Set(splinePoints[currIndx].x, splinePoints[currIndx].y, splinePoints[currIndx].z);
        // On the first segment after initialization, the segment starts at the dino's current
        // position rather than at the previous target.
        if (spJustInitialized)
        {
            spPrevPoint.Set(transform.position.x, transform.position.y, transform.position.z);
            spJustInitialized = false;
        }

        // A zero projection means OnSplinePath has not run yet, so the segment is measured from
        // its start point instead.
        if (spPointOnLine == Vector3.zero)
        {
            spTargetDir = Vector3.Normalize(spTargetPoint - spPrevPoint);
            spDistNextNode = spDistToTarget = Vector3.Distance(spPrevPoint, spTargetPoint);
        }
        else
        {
            spTargetDir = Vector3.Normalize(spTargetPoint - spPointOnLine);
            spDistNextNode = spDistToTarget = Vector3.Distance(spPointOnLine, spTargetPoint);
        }
    }

    /// <summary>
    /// Projects the dino onto the line through the current segment and moves on to the next segment
    /// once the projection is at least a segment length from spPrevPoint. For example, with prev
    /// (0,0,0), target (0,0,10) and the dino at (3,2,11), dotProd is 11, the projection is (0,0,11)
    /// and the distance of 11 ≥ 10 advances the segment. The distance is unsigned, so a projection
    /// that far behind spPrevPoint also advances it.
    /// </summary>
    void OnSplinePath()
    {
        if (spTargetPoint != Vector3.zero)
        {
            spMyPos.Set(transform.position.x, transform.position.y, transform.position.z);
            // Signed length of the dino's offset along the unit segment direction; negative when
            // the dino is behind spPrevPoint.
            dotProd = Vector3.Dot(spMyPos - spPrevPoint, (spTargetPoint - spPrevPoint).normalized);


            dotProd2 = Vector3.Dot((spTargetPoint - spPrevPoint).normalized, spMyPos - spPrevPoint);

            spPointOnLine = spPrevPoint + ((spTargetPoint - spPrevPoint).normalized * dotProd);

            spDistNextNode = Vector3.Distance(spPointOnLine, spTargetPoint);
            // Perpendicular distance to the line and the vector from the line to the dino,
            // available to other code as public or shared state.
            spDistToLine = Vector3.Distance(spPointOnLine, spMyPos);
            spDirToLine = spMyPos - spPointOnLine;

            float dist = Vector3.Distance(spPrevPoint, spPointOnLine);

            if (dist >= spDistToTarget)
            {
                currIndx++;
                GetSplinePathNextNode();
            }
        }
    }

    /// <summary>
    /// On the first call with at least two points, it snaps the dino to point 0 facing point 1 and
    /// builds the first segment; every later call only tracks progress through OnSplinePath.
    /// </summary>
    public void UpdateSplinePath()
    {
        if (isSplinePathInitialized)
        {
            OnSplinePath();
        }
        else
        {
            if (splinePoints == null)
            {
                return;
            }

            if (splinePoints.Count > 1)
            {
                transform.rotation = Quaternion.LookRotation(splinePoints[1] - splinePoints[0]);
                transform.position = new Vector3(splinePoints[0].x, splinePoints[0].y, splinePoints[0].z);
                spJustInitialized = true;

                // Setting the target to the start position lets GetSplinePathNextNode copy it into
                // spPrevPoint, so the first segment runs from point 0 to point 1 once currIndx
                // becomes 1.
                spTargetPoint.Set(transform.position.x, transform.position.y, transform.position.z); ;
                currIndx++;
                GetSplinePathNextNode();

                isSplinePathInitialized = true;
            }
        }
    }

    /// <summary>
    /// Keeps the dino inside a tube around the current segment. It does nothing after the game ends
    /// or before the spline has a direction, and it uses the projection computed by
    /// UpdateSplinePath earlier in the same frame.
    /// </summary>
    public void LimitToBoundaries()
    {
        if (m_currentPlayerState == EDinoPlayerState.eDinoPlayerState_gameEnded)
        {
            return;
        }

        if (spTargetDir != Vector3.zero)
        {
            float angleToTarget = Vector3.Angle(spTargetPoint - transform.position, spTargetDir);
            if (angleToTarget > 1)
            {
                float yawSign = Vector3.Dot(spTargetDir, transform.right) > 0 ? 1 : -1;
                float pitchSign = Vector3.Dot(spTargetDir, transform.up) < 0 ? 1 : -1;
                float yawTurnVale = yawSign * yawTurnSpeed * Time.deltaTime;
                float pitchTurnValue = pitchSign * pitchTurnSpeed * Time.deltaTime;
                if (Mathf.Abs(angleToTarget) < Mathf.Abs(yawTurnVale))
                {
                    yawTurnVale *= yawSign;
                }

                if (Mathf.Abs(angleToTarget) < Mathf.Abs(pitchTurnValue))
                {
                    pitchTurnValue *= pitchSign;
                }
            }

            //if point is some distance away from tunnel, normalize and bring back
            if (spPointOnLine != Vector3.zero && Vector3.Distance(spPointOnLine, transform.position) > tunnelRadius)
            {
                // Moves the dino back along the same radial direction onto the tube wall: with
                // tunnelRadius 25, a dino 30 units from its projection ends up 25 units away.
                transform.position = (spPointOnLine + ((transform.position - spPointOnLine).normalized * tunnelRadius));
            }
        }
    }
    #endregion

    #region Utill Functions

    /// <summary>
    /// Places the dino 50 units behind node 0, facing node 1, so it flies into the first node. With
    /// fewer than two nodes it returns without clearing setPosition, so StartGame tries again on
    /// each idle frame.
    /// </summary>
    public void MoveToFirstPoint()
    {
        if (myPath.nodes.Length < 2)
        {
            return;
        }
        Node preNode = myPath.nodes[0];
        Node currNode = myPath.nodes[1];


        transform.rotation = Quaternion.LookRotation(currNode.transform.position - preNode.transform.position);
        transform.position = preNode.transform.position + (-transform.forward * 50);

        setPosition = false;
    }

    public int GetCurrentPathNode()
    {
        return currNodeIndex;
    }
    /// <summary>
    /// Node's precomputed distance to the end plus the distance from the projection on the spline
    /// to that node.
    /// </summary>
    public override float GetRemainingRaceDistance()
    {
        return (distanceToEndNode + distToTargetOnSpline);
    }

    /// <summary>
    /// Reports success for every object, so CreateObject always goes on to hide the snowball and
    /// move to FIND_DINO.
    /// </summary>
    public bool AttachToBone(GameObject obj)
    {
        return true;
    }
    public bool DetachFromBone(GameObject obj)
    {
        return true;
    }

    /// <summary>
    /// Throw and targeting state: objectToThrow is the hidden snowball waiting to be released,
    /// enemyDino is the chosen target or null, and the last* values hold the best candidate so far,
    /// reset at the start of each FindDino call.
    /// </summary>
    GameObject objectToThrow = null;
    AIFlyingDinoController enemyDino = null;
    float lastEnemyDinoDist = 1000;
    float lastEnemyAngle = 90;
    float lastMouseXDiff = 100;
    float lastMouseYDiff = 100;
    /// <summary>
    /// Spawns the snowball at the dino's pose and keeps it hidden until ThrowObject activates it.
    /// Without a snowball prefab it returns and stays in CREATE_THROW_OBJECT, so it retries every
    /// action frame.
    /// </summary>
    public void CreateObject()
    {
        if (snowBallGO == null)
        {
            return;
        }

        objectToThrow = (GameObject)Instantiate(snowBallGO, transform.position, transform.rotation);
        if (objectToThrow != null && AttachToBone(objectToThrow))
        {
            objectToThrow.active = false;
            Collider colld = objectToThrow.GetComponent<Collider>();
            // collider is the dino's own legacy collider; ignoring the pair keeps the released
            // snowball from hitting its thrower.
            if (collider != null && colld != null)
            {
                Physics.IgnoreCollision(colld, collider);
                Debug.Log("Ignore collision called");
            }

            currActionState = ACTION_STATES.FIND_DINO;
        }
    }

    public void RestoreAnim()
    {

    }

    /// <summary>
    /// Runs only during an attack wave. It picks a target using one of three modes, then starts a
    /// throw when a short click is completed. The throw starts even with no target, and ThrowObject
    /// then launches the snowball untargeted.
    /// </summary>
    public void FindDino()
    {
        if (!attackWaveStarted)
            return;

        enemyDino = null;
        lastEnemyDinoDist = 1000;
        lastEnemyAngle = 90;
        lastMouseXDiff = 100;
        lastMouseYDiff = 100;
        // Without SetupGame both flags are false, so the forward-cone mode in the final branch is
        // used.
        bool autoAim = SetupGame.setupGame != null && SetupGame.setupGame.AutoAim;
        bool mouseAim = SetupGame.setupGame != null && SetupGame.setupGame.MouseAim;
        if (mouseAim && Camera.main != null)
        {
            mousePos.Set(Input.mousePosition.x, Input.mousePosition.y, 0);
            myTmpPos = transform.position + transform.forward;
            myTmpDir = (myTmpPos - transform.position).normalized;

            for (int i = 0; i < AIFlyingDinoController.allAIDinos.Count; i++)
            {
                AIFlyingDinoController dino = (AIFlyingDinoController)AIFlyingDinoController.allAIDinos[i];
                //dont fire if dino is already hit
                if (dino.StoneHitTime + animationDuration < Time.time)
                {
                    if (dino.isSkyHunter)
                    {
                        hittingRangeMax = 600;
                    }

                    float currDistance = Vector3.Distance(transform.position, dino.transform.position);
                    if (currDistance < hittingRangeMax && currDistance > hittingRangeMin)
                    {
                        // WorldToScreenPoint gives pixels from the bottom-left, the same space as
                        // Input.mousePosition.
                        Vector3 dinoSceenPos = Camera.main.WorldToScreenPoint(dino.transform.position);
                        float xDiff = Mathf.Abs(mousePos.x - dinoSceenPos.x);
                        float yDiff = Mathf.Abs(mousePos.y - dinoSceenPos.y);
                        // Within 100 pixels on both axes, and no farther than the best so far on
                        // either axis, so a candidate must beat the current best on both. Best
                        // (30, 40) is not replaced by (20, 50).
                        if (xDiff < 100 && yDiff < 100 && xDiff <= lastMouseXDiff && yDiff <= lastMouseYDiff)
                        {
                            enemyDino = dino;
                            lastMouseXDiff = xDiff;
                            lastMouseYDiff = yDiff;
                            enemyDinoScreenPos.Set(dinoSceenPos.x, dinoSceenPos.y, dinoSceenPos.z);
                        }
                    }
                }
            }
        }
        else if (autoAim)
        {
            myTmpPos = transform.position + transform.forward;
            myTmpDir = (myTmpPos - transform.position).normalized;

            for (int i = 0; i < AIFlyingDinoController.allAIDinos.Count; i++)
            {
                AIFlyingDinoController dino = (AIFlyingDinoController)AIFlyingDinoController.allAIDinos[i];
                //dont fire if dino is already hit
                if (dino.StoneHitTime + animationDuration < Time.time)
                {
                    if (dino.isSkyHunter)
                    {
                        hittingRangeMax = 600;
                    }
                    float currDistance = Vector3.Distance(transform.position, dino.transform.position); 
                    dinoPos.Set(dino.transform.position.x, dino.transform.position.y, dino.transform.position.z);
                    dirToDino = (dinoPos - transform.position).normalized;
                    float angle = Vector3.Angle(myTmpDir, dirToDino);
                    // Angles start from a best of 90, so the dino with the smallest angle wins,
                    // but only within 25 degrees of the facing direction. The distance is recorded
                    // but does not affect the choice in this mode.
                    if (currDistance < hittingRangeMax && currDistance > hittingRangeMin && angle < lastEnemyAngle && angle < 90 && Vector3.Angle(myTmpDir, dirToDino) < 25)
                    {
                        enemyDino = dino;
                        lastEnemyDinoDist = currDistance;
                        lastEnemyAngle = angle;
                    }
                }
            }
        }
        else
        {
            myTmpPos = transform.position + transform.forward;
            // Flattened to the dino's height, so the cone test in this mode ignores height
            // differences.
            myTmpPos.Set(myTmpPos.x, transform.position.y, myTmpPos.z);
            myTmpDir = (myTmpPos - transform.position).normalized;

            for (int i = 0; i < AIFlyingDinoController.allAIDinos.Count; i++)
            {
                AIFlyingDinoController dino = (AIFlyingDinoController)AIFlyingDinoController.allAIDinos[i];
                //dont fire if dino is already hit
                if (dino.StoneHitTime + animationDuration < Time.time)
                {
                    if (dino.isSkyHunter)
                    {
                        hittingRangeMax = 600;
                    }
                    float currDistance = Vector3.Distance(transform.position, dino.transform.position);
                    if (currDistance < hittingRangeMax && currDistance > hittingRangeMin)
                    {
                        // Nearest dino wins, starting from a best distance of 1000, provided it
                        // lies within 8 degrees horizontally of the facing direction.
                        if (currDistance < lastEnemyDinoDist)
                        {
                            dinoPos.Set(dino.transform.position.x, transform.position.y, dino.transform.position.z);
                            dirToDino = (dinoPos - transform.position).normalized;
                            if (Vector3.Angle(myTmpDir, dirToDino) < 8)
                            {
                                enemyDino = dino;
                                lastEnemyDinoDist = currDistance;
                            }
                        }
                    }
                }
            }
        }

        // Press and release positions are recorded only after gapBtwSnowBalls seconds have passed
        // since the last throw started, which limits the throw rate.
        if ((throwStartTime + gapBtwSnowBalls < Time.time) && Input.GetMouseButtonDown(0))
        {
            temp = Input.mousePosition; //start point

        }
        if ((throwStartTime + gapBtwSnowBalls < Time.time) && Input.GetMouseButtonUp(0))
        {
            temp1 = Input.mousePosition; // end point
            // checkdistance sets iscanshoot only when press and release are less than 20 pixels
            // apart, so a tap throws and a swipe does not.
            checkdistance();
        }

        if (iscanshoot)
        {

            startThrowAnim = true;
            throwStartTime = Time.time;
            currActionState = ACTION_STATES.THROW_OBJECT_AT_DINO;
            RestoreAnim();

            // Clears the flag, so the next throw needs a new tap.
            iscanshoot = !iscanshoot;

        }
    }

    bool startThrowAnim = false;
    float throwStartTime = 0;
    Vector3 temp;
    Vector3 temp1;
    private float distance;
    private bool iscanshoot;

    /// <summary>
    /// Releases the held snowball. If it carries AISnowBall, it is launched at the chosen dino (or
    /// with no target), made visible and the shoot sound plays; otherwise it is destroyed. In both
    /// cases the cycle returns to CREATE_THROW_OBJECT, so the next action frame spawns a new one.
    /// </summary>
    public void ThrowObject()
    {
        if (startThrowAnim)
        {
            startThrowAnim = false;
        }

        DetachFromBone(objectToThrow);
        AISnowBall snobBallScript = objectToThrow.GetComponent<AISnowBall>();
        if (snobBallScript != null)
        {
            // Passes the thrower, the target transform and the target's sky-hunter flag; with no
            // target, both the transform and the flag are empty.
            if (enemyDino != null)
                snobBallScript.HitTarget(transform, enemyDino.transform, false, enemyDino.isSkyHunter);
            else
                snobBallScript.HitTarget(transform, null, false, false);
            objectToThrow.active = true;

            if (audio != null)
            {
                if (audio.isPlaying)
                {
                    audio.Stop();
                }

                audio.clip = soundMgr.Shoot;
                audio.Play();
            }
        }
        else
        {
            DestroyObject(objectToThrow);
        }

        objectToThrow = null;
        currActionState = ACTION_STATES.CREATE_THROW_OBJECT;
    }

    ACTION_STATES currActionState = ACTION_STATES.CREATE_THROW_OBJECT;
    /// <summary>
    /// Steps the throw cycle once per running frame. It does nothing while boosting, obstructed, or
    /// within stoneHitRecoverDuration seconds of the last stone hit; the state is kept, so the
    /// cycle resumes where it stopped. The release waits half of animationDuration after the throw
    /// starts: 0.1 seconds with the defaults.
    /// </summary>
    public void OnAction()
    {
        if (isBoosting || isObstructed || ((StoneHitTime + stoneHitRecoverDuration) > Time.time))
            return;

        switch (currActionState)
        {
            case ACTION_STATES.CREATE_THROW_OBJECT:
                CreateObject();
                break;

            case ACTION_STATES.FIND_DINO:
                FindDino();
                break;

            case ACTION_STATES.THROW_OBJECT_AT_DINO:
                if (throwStartTime + (animationDuration * 0.5f) < Time.time)
                {
                    ThrowObject();
                }
                break;
        }
    }

    /// <summary>
    /// Sends each pickup type to its handler and counts Nico, spike and twitch use in the profile
    /// only when the handler accepts it. Unknown types return false.
    /// </summary>
    public override bool OnPickUpTouched(PICKUPS pickupTyp, PickupIcon pickupIcon)
    {
        bool retVal = false;

        switch (pickupTyp)
        {
            case PICKUPS.CRYSTAL:
                retVal = OnCrystalTouched(pickupIcon);
                break;
            case PICKUPS.NICO_PICKUP:
                retVal = OnNicoTouched(pickupIcon);
                if (retVal && PlayerProfile.profile != null)
                {
                    PlayerProfile.profile.playerStatus.nicoUsed++;
                }
                break;
            case PICKUPS.SPIKE_PICKUP:
                retVal = OnSpikePickupTouched(pickupIcon);
                if (retVal && PlayerProfile.profile != null)
                {
                    PlayerProfile.profile.playerStatus.spikeUsed++;
                }
                break;
            case PICKUPS.TWICH_PICKUP:
                retVal = OnTwichTouched(pickupIcon);
                if (retVal && PlayerProfile.profile != null)
                {
                    PlayerProfile.profile.playerStatus.twichUsed++;
                }
                break;
            case PICKUPS.ORB_PICKUP:
                retVal = OnOrbTouched(pickupIcon);
                break;
        }

        return retVal;
    }

    /// <summary>
    /// Spawns fireworks one unit above the pickup, plays the gem sound and counts the crystal; it
    /// always accepts.
    /// </summary>
    public bool OnCrystalTouched(PickupIcon pickup)
    {
        if (particleMgr != null)
        {
            if (particleMgr.FireWorks != null)
            {
                Instantiate(particleMgr.FireWorks, pickup.transform.position + Vector3.up, transform.rotation);
            }
        }

        if (audio.isPlaying)
        {
            audio.Stop();
        }

        audio.clip = soundMgr.gemPickup;
        audio.Play();

        CrystalsCollected++;
        return true;
    }

    /// <summary>
    /// Adds the current step to the remaining boost and passes the total to AddBoost. Starting from
    /// no boost, a pickup gives 2.2 seconds; a second one with 1.0 left gives 3.2. The fourth step
    /// adds 3.5 and every later one 3.0 until the boost expires and the index resets.
    /// </summary>
    bool OnSpikePickupTouched(PickupIcon pickup)
    {
        speedBoostTime += speedBoostSteps[speedBoostIndex++];
        AddBoost(speedBoostTime);

        if (speedBoostIndex >= speedBoostSteps.Length)
        {
            speedBoostIndex = speedBoostSteps.Length - 1;
        }

        // Trails start half a second later and stay on for the boost time plus 0.7 seconds;
        // CheckSpeedBoost switches them on and off.
        boostTrailStartTime = Time.time + 0.5f;
        boostTrailDuration = speedBoostTime + 0.7f;
        startTrailer = true;
        if (Camera.main != null)
        {
            oldNearClip = Camera.main.nearClipPlane;
            // Near clip is pulled in to 2 during the boost; CheckSpeedBoost restores the saved
            // value after the trails have stopped.
            Camera.main.nearClipPlane = 2;
            nearClipChanged = true;
        }

        if (audio.isPlaying)
        {
            audio.Stop();
        }

        audio.clip = soundMgr.Spike;
        audio.Play();
        FriendAssist = PICKUPS.SPIKE_PICKUP;
        ApplicationManager.AnalyticEventCalled(EVENT_ID.SPIKE_PICKED);
        return true;
    }
   
    float speedBoostTime = 0;
    int speedBoostIndex = 0;
    float boostTrailStartTime = 0;
    float boostTrailDuration = 0;
    bool nearClipChanged = false;
   
    /// <summary>
    /// Time of the last twitch pickup; the shield counts as active while Time.time is below this
    /// plus shieldDuration.
    /// </summary>
    float shieldStartTime = 0;

    /// <summary>
    /// Set by StartGame; until then the running state only follows checkpoints and the spline,
    /// without timers, aiming, throwing or game-over checks.
    /// </summary>
    bool isGameStarted = false;

    /// <summary>
    /// Session statistics copied to the player profile in OnGameOver.
    /// </summary>
    int noOfSnowBallsAvoided = 0;
    int noOfSnowBallsHitMe = 0;
    int noOfSnowBallsHitTarget = 0;
    int noOfWavesAvoided = 0;
    int noOfAIDinosKilled = 0;
    int noOfOrbsHit = 0; 
    bool isFelenaKilled = false;
    bool isSkyHunterKilled = false;

    /// <summary>
    /// Gates target finding, the larger checkpoint radius, the counting of avoided snowballs and
    /// the crosshair drawing in OnGUI.
    /// </summary>
    bool attackWaveStarted = false;
    int currentWave_snowBallsAvoided = 0;
    int currentWave_snowBallsHit = 0;
    /// <summary>
    /// Only the group that started the current wave can end it in OnAttackWaveEnded.
    /// </summary>
    int attackingGroup = 0;

    FlyingDinoCamera myCamera = null;

    /// <summary>
    /// Orb contact is ignored while shielded or already obstructed; otherwise it adds an obstacle
    /// of kind 2, plays the hurt reaction and counts the hit.
    /// </summary>
    bool OnOrbTouched(PickupIcon pickup)
    {
        if (shieldStartTime + shieldDuration > Time.time) //if shield is activated, player can not be obstructed
            return false;

        if (isObstructed)
            return false;

        AddObstacle(2);

        if (animController != null)
        {
            animController.isHurt = true;
            animController.hurtTime = Time.time;
        }

        noOfOrbsHit++;

        if (AnimEventHandler != null)
        {
            AnimEventHandler.PlayHurt();
        }
        return true;
    }

    /// <summary>
    /// Collected and disabled in Start; CheckSpeedBoost turns them on for the boost trail.
    /// </summary>
    TrailRenderer[] myTrails = null;

    /// <summary>
    /// Material whose _Shininess UpdateShine pulses while the shield is on.
    /// </summary>
    public Material tmpMat = null;
    bool updateMatShine = false;
    float shineness = 0;

    /// <summary>
    /// In a checkpoint-based game the Nico pickup turns on the magnet for magnetDuration seconds.
    /// In other game types it spawns the Nico prefab, which moves along the icon's point list or
    /// along its spawn point transforms. Any non-null icon returns true even when nothing was
    /// spawned; the local result only controls the sound, the analytics event and FriendAssist.
    /// </summary>
    bool OnNicoTouched(PickupIcon pickupIcon)
    {
        if (pickupIcon == null)
            return false;

        if (SetupGame.setupGame != null)
        {
            // Without SetupGame, isMagnetic keeps whatever value it already had.
            isMagnetic = (SetupGame.setupGame.dfGameType == DF_GAME_TYPE. CHECK_POINT_BASED);
       	}

        bool retVal = false;

        if (isMagnetic)
        {
            magnetStartTime = Time.time;
            retVal = true;
        }
        else
        {
            if (pickupIcon.spawnPoint != null  && nicoPrefab != null)
            {
                GameObject tmpGo = (GameObject)Instantiate(nicoPrefab);
                if (tmpGo != null)
                {
                    PickUPBase pickup = tmpGo.GetComponent<PickUPBase>();

                    if (pickup == null)
                        return false;

                    // A point list takes priority over spawn transforms; the spawn height is
                    // raised by the icon's Y offset in both cases.
                    if (pickupIcon.usePointList && pickupIcon.pointList.Length > 0)
                    {
                        Vector3 pos = pickupIcon.pointList[0] + new Vector3(0, pickupIcon.spawnPointYOffSet, 0);
                        pickup.SpawnAtLocation(pos, Quaternion.identity, this, pickupIcon.pointList, pickupIcon.MoveSpeed);
                    }
                    else if (pickupIcon.spawnPoint != null && pickupIcon.spawnPoint[0] != null)
                    {
                        Vector3 pos = pickupIcon.spawnPoint[0].position + new Vector3(0, pickupIcon.spawnPointYOffSet, 0);
                        pickup.SpawnAtLocation(pos, pickupIcon.spawnPoint[0].rotation, this, pickupIcon.spawnPoint, pickupIcon.MoveSpeed);
                    }

                    retVal = true;
                }
            }
        }

        if (retVal)
        {
            FriendAssist = PICKUPS.NICO_PICKUP;

            ApplicationManager.AnalyticEventCalled(EVENT_ID.NIKKO_PICKED);
            
            if (audio != null)
            {
                if (audio.isPlaying)
                {
                    audio.Stop();
                }

                audio.clip = soundMgr.Nico;
                audio.Play();
            }

        }

        return true;
    }

    /// <summary>
    /// Starts the shield timer and the shine pulse for any non-null icon and always returns true.
    /// </summary>
    bool OnTwichTouched(PickupIcon pickupIcon)
    {
        if (pickupIcon != null)
        {
            shieldStartTime = Time.time;

            updateMatShine = true;

            FriendAssist = PICKUPS.TWICH_PICKUP;

            ApplicationManager.AnalyticEventCalled(EVENT_ID.TWITCH_PICKED);

            if (audio.isPlaying)
            {
                audio.Stop();
            }

            audio.clip = soundMgr.Twitch;
            audio.Play();
        }
        return true;
    }

    /// <summary>
    /// Called on every idle frame once Initialize has succeeded. It waits for the path nodes, snaps
    /// to the start once, then starts running when the race state is started or running, or right
    /// away when there is no SetupGame. The GetNextPoint call moves the node index from -1 to 0 and
    /// grants the first time bonus.
    /// </summary>
    void StartGame()
    {
        if (isLastPointReached)
        {
            return;
        }
        if (myPath == null)
        {
            return;
        }
        if (!myPath.nodesCreated)
        {
            return;
        }

        if (setPosition)
        {
            MoveToFirstPoint();
        }

        bool startGame = false;
        if (SetupGame.setupGame != null)
        {
            startGame = (SetupGame.setupGame.rm.raceState == RACE_STATES.RACE_STARTED
                       || SetupGame.setupGame.rm.raceState == RACE_STATES.RACE_RUNNING);
        }
        else
        {
            startGame = true;
        }

        if (startGame)
        {
            if (animController != null && !animController.gameOver)
                animController.gameRunning = true;
            m_currentPlayerState = EDinoPlayerState.eDinoPlayerState_running;
            updateLapTime = true; GameStartTime = lapStartTime = Time.time;
            GetNextPoint();
            isGameStarted = true;
        }
    }

    /// <summary>
    /// Counts the kill and records whether this victim was Queen Felena or the sky hunter; each
    /// kill overwrites both flags. Killing the sky hunter under the BEAT_SKYHUNTER objective ends
    /// the game at once.
    /// </summary>
    public void OnEnemyKilled(AIFlyingDinoController aiDino)
    {
        noOfAIDinosKilled++;
        isFelenaKilled = aiDino.isQueenFelena;


        isSkyHunterKilled = aiDino.isSkyHunter;

        if (isSkyHunterKilled && PlayerProfile.profile != null && PlayerProfile.profile.currTrack != null && PlayerProfile.profile.currTrack.currObjective == RACE_OBJECTIVES.BEAT_SKYHUNTER)
        {
            m_currentPlayerState = EDinoPlayerState.eDinoPlayerState_gameEnded;
        }
    }

    /// <summary>
    /// Counts the timer down each running frame and ends the game when the sky hunter is dead, the
    /// last node is reached or time is up. In the editor, the F key fills the statistics and forces
    /// a win for testing the results screen.
    /// </summary>
    public void CheckGameOver()
    {
        if (timeRemaining > 0)
        {
            timeRemaining -= Time.deltaTime;
        }

        // isSkyHunterKilled ends the game here whatever the objective, on the next running frame
        // after the kill.
        if (isSkyHunterKilled || isLastPointReached || timeRemaining <= 0)
        {
            m_currentPlayerState = EDinoPlayerState.eDinoPlayerState_gameEnded;
        }

        if (Application.isEditor)
        {
            if (Input.GetKeyDown(KeyCode.F))
            {
                CrystalsCollected = 100;
                m_LapTime = 180;

                noOfSnowBallsAvoided = 2;
                noOfSnowBallsHitMe = 5;
                noOfSnowBallsHitTarget = 10;
                noOfWavesAvoided = 1;
                noOfAIDinosKilled = 4;
                noOfOrbsHit = 10;

                isLastPointReached = true;
                isSkyHunterKilled = true;
            }
        }
    }
    #endregion

    #region Dino Functions
    /// <summary>
    /// Shielded hits and hits at zero health are ignored. Each accepted hit costs
    /// healthReducePerHit, so with the defaults of 100 and 10 the tenth hit ends the game. The base
    /// class handling runs before the obstacle is added, and no new obstacle is added while the
    /// dino is already obstructed.
    /// </summary>
    public override void HitByStone(Transform stone)
    {
        if (shieldStartTime + shieldDuration > Time.time) //if shield is activated, player can not be hit
            return;

        if (Health <= 0)
            return;

        Health -= healthReducePerHit;
        noOfSnowBallsHitMe++;

        currentWave_snowBallsHit++;

        if (AnimEventHandler != null)
        {
            AnimEventHandler.PlayHurt();
        }
        if (Health <= 0)
        {
            m_currentPlayerState = EDinoPlayerState.eDinoPlayerState_gameEnded;
        }
        base.HitByStone(stone);

        if (isObstructed)//if player already obstructed, first wait for this stop
            return;

        AddObstacle(1);

        if (animController != null)
        {
            animController.isHurt = true;
            animController.hurtTime = Time.time;
        }
    }

    /// <summary>
    /// Resets the per-wave counters, remembers the attacking group and switches the camera to first
    /// person when the setup asks for it (always when there is no SetupGame).
    /// </summary>
    public void OnAtackWaveStarted(int Group)
    {
        attackWaveStarted = true;
        currentWave_snowBallsAvoided = 0;
        currentWave_snowBallsHit = 0;
        attackingGroup = Group;

        if (myCamera != null)
        {
            if (SetupGame.setupGame != null)
                myCamera.isFirstPerson = SetupGame.setupGame.combatInFirstPerson;
            else
                myCamera.isFirstPerson = true;
        }
    }
    /// <summary>
    /// Ignored for other groups. A wave ended with no snowball hits counts as a wave avoided, and
    /// the camera returns to third person.
    /// </summary>
    public void OnAttackWaveEnded(int Group)
    {
        if (attackingGroup != Group)
            return;

        attackWaveStarted = false;
        noOfSnowBallsAvoided++;
        if (currentWave_snowBallsHit == 0)
            noOfWavesAvoided++;

        if (myCamera != null)
            myCamera.isFirstPerson = false;
    }
    /// <summary>
    /// Avoided snowballs count only during an attack wave.
    /// </summary>
    public void OnSnowBallAvoided()
    {
        if (attackWaveStarted)
        {
            noOfSnowBallsAvoided++;
            currentWave_snowBallsAvoided++;
        }
    }
    /// <summary>
    /// Runs once when the game ends. It sets the result label, copies the session statistics into
    /// the player profile, and shows either a particle effect parented to the camera, 12 units
    /// ahead, when there is no ApplicationManager, or a text message through its display.
    /// </summary>
    public void OnGameOver()
    {
        if (animController != null && !animController.gameOver)
            animController.gameOver = true;

        controls[LABLE_GAME_OVER].text = (isLastPointReached || isSkyHunterKilled) ? "You Won!" : "Game Over....";
        if (PlayerProfile.profile != null)
        {
            PlayerStatus status = PlayerProfile.profile.playerStatus;
            status.crystalPicked = CrystalsCollected;
            status.finishedAt = 5;
            totalTime = m_LapTime;
            status.gameDuration = totalTime;
            status.raceCompleted = true;
            status.dinoTyp = dinoType;

            status.RemainingTime = timeRemaining;
            status.SnowBallsAvoided = noOfSnowBallsAvoided;
            status.SnowBallsHitMe = noOfSnowBallsHitMe;
            status.DinoSnowBallHits = noOfSnowBallsHitTarget;
            status.WaveAttackAvoided = noOfWavesAvoided;
            status.DinosKilled = noOfAIDinosKilled;
            status.OrbsAvoided = noOfOrbsHit;
            status.isFelenaKilled = isFelenaKilled;
            status.isSkyHunterKilled = isSkyHunterKilled;
            status.isLastPointReached = isLastPointReached;
            PlayerProfile.profile.OnGameCompleted();
            updateLapTime = false;
        }

        //Show Message
        if ((isLastPointReached || isSkyHunterKilled) && particleMgr.RaceWon != null)
        {
            if (ApplicationManager.appMng == null)
            {
                GameObject fireSplsh = (GameObject)Instantiate(particleMgr.RaceWon[0], Camera.main.transform.position + Camera.main.transform.forward * 12, Quaternion.identity);

                fireSplsh.transform.parent = Camera.main.transform;
            }
            else
            {
                MessageProperties msg1 = new MessageProperties();
                TextList.GetString(AppStrings.MSG_WIN_MESSAGE, ref msg1.msg);
                msg1.endFntSize = 80;
                if (ApplicationManager.appMng != null	&& ApplicationManager.appMng.textDisplay != null)
                    ApplicationManager.appMng.textDisplay.displayMessage(msg1);
            }
        }
        else
        {
            if (ApplicationManager.appMng == null)
            {
                GameObject fireSplsh = (GameObject)Instantiate(particleMgr.GameOver[0], Camera.main.transform.position + Camera.main.transform.forward * 12, Quaternion.identity);
                fireSplsh.transform.parent = Camera.main.transform;
            }
            else
            {
                MessageProperties msg2 = new MessageProperties();
                TextList.GetString(AppStrings.MSG_GAME_OVER, ref msg2.msg);
                msg2.endFntSize = 70;

                if (ApplicationManager.appMng != null && ApplicationManager.appMng.textDisplay != null)
                    ApplicationManager.appMng.textDisplay.displayMessage(msg2);
            }

        }
    }
    #endregion

    bool isInitialized = false;

    /// <summary>
    /// Succeeds only after UpdateProperties has supplied the skin and path and the path has
    /// accepted this dino; until then it returns early and is retried on every idle frame. It
    /// matches skin styles to the four controls by name, enables them and sets their screen-ratio
    /// layouts, then marks itself done so later calls return at once.
    /// </summary>
    void Initialize()
    {
        if (isInitialized)
        {
            return;
        }
        if (gSkin == null)
        {
            return;
        }
        if (myPath == null)
        {
            return;
        }
        if (!myPath.UpdateMainDino(this))
        {
            return;
        }

        for (int i = 0; i < gSkin.customStyles.Length; i++)
        {
            GUIStyle style = gSkin.customStyles[i];
            if (style.name == "Font_Game_Over")
            {
                controls[LABLE_GAME_OVER].style = style;
            }
            if (style.name == "Font_Time_Remainiing")
            {
                controls[LABLE_TIME_REMAINING].style = style;
            }
            if (style.name == "Img_CrossHire")
            {
                controls[LABLE_CROSS_HIRE].style = style;
            }
            if (style.name == "Img_CrossHire_Idle")
            {
                controls[LABLE_CROSS_HIRE_IDLE].style = style;
            }
        }

        for (int i = 0; i < controls.Length; i++)
        {
            controls[i].enable = true;
        }

        controls[LABLE_TIME_REMAINING].rectRatio.x = 10;
        controls[LABLE_TIME_REMAINING].rectRatio.y = 10;
        controls[LABLE_TIME_REMAINING].rectRatio.width = 40;
        controls[LABLE_TIME_REMAINING].rectRatio.height = 30;
        controls[LABLE_GAME_OVER].OnReset("Time Remaining");

        controls[LABLE_GAME_OVER].rectRatio.x = 52;
        controls[LABLE_GAME_OVER].rectRatio.y = 50;
        controls[LABLE_GAME_OVER].rectRatio.width = 40;
        controls[LABLE_GAME_OVER].rectRatio.height = 30;
        controls[LABLE_GAME_OVER].OnReset("Game Over....");
        controls[LABLE_GAME_OVER].text = "Game Over....";


        controls[LABLE_CROSS_HIRE].rectRatio.x = 52;
        controls[LABLE_CROSS_HIRE].rectRatio.y = 50;
        controls[LABLE_CROSS_HIRE].rectRatio.width = 6;
        controls[LABLE_CROSS_HIRE].rectRatio.height = 8;
        controls[LABLE_CROSS_HIRE].OnReset("Cross Hire");

        controls[LABLE_CROSS_HIRE_IDLE].rectRatio.x = 52;
        controls[LABLE_CROSS_HIRE_IDLE].rectRatio.y = 50;
        controls[LABLE_CROSS_HIRE_IDLE].rectRatio.width = 8;
        controls[LABLE_CROSS_HIRE_IDLE].rectRatio.height = 10;
        controls[LABLE_CROSS_HIRE_IDLE].OnReset("Cross Hire Idle");



        isInitialized = true;
    }

    /// <summary>
    /// Disables the boost trails before the base start-up, marks this dino as the player's avatar,
    /// enters the idle state and looks up the scene camera used for the wave view switch.
    /// </summary>
    public override void Start()
    {
        isLastPointReached = false;
        animController = GetComponentInChildren<BirdAnimationController>();

        myTrails = GetComponentsInChildren<TrailRenderer>();
        if (myTrails != null)
        {
            for (int i = 0; i < myTrails.Length; i++)
            {
                myTrails[i].enabled = false;
            }
        }
        base.Start();
        isAvatar = true;
        m_currentPlayerState = EDinoPlayerState.eDinoPlayerState_idle;

        myCamera = (FlyingDinoCamera)FindObjectOfType(typeof(FlyingDinoCamera));

    }
    /// <summary>
    /// Order inside the running state matters: CheckPointsUpdate reads the spline index from the
    /// previous frame, and UpdateSplinePath computes the projection that LimitToBoundaries then
    /// clamps. The ended state does its one-time work guarded by isGameOverForFirst.
    /// </summary>
    public override void PlayerStateMachine()
    {
        switch (m_currentPlayerState)
        {
            case EDinoPlayerState.eDinoPlayerState_idle:
                Initialize();
                if (isInitialized)
                {
                    StartGame();
                }
                else
                {
                    return;
                }
                break;
            case EDinoPlayerState.eDinoPlayerState_running:
                CheckPointsUpdate();
                UpdateSplinePath();
                LimitToBoundaries();

                if (isGameStarted)
                {
                    UpdateShine();
                    UpdateCrossHire();
                    CheckSpeedBoost();
                    UpdateMagneticEffect();
                    CheckGameOver();
                    OnAction();
                    m_LapTime += Time.deltaTime;
                }
                break;
            case EDinoPlayerState.eDinoPlayerState_gameEnded:
                if (isGameOverForFirst)
                {
                    updateMatShine = false;
                    UpdateShine();
                    OnGameOver();
                    isGameOverForFirst = false;
                }
                break;
        }
    }

    /// <summary>
    /// The animation event handler is looked up lazily on each frame until found; the state machine
    /// runs before the shared control update and the base update.
    /// </summary>
    public override void Update()
    {
        if (AnimEventHandler == null)
        {
            AnimEventHandler = GetComponent<AnimationEventHandler>();
        }
        PlayerStateMachine();
        ControlBase.UpdateSelectedControl();
        base.Update();
    }
    /// <summary>
    /// Compares press and release positions in pixels: press (100, 100) and release (110, 105) are
    /// about 11.2 apart, under 20, so a throw is allowed.
    /// </summary>
    private void checkdistance()
    {
        distance = Vector3.Distance(temp, temp1);
        if (distance < 20) //(magnitude of the swipe )
        {
            iscanshoot = true;
        }
    }

    /// <summary>
    /// Copies the skin, path, Nico prefab, game type and snowball prefab from the setup, then tries
    /// Initialize right away.
    /// </summary>
    public void UpdateProperties(SetupGame setupGame, ref SpawnPointScript_DF spwPoint)
    {
        gSkin = setupGame.df_mainSkin;
        myPath = setupGame.df_Path;

        nicoPrefab = setupGame.df_Prefab_Nico;

        gameType = setupGame.dfGameType;
        snowBallGO = setupGame.df_Throw_snowBall;

        Initialize();
    }

    /// <summary>
    /// Keeps the animation boost flag in step with the dino and runs the trail lifecycle. After a
    /// spike at time 0, trails switch on once Time.time passes 0.5, the 2.9-second trail time then
    /// counts down, and when it reaches zero the trails switch off and the duration is set to
    /// exactly 0. The near clip plane is restored on the following frame, when the first check sees
    /// that zero.
    /// </summary>
    public void CheckSpeedBoost()
    {
        if (animController != null && isBoosting != animController.isBoosting)
        {
            animController.isBoosting = isBoosting;
        }

        if (nearClipChanged && boostTrailDuration == 0)
        {
            if (Camera.main != null)
            {
                Camera.main.nearClipPlane = oldNearClip;
                nearClipChanged = false;
            }
        }

        if (boostTrailDuration > 0)
        {
            if (startTrailer)
            {
                if (boostTrailStartTime < Time.time)
                {
                    if (myTrails != null)
                    {
                        for (int i = 0; i < myTrails.Length; i++)
                        {
                            myTrails[i].enabled = true;
                        }
                    }
                    startTrailer = false;
                }
            }
            else
            {
                boostTrailDuration -= Time.deltaTime;
                stopTrails = true;
            }
        }
        else
        {
            if (stopTrails)
            {
                if (myTrails != null)
                {
                    for (int i = 0; i < myTrails.Length; i++)
                    {
                        myTrails[i].enabled = false;
                    }
                }
                boostTrailDuration = 0;
                stopTrails = false;
                startTrailer = true;
            }
        }

        // When the boost time runs out, the step index resets, so the next spike pickup starts
        // again from the first step.
        if (speedBoostTime > 0)
        {
            speedBoostTime -= Time.deltaTime;
        }
        else
        {
            speedBoostTime = 0;
            speedBoostIndex = 0;
        }
    }

    #region Cross Hire
    /// <summary>
    /// Fraction of the remaining gap the crosshair covers each frame: 0.1 normally, 0.8 with mouse
    /// aim.
    /// </summary>
    float crossHireSlerp = 0.1f;
    float mouseSlerp = 0.8f;
    Vector3 newCrossHirePos = Vector3.zero;
    Vector3 currCrossHirePos = Vector3.zero;
    Vector3 lastCrossHirePos = Vector3.zero;
    /// <summary>
    /// Chooses a screen target for the crosshair: the chosen dino under auto aim, the mouse under
    /// mouse aim, or else a point 200 units ahead. It eases toward that target from last frame's
    /// position and writes the centred GUI rectangles for both crosshair controls.
    /// </summary>
    public void UpdateCrossHire()
    {
        float tmpSlerp = crossHireSlerp;
        if (Camera.mainCamera != null)
        {
            bool mouseAim = SetupGame.setupGame != null && SetupGame.setupGame.MouseAim;
            if (enemyDino != null && mouseAim)
            {
                newCrossHirePos.Set(enemyDinoScreenPos.x, enemyDinoScreenPos.y, enemyDinoScreenPos.z);
            }

            if (enemyDino != null && SetupGame.setupGame != null && SetupGame.setupGame.AutoAim)
            {
                newCrossHirePos = Camera.mainCamera.WorldToScreenPoint(enemyDino.transform.position);


            }
            else if (mouseAim)
            {
                newCrossHirePos.Set(Input.mousePosition.x, Input.mousePosition.y, 0);
            }
            else
            {
                newCrossHirePos = Camera.mainCamera.WorldToScreenPoint(transform.position + (transform.forward * 200));
            }

            // A zero last position means the first frame, so the crosshair starts on its target
            // instead of sliding in from the corner.
            if (lastCrossHirePos == Vector3.zero)
            {
                lastCrossHirePos.Set(newCrossHirePos.x, newCrossHirePos.y, newCrossHirePos.z);
            }

            if (mouseAim)
            {
                tmpSlerp = mouseSlerp;
            }

            // With lastX 100, newX 200 and the factor 0.1, the crosshair moves to 110 this frame.
            currCrossHirePos = Vector3.Lerp(lastCrossHirePos, newCrossHirePos, tmpSlerp);

            controls[LABLE_CROSS_HIRE].useRation = false;
            controls[LABLE_CROSS_HIRE].rect.x = currCrossHirePos.x - (controls[LABLE_CROSS_HIRE].rect.width * 0.5f);
            // Screen y grows upward but GUI y grows downward, hence the flip: with a height of
            // 720, y 500 and a rectangle height of 40, rect.y is 720 − 520 = 200.
            controls[LABLE_CROSS_HIRE].rect.y = Screen.height - (currCrossHirePos.y + (controls[LABLE_CROSS_HIRE].rect.height * 0.5f));

            controls[LABLE_CROSS_HIRE_IDLE].useRation = false;
            controls[LABLE_CROSS_HIRE_IDLE].rect.x = currCrossHirePos.x - (controls[LABLE_CROSS_HIRE_IDLE].rect.width * 0.5f);
            controls[LABLE_CROSS_HIRE_IDLE].rect.y = Screen.height - (currCrossHirePos.y + (controls[LABLE_CROSS_HIRE_IDLE].rect.height * 0.5f));

            lastCrossHirePos.Set(currCrossHirePos.x, currCrossHirePos.y, currCrossHirePos.z);
        }
    }
    #endregion

    #region Shield Effect
    bool updateMatShineLast = true;
    bool incShine = true;
    float shinenessSpeed = 0.08f;
    /// <summary>
    /// While the shield lasts, _Shininess ping-pongs by 0.08 per frame: rising from 0, it passes 1
    /// after 13 steps (1.04) and then falls toward −1. After the shield ends, the value is reset to
    /// 0 just once, which updateMatShineLast ensures.
    /// </summary>
    public void UpdateShine()
    {
        if (shieldStartTime + shieldDuration < Time.time)
        {
            updateMatShine = false;
        }

        if (updateMatShine)
        {

            if (incShine)
            {

                shineness += shinenessSpeed;
                if (shineness > 1)
                {
                    incShine = false;
                }
            }
            else
            {
                shineness -= shinenessSpeed;
                if (shineness < -1)
                {
                    incShine = true;
                }
            }

            if (tmpMat != null)
            {
                tmpMat.SetFloat("_Shininess", shineness);
            }
            updateMatShineLast = updateMatShine;
        }
        else if (updateMatShineLast)
        {
            shineness = 0;

            if (tmpMat != null)
            {
                tmpMat.SetFloat("_Shininess", shineness);
            }
            updateMatShineLast = updateMatShine;
        }
    }
    #endregion

    #region Magnetic effect
    /// <summary>
    /// The magnet stays on for magnetDuration seconds after a Nico pickup in checkpoint-based
    /// games. Starting at −10 means the first expiry check can never find it active without a
    /// pickup.
    /// </summary>
    bool isMagnetic = false;
    public bool IsMagnetic
    {
        get { return isMagnetic; }
    }
    float magnetStartTime = -10;
    float magnetDuration = 10;

    /// <summary>
    /// Switches the magnet off once its time runs out and clears FriendAssist at that moment.
    /// </summary>
    public void UpdateMagneticEffect()
    {
        if (!isMagnetic)
            return;

        isMagnetic = (magnetStartTime + magnetDuration > Time.time);

        if (!isMagnetic)
            FriendAssist = PICKUPS.NONE;
    }

    #endregion

    #region Fire trails
    public Vector3 CameraThirdPersonOffSet = Vector3.zero;
    public Vector3 CameraFirstPersonOffSet = Vector3.zero;
    public Vector3 CameraThirdPersonLookAtOffSet = Vector3.zero;

    GameObject BoostPar = null;
    bool bBoostParActive = false;
    private void PlayBoostEffect()
    {
        isBoosting = false;
        if (isBoosting)
        {
            if (particleMgr.BoostParticle != null & !bBoostParActive)
            {

                bBoostParActive = true;
                BoostPar = (GameObject)Instantiate(particleMgr.BoostParticle, transform.position + (Vector3.up * 2), Quaternion.identity);
                BoostPar.transform.parent = transform;
                BoostPar.transform.localRotation = Quaternion.Euler(90, 180, 0);

            }
            if (BoostPar != null)
            {
                if (!BoostPar.GetComponent<ParticleEmitter>().emit)
                {
                    BoostPar.GetComponent<ParticleEmitter>().emit = true;
                }
            }
        }
        else
        {
            if (BoostPar != null)
            {
                if (BoostPar.GetComponent<ParticleEmitter>().emit)
                {
                    BoostPar.GetComponent<ParticleEmitter>().emit = false;
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// Draws a red editor line from the dino to the node it is heading for while running.
    /// </summary>
    void OnDrawGizmos()
    {
        if (m_currentPlayerState == EDinoPlayerState.eDinoPlayerState_running)
        {
            if (currNodeIndex > -1 && myPath != null && myPath.nodes.Length > currNodeIndex)
                Debug.DrawLine(transform.position, myPath.nodes[currNodeIndex].transform.position, Color.red);
        }
    }

    /// <summary>
    /// Draws nothing until Initialize succeeds. While running it writes the timer into its label
    /// control, and in the Felena or sky hunter game types during an attack wave it draws the idle
    /// crosshair when no target is chosen, or else the active crosshair.
    /// </summary>
    public void OnGUI()
    {
        if (!isInitialized)
        {
            return;
        }
        if (gSkin != null)
        {
            GUI.skin = gSkin;
        }

        if (m_currentPlayerState == EDinoPlayerState.eDinoPlayerState_running)
        {
            controls[LABLE_TIME_REMAINING].text = timeRemaining.ToString();

            if (gameType == DF_GAME_TYPE.DEFEATE_FELENA || gameType == DF_GAME_TYPE.DEFEATE_SKYHUNTER)
            {
                if (attackWaveStarted)
                {
                    if (enemyDino == null)
                    {
                        GUI.Box(controls[LABLE_CROSS_HIRE_IDLE].rect, string.Empty, controls[LABLE_CROSS_HIRE_IDLE].style);
                    }
                    else
                    {
                        GUI.Box(controls[LABLE_CROSS_HIRE].rect, string.Empty, controls[LABLE_CROSS_HIRE].style);
                    }

                }
            }
        }
    }

}
