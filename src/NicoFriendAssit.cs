/*
 * Nico pickup. When the player touches it, level 12 spawns a Nico companion unless Nico is already
 * the current friend; otherwise the player's health is refilled. The pickup's mesh is then hidden
 * and the power-up runs.
 */
using UnityEngine;

public class NicoFriendAssit : FiendAssitBase {
	
	public GameObject Nico;
	private GameObject Nico_instance;
	
	/// <summary>
	/// Set in Awake so NicoBehaviour.Kill can end the power-up; the last Nico pickup to wake holds
	/// it.
	/// </summary>
	public static NicoFriendAssit m_NicoFriendAssistInstance = null;
	public void Awake()
	{
		m_NicoFriendAssistInstance = this;
	}
	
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
		if(FX != null && !m_fxSpawned)
		{
			Instantiate(FX, gameObject.transform.position, Quaternion.identity);
			m_fxSpawned = true;
		}
		base.DoPowerUp();
		
		// Outside level 12 the power-up ends after just over two seconds; in level 12 it lasts
		// until NicoBehaviour calls EndPowerUp.
		if(Application.loadedLevel != 12)
		{
			m_initTimer+=Time.deltaTime;
			if(m_initTimer > 2)
			{
				EndPowerUp();
			}
		}
	}
	
	Vector3 posOffset = new Vector3(0,5,10);
	float m_initTimer = 0f;
	private bool m_fxSpawned = false;
	
	public override void InitPOwerUp()
	{
		// Cleared on each activation so DoPowerUp spawns FX once per activation.
		m_fxSpawned = false;
		base.InitPOwerUp();
		CurrFriednObj_ = this;
		SetCurrFrined(FRINEDDS.NICO);
	}
	
	public override void EndPowerUp()
	{
		Nico_instance = null;
		m_initTimer = 0;
		base.EndPowerUp();
	}
	
	private void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.GetComponent<DinoRoreController>())
		{
			// With no Nico prefab set, there is neither a spawn nor a refill, but the power-up
			// still starts.
			if(Nico != null)
			{
				if(Application.loadedLevel == 12 && GetCurentFriend() != FRINEDDS.NICO)
				{
					Nico_instance = (GameObject)Instantiate(Nico, DinoRoreController.PlayerTransform.position + posOffset,  other.collider.gameObject.transform.rotation);
				}
				else
				{
					DinoRoreController.RefillHealth();
					m_initTimer = 0f;
				}
			}
			
			InitPOwerUp();
			gameObject.GetComponent<MeshRenderer>().enabled = false;
		}
	}
}
