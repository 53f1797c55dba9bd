// Unity's part of the start: the Dino Flight levels (build indices 3-5), all three alike. A straight
// flight path of 19 nodes 400 apart (the flyer's follower moves one of the spline's 2001 samples a
// frame, so a sample must be longer than a frame's flight, boosts aside), the spawn points of the
// player and of two attack waves (a leader with its wingman, then the sky hunter), the volcano that
// throws the hunter's rocks, and the prefabs SetupGame spawns. Blank placeholder art.
using UnityEngine;

public static partial class Scenes
{
	const string DFStyles = "Font_Game_Over Font_Time_Remainiing Img_CrossHire Img_CrossHire_Idle";
	const int DFNodes = 19;
	const float DFNodeGap = 400f;

	static void LevelDF(GameObject cam, SetupGame setup, int track)
	{
		var fly = cam.AddComponent<FlyingDinoCamera>();
		fly.hurtTexture = Blank("hurt_image");
		cam.AddComponent<MotionBlur>();
		cam.AddComponent<ScreenOverlay>().texture = Blank("hurt_image");
		cam.AddComponent<OrbitCamera>().enabled = false; // only the flying camera follows the flyer
		var hud = cam.AddComponent<PlayerHUD_DF>();
		hud.gSkin = HudDF;
		hud.blackTexture = Blank("black");

		var path = new GameObject("Path").AddComponent<pathFixed>();
		// Pickups lie within reach of a flyer on the path's centre line.
		path.maxSpawnDist = 8f;
		path.maxSpawnDistPickup = 12f;
		// With the default gaps only orbs and Spike fit between the batches of crystals; these let
		// Nico and Twitch come too.
		path.gapBtwOrbs = 1400f; path.gapBtwSpike = 700f; path.gapBtwNico = 1400f; path.gapBtwTwich = 1400f;
		var nodes = new Node[DFNodes];
		for (int i = 0; i < DFNodes; i++)
		{
			var n = new GameObject("main_path_" + i);
			n.transform.parent = path.transform;
			n.transform.position = new Vector3(0f, 100f, i * DFNodeGap);
			nodes[i] = n.AddComponent<Node>();
		}

		setup.df_mainSkin = Skin("DFMainSkin", DFStyles);
		setup.df_Path = path;
		setup.df_Pickup_Diamond = Icon<CrystalScr>("Crystal");
		setup.df_Pickup_Diamond.GetComponent<CrystalScr>().moveSpeed = 150f; // Nico's magnet pulls faster than one flies
		setup.df_Pickup_Orb = Icon<OrbsScr>("Orb");
		setup.df_Icon_Spike = Icon<SpikeScr>("SpikeIcon");
		setup.df_Icon_Nico = Icon<NicoPickupScr>("NicoIcon");
		setup.df_Icon_Twich = Icon<TwichPickupScr>("TwitchIcon");
		var nico = Host.NewPrefab("Nico");
		nico.AddComponent<Animation>();
		var fruit = Host.NewPrefab("NicoFruit");
		fruit.AddComponent<NicoFruitScr>();
		nico.AddComponent<Nico>().fruitGO = fruit;
		setup.df_Prefab_Nico = nico;
		setup.df_Throw_snowBall = SnowBall("SnowBall", 150f); // the player's throw overtakes a flyer ahead
		setup.df_Throw_AISnowBall = SnowBall("AISnowBall", 60f);
		setup.df_Charecter_Max = Rider("Max", CHARACTERS.MAX);
		setup.df_Charecter_Leena = Rider("Leena", CHARACTERS.LEENA);
		setup.df_Charecter_Felena = Rider("Felena", CHARACTERS.QUEEN_FELINA);
		setup.df_Main_RHAMPHORYNCHUS = Flyer(DINOS.RHAMPHORYNCHUS);
		setup.df_Main_ORNITHOCHEIRUS = Flyer(DINOS.ORNITHOCHEIRUS);
		setup.df_Main_PTERODACTYL = Flyer(DINOS.PTERODACTYL);
		setup.df_Main_QUETZALCOATLUS = Flyer(DINOS.QUETZALCOATLUS);
		setup.df_Main_PTERANODON = Flyer(DINOS.PTERANODON);
		setup.df_Ai_RHAMPHORYNCHUS = AIFlyer(DINOS.RHAMPHORYNCHUS);
		setup.df_Ai_ORNITHOCHEIRUS = AIFlyer(DINOS.ORNITHOCHEIRUS);
		setup.df_Ai_PTERODACTYL = AIFlyer(DINOS.PTERODACTYL);
		setup.df_Ai_QUETZALCOATLUS = AIFlyer(DINOS.QUETZALCOATLUS);
		setup.df_Ai_PTERANODON = AIFlyer(DINOS.PTERANODON);

		SpawnDF("Spawn_Player", CHARACTER_CATEGORY.AVATAR, nodes[0], DINOS.RHAMPHORYNCHUS);
		// First wave: the player reaching node 3 sends a leader and its wingman from node 5.
		SpawnDF("Spawn_Leader", CHARACTER_CATEGORY.ENEMY, nodes[0], DINOS.PTERODACTYL, 1, nodes[5], nodes[3], nodes[6], nodes[9], new Vector3(8f, 0f, 0f)).isGroupLeader = true;
		SpawnDF("Spawn_Wingman", CHARACTER_CATEGORY.ENEMY, nodes[0], DINOS.ORNITHOCHEIRUS, 1, offset: new Vector3(-8f, 0f, 0f));
		// Second wave: the sky hunter, from node 11 when the player reaches node 10.
		SpawnDF("Spawn_SkyHunter", CHARACTER_CATEGORY.ENEMY_BOSS, nodes[0], DINOS.QUETZALCOATLUS, 2, nodes[11], nodes[10], nodes[12], nodes[15], Vector3.zero).isSkyHunter = true;

		var volcano = new GameObject("Volcano");
		volcano.transform.position = new Vector3(400f, 0f, 13 * DFNodeGap);
		var rocks = volcano.AddComponent<VolcanicRockManager>();
		rocks.pathObject = path;
		rocks.rockObject = Host.NewPrefab("VolcanicRock");
		rocks.rockObject.AddComponent<VolcanicRock>();
		rocks.rockObject.AddComponent<TrailRenderer>().enabled = false;
		rocks.rocks_StartIndex = 13; // rocks from node 13 to the hunter's end node
		rocks.rocks_EndIndex = 15;
		rocks.radiusFromHunter = 80f; // how near a falling rock passes for the hunter to bat it on
	}

	// The race-end effects (shown in front of the camera when there is no message display).
	static void ParticlesDF(ParticleManager pm)
	{
		pm.RaceWon = new[] { Particle("RaceWon") };
		pm.GameOver = new[] { Particle("GameOver") };
	}

	static GameObject Icon<T>(string name) where T : PickupIcon
	{
		var prefab = Host.NewPrefab(name);
		prefab.AddComponent<T>();
		var sphere = prefab.GetComponent<SphereCollider>() ?? prefab.AddComponent<SphereCollider>();
		sphere.isTrigger = true;
		sphere.radius = 8f;
		return prefab;
	}

	static GameObject SnowBall(string name, float speed)
	{
		var prefab = Host.NewPrefab(name);
		prefab.AddComponent<AISnowBall>().movingSpeed = speed;
		return prefab;
	}

	static GameObject Rider(string name, CHARACTERS who)
	{
		var prefab = Host.NewPrefab(name);
		prefab.AddComponent<Animation>();
		prefab.AddComponent<DriverController>().charType = who;
		return prefab;
	}

	// The player's flyer: its controller, body, sound, wings and the rider's seat.
	static GameObject Flyer(DINOS type)
	{
		var prefab = Host.NewPrefab("Main_" + type);
		var body = prefab.AddComponent<CharacterController>();
		body.radius = 4f;
		body.height = 4f;
		prefab.AddComponent<AudioSource>();
		prefab.AddComponent<Animation>();
		prefab.AddComponent<BirdAnimationController>().boostSpeed = 100f; // glides above the normal band
		var dino = prefab.AddComponent<DFMainController>();
		dino.dinoType = type;
		dino.loopInPath = false; // the flight ends at the last node
		dino.nodeRadious = 35f; // a checkpoint's gate, as wide as pathFixed.checkPointRadius
		new GameObject("chest_J").transform.parent = prefab.transform;
		return prefab;
	}

	static GameObject AIFlyer(DINOS type)
	{
		var prefab = Host.NewPrefab("AI_" + type);
		var body = prefab.AddComponent<CharacterController>();
		body.radius = 4f;
		body.height = 4f;
		prefab.AddComponent<Animation>();
		prefab.AddComponent<AIBirdAnimControl>();
		var ai = prefab.AddComponent<AIFlyingDinoController>();
		ai.dinoType = type;
		ai.nodeRadious = 30f; // near enough to a node to take the next
		return prefab;
	}

	static SpawnPointScript_DF SpawnDF(string name, CHARACTER_CATEGORY category, Node at, DINOS dino, int group = 0,
		Node spawn = null, Node trigger = null, Node first = null, Node end = null, Vector3 offset = default)
	{
		var go = new GameObject(name);
		go.transform.position = at.transform.position;
		var sp = go.AddComponent<SpawnPointScript_DF>();
		sp.category = category;
		sp.defaultDinoType = dino;
		sp.GroupID = group;
		sp.aiSpawnNode = spawn;
		sp.aiTriggerNode = trigger;
		sp.aiFirstNode = first;
		sp.aiEndNode = end;
		sp.OffSetFromPath = offset;
		return sp;
	}
}
