/*
 * Base for friend pickups. Subclasses call InitPOwerUp on pickup, run DoPowerUp each frame while
 * m_powerUpInitiated is set, and finish with EndPowerUp. The static CurrFrined records which
 * friend is active for all of them.
 */
using UnityEngine;

public class FiendAssitBase : MonoBehaviour 
{
	public enum FRINEDDS 
	{
		NONE,
		SPIKE,
		TWITCH,
		NICO,
	};
	
	protected FiendAssitBase CurrFriednObj_;
	/// <summary>
	/// Shared by every assist; each assist's Start resets it to NONE.
	/// </summary>
	private static FRINEDDS CurrFrined = FRINEDDS.NONE;
	public bool m_powerUpInitiated = false;
	
	public Transform FX;
	public AudioClip Audio;
	
	// Use this for initialization
	public virtual void Start () 
	{
		m_powerUpInitiated = false;
		CurrFrined = FRINEDDS.NONE;
	}
	
	// Update is called once per frame
	public virtual void Update () 
	{
	}
	
	public virtual void DoPowerUp()
	{
	}
	
	public virtual void InitPOwerUp()
	{
		// If CurrFriednObj_ was set by an earlier InitPOwerUp, that object's EndPowerUp runs
		// first.
		if(CurrFriednObj_ != null)
		{
			CurrFriednObj_.EndPowerUp();
		}
		m_powerUpInitiated = true;
		
		AudioSource.PlayClipAtPoint(Audio, transform.position);
	}
	
	public virtual void EndPowerUp()
	{
		m_powerUpInitiated = false;
		
		CurrFrined = FRINEDDS.NONE;
	}
	
	public static void SetCurrFrined(FRINEDDS evalue)
	{
		CurrFrined = evalue;
	}
	
	public static FRINEDDS GetCurentFriend()
	{
		return CurrFrined;
	}
}
