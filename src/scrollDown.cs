/*
 * While canScroll is set, moves the object down its own up axis at 14 units per second until a
 * 0.5-unit ray that way hits something; an "enemy" entering sets canScroll.
 */
using UnityEngine;

public class scrollDown : MonoBehaviour {
	private RaycastHit hit;
	private float falling_speed; 
	public	bool canScroll;
	// Use this for initialization
	void Start () {
		falling_speed = 14.0f;
		canScroll = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(!Physics.Raycast (transform.position, -transform.up, 0.5f) && canScroll)
		{
						transform.Translate(-transform.up*falling_speed*Time.deltaTime, Space.World);
		}
	}
	
	void OnTriggerEnter(Collider collider)
	{
		if(collider.gameObject.name.Contains("enemy"))
		{
			canScroll = true;
		}
	}

}
