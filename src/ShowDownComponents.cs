/*
 * Shared base for both duel sides: Init resets the battle status and GameOver and clones the
 * static RaorFX_st, which only this class's Start fills from RoarFx.
 */
using UnityEngine;

public class ShowDownComponents : MonoBehaviour {
	
	public GameObject RoarFx;
	public GameObject RoarFx_Instance;
	public static GameObject RaorFX_st;

	public bool GameOver = false;

	public virtual void Init()
	{
		PlayerBatlleStatus.SetPlayerBattleStatus(PlayerRaceStatus.PLAYER_NOSTATUS);
		GameOver = false;
		RoarFx_Instance = Instantiate(RaorFX_st, new Vector3(0,0,0), Quaternion.identity) as GameObject;
	}
	
	void Start () {
		RaorFX_st = RoarFx;
		GameOver = false;
	}
}
