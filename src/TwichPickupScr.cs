using UnityEngine;

/// <summary>
/// Twitch icon.
/// </summary>
public class TwichPickupScr : PickupIcon {
	public override void Start() {
		pickupType = PICKUPS.TWICH_PICKUP;
		base.Start();
	}
}
