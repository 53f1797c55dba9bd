/*
 * Drives the AI side of the roar duel: Start runs the shared Init, loops the roar animation, moves
 * the "RoreEnemy" object to the "tongue_01_J" joint and parents the roar effect under it, then
 * registers that effect with ParticleCollison as the AI stream. Update repeats that placement
 * every frame until GameOver. A particle hit ends the duel.
 */
using UnityEngine;

public class AiShowDownComponents : ShowDownComponents {

	private GameObject RoarEmitterSpot = null;
	 public void Start () {

		 base.Init ();

		 animation.wrapMode = WrapMode.Loop;
		 animation.Play ("roar_Ext_01");

		if(RoarEmitterSpot == null)
		{
			// Update looks the emitter object up again every frame while the duel runs, so this
			// block only seeds the first placement.
			RoarEmitterSpot = GameObject.Find("RoreEnemy");
			RoarEmitterSpot.transform.position = FindChildNode("tongue_01_J").position;
			RoarFx_Instance.transform.position = RoarEmitterSpot.transform.position;
			RoarFx_Instance.transform.rotation = RoarEmitterSpot.transform.rotation;
			RoarFx_Instance.transform.parent = RoarEmitterSpot.transform;
			ParticleCollison.SetAiParticle(RoarFx_Instance.transform);
		}
	}

	void OnParticleCollision(GameObject other)
	{
		// The first hit of the duel (status still PLAYER_NOSTATUS) ends it: the player wins and
		// finishes 1st.
		if(PlayerBatlleStatus.GetplayerRaceStatus() == PlayerRaceStatus.PLAYER_NOSTATUS)
		{
			GameOver = true;
			animation.wrapMode = WrapMode.ClampForever;
			animation.Play("fall_01");
			PlayerProfile.profile.playerStatus.finishedAt = 1;
			PlayerProfile.profile.OnGameCompleted();
			PlayerBatlleStatus.SetPlayerBattleStatus(PlayerRaceStatus.PLAYER_WON);
			GameEnd.ShowParticleFx(PlayerBatlleStatus.GetplayerRaceStatus());
		}
	}
	 public void Update () {

		if(!GameOver)
		{
			RoarEmitterSpot = GameObject.Find("RoreEnemy");
			RoarEmitterSpot.transform.position = FindChildNode("tongue_01_J").position;
			RoarFx_Instance.transform.position = RoarEmitterSpot.transform.position;
			RoarFx_Instance.transform.rotation = RoarEmitterSpot.transform.rotation;
			RoarFx_Instance.transform.parent = RoarEmitterSpot.transform;
			ParticleCollison.SetAiParticle(RoarFx_Instance.transform);
			
			animation.wrapMode = WrapMode.Loop;
			animation.Play ("roar_Ext_01");
		}
	}

	/// <summary>
	/// Searches this object and all its descendants (GetComponentsInChildren includes the object
	/// itself) and returns the first Transform with exactly this name, or null if none matches.
	/// </summary>
	Transform FindChildNode(string nodename)
	{
		Transform[] NodeList = this.GetComponentsInChildren<Transform>();
		foreach(Transform t in NodeList)
		{
			if(t.name == nodename)
			{
				return t.transform;
			}
		}
		return null;
	}
}
