using UnityEngine;

public class SplineController : MonoBehaviour {
	
	public float path_time = 15.0f;		// time in seconds to complete one traversal
	
	private Spline spline;				// to store the spline object - calculates the position at an time and also path from CameraPath
	public float dt = 0;			    // to store the time elapsed
	
	public Transform target ;
	public float rotateSpeed = 30.0f;
	public float rotateDist = 10.0f;
	public float rotateHeight = 5.0f;
	public GameObject CameraPath;
	private bool movingOnPath = false;
	private bool endNodeReached = false;
	
	private float tmpDt;
	
	//script starts from here
	void Awake() {
		if(CameraPath != null)
		{
			// The Spline constructor deactivates CameraPath and its waypoints once they are read.
			spline = new Spline(CameraPath);
		}
	}
	
	// Use this for initialization
	void Start () {
		transform.rotation = Quaternion.identity;
	}
	
	public void StartOnPath()
	{
		if(CameraPath != null)
		{
			movingOnPath = true;
			endNodeReached = false;
			transform.position = spline.GetPosition(0);	// at starting time camera gets positioned at first waypoint 
			// Looks at the point one frame of travel ahead; path_time 15 at 60 fps gives t of
			// about 0.0011.
			transform.LookAt( spline.GetPosition( Time.deltaTime / path_time ) );
		}
	}
	public void MoveToStartPoint()
	{
		if(CameraPath != null)
		{
			transform.position = spline.GetPosition(0);	// at starting time camera gets positioned at first waypoint 
			transform.LookAt( spline.GetPosition( Time.deltaTime / path_time ) );
		}
	}
	public bool isMovingOnPath()
	{
		return movingOnPath;
	}
	
	public bool isEndNodeReached()
	{
		return endNodeReached;
	}
	// Update is called once per frame
	void Update () {
		// Update keeps running after the end is reached, so dt restarts at 0 and the camera loops
		// the path.
		if(!movingOnPath && !endNodeReached)
		{
			return ;
		}
		if( target == null )		// if there is no target (animal) camera just moves along the spline
		{
			// take camera to new position
			dt += Time.deltaTime;		//Time elapsed from last call
			Vector3 next = spline.GetPosition(dt / path_time);   //Get next position
			
			// Moving half way each frame smooths the motion but leaves the camera trailing the
			// spline point.
			transform.position = Vector3.Lerp(this.transform.position , next,0.5f);
		}
		else		// if still there is tagrget then camera behaves differently ( circles around the target )
		{
			// calculate the angle that need to be rotated
			tmpDt += rotateSpeed * Time.deltaTime;
			
			// Rotation is rebuilt from identity, so tmpDt is the absolute yaw in degrees and it
			// grows without wrapping.
			transform.rotation = Quaternion.identity;
			
			transform.Rotate( 0, tmpDt, 0 );
			
			// new position is calculated so that camera circles around the targettransform
			transform.position = new Vector3( target.position.x, target.position.y + rotateHeight, target.position.z ) + transform.forward * ( -rotateDist );
		}
		
		
		
		
		// Only the no-target branch advances dt, so while a target is set the end is never
		// reached.
		if( dt > path_time )
		{
			dt = 0;
			endNodeReached = true;
		}
	}
}
