/*
 * Twitch pickup. When the player touches it, the player's object is recorded, FX is spawned, a
 * PowerUpScanner instance is attached to the player, and every mesh under the pickup is hidden.
 * DoPowerUp counts time, and after max_timelimit seconds EndPowerUp destroys both the scanner and
 * the pickup.
 */
using UnityEngine;

public class TwitchFriendAssist : FiendAssitBase {

	private GameObject triggerdObject;
	
	public GameObject PowerUpScanner;
	private GameObject  M_instancedObject;
	public float max_timelimit = 2.0f;
	private float m_initTimer ;
	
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
		// With the default of 2.0, the power-up ends on the first frame past two seconds.
		if(m_initTimer > max_timelimit)
		{
			EndPowerUp();
		}
	}
	
	public override void InitPOwerUp()
	{
		base.InitPOwerUp();
		CurrFriednObj_ = this;
		SetCurrFrined(FRINEDDS.TWITCH);
		if(m_powerUpInitiated)
		{
			Instantiate(FX, gameObject.transform.position, Quaternion.identity);
			M_instancedObject = (GameObject) Instantiate(PowerUpScanner, triggerdObject.transform.position, Quaternion.identity);
			M_instancedObject.transform.parent = triggerdObject.transform;
			m_initTimer = 0;
		}
		
	}
	
	public override void EndPowerUp()
	{
		Destroy(M_instancedObject);
		Destroy(this.gameObject);
		m_initTimer = 0f;
		base.EndPowerUp();
	}
	
	private void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.GetComponent<DinoRoreController>())
		{
			// Must be recorded before InitPOwerUp, which parents the scanner to it.
			triggerdObject = other.collider.gameObject;
			
			InitPOwerUp();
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
