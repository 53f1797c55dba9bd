// Unity's part of the start: the Dino Charge levels (build indices 6-8), and the DC prefabs that the
// main menu and the boot scene's sound manager hold. A small track: a loop path of eight markers
// round a circle on a flat "Terrain", the start and finish line at marker 0.
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	public static readonly Vector3 TrackCentreDC = new Vector3(400f, 0f, 400f);
	public const float TrackRadiusDC = 74f;
	public const int MarkersDC = 8;
	// The grid, in single file on the way into marker 0 with the avatar in front: from here a run
	// with the right key held settles on the loop.
	public static readonly Vector3 GridDC = TrackCentreDC + new Vector3(-61f, 0f, 30f);

	// Marker k of the loop, run clockwise seen from above: (k + 1) eighths of a turn past the west point.
	public static Vector3 MarkerDC(float k)
	{
		float a = (k + 1f) * 2f * Mathf.PI / MarkersDC;
		return TrackCentreDC + new Vector3(-(float)System.Math.Cos(a), 0f, (float)System.Math.Sin(a)) * TrackRadiusDC;
	}

	static GameObject ChildDC(string name, Transform parent, Vector3 pos)
	{
		var go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.position = pos;
		return go;
	}

	static BoxCollider BoxDC(string name, Vector3 pos, Vector3 size, bool trigger)
	{
		var box = new GameObject(name).AddComponent<BoxCollider>();
		box.transform.position = pos;
		box.size = size;
		box.isTrigger = trigger;
		return box;
	}

	static void LevelDC(GameObject cam, SetupGame setup, int track)
	{
		cam.AddComponent<OrbitCamera>().enabled = false;
		var hud = cam.AddComponent<PlayerHUD_DC>();
		hud.gSkin = HudDC;
		hud.blackTexture = Blank("black");

		// The ground and the main path with its markers.
		BoxDC("Terrain", new Vector3(400f, -1f, 400f), new Vector3(800f, 2f, 800f), false);
		var path = new GameObject("Track_Main");
		var markers = ChildDC("Markers", path.transform, TrackCentreDC).transform;
		for (int k = 0; k < MarkersDC; k++) ChildDC("Marker", markers, MarkerDC(k));
		setup.tracks = new[] { new trackPath { pathTrans = path.transform, isMainPath = true, uniqueID = 0, loopPath = true } };
		setup.crystalGenStartDist = 20f;

		for (int i = 0; i < 4; i++)
		{
			var sp = ChildDC("SpawnPoint_" + i, null, GridDC + new Vector3(0f, 3.5f, -8f * i)).AddComponent<SpawnPointScript>();
			sp.idNumber = i;
			sp.category = i == 0 ? CHARACTER_CATEGORY.AVATAR : i == 1 ? CHARACTER_CATEGORY.FRIEND : CHARACTER_CATEGORY.ENEMY;
		}

		// The crystal and the helpers the Nico and Twitch icons bring.
		var crystal = Host.NewPrefab("Crystal");
		crystal.AddComponent<CrystalScr_DC>();
		crystal.GetComponent<SphereCollider>().isTrigger = true;
		crystal.GetComponent<SphereCollider>().radius = 1.5f;
		var fruit = Host.NewPrefab("NicoFruit");
		fruit.AddComponent<SphereCollider>().isTrigger = true;
		fruit.AddComponent<NicoFruitScr_DC>();
		var nico = Host.NewPrefab("Nico_DC");
		nico.AddComponent<Animation>();
		nico.AddComponent<Nico_DC>().fruitGO = fruit;
		var twitch = Host.NewPrefab("Twitch_DC");
		twitch.AddComponent<PickUPBase>();
		setup.pickUpMng.pickupsInfo = new[]
		{
			new PickupInfo { pickupTyp = PICKUP_TYPE.PIECE_PART_ORB, pickupPrefab = crystal },
			new PickupInfo { pickupTyp = PICKUP_TYPE.NICO, pickupPrefab = nico },
			new PickupInfo { pickupTyp = PICKUP_TYPE.TWICH, pickupPrefab = twitch },
		};

		// The friend icons on the track: each helper runs from the icon's spawn points on.
		IconDC<TwichPickupScr>("Icon_Twitch", 0.5f);
		IconDC<SpikeScr>("Icon_Spike", 1.5f).amount = 6f;
		IconDC<NicoPickupScr_DC>("Icon_Nico", 2.5f);

		// Duck under the bar inside Crouch_01; the race-end markers at the finish line.
		BoxDC("Crouch_01", MarkerDC(3.5f) + Vector3.up * 2f, new Vector3(40f, 4f, 40f), true);
		BoxDC("Race_End_Trigger", MarkerDC(0f) + Vector3.up * 2f, new Vector3(30f, 4f, 30f), true);
		ChildDC("Race_End_Explosion_Position", null, MarkerDC(0.2f) + Vector3.up * 5f);
		ChildDC("Smoke_Spawn_Position_00", null, MarkerDC(0f) + new Vector3(-15f, 0f, 0f));
		ChildDC("Smoke_Spawn_Position_01", null, MarkerDC(0f) + new Vector3(15f, 0f, 0f));
		BoxDC("OutOfRange", TrackCentreDC + new Vector3(0f, 1f, 250f), new Vector3(600f, 2f, 20f), false);

		// The chase camera; its orbit takes over at the race end.
		var dcCam = new GameObject("DC_Cam_prefab");
		dcCam.AddComponent<ThirdPersonCamera_DC>();
		dcCam.AddComponent<OrbitCamera_DC>().enabled = false;
	}

	static T IconDC<T>(string name, float k) where T : PickupIcon
	{
		var icon = ChildDC(name, null, MarkerDC(k) + Vector3.up * 1.5f).AddComponent<T>();
		var sphere = icon.GetComponent<SphereCollider>() ?? icon.gameObject.AddComponent<SphereCollider>();
		sphere.isTrigger = true;
		sphere.radius = 6f;
		icon.spawnPoint = new[] { 1f, 2f, 3f }.Select(d => ChildDC(name + "_Spawn", null, MarkerDC(k + d) + Vector3.up).transform).ToArray();
		return icon;
	}

	// The main menu's rider and dino prefabs (its Start puts them into the libraries).
	static void PrefabsDC(MainMenuGUI_02 mm)
	{
		GameObject Rider(CHARACTERS c)
		{
			var rider = Host.NewPrefab("rider_" + c);
			rider.AddComponent<DriverController>().charType = c;
			rider.AddComponent<Animation>();
			rider.AddComponent<AudioSource>();
			return rider;
		}
		mm.prefabMax = Rider(CHARACTERS.MAX);
		mm.prefabLeena = Rider(CHARACTERS.LEENA);
		GameObject Dino(DINOS d)
		{
			var dino = Host.NewPrefab("dino_" + d);
			dino.AddComponent<Rigidbody>();
			var capsule = dino.AddComponent<CapsuleCollider>();
			capsule.center = new Vector3(0f, 1.5f, 0f);
			capsule.radius = 1.5f;
			capsule.height = 3f;
			dino.AddComponent<Animation>();
			dino.AddComponent<AudioSource>();
			dino.AddComponent<DinoAIController>().dinoType = d;
			dino.AddComponent<DinoChargeController>().dinoType = d;
			dino.AddComponent<AnimationEventHandler_DC>();
			ChildDC("pelvis_J", dino.transform, Vector3.up);
			ChildDC("chest_J", dino.transform, new Vector3(0f, 3f, 0.5f));
			return dino;
		}
		mm.prefabBABY_TREX = Dino(DINOS.BABY_TREX);
		mm.prefabSTEGOSAURUS = Dino(DINOS.STEGOSAURUS);
		mm.prefabGALLIMIMUS = Dino(DINOS.GALLIMIMUS);
		mm.prefabVELECIRAPTOR = Dino(DINOS.VELECIRAPTOR);
		mm.prefabTRICERATOPS = Dino(DINOS.TRICERATOPS);
	}

	// The boot scene's sound manager: the clips the DC race plays.
	static void SoundsDC(SoundManager sound)
	{
		AudioClip Clip(string name) => new AudioClip { name = name };
		sound.gemPickup = Clip("gem");
		sound.Nico = Clip("nico");
		sound.Spike = Clip("spike");
		sound.Twitch = Clip("twitch");
		sound.MaxHurt = new[] { Clip("max_hurt") };
		sound.LeenaHurt = new[] { Clip("leena_hurt") };
		sound.MaxJumpSuccess = new[] { Clip("max_jump") };
		sound.LeenaJumpSuccess = new[] { Clip("leena_jump") };
		sound.DinoSounds = Fill((int)DINOS.COUNT, i => new DinoSFX { type = (DINOS)i, hurt = Clip("dino_hurt" + i) });
	}

	// The level's particle manager: the effects the DC race plays.
	static void ParticlesDC(ParticleManager pm)
	{
		pm.DinoRun = Particle("DinoRun");
		pm.BoostParticle = Particle("Boost");
		pm.BoostParticle.AddComponent<ParticleEmitter>();
		pm.SparkParticle = Particle("Spark");
		pm.Race_End_Explosion = Particle("RaceEndExplosion");
		pm.Race_End_Smoke = Particle("RaceEndSmoke");
		pm.Lap2 = new[] { Particle("Lap2") };
		pm.LastLap = new[] { Particle("LastLap") };
		pm.RaceWon = new[] { Particle("RaceWon") };
	}
}
