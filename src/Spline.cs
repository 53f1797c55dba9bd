using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class Spline 
{
	
	private Component[] waypoints;
	public float deltaDist = 1.0f;
	private System.Collections.ArrayList positions = new System.Collections.ArrayList();
	
	// Simple constructor which reads all the points and uses default values for deltaDistance
	public Spline(GameObject path_object)
    {
		List<Component> transformList = new List<Component>( path_object.GetComponentsInChildren<Transform>() );
		// Index 0 is the path object's own transform; removing it leaves only the waypoints.
		transformList.RemoveAt(0);
		// CompareTo sorts names as text, so "P10" comes before "P2"; waypoint numbers need a fixed
		// width.
		transformList.Sort( (a, b) => a.name.CompareTo(b.name) );

		waypoints = transformList.ToArray();
		
		foreach (Component waypoint in waypoints)
        {
			waypoint.gameObject.active = false;
			positions.Add( waypoint.transform.position );
						
        }
		
		path_object.active = false;
    }
	
	// Advanced constructor which reads all the points and takes deltaDist as input
	public Spline(GameObject path_object, float dltDist)
    {
		deltaDist = dltDist;
		
		List<Component> transformList = new List<Component>( path_object.GetComponentsInChildren<Transform>() );
		// This overload keeps hierarchy order and leaves the objects active.
		transformList.RemoveAt(0);

		waypoints = transformList.ToArray();
		
		foreach (Component waypoint in waypoints)
        {
			positions.Add( waypoint.transform.position );
						
        }
    }
	
	public Spline( ArrayList allPositions, float dltDist )
    {
		deltaDist = dltDist;
		// The list is shared, not copied, so later changes to it alter the spline.
		positions = allPositions;
    }
	
	//Number of points stored in positions
	private int numPoints
    {
        get
        {
		return positions.Count;
        }
    }
	
	//Point stored at index n
	public Vector3 GetPoint(int n)
    {
        return (Vector3)positions[n];
    }
	
	
	//get the position spline_t times between the points
	public Vector3 GetPosition(float spline_t)
    {
		// spline_t runs from 0 to 1 over the whole path; with 5 points each of the 4 intervals
		// spans 0.25.
		float p_length = 1.0f/(numPoints-1);	//Length of each interval.
        int int_t = (int)(Mathf.Abs(spline_t) / p_length);	//Integer value of spline_t within each interval
			
		//Calculation of starting points of each interval.
	    int p0 = Mathf.Clamp(int_t-1,0,numPoints-1);   		
	    // Clamping repeats the end points, so the first and last intervals still have four control
	    // points.
	    int p1 = Mathf.Clamp(int_t,0,numPoints-1);	       
	    int p2 = Mathf.Clamp(int_t+1,0,numPoints-1);	    
	    int p3 = Mathf.Clamp(int_t+2,0,numPoints-1);		
		
		
		
        // u is the position within the interval; with 5 points and spline_t 0.6, int_t is 2 and u
        // is (0.6 - 0.5) / 0.25 = 0.4.
        float u = (spline_t - p_length * int_t) / p_length;
		float uu = u * u;
		float uuu = uu * u;
		
		//Smoothining the path using Caitmull-Rom spline
		float cat_b0 = 0.5f * (-1.0f*uuu + 2.0f*uu - 1.0f * u);
		// The weights sum to 1 for any u; u=0 gives p1 alone and u=1 gives p2 alone, so the curve
		// passes through the waypoints.
		float cat_b1 = 0.5f * (3.0f*uuu - 5.0f*uu + 2.0f);
		float cat_b2 = 0.5f * (-3.0f*uuu + 4.0f*uu + 1.0f * u);
		float cat_b3 = 0.5f * (uuu - uu);
		
		//Calculate the value of position at spline_t
        return GetPoint(p0) * cat_b0 + GetPoint(p1) * cat_b1 + GetPoint(p2) * cat_b2 + GetPoint(p3) * cat_b3;
    }
	
	/// <summary>
	/// Samples every dltDist units of straight-line waypoint distance rather than per interval, and
	/// overwrites deltaDist.
	/// </summary>
	public void GetAllPoints( float dltDist, ref List<Vector3> pointsList )
	{
		deltaDist = dltDist;
		pointsList.Clear();
		float pathTotalDist = 0;
		
		
		for( int index = 1; index < positions.Count ; index++ )
		{
			pathTotalDist = pathTotalDist + Vector3.Distance( (Vector3)positions[index - 1], (Vector3)positions[index] );
		}
		
		float currentDist = 0;
		float totalDistTravelled = 0;
		int nodeIndex = 0;
		// The last sample lies before pathTotalDist, so the final waypoint is not added; zero or
		// one position adds nothing.
		while( currentDist < pathTotalDist )
		{

			// Advances nodeIndex until the segment ending at it contains currentDist.
			while( nodeIndex < positions.Count - 1 )
			{
				if( currentDist >= totalDistTravelled )
				{
					nodeIndex += 1;
					totalDistTravelled += Vector3.Distance( (Vector3)positions[nodeIndex - 1], (Vector3)positions[nodeIndex] );
				}
				else
				{
					break;
				}
			}
			
			int p1 = nodeIndex - 1; // uses Pi - 1, Pi, Pi + 1, Pi + 2 for Catmull-Rom spline
			float segDist = Vector3.Distance( (Vector3)positions[p1], (Vector3)positions[nodeIndex] );
			
	        // u is the fraction of the current segment; a segment from 10 to 14 with currentDist
	        // 11 gives 0.25. A duplicate waypoint makes segDist 0.
	        float u = (currentDist - (totalDistTravelled - segDist)) / segDist;
			float uu = u * u;
			float uuu = uu * u;
			
			//Calculation of starting points of each interval.
		    int p0 = Mathf.Clamp(p1-1,0,numPoints-1);   		
		    int p1Clamped = Mathf.Clamp(p1,0,numPoints-1);	       
		    int p2 = Mathf.Clamp(p1+1,0,numPoints-1);	    
		    int p3 = Mathf.Clamp(p1+2,0,numPoints-1);		
			
			//Smoothining the path using Caitmull-Rom spline
			float cat_b0 = 0.5f * (-1.0f * uuu + 2.0f * uu - 1.0f*u);
			float cat_b1 = 0.5f * (3.0f * uuu - 5.0f*uu + 2.0f);
			float cat_b2 = 0.5f * (-3.0f * uuu + 4.0f*uu + 1.0f * u);
			float cat_b3 = 0.5f * (uuu - uu);
			
			//Calculate the value of position at <spline_t>
	        pointsList.Add( GetPoint(p0) * cat_b0 + GetPoint(p1Clamped) * cat_b1 + GetPoint(p2) * cat_b2 + GetPoint(p3) * cat_b3 ) ;
			
			currentDist += deltaDist;	
		}
	}
}
