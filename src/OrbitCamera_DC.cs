using UnityEngine;

/// <summary>
/// Variant without the first-frame placement or fixed height: it keeps the camera's own height
/// offset.
/// </summary>
public class OrbitCamera_DC : OrbitCamera {

	override public void Start ()
	{
		//Call initialize
		Initialize();
	}
	
	override public void Initialize()
	{	
		//get start time
		_StartTime = Time.time;
	}
	
	override public void LateUpdate () 
	{
		//Are we supposed to be looking at something
		if(LookAtTransform != null)
		{
			//measure the distance we need go to get back at DistanceFromPoint
			transform.position = LookAtTransform.position - (LookAtTransform.position - transform.position).normalized * DistanceFromPoint;

			//let's look at it
			transform.LookAt(LookAtTransform.position + Vector3.up * HeightAboveGround);
			
			//if we're floating rotate around it
			transform.RotateAround(LookAtTransform.position, Vector3.up, Time.deltaTime * RotationSpeed);
		}
	}
}
