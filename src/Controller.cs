using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base component of every racer: the registry and race order of all racers, and the tracking of
/// a racer along the track paths (next node, lap count, remaining distance, wrong direction).
/// </summary>
public class Controller : MonoBehaviour {
	public enum PathState { ON_MAIN_PATH, ON_SIDE_PATH }

	public static List<Controller> allControllers = new List<Controller>();
	public static List<Controller> sortedPlayers = new List<Controller>();
	const int TOTAL_LAPS = 3;

	public bool isAvatar = false;
	public int lapNumber = 1;
	public int CrystalsCollected = 0;
	public PICKUPS FriendAssist = PICKUPS.NONE;
	public float StoneHitTime = -100.0f;
	public float currSpeed = 0.0f;
	public bool bInWater = false;
	public DINOS dinoType = DINOS.BABY_TREX;
	public DriverController driver;
	public Transform _DriverTransform;

	public bool updateLapTime = false;
	public float GameStartTime, lapStartTime, m_LapTime, totalTime, bestLapTime;
	public int myRacePosition = 0;
	private float finishTime = 0.0f;

	// Path tracking: index 0 is the main path, index 1 the side path.
	public PathState currState = PathState.ON_MAIN_PATH;
	public bool isInWrongDirection = false;
	public bool forceNextPoint = false;
	public float distanceToNextNode, distanceToEndNode;
	public Vector3[] targetPoint = new Vector3[2];
	public Vector3[] targetDir = new Vector3[2];
	public Vector3[] pointOnLine = new Vector3[2];
	protected trackPath mainPath;
	private trackPath sidePath;
	private int nextNode = 0;
	private bool passedStart = false;
	private Vector3 prevPoint;

	/// <summary>Clears the registry of all racers.</summary>
	public static void Clear() {
		allControllers.Clear();
		sortedPlayers.Clear();
	}

	protected void Register() {
		if(!allControllers.Contains(this))
			allControllers.Add(this);
		if(!sortedPlayers.Contains(this))
			sortedPlayers.Add(this);
	}

	/// <summary>Sorts the racers: finished ones by finish time, then by lap, then by remaining distance.</summary>
	static void SortPlayers() {
		sortedPlayers.Clear();
		foreach(Controller c in allControllers) {
			if(c != null)
				sortedPlayers.Add(c);
		}
		sortedPlayers.Sort(delegate(Controller a, Controller b) {
			bool fa = a.lapNumber > TOTAL_LAPS, fb = b.lapNumber > TOTAL_LAPS;
			if(fa && fb) return a.finishTime.CompareTo(b.finishTime);
			if(a.lapNumber != b.lapNumber) return b.lapNumber.CompareTo(a.lapNumber);
			return a.GetRemainingRaceDistance().CompareTo(b.GetRemainingRaceDistance());
		});
	}

	/// <summary>Zero-based race position, -1 when the racer is not registered.</summary>
	public int GetRacePosition() {
		SortPlayers();
		return sortedPlayers.IndexOf(this);
	}

	/// <summary>charID is a CHARACTERS value for a racer with a rider, else its DINOS value.</summary>
	public void GetHudType(ref bool isHuman, ref int charID) {
		isHuman = driver != null;
		charID = isHuman ? (int)driver.charType : (int)dinoType;
	}

	/// <summary>Seats the rider on the dino ("chest_J" bone when present) and keeps it as driver.</summary>
	public virtual void AddPlayer(GameObject player) {
		if(player == null)
			return;
		driver = player.GetComponent<DriverController>();
		if(driver != null)
			driver.DinoType = dinoType;
		Transform seat = transform;
		foreach(Transform t in GetComponentsInChildren<Transform>()) {
			if(t.name == "chest_J") {
				seat = t;
				break;
			}
		}
		Transform root = player.transform.root;
		root.position = seat.position;
		root.rotation = transform.rotation;
		root.parent = seat;
		_DriverTransform = player.transform;
	}

	public virtual float GetRemainingRaceDistance() {
		if(mainPath != null && mainPath.distances.Count > 0 && lapNumber <= TOTAL_LAPS) {
			return mainPath.distances[0] * (TOTAL_LAPS - lapNumber) + distanceToNextNode + distanceToEndNode;
		}
		return 0.0f;
	}

	public virtual void HitByStone(Transform stone) {
		StoneHitTime = Time.time;
	}

	/// <summary>Counts the lap and its time; after the last lap the finish time is kept.</summary>
	public virtual void OnLapCompleted() {
		lapNumber++;
		totalTime += m_LapTime;
		if(bestLapTime <= 0.0f || m_LapTime < bestLapTime)
			bestLapTime = m_LapTime;
		m_LapTime = 0.0f;
		lapStartTime = Time.time;
		if(lapNumber > TOTAL_LAPS) {
			finishTime = Time.time;
			updateLapTime = false;
		}
		myRacePosition = GetRacePosition();
		if(isAvatar && lapNumber <= TOTAL_LAPS && SetupGame.setupGame != null)
			SetupGame.setupGame.LAP_NUMBER = lapNumber;
	}

	protected void UpdateLapTime() {
		if(updateLapTime)
			m_LapTime = Time.time - lapStartTime;
	}

	/// <summary>A racer inside a trigger named "...Water..." runs in water.</summary>
	public virtual void OnTriggerStay(Collider other) {
		if(other.name.Contains("Water"))
			bInWater = true;
	}

	public void OnTriggerExit(Collider other) {
		if(other.name.Contains("Water"))
			bInWater = false;
	}

	/// <summary>Enters a side path when the racer passes a SidePathTrigger.</summary>
	protected void EnterSidePath(Collider other) {
		SidePathTrigger spt = other.GetComponent<SidePathTrigger>();
		if(spt == null || SetupGame.setupGame == null || SetupGame.setupGame.tracks == null)
			return;
		trackPath side = SetupGame.setupGame.GetPath(spt.sidePathID);
		if(side == null || side.points.Count == 0)
			return;
		sidePath = side;
		currState = PathState.ON_SIDE_PATH;
		nextNode = Mathf.Clamp(spt.sidePathNodeIndex, 0, side.points.Count - 1);
		prevPoint = transform.position;
	}

	private trackPath CurrentPath() {
		return currState == PathState.ON_SIDE_PATH ? sidePath : mainPath;
	}

	/// <summary>
	/// Moves the racer's next node on when it passes the current one, counts a lap when node 0 is
	/// passed again, and updates the distances, target and wrong-direction flag.
	/// </summary>
	protected void UpdatePath() {
		if(mainPath == null) {
			if(SetupGame.setupGame == null || SetupGame.setupGame.tracks == null)
				return;
			foreach(trackPath tr in SetupGame.setupGame.tracks) {
				if(tr.isMainPath && tr.points.Count > 1) {
					mainPath = tr;
					break;
				}
			}
			if(mainPath == null)
				return;
			nextNode = 0;
			prevPoint = mainPath.loopPath ? mainPath.points[mainPath.points.Count - 1] : transform.position;
		}
		Vector3 pos = transform.position;
		for(int guard = 0; guard < 4; guard++) {
			trackPath path = CurrentPath();
			Vector3 seg = path.points[nextNode] - prevPoint;
			float t = seg.sqrMagnitude > 0.0001f ? Vector3.Dot(pos - prevPoint, seg) / seg.sqrMagnitude : 1.0f;
			if(t < 0.999f && !forceNextPoint) // an AI that stops on its lane point beside the node has passed it
				break;
			forceNextPoint = false;
			NodeReached();
			if(lapNumber > TOTAL_LAPS)
				break;
		}
		trackPath cur = CurrentPath();
		int idx = currState == PathState.ON_SIDE_PATH ? 1 : 0;
		Vector3 next = cur.points[nextNode];
		Vector3 dir = next - prevPoint;
		float u = dir.sqrMagnitude > 0.0001f ? Mathf.Clamp01(Vector3.Dot(pos - prevPoint, dir) / dir.sqrMagnitude) : 1.0f;
		targetPoint[idx] = next;
		targetDir[idx] = dir.normalized;
		pointOnLine[idx] = prevPoint + dir * u;
		distanceToNextNode = Vector3.Distance(pos, next);
		if(currState == PathState.ON_MAIN_PATH && nextNode == 0)
			distanceToEndNode = passedStart ? 0.0f : cur.distances[0];
		else
			distanceToEndNode = nextNode < cur.distances.Count ? cur.distances[nextNode] : 0.0f;
		bool check = lapNumber <= TOTAL_LAPS && (SetupGame.setupGame == null || SetupGame.setupGame.checkWrongDirection);
		isInWrongDirection = check && Vector3.Dot(transform.forward, targetDir[idx]) < 0.0f;
	}

	private void NodeReached() {
		trackPath path = CurrentPath();
		prevPoint = path.points[nextNode];
		if(currState == PathState.ON_SIDE_PATH) {
			int end = path.points.Count - 1;
			int rejoin = -1;
			foreach(childPathInfo info in mainPath.childPaths) {
				if(info.childID == sidePath.uniqueID) {
					if(info.ChildEndNode > -1 && info.ChildEndNode < end) end = info.ChildEndNode;
					rejoin = info.ParentEndNode;
				}
			}
			if(nextNode < end) {
				nextNode++;
				return;
			}
			currState = PathState.ON_MAIN_PATH;
			nextNode = (rejoin > -1 && rejoin < mainPath.points.Count) ? rejoin : NearestMainNode(prevPoint);
			return;
		}
		if(nextNode == 0) {
			if(passedStart)
				OnLapCompleted();
			passedStart = true;
		}
		nextNode++;
		if(nextNode >= path.points.Count)
			nextNode = 0;
	}

	private int NearestMainNode(Vector3 pos) {
		int best = 0;
		for(int i = 1; i < mainPath.points.Count; i++) {
			if(Vector3.Distance(pos, mainPath.points[i]) < Vector3.Distance(pos, mainPath.points[best]))
				best = i;
		}
		return best;
	}
}
