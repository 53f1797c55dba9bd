using UnityEngine;

/// <summary>
/// Spike icon: while shown it runs ahead to the point the path gives it.
/// </summary>
public class SpikeScr : PickupIcon {
	private Vector3 moveToPoint;
	private bool hasMovePoint = false;

	public override void Start() {
		pickupType = PICKUPS.SPIKE_PICKUP;
		base.Start();
	}

	public void SetMoveToPoint(Vector3 point) {
		moveToPoint = point;
		hasMovePoint = true;
	}

	public override void Update() {
		base.Update();
		if(hasMovePoint)
			transform.position = Vector3.MoveTowards(transform.position, moveToPoint, MoveSpeed * Time.deltaTime);
	}
}
