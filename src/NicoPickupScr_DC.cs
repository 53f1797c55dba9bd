/*
 * Chase-mode NICO_PICKUP icon; once unused, contact handling goes to PickupIcon.
 */
using UnityEngine;

[RequireComponent(typeof(SphereCollider))]
public class NicoPickupScr_DC : PickupIcon
{
	override public void Start()
	{
		pickupType = PICKUPS.NICO_PICKUP;
		base.Start();
	}
	
	public override void OnTriggerEnter(Collider col)
	{
		if(used)
			return;
		
		base.OnTriggerEnter(col);
	}
}
