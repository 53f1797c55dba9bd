/*
 * When the player dino reaches this trigger it goes idle; in level 12 the save data is written and
 * the battle-arena flag is set, elsewhere its state becomes game-ended.
 */
using UnityEngine;

public class GameEndSript : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.GetComponent<DinoRoreController>())
		{
			other.gameObject.GetComponent<DinoRoreController>().ChangeState(DinoRoreController.DinoMoveState.Idle);
			if (Application.loadedLevel != 12)
			{
				other.gameObject.GetComponent<DinoRoreController>().m_currentPlayerState = EDinoPlayerState.eDinoPlayerState_gameEnded;
			}
			else
			{
				PlayersaveDta.m_PlayerSaveData.SaveData();
                swicthTobattleArena.Switchtobatlearena = true;
                
			}

		}
		// AI dinos that enter are ignored.
		if (other.gameObject.GetComponent<DinoRoreAiController>())
		{
		}
	}
	
}
