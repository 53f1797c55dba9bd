// Unity's part of the start: the build settings and one builder per scene the code loads, with the
// inspector values the scripts read, and blank placeholder art.
using System;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	// Build settings, in index order. 3 is the first level streamed after MainMenu_02
	// (ApplicationManager.levels); the Dino Roar levels must sit at 10, 11 and 12. TheGame
	// (SelectGameGUI) holds the one free slot.
	public static readonly string[] Names =
	{
		"Launch", "HomePage", "MainMenu_02",
		"level_01_final", "level_02_final", "level_03_final",
		"dinocharge_track_01", "dinocharge_track_02", "dinocharge_track_03",
		"TheGame",
		"dinoroar_track_01_green", "dinoroar_track_02", "dinoroar_track_03",
	};

	// Custom style names the code looks up, per skin field that is searched for them.
	const string HomeStyles = "HomePageBG Button_DC Button_DF Button_DR Button_Settings Button_Episodes";
	const string MainStyles = "MainMenuBG " + // ApplicationManager.gMainSkin / MainMenuGUI_02.gSkin
		"AchievLineSeprate ButtonCommon Button_Back Button_Done Button_FullScr_Max Button_FullScr_Min Credits Font_LvlCom " +
		"Font_Msg_01 Font_Msg_Title Higga Img_Brightness_Big Img_Brightness_small Img_Sound_Big Img_Sound_small " +
		"LeenaFullSize_img LevelCompleteBG LevelComplete_1 LevelComplete_2 LevelComplete_3 MaxFullSize_img Options_Overlay " +
		"PlayCircle RaceResultBG Trophy_img UHaveUnlockedTrack_txt UI_BG UI_BG_CDR1 UI_BG_DC currAndBest_img exit medal_img " +
		"mediumTxtFont miniMap_img motionControl_txt newRecord_img raceagain rateGame_txt roundButton_off roundButton_on " +
		"soundButton_off soundButton_on star_off star_on testBG time_font titleFont";
	const string FebStyles = // gMainSkinFeb: menus, selection screens, help and end screens
		"Achievement_Overlay ButtonCommon Button_Achievements Button_Back Button_Close Button_Done Button_FaceBook " +
		"Button_FullScr_Max Button_FullScr_Min Button_Home Button_InviteFriend Button_LeaderBoard Button_Login Button_Menu " +
		"Button_Next Button_NextTrack Button_Play Button_Replay Button_Settings Credits Dot_Blue Dot_Orange Dot_Pink " +
		"Font_Ability Font_Achie_Comp_Title Font_Achie_Desc Font_Achie_Max Font_Achie_Name Font_Achie_Val Font_Choose_Dino " +
		"Font_Choose_Hero Font_Control_Keys Font_Controls_Title Font_Friend_Disc Font_GemCount Font_Msg_01 " +
		"Font_Msg_SubTitle_01 Font_Msg_SubTitle_02 Font_Msg_Title Font_NotSelect Font_Objective Font_Objective_Title " +
		"Font_Points Font_Points_Val Font_RacePosition Font_ScoreTitle Font_ScoreVal Font_Select Font_Stage_Select " +
		"Font_TextDisplay Font_Time_Values Font_Times Font_Track_No Font_pause_Title Higga HomePageBG HomePageBG_DC " +
		"HomePageBG_DR Img_Achie_LineH Img_BACKTHORN_Big Img_BACKTHORN_Small Img_BACKTHORN_Small_Select Img_BTRex_Big " +
		"Img_BTrex_Big_Locked Img_BTrex_Small Img_BTrex_Small_Select Img_Brightness_Big Img_Brightness_small " +
		"Img_CERATOSAURUSI_Big Img_CERATOSAURUSI_Small Img_CERATOSAURUSI_Small_Select Img_Clock Imy_CrystalOfCharge Img_CrystalOfFlight " +
		"Img_CrystalOfRoar Img_Galli_Big Img_Galli_Big_Locked Img_Galli_Small Img_Galli_Small_Select Img_Gem Img_Leena " +
		"Img_LeenaFull Img_LeenaSelect Img_Level01 Img_Level01_Locked Img_Level01_Select Img_Level02 Img_Level02_Locked " +
		"Img_Level02_Select Img_Level03 Img_Level03_Locked Img_Level03_Select Img_Logo Img_MEGARAPTOR_Big " +
		"Img_MEGARAPTOR_Small Img_MEGARAPTOR_Small_Select Img_Max Img_MaxFull Img_MaxSelect Img_ORNITHOCHEIRUS_Big " +
		"Img_ORNITHOCHEIRUS_Big_Locked Img_ORNITHOCHEIRUS_Small Img_ORNITHOCHEIRUS_Small_Select Img_PARASAUROLOPHUS_Big " +
		"Img_PARASAUROLOPHUS_Small Img_PARASAUROLOPHUS_Small_Select Img_PTERODACTYL_Big Img_PTERODACTYL_Big_Locked " +
		"Img_PTERODACTYL_Small Img_PTERODACTYL_Small_Select Img_QUETZALCOATLUS_Big Img_QUETZALCOATLUS_Big_Locked " +
		"Img_QUETZALCOATLUS_Small Img_QUETZALCOATLUS_Small_Select Img_RHAMPHORYNCHUS_Big Img_RHAMPHORYNCHUS_Big_Locked " +
		"Img_RHAMPHORYNCHUS_Small Img_RHAMPHORYNCHUS_Small_Select Img_ShadowMasterFull Img_Sound_Big Img_Sound_small " +
		"Img_Stage_Star Img_Stage_Star_PlaceHolder Img_Stage_Star_PlaceHolder_DF Img_Star_01_BG Img_Star_02 Img_Stg_Big " +
		"Img_Stg_Big_Locked Img_Stg_Small Img_Stg_Small_Select Img_Tick Img_Track01 Img_Track01_DR Img_Track01_Locked " +
		"Img_Track01_Locked_DR Img_Track01_Select Img_Track01_Select_DR Img_Track02 Img_Track02_DR Img_Track02_Locked " +
		"Img_Track02_Locked_DR Img_Track02_Select Img_Track02_Select_DR Img_Track03 Img_Track03_DR Img_Track03_Locked " +
		"Img_Track03_Locked_DR Img_Track03_Select Img_Track03_Select_DR Img_Vic_Big Img_Vic_Big_Locked Img_Vic_Small " +
		"Img_Vic_Small_Select LoadingBG Objective_Overlay Options_Overlay PauseMenu_Overlay Pink_bg " +
		"Quit_Overlay RaceResult_Overlay StageSelection_Overlay TESTBG TipsAndTricks_Overlay TipsAndTricks_Overlay_DF " +
		"TipsAndTricks_Overlay_DR UI_BG UI_BG_CDR1 UI_BG_DC UserSelection_Overlay Yellow_Bg YoungNico_img accessoryFrame " +
		"after_race_10 after_race_15 crystalchargesmall loadingFont mediumTxtFont motionControl_txt otange_Bg pause_img " +
		"pause_img_dc pause_img_dr rateGame_txt roundButton_off roundButton_on soundButton_off soundButton_on star_off " +
		"star_on testBG titleFont";

	const string HudDCStyles = "1st 2nd 3rd 4th 5th 6th Crc_Triceratop Crc_gallimimus Crc_leena Crc_max Crc_quanfeleena " +
		"Crc_redcircle Crc_shadowMaster Crc_stegosaurus Crc_vico Crc_youngTrex Nico_img Spike_img Track01 Track02 Track03 Twich_img " +
		"crystal_img emptyPickup_img font_number font_time gemBG hud_new_bg lap1 lap2 lap3 stripLap stripRecord stripTime testBG wrongDir";
	const string HudDFStyles = "1st 2nd 3rd 4th 5th 6th Crc_ORNITHOCHEIRUS Crc_PTERANODON Crc_PTERODACTYL Crc_QUETZALCOATLUS " +
		"Crc_RHAMPHORYNCHUS Crc_leena Crc_max Crc_quanfeleena Crc_redcircle Crc_shadowMaster Nico_img Spike_img Track01 Track02 " +
		"Track03 Twich_img crystal_img emptyPickup_img font_number font_time gemBG hud_new_bg lap1 lap2 lap3 testBG time_remain_font wrongDir";
	const string HudDRStyles = "ButtonRore Crc_carnataurus Crc_leena Crc_max Crc_megaraptor Crc_parasaurolophus Crc_quanfeleena " +
		"Crc_redcircle Crc_shadowMaster Crc_spinosaurus Crc_trex Crystal_img FriendAssistFont FriendAssistImage GaugeHealthBG " +
		"GaugeHealthBar GaugeRoreBG GaugeRoreBar GemsCountFont Hud_BG LevelProgressBG Nico_img RoarActive RoarDeactive Spike_img " +
		"Twich_img crystal_img emptyPickup_img fullScreen_img pause_img_dr";

	// The assets the scenes share, made afresh by Register.
	public static GUISkin HomeSkin, MainSkin, FebSkin, HudDC, HudDF, HudDR;

	public static Texture2D Blank(string name) => new Texture2D(64, 64) { name = name };

	static GUISkin Skin(string name, string styles) => new GUISkin
	{
		name = name,
		customStyles = styles.Split(' ').Select(s => new GUIStyle { name = s, normal = { background = Blank(s) } }).ToArray(),
	};

	public static void Register()
	{
		HomeSkin = Skin("HomeSkin", HomeStyles);
		MainSkin = Skin("MainSkin", MainStyles);
		FebSkin = Skin("MainSkinFeb", FebStyles);
		HudDC = Skin("HudDC", HudDCStyles);
		HudDF = Skin("HudDF", HudDFStyles);
		HudDR = Skin("HudDR", HudDRStyles);
		foreach (string name in Names)
		{
			string n = name;
			Host.AddScene(n, n == "Launch" ? Launch : n == "HomePage" ? HomePage : n == "MainMenu_02" ? MainMenu
				: n == "TheGame" ? () => { } : () => Level(n));
		}
	}

	static T[] Fill<T>(int count, Func<int, T> make) => Enumerable.Range(0, count).Select(make).ToArray();

	// Index 0: the persistent application object (with the portal bridge, the message display and
	// the sound clips), the splash, the logo picker and the fonts.
	static void Launch()
	{
		var app = new GameObject("ApplicationManager");
		var am = app.AddComponent<ApplicationManager>();
		am.gMainSkin = MainSkin;
		am.gMainSkinFeb = FebSkin;
		am.blackTexture = Blank("black");
		am.showFullScreenButton = true; // Options and the selection screens draw their full-screen buttons
		am.dimondFrames = new[] { Blank("dimond") };
		am.updateHelpScreens = true; // HelpScreeManager shows the instances ApplicationManager updates (count-ups, focus)
		// One entry per mode and track: the track screens link each track to it.
		am.trackInfo = Fill(9, i => new TrackInfo { gameMode = (GAME_MODE)(i / 3), track = TRACK.TRACK_1 + i % 3 });
		app.AddComponent<TextDisplay>();
		app.AddComponent<DinopenInterfacer>();

		var sound = new GameObject("SoundManager");
		sound.transform.parent = app.transform;
		SoundsDC(sound.AddComponent<SoundManager>());

		new GameObject("OnLaunchAppUI").AddComponent<OnLaunchAppUI>();
		new GameObject("logolocalised").AddComponent<logolocalised>().logo = Fill(5, i => Blank("logo" + i));
		var fonts = new GameObject("fonttest").AddComponent<fonttest>();
		fonts.normal_font = Fill(3, i => new Font { name = "normal" + i });
		fonts.Game_Loclisedfont = Fill(3, i => new Font { name = "localised" + i });
		fonts.Thaii_Font = Fill(3, i => new Font { name = "thai" + i });
	}

	static void HomePage()
	{
		var go = new GameObject("HomePage");
		go.AddComponent<AudioSource>();
		var hp = go.AddComponent<HomePageScr>();
		hp.gSkin = HomeSkin;
		hp.gMainSkinFeb = FebSkin;
	}

	// The main menu's object: its script with the skins and the source its button sounds play through.
	static MainMenuGUI_02 Menu()
	{
		var go = new GameObject("MainMenu");
		go.AddComponent<AudioSource>();
		var mm = go.AddComponent<MainMenuGUI_02>();
		mm.gSkin = MainSkin;
		mm.gMainSkinFeb = FebSkin;
		return mm;
	}

	static void MainMenu()
	{
		var mm = Menu();
		PrefabsDC(mm);
		// Only the scene places these buttons (Reset writes the full-screen ratio after Initialize
		// has switched ratios off): percent of screen, centre x and y, width, height.
		Place(mm.controls, MainMenuGUI_02.ControlsEnum.BUTTON_EXIT, 96, 8, 6, 8);
		Place(mm.controls, MainMenuGUI_02.ControlsEnum.BUTTON_LEADERBOARD, 50, 95, 7, 8);
		Place(mm.controls, MainMenuGUI_02.ControlsEnum.FULL_SCREEN_MAX, 98, 98, 4, 4);
		Place(mm.controls, MainMenuGUI_02.ControlsEnum.FULL_SCREEN_MIN, 98, 98, 4, 4);
	}

	static void Place(ControlBase[] controls, MainMenuGUI_02.ControlsEnum c, float x, float y, float w, float h)
		=> controls[(int)c] = new ControlBase { rectRatio = new Rect(x, y, w, h) };

	static GameObject Particle(string name)
	{
		var prefab = Host.NewPrefab(name);
		prefab.AddComponent<ParticleSystem>();
		return prefab;
	}

	// A track level: the camera carries the race set-up (SetupGame with its RaceManager); each mode's
	// part (Scene_DC.cs, Scene_DF.cs, Scene_DR.cs) adds the components and the track of that mode.
	static void Level(string name)
	{
		int index = Array.IndexOf(Names, name);
		var cam = new GameObject("Main Camera") { tag = "MainCamera" };
		cam.AddComponent<Camera>();
		cam.AddComponent<RaceManager>();
		var setup = cam.AddComponent<SetupGame>();
		setup.tracks = new trackPath[0];
		Action<ParticleManager> particles;
		if (index >= 6 && index <= 8) { LevelDC(cam, setup, index - 6); particles = ParticlesDC; }
		else if (index >= 3 && index <= 5) { LevelDF(cam, setup, index - 3); particles = ParticlesDF; }
		else { LevelDR(cam, setup, index - 10); particles = ParticlesDR; }
		// Found by name (SetupGame, the HUDs, pickups); its Start instantiates these effects.
		var pm = new GameObject("ParticleManager").AddComponent<ParticleManager>();
		pm.dinoHitParticle = new[] { Particle("dinoHit") };
		pm.SpikeParticle = Particle("Spike");
		pm.FireWorks = Particle("FireWorks");
		pm.NicoTrail = Particle("NicoTrail");
		pm.TwitchTrail = Particle("TwitchTrail");
		particles(pm);
		// The help and end screens play their button sound through MainMenuGUI_02.mainMenu (set in
		// its Awake): the level holds that component switched off.
		Menu().enabled = false;
	}
}
