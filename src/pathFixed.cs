/*
 * Builds a spline through the child Node components in nodeNumber order and samples it into a
 * dense point list. From that list it works out race length and duration, nearest spline indices
 * for the nodes, checkpoint flags, each node's distance to the end, and pickup placement.
 * LateUpdate calls InitializePath every frame: the spline is built once, the nodes array once, and
 * pickups once after UpdateProperties supplies the prefabs. Each LateUpdate also reveals pickups
 * on nodes ahead of currNodeIndex, hides those on the node just left, and places markers at up to
 * visibleCheckPoints upcoming checkpoints. Progress comes in through SetCurrentNode and
 * SetCheckPointNode.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class pathFixed : MonoBehaviour
{
	public static pathFixed _instance = null;	
	
	/// <summary>
	/// _instance is set here and again in Start, so it holds the last instance created or started.
	/// </summary>
	public pathFixed()
	{
		_instance = this;
	}
	
	// public variables
	public Node[] nodes;		// the actual path nodes
	/// <summary>
	/// Race duration is |totalDist / avgeSpeedPerSec - raceTimeSubstract|; for example, 7000 / 70 -
	/// 5 gives 95 seconds.
	/// </summary>
	public float avgeSpeedPerSec = 70; // used to determine race duration
	public float raceTimeSubstract = 5f;
	public float timeToNextCheckPoint = 10f; //seconds delta to allow extra time for checkpoints
	public GameObject checkPoint1;
	public GameObject checkPoint2;
	public float totalRaceDistance;
	public float totalRaceDuration;
	public Transform target;           // the object that is moving on the path.
	public int totalGemsCount;	//used in Gameplay or info only
	
	public Mesh blueMesh;
	public Material blueMaterial;
	public Mesh redMesh;
	public Material redMaterial;
	
	/// <summary>
	/// Once true, the nodes array and its derived data are not rebuilt, and UpdateMainDino starts
	/// returning true.
	/// </summary>
	public bool nodesCreated;
	
	private Spline mySpline;
	
	// local gameobjects
	private GameObject[] checkPointParticle1;
	private GameObject[] checkPointParticle2;
	private GameObject checkPointParticle3;               // the visible check point particle
	private GameObject checkPointParticle4;
	
	/// <summary>
	/// Sparse list indexed by nodeNumber, with null entries for numbers that have no node.
	/// </summary>
	private ArrayList nodeObjects = new ArrayList();	// the actual gameobjs under path along with nodes script
	private int currNodeIndex;							// checks current node reached and enabling spline point checkpoint index
	/// <summary>
	/// -1 means no node has been left yet, so no pickups are hidden on the first check.
	/// </summary>
	private int lastNodeIndex = -1;
	private int nextCheckPointIndex;					// the next check point according to player reaching
	/// <summary>
	/// Highest node index whose pickups have been revealed, so each node is revealed only once.
	/// </summary>
	private int activatedTill = -1;

	private GameObject crystal;
	private GameObject Orb;
	private GameObject spikePickup;
	private GameObject nicoPickup;
	private GameObject twichPickup;

	private Renderer[] renderers;
	private bool createPickUps;
	/// <summary>
	/// Grows by 1 each LateUpdate while markers are shown and wraps to 0 after 360.
	/// </summary>
	private float rollAngle;
	
	#region GenaretePickupConfig
	/// <summary>
	/// Measured as accumulated straight-line distance between consecutive nodes.
	/// </summary>
	public float gapBtwCheckPoints = 200f;
	public float gapBtwGemAndPickup = 50f;	//gap of total distance between a gem and pickup
	public float gapBtwPickups = 100f;	//total 3 pickups
	public float gapBtwGems = 100f;	//4 gems
	public float gapBtwOrbs = 400f;		//orbs come after some gems
	public float gapBtwSpike = 500f;		//orbs come after some gems
	public float gapBtwNico = 550f;		
	public float gapBtwTwich = 600f;		
	public float maxSpawnDist = 20f;	//max distance from path centre to spawn gems
	public float maxSpawnDistPickup = 60f;	//max distance from path centre to spawn pickups
	#endregion
	
	//local variables
	private Vector3 tmpPos = new Vector3();
	/// <summary>
	/// Spline samples, all produced by InitializePath; pickup placement and DFMainController both
	/// use them.
	/// </summary>
	private List<Vector3> pointsList = new List<Vector3>();
	private bool isInitialized;
	private float totalDist;
	/// <summary>
	/// Node positions indexed by nodeNumber, fed to the Spline constructor.
	/// </summary>
	private ArrayList positions = new ArrayList();
	
	public int visibleCheckPoints = 3;
	/// <summary>
	/// Number of nodes from currNodeIndex onward whose pickups are revealed.
	/// </summary>
	public int PickupsEnableUpto = 5;

	public float checkPointRadius = 35;
	private Quaternion tmpRot = new Quaternion();
	
	int cl = 0;

	public void AddNode(int pathNo, int nodeNo, Node newNode)
	{
		// Pads with nulls so that nodeNo is a valid index; the first node registered for an index
		// is kept, and later ones are only logged.
		while (nodeObjects.Count <= nodeNo)
		{
			nodeObjects.Add(null);	
		}
		
		if (nodeObjects[nodeNo] == null)
		{
			nodeObjects[nodeNo] = newNode;	
		}
		else
			Debug.Log("Node with same index "+nodeNo+" already exists ...");
	}
	
	public void RemoveNode(int pathNo, int nodeNo, Node node)
	{
		// Clears the slot only if it still holds this same node.
		if (nodeNo < nodeObjects.Count && (Node)nodeObjects[nodeNo] == node)
		{
			nodeObjects[nodeNo] = null;
		}
	}
	
	/// <summary>
	/// Stores the pickup prefabs and asks for pickup generation, which happens in the next
	/// LateUpdate through InitializePath.
	/// </summary>
	public void UpdateProperties(SetupGame setupGame)
	{
		crystal = setupGame.df_Pickup_Diamond;
		Orb = setupGame.df_Pickup_Orb;
		spikePickup = setupGame.df_Icon_Spike;
		nicoPickup = setupGame.df_Icon_Nico;
		twichPickup = setupGame.df_Icon_Twich;
		createPickUps = true;
	}

	
	// Use this for initialization
	void Start () 
	{
		_instance = this;
		if (checkPoint1 != null)
		{
			checkPointParticle1 = new GameObject[visibleCheckPoints];
			// One left and one right marker per visible checkpoint, both instantiated from
			// checkPoint1; LateUpdate positions them.
			for (int i = 0; i < visibleCheckPoints; i++)
			{
				checkPointParticle1[i] = (GameObject)Instantiate(checkPoint1);
			}
			
			checkPointParticle2 = new GameObject[visibleCheckPoints];
			for (int i = 0; i < visibleCheckPoints; i++)
			{
				checkPointParticle2[i] = (GameObject)Instantiate(checkPoint1);
			}
		}
		
		if (checkPoint2 != null)
		{
		}
	}
	
	// Update is called once per frame
	void Update () 
	{	
	}
	
	public void SetCurrentNode(int index)
	{
		// Indexes at or beyond nodes.Length are ignored.
		if (index < nodes.Length)
		{
			currNodeIndex = index;
		}
	}

	public void CheckPickupEnable()
	{
		// Runs only when the current node changed. Example: currNodeIndex 3, PickupsEnableUpto 5
		// and activatedTill 4 reveal nodes 5 to 7, because 3 and 4 were done before. The last node
		// is never revealed, since i must stay below nodes.Length-1.
		if (lastNodeIndex != currNodeIndex)
		{	
			for (int i = currNodeIndex; i < currNodeIndex + PickupsEnableUpto; i++)
			{
				if (i > activatedTill && i < nodes.Length-1)
				{
					nodes[i].HidePickups(false, target);
					activatedTill = i;
				}
			}
			if (lastNodeIndex > -1 && lastNodeIndex < nodes.Length)
			{
				// The node just passed has its pickups hidden again.
				nodes[lastNodeIndex].HidePickups(true, target);
			}
			lastNodeIndex = currNodeIndex;
		}
	}
	
	public void SetCheckPointNode(int index)
	{
		if (index < nodes.Length)
		{
			nextCheckPointIndex = index;
		}
	}
	
	
	public void AddToNode_pickupList(GameObject go, int nodeIndex)
	{
		if (nodeIndex < nodes.Length)
		{
			// New pickups start hidden; CheckPickupEnable reveals them later through the node. The
			// object's own PickupIcon is tried first, then one in its children, and otherwise the
			// object is deactivated and its renderers are turned off.
			nodes[nodeIndex].pickups.Add(go);
			PickupIcon pickupIcon = go.gameObject.GetComponent<PickupIcon>();
			if (pickupIcon != null)
			{
				pickupIcon.MakeEnable(false, target);	
			}
			else
			{
				pickupIcon = go.gameObject.GetComponentInChildren<PickupIcon>();
				if (pickupIcon != null)
				{
					pickupIcon.MakeEnable(false, target);	
				}
				else
				{
					//hide go
					go.active = false;
					renderers = go.gameObject.GetComponentsInChildren<Renderer>();
					foreach (Renderer r in renderers)
					{
						r.enabled = false;
					}
				}
			}
		}
	}
	
	public void CreateGem(int index, float ang, float dist, int nodeIndex)
	{
		GameObject go = (GameObject)Instantiate(crystal, pointsList[index], Quaternion.identity);
		
		if (go != null)
		{
			// Faces along the path from the previous sample, so index must be at least 1. Rolling
			// by ang and then offsetting along the rolled right axis puts the object on a circle
			// of radius dist around the path point, perpendicular to the path.
			go.transform.rotation = Quaternion.LookRotation(pointsList[index] - pointsList[index-1], Vector3.up);
			go.transform.Rotate(0,0,ang);
			go.transform.position = pointsList[index] + go.transform.right * dist;
			// Faces along the path again, without the roll.
			go.transform.rotation = Quaternion.LookRotation(pointsList[index] - pointsList[index-1], Vector3.up);
			
			AddToNode_pickupList(go, nodeIndex);
		}
		
		// Gems respawn after being collected.
		CrystalScr crystalScript = go.GetComponent<CrystalScr>();
		if (crystalScript != null)
		{
			crystalScript.behaviour = PICKUP_BEHAVIOUR.RESPAWN_AFTER_INTERVAL;
		}
	}
	
	public void CreateOrb(int index, float ang, float dist, int nodeIndex)
	{
		GameObject go = (GameObject)Instantiate(Orb, pointsList[index], Quaternion.identity);
		
		if (go != null)
		{
			go.transform.rotation = Quaternion.LookRotation(pointsList[index] - pointsList[index-1], Vector3.up);
			go.transform.Rotate(0,0,ang);
			go.transform.position = pointsList[index] + go.transform.right * dist;
			go.transform.rotation = Quaternion.LookRotation(pointsList[index] - pointsList[index-1], Vector3.up);
			
			AddToNode_pickupList(go, nodeIndex);
		}
		
		OrbsScr script = go.GetComponent<OrbsScr>();
		if (script != null)
		{
			script.behaviour = PICKUP_BEHAVIOUR.RESPAWN_AFTER_INTERVAL;
		}
	}
	
	public void CreateSpike(int index, float ang, float dist, int nodeIndex)
	{
		GameObject go = (GameObject)Instantiate(spikePickup, pointsList[index], Quaternion.identity);
		
		if (go != null)
		{
			go.transform.rotation = Quaternion.LookRotation(pointsList[index] - pointsList[index-1], Vector3.up);
			go.transform.Rotate(0,0,ang);
			go.transform.position = pointsList[index] + go.transform.right * dist;
			go.transform.rotation = Quaternion.LookRotation(pointsList[index] - pointsList[index-1], Vector3.up);
			
			AddToNode_pickupList(go, nodeIndex);
		}
		
		SpikeScr script = go.GetComponent<SpikeScr>();
		if (script == null)
		{
			script = go.GetComponentInChildren<SpikeScr>();
		}
		if (script != null)
		{
			// Aims 20 samples ahead, clamped to the last sample. Example: 2001 samples and index
			// 1990 make the loop run for i from 2010 down to 2001, so c becomes 10 and the target
			// is sample 2000.
			int c = 20;
			for (int i = index + c; i >= pointsList.Count; i--)
			{
				c--;	
			}
			
			script.SetMoveToPoint(pointsList[index + c]);
			script.behaviour = PICKUP_BEHAVIOUR.RESPAWN_AFTER_INTERVAL;
		}
	}
	
	public void CreateNico(int index, float ang, float dist, int nodeIndex)
	{
		GameObject go = (GameObject)Instantiate(nicoPickup, pointsList[index], Quaternion.identity);
		
		if (go != null)
		{
			go.transform.rotation = Quaternion.LookRotation(pointsList[index] - pointsList[index-1], Vector3.up);
			go.transform.Rotate(0,0,ang);
			go.transform.position = pointsList[index] + go.transform.right * dist;
			go.transform.rotation = Quaternion.LookRotation(pointsList[index] - pointsList[index-1], Vector3.up);
			
			AddToNode_pickupList(go, nodeIndex);
		}
		
		NicoPickupScr script = go.GetComponent<NicoPickupScr>();
		if (script != null)
		{
			// Same clamp, up to 50 samples ahead; the pickup then follows those samples raised 8
			// units in y.
			int c = 50;
			for (int i = index + c; i >= pointsList.Count; i--)
			{
				c--;	
			}
			
			script.usePointList = true;
			script.pointList = new Vector3[c];
			for (int i = 0; i < c; i++)
			{
				script.pointList[i] = new Vector3(pointsList[index + i].x, pointsList[index + i].y+8, pointsList[index + i].z);
			}
		}
	}	
	public void CreateTwich(int index, float ang, float dist, int nodeIndex)
	{
		GameObject go = (GameObject)Instantiate(twichPickup, pointsList[index], Quaternion.identity);
		
		if (go != null)
		{
			go.transform.rotation = Quaternion.LookRotation(pointsList[index] - pointsList[index-1], Vector3.up);
			go.transform.Rotate(0,0,ang);
			go.transform.position = pointsList[index] + go.transform.right * dist;
			go.transform.rotation = Quaternion.LookRotation(pointsList[index] - pointsList[index-1], Vector3.up);
			
			AddToNode_pickupList(go, nodeIndex);
		}
		
		TwichPickupScr script = go.GetComponent<TwichPickupScr>();
		if (script != null)
		{
		}
	}	
		
	/// <summary>
	/// Walks the samples and adds each step's length to a separate counter per pickup kind. A gem
	/// is placed whenever its counter reaches gapBtwGems. Gems in one run share one random angle
	/// and offset, so they line up.
	/// </summary>
	void GeneratePickUps()
	{				
		totalGemsCount = 0;
		
		if (crystal == null) // no need to create gems NOW or anytime
		{
			return;	
		}
		
		float gemDistIndex = 0;
		float orbDistIndex = 0;
		float spikeDistIndex = 0;
		float nicoDistIndex = 0;
		float twichDistIndex = 0;
		int triggerPickups = 5;
		// Original gem gap, restored after the longer gap set once a run of gems is complete.
		float tempDist = gapBtwGems;
		float powerupDist = 200;
		
		int count = 0;
		
		float cDist = UnityEngine.Random.Range(0, maxSpawnDist);
		float angle = UnityEngine.Random.Range(0f, 360f);
		
		int nodeIndex = 0;
		
		//run this for every 4 or 5 gems..
		for (int i = 1; i < pointsList.Count; i++)
		{  
			//get nodeIndex near to the current distance to point;
			for (; nodeIndex < nodes.Length; nodeIndex++)
			{
				if (i < nodes[nodeIndex].nearIndexOnSpline)
				{
					break;	
				}
			}			
			
			float tmpTotDist = Vector3.Distance(pointsList[i], pointsList[i-1]);
			gemDistIndex += tmpTotDist;
			orbDistIndex += tmpTotDist;
			spikeDistIndex += tmpTotDist;
			nicoDistIndex += tmpTotDist;
			twichDistIndex += tmpTotDist;
			
			float nCdist = UnityEngine.Random.Range(0, maxSpawnDist);
			
			float nAngle = UnityEngine.Random.Range(0f, 360f);
			
			// Spike, Nico and Twich pickups sit farther out, 10 to maxSpawnDistPickup from the
			// path; orbs use the gem range.
			float outDist = UnityEngine.Random.Range(10, maxSpawnDistPickup);
			
			if (gemDistIndex >= gapBtwGems) // generate gems after some dist
			{
				CreateGem(i, angle, cDist, nodeIndex);
				
				gemDistIndex = 0;
				count++;
				totalGemsCount++;
				
				// Puts the gem gap back to its original value after the longer gap that follows a
				// run of gems.
				gapBtwGems = tempDist;
			}
			else if (count == 0 && gemDistIndex > gapBtwGemAndPickup) 
			{ 
				//check if enough distance bw 2 powerups is reached then create them
				if (Orb != null && orbDistIndex >= gapBtwOrbs)
				{
					CreateOrb(i, nAngle, nCdist, nodeIndex);	
					orbDistIndex = 0;
				}
				else if (spikePickup != null && spikeDistIndex >= gapBtwSpike 
				    && orbDistIndex > gapBtwPickups && nicoDistIndex > gapBtwPickups && twichDistIndex > gapBtwPickups)
				{
					CreateSpike(i, nAngle, outDist, nodeIndex);
					spikeDistIndex = 0;					
				}
				else if (nicoPickup != null && nicoDistIndex >= gapBtwNico 
				    && orbDistIndex > gapBtwPickups && spikeDistIndex > gapBtwPickups && twichDistIndex > gapBtwPickups)
				{
					CreateNico(i, nAngle, outDist, nodeIndex);	
					nicoDistIndex = 0;
				}
				else if (twichPickup != null && twichDistIndex >= gapBtwTwich 
				    && orbDistIndex > gapBtwPickups && nicoDistIndex > gapBtwPickups && spikeDistIndex > gapBtwPickups)
				{
					CreateTwich(i, nAngle, outDist, nodeIndex);	
					twichDistIndex = 0;
				}
			}
			
			// After 5 gems, a new random offset is chosen and the next gem waits 200 units, which
			// opens the window for pickups. The field can stay at 200 if the path ends inside that
			// gap.
			if (count == triggerPickups)
			{
				cDist = UnityEngine.Random.Range(0, maxSpawnDist);
				angle = UnityEngine.Random.Range(0f, 360f);
				
				gapBtwGems = powerupDist; //trigger pickups after 200m
				count = 0;
			}
		}
	}
	
	void InitializePath()
	{
		if (!isInitialized)
		{
			positions.Clear();
			nodeObjects.Clear();
			
			 // put all transforms of all nodes in an array.
			Node[] allNodes = GetComponentsInChildren<Node>();
			
			//add them to appropriate array as they may not be serialized
			foreach (Node node in allNodes)
			{
				// Slots are indexed by nodeNumber, so the spline follows node numbers and not the
				// order of the children.
				while (node.nodeNumber >= positions.Count)
				{
					nodeObjects.Add(null);
					positions.Add(null);
				}
				
				nodeObjects[node.nodeNumber] = node;
				positions[node.nodeNumber] = node.transform.position;
			}
			
			mySpline = new Spline(positions, 1f);
			
			// get the points on the spline
			pointsList.Clear();
			
			// The parameter goes from 0 to 1 in steps of 0.1/200, giving about 2001 samples
			// however long the path is; totalDist sums the straight distances between them.
			float step = 0.1f;
			float currD = 0;
			float totalDistance = 200;
			
			totalDist = 0;
			while (currD <= totalDistance) 
			{
				pointsList.Add(mySpline.GetPosition(currD / totalDistance));
				currD += step;
				
				int count = pointsList.Count;
				if (count > 1)
				{
					totalDist += UnityEngine.Vector3.Distance(pointsList[count-1], pointsList[count-2]);
				}
			}
			
			if (avgeSpeedPerSec > 0 && totalDist > 0)
			{
				totalRaceDuration = UnityEngine.Mathf.Abs((totalDist / avgeSpeedPerSec) - raceTimeSubstract);
			}
			
			isInitialized = true;
		}




		if (!nodesCreated)
		{

			if (nodeObjects.Count == 0)
			{
				return;
			}
			
			int xcount = 0;
			for (int i = 0; i < nodeObjects.Count; i++)
			{
				if (nodeObjects[i] != null)
				{
					xcount++;	
				}
			}
			
			if (xcount > 0)
			{
				nodes = new Node[xcount];
				
				// Packs the non-null entries into nodes, keeping nodeNumber order.
				for (int i = 0,j=0; j < nodeObjects.Count && i < xcount; j++)
				{
					if (nodeObjects[j] != null)
					{
						nodes[i] = (Node)nodeObjects[j];
						i++;
					}
				}
			}
			
			//now compute distances to spline points from nodes
			//we'll use this dist to keep saving pickups on the node script
			
			if (nodes.Length > 1)
			{
				int index0 = 0;//best not to access all points on spline.. (to reduce computation) so start from last given index 
			
				//get near spline dist for nodes
				for (int i = 0; i < nodes.Length; i++)
				{
					float nearCount = 10000;
					int indexChosen = 0;
					// Scans forward from where the previous node stopped and ends at the first
					// sample that is farther away, taking a local minimum. This relies on nodes
					// lying in path order.
					for (; index0 < pointsList.Count; index0++)
					{
						float distToNear = UnityEngine.Vector3.Distance(nodes[i].transform.position, pointsList[index0]);
						
						if (distToNear <= nearCount)
						{
							nearCount = distToNear;
							indexChosen = index0;
						}
						else
						{
							break;	
						}
					}
					
					//set index and rot of node
					if (nearCount < 10000)
					{
						//update node angle..
						
						//just a dirty way to prevent index to use pointsList[-1]
						int indexForRot = indexChosen;
						if (indexForRot == 0)
						{
							indexForRot = 1;
						}

						// Turns the node to face along the spline at its nearest sample.
						nodes[i].transform.rotation = Quaternion.LookRotation((pointsList[indexForRot] - pointsList[indexForRot-1]).normalized);
						nodes[i].transform.Rotate(0,0,0);
						
						//set nearIndex
						nodes[i].nearIndexOnSpline = indexForRot;
					}
				}

				float distIndex = 0;
				// The first and last nodes are always checkpoints. An inner node becomes one when
				// the distance added up since the last checkpoint passes gapBtwCheckPoints.
				// Example: node gaps of 80, 80 and 80 make the third inner node a checkpoint at
				// 240.
				nodes[0].isCheckPoint = true;
				nodes[nodes.Length - 1].isCheckPoint = true;
				Vector3 preNodePos = new Vector3(nodes[0].transform.position.x, nodes[0].transform.position.y, nodes[0].transform.position.z);
				for (int i = 1; i < nodes.Length - 1; i++)
				{
					distIndex += UnityEngine.Vector3.Distance(preNodePos, nodes[i].transform.position);
					
					if (distIndex > gapBtwCheckPoints)
					{
						distIndex = 0;
						nodes[i].isCheckPoint = true;
					}
					else
					{
						nodes[i].isCheckPoint = false;
					}
					preNodePos.Set(nodes[i].transform.position.x,nodes[i].transform.position.y,nodes[i].transform.position.z);
				}
				
				
				//calculate distance between nodes and store the distance from end node
				nodes[nodes.Length - 1].distToEndNode = 0;
				// Running sum from the end. Example: three nodes 100 apart get 200, 100 and 0.
				for (int i = nodes.Length - 2; i >= 0; i--)
				{
					nodes[i].distToEndNode = nodes[i+1].distToEndNode + UnityEngine.Vector3.Distance(nodes[i].transform.position,
					                                                                                 nodes[i+1].transform.position);
				}
			}
			
			
			//set the target properties to calculate distance and volume
			if (target != null)
			{
				// Gives the player's controller the samples and timing values.
				DFMainController mainCont = target.GetComponent<DFMainController>();
				if (mainCont != null)
				{
					mainCont.splinePoints = pointsList;
					mainCont.totalRaceDuration = totalRaceDuration;
					mainCont.timeToNextCheckPoint = timeToNextCheckPoint;
				}
			}


			nodesCreated = true;
		}
		
				
		// Runs after the nodes are built, because pickup placement needs nearIndexOnSpline.
		if (isInitialized && createPickUps)
		{
			GeneratePickUps();
			createPickUps = false;
		}
	}
	
	public bool UpdateMainDino(DFMainController mainCont)
	{
		// Returns false until the nodes exist, so the caller can try again in a later frame.
		if (!nodesCreated)
		{
			return false;
		}
		
		if (mainCont != null)
		{
			mainCont.splinePoints = pointsList;
			mainCont.totalRaceDuration = totalRaceDuration;
			mainCont.timeToNextCheckPoint = timeToNextCheckPoint;
			
			// The given controller becomes the object that checkpoint markers and pickup reveals
			// are measured against.
			target = mainCont.transform;
		}
		
		return true;
	}
	
	void LateUpdate()
	{
		//add all points of spline, and create pickups on it when everythign initialized..
		InitializePath();
		
		cl = 0;
		
		CheckPickupEnable();
		
		// Markers are drawn only when all four mesh and material fields and target are set, even
		// when particle markers are used.
		if (redMaterial != null && redMesh != null 
		    && blueMaterial != null && blueMesh != null
		    && target != null)
		{
			rollAngle += 1f;
			if (rollAngle > 360f)
				rollAngle = 0;
			
			int len = -1;
			
			for (int i = 0; i < nodes.Length; i++)
			{
				if (!nodes[i].isCheckPoint)
				{
					continue;
				}
				
				// Checkpoints already passed are skipped; len counts the upcoming ones, from 0 to
				// visibleCheckPoints-1.
				if (i < nextCheckPointIndex)
				{
					continue;
				}
				
				len++;
				if (len >= visibleCheckPoints)
				{
					break;
				}
				
				Transform nodeTrans = nodes[i].transform;
				
				if (UnityEngine.Vector3.Distance(target.position, nodeTrans.position) > 20)
				{
					tmpPos.Set(target.position.x, nodeTrans.position.y, target.position.z);
					
					Vector3 rotationAmount = tmpRot.eulerAngles;
					rotationAmount.Set(nodeTrans.transform.eulerAngles.x, 
					                   nodeTrans.transform.eulerAngles.y, 
					                   nodeTrans.transform.eulerAngles.z + rollAngle);
				}
				
				if (checkPointParticle1 != null && checkPointParticle2 != null)
				{
					//next check 
					if (i == nextCheckPointIndex && checkPointParticle3 != null && checkPointParticle4 != null)
					{
						// Each pair sits 50 units below the node, checkPointRadius to each side
						// along the node's right axis.
						checkPointParticle3.transform.position = new Vector3(nodeTrans.position.x, nodeTrans.position.y - 50, nodeTrans.position.z)
							+ nodeTrans.right * checkPointRadius;
						checkPointParticle4.transform.position = new Vector3(nodeTrans.position.x, nodeTrans.position.y - 50, nodeTrans.position.z)
							+ nodeTrans.right * -checkPointRadius;
					}
					else // just normal check point
					{
						if (checkPointParticle1 != null && len < checkPointParticle1.Length)
						{
							checkPointParticle1[len].transform.position = new Vector3(nodeTrans.position.x, nodeTrans.position.y - 50, nodeTrans.position.z)
								+ nodeTrans.right * checkPointRadius;
						}
						
						if (checkPointParticle2 != null && len < checkPointParticle2.Length)
						{
							checkPointParticle2[len].transform.position = new Vector3(nodeTrans.position.x, nodeTrans.position.y - 50, nodeTrans.position.z)
								+ nodeTrans.right * -checkPointRadius;
						}
						
					}
				}
				else // just draw with defualt meshes
				{
					// Graphics.DrawMesh draws for one frame only, so this runs every LateUpdate:
					// blue for the next checkpoint, red for the others.
					if (i != nextCheckPointIndex)
					{
						Graphics.DrawMesh(redMesh, nodeTrans.position, nodeTrans.rotation, redMaterial, 0); //red
					}
					else
					{
						Graphics.DrawMesh(blueMesh, nodeTrans.position, nodeTrans.rotation, blueMaterial, 0); //blue
					}
				}
			}
		}
	}
}
