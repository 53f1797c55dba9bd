/*
 * Spike pickup. Touching it as the player spawns FX, adds 100 to the roar meter and hides its
 * meshes, and the pickup is destroyed once more than two seconds have passed.
 */
using UnityEngine;

public class spikeFriendAssist : FiendAssitBase {
	
	float m_initTimer = 0f;

	public override void Start ()
	{
		base.Start();
	}
	
	// Update is called once per frame
	public override void Update () 
	{
		base.Update();
		if(m_powerUpInitiated)
		{
			DoPowerUp();
		}
	}
	
	public override void DoPowerUp()
	{
		base.DoPowerUp();
		
		m_initTimer+=Time.deltaTime;
		if(m_initTimer > 2)
		{
			EndPowerUp();
		}
	}
	
	public override void InitPOwerUp()
	{
		base.InitPOwerUp();
		CurrFriednObj_ = this;
		SetCurrFrined(FRINEDDS.SPIKE);
		Instantiate(FX, gameObject.transform.position, Quaternion.identity);
	}
	
	public override void EndPowerUp()
	{
		// The pickup object is destroyed before the shared friend state is reset.
		Destroy(this.gameObject);
		base.EndPowerUp();
	}
	
	private void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.GetComponent<DinoRoreController>())
		{
			InitPOwerUp();
			
			// A meter value of 100 is what DinoRoreController checks before a swipe can roar.
			PlayerHUD_DR.ComputeRoarPercentage(100);
			Transform[] Transforms = GetComponentsInChildren<Transform>();
			foreach(Transform _transform in Transforms)
        	{
        		if(_transform.GetComponent<MeshRenderer>())
				{
					_transform.GetComponent<MeshRenderer>().enabled = false;
				}
        	}
		}
	}
}
