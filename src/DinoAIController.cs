/*
 * Drives an AI racer. Until the race starts it stays idle, then each frame it updates path
 * tracking and lap time, ramps its speed up to a random top speed through lap three and down after
 * that, and steers toward the current path target shifted sideways into its lane. Facing and the
 * run or idle clip come from how far it actually moved.
 */
using UnityEngine;

/// <summary>
/// AI racer of Dino Charge: once the race starts it drives along the main path, offset to its
/// lane, through its NavMeshAgent (or by moving itself when the agent is off), for three laps.
/// </summary>
public class DinoAIController : Controller {
	public float offSetFromPath = 0.0f;
	public Vector3 spwPntsMid = new Vector3();
	public float minSpeed = 35.0f;
	public float maxSpeed = 48.0f;
	public float acceleration = 12.0f;
	public float turnSpeed = 5.0f;
	public float stoneHitDuration = 1.5f;

	private NavMeshAgent agent;
	private float topSpeed, reqSpeed;
	private bool raceStarted = false;
	private Vector3 lastPos;

	void Start() {
		agent = GetComponent<NavMeshAgent>();
		// Picked once per racer, so racers differ in pace.
		topSpeed = Random.Range(minSpeed, maxSpeed);
		lastPos = transform.position;
		if(animation != null) {
			animation[DinoController.RUN].wrapMode = WrapMode.Loop;
			animation[DinoController.IDLE].wrapMode = WrapMode.Loop;
			animation.Play(DinoController.IDLE);
		}
		Register();
	}

	void Update() {
		if(!raceStarted) {
			SetupGame sg = SetupGame.setupGame;
			// A missing SetupGame or RaceManager counts as started.
			raceStarted = sg == null || sg.rm == null || sg.rm.raceState == RACE_STATES.RACE_STARTED || sg.rm.raceState == RACE_STATES.RACE_RUNNING;
			if(!raceStarted)
				return;
			updateLapTime = true;
			GameStartTime = lapStartTime = Time.time;
		}
		UpdatePath();
		UpdateLapTime();

		if(lapNumber <= 3) {
			reqSpeed = Mathf.Clamp(reqSpeed + acceleration * Time.deltaTime, 0.0f, topSpeed);
			// For stoneHitDuration seconds after StoneHitTime the speed is capped at 30% of top,
			// e.g. 12 for a top of 40.
			if(StoneHitTime + stoneHitDuration > Time.time)
				reqSpeed = Mathf.Min(reqSpeed, topSpeed * 0.3f);
		} else {
			reqSpeed = Mathf.Clamp(reqSpeed - acceleration * Time.deltaTime, 0.0f, topSpeed);
		}

		int idx = currState == PathState.ON_SIDE_PATH ? 1 : 0;
		// Up crossed with the path direction points right, so a positive offset puts the racer
		// right of the path.
		Vector3 target = targetPoint[idx] + Vector3.Cross(Vector3.up, targetDir[idx]).normalized * offSetFromPath;
		if(agent != null && agent.enabled) {
			agent.speed = reqSpeed;
			agent.destination = target;
		} else {
			// Keeps its own height and moves only across the ground.
			Vector3 dest = new Vector3(target.x, transform.position.y, target.z);
			transform.position = Vector3.MoveTowards(transform.position, dest, reqSpeed * Time.deltaTime);
		}

		Vector3 moved = transform.position - lastPos;
		lastPos = transform.position;
		// Measured from the actual displacement, so this works whether the agent or the fallback
		// moved it.
		currSpeed = Time.deltaTime > 0.0f ? moved.magnitude / Time.deltaTime : 0.0f;
		moved.y = 0.0f;
		if(moved.sqrMagnitude > 0.0001f)
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(moved), turnSpeed * Time.deltaTime);
		// Waits half a second after a hit so the hurt clip is not cut off at once.
		if(animation != null && StoneHitTime + 0.5f < Time.time)
			animation.CrossFade(currSpeed > 1.5f ? DinoController.RUN : DinoController.IDLE);
	}

	/// <summary>A thrown fruit slows the racer down for a while and plays the hurt clip.</summary>
	public override void HitByStone(Transform stone) {
		base.HitByStone(stone);
		if(animation != null)
			animation.CrossFade("hurt_up_01");
	}
}
