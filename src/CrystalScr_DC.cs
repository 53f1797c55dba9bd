/*
 * Pickup icon with colour settings whose Start and Reset only defer to PickupIcon, so its
 * behaviour comes from the base class.
 */
using UnityEngine;

[RequireComponent(typeof(SphereCollider))]
public class CrystalScr_DC : PickupIcon
{	
	private int colorNum;
	
	public bool RandomColor = true;	
	public Color color = Color.red;
	
	// Use this for initialization
	public override void Start ()
	{
		base.Start();
		
		if(renderer != null)
		{
		}
		
		transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
	}
	
	public override void Reset ()
	{
		base.Reset();
	}
}
