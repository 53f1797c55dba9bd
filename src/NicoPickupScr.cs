/*
 * Collectible icon for the NICO_PICKUP helper. On contact with an enabled DFMainController that
 * accepts it, it marks itself used, notifies the pickup manager, plays its sound and calls
 * CheckDestroy.
 */
using UnityEngine;

[RequireComponent(typeof(SphereCollider))]
public class NicoPickupScr : PickupIcon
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
		
		DFMainController dino = col.GetComponent<DFMainController>();
		if(dino==null)
			return;
		
		if(!dino.enabled)
			return;
		
		// A false return leaves the icon unused and available.
		if(!dino.OnPickUpTouched (pickupType, this))	// some pickups can interfere with each other
			return;
		
		used = true;
		usedTime = Time.time;
		
		if(SetupGame.setupGame != null)
		{
			SetupGame.setupGame.pickUpMng.JustPickedUp(this);
		}
		
		// play sound
		
		if(sound){
				AudioSource.PlayClipAtPoint(sound,transform.position,soundVolume);
		}
		
		CheckDestroy();
	}
}
