/*
 * Player counterpart of the AI side: Start runs the shared Init, loops the roar animation, moves
 * the "RoreStarter" object to the "tongue_J" joint and parents the roar effect under it, then
 * registers that effect with ParticleCollison as the player stream. Update keeps it placed until
 * GameOver. A particle hit ends the duel as a loss.
 */
using UnityEngine;

public class PlayerShowDownComponents : ShowDownComponents {

	private GameObject RoarEmitterSpot = null;
	
	public void Start () {
		base.Init();
		animation.wrapMode = WrapMode.Loop;
		animation.Play ("roar_Ext_01");

		if(RoarEmitterSpot == null)
		{
			RoarEmitterSpot = GameObject.Find("RoreStarter");
			RoarEmitterSpot.transform.position = FindChildNode("tongue_J").position;
			RoarFx_Instance.transform.position = RoarEmitterSpot.transform.position;
			RoarFx_Instance.transform.rotation = RoarEmitterSpot.transform.rotation;
			RoarFx_Instance.transform.parent = RoarEmitterSpot.transform;
			ParticleCollison.SetPlayerParticle(RoarFx_Instance.transform);
		}
	}
	
	void OnParticleCollision(GameObject other)
	{
		// The first hit of the duel (status still PLAYER_NOSTATUS) ends it: the player falls, is
		// recorded as finishing 10th and the loss is shown.
		if(PlayerBatlleStatus.GetplayerRaceStatus() == PlayerRaceStatus.PLAYER_NOSTATUS)
		{
			GameOver = true;
			animation.wrapMode = WrapMode.ClampForever;
			animation.Play("fall_01");
			PlayerProfile.profile.playerStatus.finishedAt = 10;
			PlayerProfile.profile.OnGameCompleted();
			PlayerBatlleStatus.SetPlayerBattleStatus(PlayerRaceStatus.PLAYER_LOSE);
			GameEnd.ShowParticleFx(PlayerBatlleStatus.GetplayerRaceStatus());
		}
	}
	public void Update () {

		if(!GameOver)
		{
			// Unlike the AI side, the emitter object is looked up only once in Start, so it must
			// exist when Start runs.
			RoarEmitterSpot.transform.position = FindChildNode("tongue_J").position;
			RoarFx_Instance.transform.position = RoarEmitterSpot.transform.position;
			RoarFx_Instance.transform.rotation = RoarEmitterSpot.transform.rotation;
			RoarFx_Instance.transform.parent = RoarEmitterSpot.transform;
			ParticleCollison.SetPlayerParticle(RoarFx_Instance.transform);
			
			
			animation.wrapMode = WrapMode.Loop;
			animation.Play ("roar_Ext_01");
		}
	}
	/// <summary>
	/// Returns the first Transform named exactly nodename among this object and its descendants, or
	/// null.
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
