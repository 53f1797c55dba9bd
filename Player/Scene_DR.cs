// Unity's part of the start: the Dino Roar levels (build indices 10-12; 12 ends in the showdown). A short
// straight run north (+z) on flat ground: the avatar on the lane x = -6 (the lane level 11 pins), the AI
// runner 30 ahead on x = 6; gems, a roar crystal, obstacles and the friend assists on the way, the finish
// trigger at z = FinishDR. Level 12 adds the battle arena far ahead, where the duel is fought.
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	public const float LaneDR = -6f, FinishDR = 150f;
	public static readonly Vector3 ArenaDR = new Vector3(0f, 0f, 2000f);

	static void LevelDR(GameObject cam, SetupGame setup, int track)
	{
		var hud = cam.AddComponent<PlayerHUD_DR>();
		hud.gSkin = HudDR;
		hud.blackTexture = Blank("black");

		GameObject At(string name, Vector3 pos, Transform parent = null)
		{
			var go = new GameObject(name);
			go.transform.parent = parent;
			go.transform.position = pos;
			return go;
		}
		T Trigger<T>(string name, Vector3 pos, float radius) where T : Component
		{
			var go = At(name, pos);
			var sphere = go.AddComponent<SphereCollider>();
			sphere.isTrigger = true;
			sphere.radius = radius;
			return go.AddComponent<T>();
		}
		BoxCollider Box(string name, Vector3 pos, Vector3 size, bool trigger)
		{
			var box = At(name, pos).AddComponent<BoxCollider>();
			box.size = size;
			box.isTrigger = trigger;
			return box;
		}
		Transform Fx(string name) => Host.NewPrefab(name).transform;
		AudioClip Clip(string name) => new AudioClip { name = name };

		// The roar: one burst of points straight ahead that breaks what it meets, and the duel's stream.
		var roar = Host.NewPrefab("RoarFX");
		var burst = roar.AddComponent<ParticleEmitter>();
		burst.oneShot = true;
		burst.maxEmission = 20f;
		burst.maxEnergy = 1.5f;
		burst.localVelocity = new Vector3(0f, 0f, 40f);
		roar.AddComponent<WorldParticleCollider>().sendCollisionMessage = true;
		roar.AddComponent<ParticleAnimator>().autodestruct = true;
		var stream = Host.NewPrefab("ShowdownRoarFX");
		stream.AddComponent<ParticleEmitter>().localVelocity = new Vector3(0f, 0f, 1f);
		stream.AddComponent<WorldParticleCollider>().sendCollisionMessage = true;

		// The runners: a body on the ground with the bones and spots the scripts find by name.
		GameObject Runner(string name, DINOS type, bool ai)
		{
			var dino = Host.NewPrefab(name);
			dino.AddComponent<Rigidbody>().freezeRotation = true;
			var capsule = dino.AddComponent<CapsuleCollider>();
			capsule.center = new Vector3(0f, 1.5f, 0f);
			capsule.height = 3f;
			capsule.radius = 1f;
			dino.AddComponent<Animation>();
			dino.AddComponent<AudioSource>();
			dino.AddComponent<PlatformCamera>().enabled = !ai;
			if (ai)
			{
				dino.AddComponent<DinoRoreAiController>().dinoType = type;
				At("head_J", new Vector3(0f, 3f, 1f), dino.transform);
				At("tongue_01_J", new Vector3(0f, 2.5f, 1.5f), dino.transform);
				At("RoreEnemy", new Vector3(0f, 2.5f, 1.5f), dino.transform);
			}
			else
			{
				var player = dino.AddComponent<DinoRoreController>();
				player.dinoType = type;
				player.Roarsound = Clip("roar");
				dino.AddComponent<AnimationEventHandler>();
				At("tongue_J", new Vector3(0f, 2.5f, 1.5f), dino.transform);
				At("RoreStarter", new Vector3(0f, 2.5f, 1.5f), dino.transform).AddComponent<RoreObjects>().RoarFX = roar;
			}
			return dino;
		}
		setup.dr_Main_MEGARAPTOR = Runner("dr_Main_MEGARAPTOR", DINOS.MEGARAPTOR, false);
		setup.dr_Main_PARASAUROLOPHUS = Runner("dr_Main_PARASAUROLOPHUS", DINOS.PARASAUROLOPHUS, false);
		setup.dr_Main_BACKTHORN = Runner("dr_Main_BACKTHORN", DINOS.BACKTHORN, false);
		setup.dr_Main_CERATOSAURUSI = Runner("dr_Main_CERATOSAURUSI", DINOS.CERATOSAURUSI, false);
		setup.dr_Ai_PTERANODON = Runner("dr_Ai_PTERANODON", DINOS.TREX, true);

		// The ground and the two spawn points.
		Box("Ground", new Vector3(0f, -1f, 400f), new Vector3(60f, 2f, 900f), false);
		var avatar = At("DR_SpawnPoint_Avatar", new Vector3(LaneDR, 0f, 0f)).AddComponent<DR_SpawnPoint>();
		avatar.category = CHARACTER_CATEGORY.AVATAR;
		var rival = At("DR_SpawnPoint_AI", new Vector3(6f, 0f, 30f)).AddComponent<DR_SpawnPoint>();
		rival.category = CHARACTER_CATEGORY.ENEMY;
		rival.defaultDinoType = DINOS.TREX;

		// Gems (+5 % roar each) and a roar crystal (+100 %) on the lane; one gem off the lane that only
		// the Twitch scanner reaches.
		foreach (float z in new[] { 20f, 25f, 30f, 95f })
		{
			var gem = Trigger<GemPickUp>("Gem", new Vector3(z == 95f ? LaneDR + 8f : LaneDR, 1f, z), 1f);
			gem.Fx = Fx("GemFx");
			gem.Sound = Clip("gem");
		}
		var crystal = Trigger<crystalPickUp>("RoarCrystal", new Vector3(LaneDR, 1f, 40f), 1f);
		crystal.Fx = Fx("CrystalFx");
		crystal.Sound = Clip("crystal");

		// Breakable obstacles across the lane: a roar breaks them, running into one hurts.
		foreach (float z in new[] { 60f, 130f })
			Box("Obstacle", new Vector3(LaneDR, 1.5f, z), new Vector3(4f, 3f, 2f), true).gameObject.AddComponent<Breakable>().broken = Fx("ObstacleBroken");

		// The friend assists: Twitch (a scanner that pulls gems), Nico (refills health, or in level 12
		// a helper that throws rocks at the AI runner), Spike (a full roar meter).
		var twitch = Trigger<TwitchFriendAssist>("TwitchAssist", new Vector3(LaneDR, 1f, 75f), 2f);
		twitch.FX = Fx("TwitchFx");
		twitch.Audio = Clip("twitch");
		twitch.PowerUpScanner = Host.NewPrefab("TwitchScanner");
		var scan = twitch.PowerUpScanner.AddComponent<SphereCollider>();
		scan.isTrigger = true;
		scan.radius = 12f;
		var rock = Host.NewPrefab("NicoRockPrefab_DR");
		rock.AddComponent<SphereCollider>().radius = 0.5f;
		rock.AddComponent<HitTarget>();
		var helper = Host.NewPrefab("NicoHelper");
		helper.AddComponent<Animation>();
		helper.AddComponent<NicoBehaviour>().ThrowObject = rock;
		At("rock_geo", new Vector3(1f, 0f, 0f), helper.transform);
		var nico = Trigger<NicoFriendAssit>("NicoAssist", new Vector3(LaneDR, 1f, 105f), 2f);
		nico.gameObject.AddComponent<MeshRenderer>();
		nico.Nico = helper;
		nico.Audio = Clip("nico");
		var spike = Trigger<spikeFriendAssist>("SpikeAssist", new Vector3(LaneDR, 1f, 115f), 2f);
		spike.FX = Fx("SpikeFx");
		spike.Audio = Clip("spike");

		// The AI runner jumps where it meets this trigger; the run ends at the finish trigger.
		Box("AiJump", new Vector3(6f, 1.5f, 110f), new Vector3(4f, 3f, 2f), true).gameObject.AddComponent<AiJump>();
		var finish = Box("GameEnd_Trigger", new Vector3(LaneDR, 2f, FinishDR), new Vector3(8f, 6f, 2f), true).gameObject;
		finish.AddComponent<GameEndSript>();
		if (track != 2) return;

		// Level 12: at the finish the run moves to the battle arena, with its own camera, the spots the
		// two dinos take (facing each other along x, the axis on which ParticleCollison meets their
		// streams), the shared roar stream, the tap mechanics and the prompt.
		var arena = At("BattleArena", ArenaDR);
		Box("ArenaGround", ArenaDR + new Vector3(10f, -1f, 0f), new Vector3(60f, 2f, 40f), false).transform.parent = arena.transform;
		var arenaCam = At("ArenaCamera", ArenaDR + new Vector3(10f, 8f, 20f), arena.transform);
		arenaCam.tag = "MainCamera";
		arenaCam.AddComponent<Camera>();
		arena.AddComponent<ShowDownMechanics>();
		arena.AddComponent<ParticleCollison>().Fx = At("RoarMeet", ArenaDR + new Vector3(10f, 2.5f, 0f), arena.transform);
		arena.SetActive(false);
		var init = At("ShowdownInit", ArenaDR);
		var spots = init.AddComponent<ShowdownInit>();
		spots.PlayerPos = At("PlayerPos", ArenaDR, init.transform).transform;
		spots.PlayerPos.rotation = Quaternion.Euler(0f, 90f, 0f);
		spots.AiPos = At("AiPos", ArenaDR + new Vector3(20f, 0f, 0f), init.transform).transform;
		spots.AiPos.rotation = Quaternion.Euler(0f, -90f, 0f);
		init.AddComponent<ShowDownComponents>().RoarFx = stream;
		var sw = new GameObject("SwitchToBattleArena").AddComponent<swicthTobattleArena>();
		sw.BattleArena = arena;
		sw.Level3 = new GameObject("Level3");
		sw.Trigger = finish;
		sw.M_camera = cam;
	}

	// The level's particle manager for DR: the run effect of the dino's animation events, the countdown the
	// HUD plays (3, 2, 1, GO, a second each) and the win and loss effects GameEnd shows in front of the camera.
	static void ParticlesDR(ParticleManager pm)
	{
		pm.DinoRun = Particle("DinoRun");
		pm.countDown = new[] { "Count3", "Count2", "Count1", "CountGO" }.Select(n =>
		{
			var p = Particle(n);
			p.GetComponent<ParticleSystem>().startLifetime = 1f;
			return p;
		}).ToArray();
		pm.RaceWon = new[] { Particle("RaceWon") };
		pm.GameOver = new[] { Particle("GameOver") };
		new GameObject("GameEnd").AddComponent<GameEnd>().m_particleManager = pm.gameObject;
	}
}
