using UnityEngine;

/// <summary>
/// Circles LookAtTransform at a fixed distance and height, turning RotationSpeed degrees per
/// second.
/// </summary>
public class OrbitCamera : MonoBehaviour {
	
	
	
	public Transform 	LookAtTransform;			//The object we're supposed to orbit around
	protected float 	_StartTime; 				//the time at whic we start floating away from the lookAtTransform
	
	
	public float DistanceFromPoint = 10f;			//This is the distance the camera should be from the LookAtTransform
	public float RotationSpeed = 40f;				//The speed at which we're rotating around the LookAtTransform; the sign(-+) controlls the direction
	public float HeightAboveGround = 2f;			//where should the camera look at
	
	public float TimeToRotate = 8f;                 //The time the camera should rotate around the car. 
    private bool forfirst = true;
    public void UpdateProperties(SetupGame setupGame)
    {
        if (setupGame.avatarAndDino != null && setupGame.avatarAndDino.dino != null)
        {
            LookAtTransform = setupGame.avatarAndDino.dino.transform;
        }
    }
 
	
	
	virtual public void Start ()
	{
		//Call initialize
		Initialize();
	}

	virtual public void Initialize()
	{	
		//get start time
		_StartTime = Time.time;
	}
	

	
	virtual public void LateUpdate () 
	{
		//Are we supposed to be looking at something
		if(LookAtTransform != null)
		{
            if (forfirst)
            {
                // On the first frame with a target the camera is put one unit behind it, so the
                // normalize below has a non-zero direction to work with.
                transform.position = LookAtTransform.position - LookAtTransform.forward;
                forfirst = false;
            }
			//measure the distance we need go to get back at DistanceFromPoint
			transform.position = LookAtTransform.position - (LookAtTransform.position - transform.position).normalized * DistanceFromPoint;
			
            // The camera height is fixed at 6 above the target regardless of HeightAboveGround,
            // which only sets the point looked at.
            transform.position = new Vector3(transform.position.x, LookAtTransform.position.y + 6, transform.position.z);
			//let's look at it
			transform.LookAt(LookAtTransform.position + Vector3.up * HeightAboveGround);
			
			//if we're floating rotate around it
			transform.RotateAround(LookAtTransform.position, Vector3.up, Time.deltaTime * RotationSpeed);
		}
	}
	
	/// <summary>
	/// True for TimeToRotate seconds after Initialize.
	/// </summary>
	virtual public bool RotatingOnPath()
	{
		//check if the time is right
		return _StartTime + TimeToRotate > Time.time;
	}
}
