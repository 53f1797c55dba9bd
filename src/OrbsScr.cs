/*
 * Orb pickup. Its type is set before base.Start runs its setup, and disableDestroy is set only
 * after that call returns.
 */
using UnityEngine;


[RequireComponent (typeof (SphereCollider))]

public class OrbsScr : PickupIcon
{
	public bool RandomColor = true;

	public Color color = Color.red;
	int colorNum = 0;

	public override void Start ()
	{
		pickupType = PICKUPS.ORB_PICKUP;

		base.Start();

		disableDestroy = true;

		transform.position =   new Vector3(transform.position.x,
		                                   transform.position.y ,
		                                   transform.position.z);


	}

	public override void Reset()
	{
		base.Reset();
	}

}
