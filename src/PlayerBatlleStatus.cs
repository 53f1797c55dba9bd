/*
 * Holds the last win or loss result statically: OnGameOver sets it, and GameEnd chooses its effect
 * from it.
 */
using UnityEngine;

public class PlayerBatlleStatus {

	private static PlayerRaceStatus m_PlayerRaceStatus;
	// Use this for initialization
	void Start () {
	
	}
	
	public static void SetPlayerBattleStatus (PlayerRaceStatus eState)
	{
	 	m_PlayerRaceStatus = eState;	
	}
	
	public static PlayerRaceStatus GetplayerRaceStatus()
	{
		return m_PlayerRaceStatus;
	}
}
