using UnityEngine;
using System.Collections.Generic;

// to hold all the child path info
[System.Serializable]
public class childPathInfo
{
	public int childID=-1;
	public int ParentStartNode=-1;
	public int ParentSidePathEqual=-1;
	public int ParentEndNode=-1;
	public int ChildStartNode=-1;
	public int ChildEndNode=-1;
}

// to hold each track in spline format
[System.Serializable]
public class trackPath
{
	public Transform pathTrans;// In this gameobject slave objects will be waypoints/nodes
	
	public bool isMainPath=false;
	public int uniqueID=-1;
	public List<Vector3> points = new List<Vector3>();  // all the points in this track
	/// <summary>
	/// distances[i] is the path length from node i to the end, so the values fall along the path
	/// and distances[0] is the largest.
	/// </summary>
	public List<float> distances = new List<float>(); // total distance travelled from node[i] to end point
	public bool loopPath=true;// is it loop or not
	
	public List<childPathInfo> childPaths=new List<childPathInfo>();
	
	// to read all the points from childs node of this gameobject
	public void ReadPoints()
	{
		points.Clear();// clear existing info
		if( pathTrans != null )
		{
			// Find the object with this name <Markers>
			var totalChildCount = pathTrans.GetChildCount();
			// Only the first child named Markers is read, and markers keep hierarchy order.
			for( var i = 0; i < totalChildCount; ++i )
			{
				var child = pathTrans.GetChild(i);
				if( child.gameObject.name == "Markers" )
				{
					// all the nodes are available under this object
					totalChildCount = child.GetChildCount();
					for( var j = 0; j < totalChildCount; ++j )
					{
						// store the nodes in the list
						var target = child.GetChild(j);
						if( target != null )
						{
							// rename boxes for easy identification
							target.name = "Marker_" + j;
							points.Add(new Vector3(target.position.x,target.position.y,target.position.z));
							distances.Add(0);
						}
					}					
					// Read all markers done
					break;
				}
			}			
		}
	}
	
	/// <summary>
	/// Fills distances backwards from endNode. With points at 0, 4 and 10 on a line,
	/// initialDistance 0 and lastPos at the last point, the result is 10, 6, 0. An endNode out of
	/// range changes nothing.
	/// </summary>
	public void CalculateDistance( float initialDistance, int endNode, Vector3 lastPos )
	{
		if( endNode < distances.Count )
		{
			distances[endNode] = initialDistance + Vector3.Distance( lastPos, points[endNode] );	
			for( int index = endNode - 1; index >= 0; index-- )
			{
				distances[index] = distances[index + 1] + Vector3.Distance( points[index + 1], points[index] );
			}
		}
	}
	
	public void CalculateDistances()
	{
		
		
		if( points.Count == 0 )
		{
			return ;
		}
		float initialDist = 0;
		if( loopPath == true )
		{
			// On a loop the closing segment back to node 0 is counted, so the last node's distance
			// is that gap and not 0.
			initialDist = Vector3.Distance( points[0], points[points.Count - 1] );
		}
		CalculateDistance( initialDist, points.Count - 1, points[points.Count - 1] );
		
		for( int loop = 0; loop < childPaths.Count; loop++ )
		{
			childPathInfo childInfo = childPaths[loop];
			if( childInfo.ParentEndNode > -1 && 
				childInfo.ParentEndNode < points.Count &&
				childInfo.ChildEndNode > -1 )
			{
				// A child path counts on from the parent's distance at the node where it rejoins,
				// so its values also measure to the main path's end.
				trackPath childPath = SetupGame.setupGame.GetPath( childInfo.childID );
				if( childPath != null )
				{
					childPath.CalculateDistance( distances[childInfo.ParentEndNode], childInfo.ChildEndNode, points[childInfo.ParentEndNode] );
				}
			}
		}
	}
	
	public float GetPathDistances( bool onlyMainPath ) 
	{
		if( points.Count == 0 )
		{
			return 0 ;
		}
		float dist = distances[0];
		
		if( onlyMainPath == true )
		{
			for( int loop = 0; loop < childPaths.Count; loop++ )
			{
				childPathInfo childInfo = childPaths[loop];
				// Subtracts the main-path stretch a child bypasses; with distances 50 at start and
				// 30 at end, 20 is removed. Both indices must be above 0.
				if( childInfo.ParentEndNode > 0 && 
					childInfo.ParentEndNode < distances.Count &&
					childInfo.ParentStartNode > 0 && 
					childInfo.ParentStartNode < distances.Count )
				{
					float chidDistDiff = ( distances[childInfo.ParentStartNode] - distances[childInfo.ParentEndNode] );
					dist = dist - chidDistDiff;
				}
			}
		}
		
		return dist;
	}
	
	// for generating crstals
	public void GenerateCrystals( ref List<CrystalPattern> cryPat, int lapNo, float gapBtwPatterns, float startDist, GameObject crystal, ref CrystalManager cryMng, int maxCrystals )
	{
		// distances must be filled first; an empty list throws at distances[0].
		float total = 0;
		float prev = distances[0];
		int count = 0;
		int totalCrys = 0;
		// Starting at 1 and stopping before the last node keeps patterns off the start and end
		// nodes.
		for( int i = 1; i < distances.Count - 1; i++ ) // node 0 is start, node last is END
		{
			total += prev - distances[i];
			prev = distances[i];
			
			// Patterns are due at startDist + n * gap (startDist 20, gap 15: 20, 35, 50), but at
			// most one is placed per node, so placement lags when one segment spans several gaps.
			if( total > startDist + gapBtwPatterns * count )
			{
				count++;
				
				if( cryPat.Count > 0 && i < points.Count - 1 )
				{
					// Patterns are taken from the front of cryPat and laid along the direction to
					// the next node.
					totalCrys += cryPat[0].CreatePattern( points[i], points[i + 1] - points[i], crystal, ref cryMng, lapNo );
					cryPat.RemoveAt(0);
				}
			}
			
			// exit loop if crstals reaches limit
			if( totalCrys >= maxCrystals )
				break;
		}
	}
}
