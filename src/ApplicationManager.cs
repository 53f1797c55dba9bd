/*
 * Runs the application's top-level flow as a singleton kept in appMng that survives scene loads. A
 * state machine stepped from Update moves from LAUNCH through HOME_PAGE and MAIN_MENU to
 * GAME_RUNNING. It loads the HomePage and MainMenu_02 scenes once they have streamed in, and it
 * waits on public done flags that this class only ever clears. While running, it forwards Update
 * and OnGUI to GameManager.gm and AchievementManager.am, and END_APPLICATION quits from OnGUI.
 * Every frame it also ticks the active help screens, refreshes the player profile and reports
 * level streaming, while AnalyticEventCalled turns EVENT_ID values into calls on the
 * DinopenInterfacer found in Start.
 */
using UnityEngine;
using System;

[ExecuteInEditMode]
public class ApplicationManager : MonoBehaviour
{
	public static float MAX_GAME_TIME = 1000000;
	/// <summary>
	/// These strings are the arguments passed to DinopenInterfacer.AnalyticEventCalled: CUSTOM goes
	/// first, a G_ action second, a DIN_CHRG label third, and TASK_STA, TASK_COMP or EMPTY_STR
	/// last.
	/// </summary>
	public static string CUSTOM = "Custom";
	public static string OTHER = "Other";
	public static string G_LB_CLK = "Game Leaderboard Click";
	public static string G_ACHI_CLK = "Game Achievements Click";
	public static string G_SHAR_CLK = "Game Share";
	public static string G_CHAR_SEL = "Game Character Selected";
	public static string G_DINO_SEL = "Game Dino Selected";
	public static string G_LVL_SEL = "Game Level Selected";
	public static string G_LVL_LOAD = "Game Level Load";
	public static string G_FRN_ASS_SEL = "Game Friend Assist Selected";
	public static string G_LVL_RPLY = "Game Level Replays";
	public static string G_LVL_PLY = "Game Levels Played";
	/// <summary>
	/// AnalyticEventCalled rewrites DIN_CHRG and the PP, LEN, T01 to T03, NIKO, TWIC and SPIK
	/// labels to carry the current game mode; the species labels below are never rewritten and keep
	/// these values.
	/// </summary>
	public static string DIN_CHRG = "Dino Flight";
	public static string DIN_CHRG_PP = "Dino Flight - PaddlePop";
	public static string DIN_CHRG_LEN = "Dino Flight - Leena";
	public static string DIN_CHRG_RHAMPHORYNCHUS = "Dino Flight - Rhamphorhynchus";
	public static string DIN_CHRG_ORNITHOCHEIRUS = "Dino Flight - Ornithocheirus";
	public static string DIN_CHRG_PTERODACTYL = "Dino Flight - Pterodactylus";
	public static string DIN_CHRG_QUETZALCOATLUS = "Dino Flight - Quetzalcoatlus";
	public static string DIN_CHRG_STG = "Dino Charge - Stegosaurus";
	public static string DIN_CHRG_BTX = "Dino Charge - BabyTRex";
	public static string DIN_CHRG_VEL = "Dino Charge - Velociraptor";
	public static string DIN_CHRG_GAL = "Dino Charge - Gallimimus";
	public static string DIN_CHRG_T01 = "Dino Flight - Track 1";
	public static string DIN_CHRG_T02 = "Dino Flight - Track 2";
	public static string DIN_CHRG_T03 = "Dino Flight - Track 3";	
	public static string DIN_CHRG_NIKO = "Dino Flight - Nikko";
	public static string DIN_CHRG_TWIC = "Dino Flight - Twitch";
	public static string DIN_CHRG_SPIK = "Dino Flight - Spike";
	public static string TASK_STA = "Task Start";
	public static string TASK_COMP = "Task Complete";
	public static string EMPTY_STR = string.Empty;

	public GameObject CreateTestGameStatusObject()
	{
		// Returns null unless the test flag is on and a prefab is assigned; callers must handle a
		// null result.
		GameObject go = null;
		if(testGameStatus && testGameStatusObject != null)
		{
			go = GameObject.Instantiate(testGameStatusObject) as GameObject;
		}
		return go;
	}


	/// <summary>
	/// Only the state machine, ShowMainMenu, OnHomePage, setCurrentState and the Escape check in
	/// Update write this; OnGUI reads it each GUI pass.
	/// </summary>
	private APPLICATION_STATE currentState;
	
	/// <summary>
	/// Set in both Awake and Start; the static helpers addLogString and AnalyticEventCalled do
	/// nothing while it is null.
	/// </summary>
	public static ApplicationManager appMng;
	
	public bool testGameStatus;
	public GameObject testGameStatusObject;
	
	public GAME_MODE currGameMode = GAME_MODE.DINO_FLIGHT;
	
	public GUISkin gMainSkin; 
	public GUISkin  gMainSkinFeb;
	public GUISkin CharacterDinoSkin;
	public GUISkin HUDSkin;
	public Font greekfont;
	public Font normal;
	
	/// <summary>
	/// Replaced in Start by the gMainSkin custom style named "MainMenuBG" when one exists.
	/// </summary>
	public GUIStyle backGroundStyle = new GUIStyle();
	
	//level name List
	private string[] levels = new string[]{"MainMenu_02", "level_01_final", "level_02_final", "level_03_final"};
	
	public CharacterLibrary characterLib = new CharacterLibrary();
	public DinoLibrary dinoLib = new DinoLibrary();
	
	public TrackInfo[] trackInfo;
	public Texture2D blackTexture;
	
	/// <summary>
	/// Each help screen below is ticked by Update only while its isActive is true; Start replaces
	/// most of them with fresh instances when updateHelpScreens is set.
	/// </summary>
	public int CrystalPerGame = 100;
	//---------------------  Options
	public bool soundOn = true;
	public float soundVolume = 1.0f;
	[HideInInspector]
	public float brightness = 0.9f;
	public bool combatInFirstPerson = true;
	public bool InvertUpDownControl = true;
	public bool AutoAim = false;
	public bool MouseAim = false;
	
	public Texture2D submitscore_normal;
	public Texture2D submitscore_hover;
	
	ControlBase helpStr = new ControlBase();
	
	public bool updateHelpScreens;
	public RegistrationOnLaunchState regOnLaunch;
	public GAME_OBJECTIVE_1 gmObj1;
	public GAME_OBJECTIVE_2 gmObj2;
	public GAME_OBJECTIVE_3 gmObj3;
	public ControlsUseState_DC contUse_DC;
	public ControlsUseState_DF contUse_DF;
	public ControlsUseState_DR contUse_DR;
	public RegistrationHelpState regHelp;
	public RaceResultState raceResult;
	public AchievementCompleted achieCmpl;
	public GameObjectiveCompleted gmObjCmpl;
	public HelpScreenBase hlpScn;
	public RaceAgain raceAgain;
	public LevelCompletedState lvlCmpl;
	public LevelCompletedState2 lvlCmpl2;
	public LevelCompletedState_DF lvlCmpl_DF;
	public LevelCompletedState_DC lvlCmpl_DC;
	public LevelCompletedState_DR lvlCmpl_DR;
	
	public Texture2D[] dimondFrames;

	bool homePageForFirst = true;
    public DinopenInterfacer dinoPenInterface;
	
	public TextDisplay textDisplay;
	public Texture2D btnhome;
	
	public bool showFullScreenButton = false;
	public bool m_Cleaned = false;
	public bool mainMenuForFirst = true;
	
	public static bool isinSOCO = false;
	public bool flagOnLaunchDisplayDone = false;
	public bool flagHomePageDone = false;
	public bool displayMainMenuDone = false;

	// for debugging of streaming
	private int screenWidth = 800;
	private int screenHeight = 600;
	Rect windowRect = new Rect(300, 300, 200, 150);
	public string displayString = "loading level MainMenu";
	Rect windowRect2 = new Rect(50, 20, 1500, 1000);
	string displayStringLog = string.Empty;
	
	int currIndex = 0;
	float percentageLoaded = 0.0f;
	
	public ApplicationManager()
	{
	}
	
	public void ShowMainMenu()
	{
		currentState = APPLICATION_STATE.MAIN_MENU;
		this.mainMenuForFirst = true;
		Time.timeScale = 1.0f;
	}
	
	// Creation
	void Awake()
	{
		// Publishes the instance before any other Start runs, so scripts in the first scene can
		// already reach appMng.
		appMng = this;
		
		// The state machine changes scenes with LoadLevel, so this object and its static reference
		// must outlive each load.
		GameObject.DontDestroyOnLoad(this.transform.gameObject);	
		
		// Saved PlayerPrefs are wiped at every launch when running integrated or in the editor, so
		// no saved settings carry over between runs in those cases.
		if(DinopenInterfacer.IsIntegrated || Application.isEditor == true)
		{
			PlayerPrefs.DeleteAll();
		}
	}
	

	// Use this for initialization
	void Start () {
		
		// helpStr only supplies the rect used by DisplayHelpString to draw the streaming status.
		helpStr.SetRatio("Help String",95, 98, 20, 10);
		
		appMng = this;
		if(gMainSkin!= null)
	  {
			// Every custom style in the four skins gets the normal font; when several gMainSkin
			// styles are named "MainMenuBG", the last one becomes the background.
			for(int i=0;i < gMainSkin.customStyles.Length ; ++i)
		    {
				gMainSkin.customStyles[i].font = normal;
				GUIStyle gg = gMainSkin.customStyles[i];
				if(gg.name == "MainMenuBG")
				{
					this.backGroundStyle = gg;
				}
			}
		}
		
		if(gMainSkinFeb!= null)
		{
			for(int i=0;i < gMainSkinFeb.customStyles.Length ; ++i)
		    {
				gMainSkinFeb.customStyles[i].font = normal;
			}
		}
		
		if(HUDSkin!= null)
		{
			for(int i=0;i < HUDSkin.customStyles.Length ; ++i)
		    {
				HUDSkin.customStyles[i].font = normal;
			}
		}
		
		if(CharacterDinoSkin != null)
		{
			for(int i=0;i < CharacterDinoSkin.customStyles.Length ; ++i)
		    {
				CharacterDinoSkin.customStyles[i].font = normal;
			}
		}
		
		// Without this flag, the instances assigned in the inspector are kept. Note that
		// lvlCmpl_DC, lvlCmpl_DF and lvlCmpl_DR are never recreated here.
		if(updateHelpScreens)
		{
		  regOnLaunch = new RegistrationOnLaunchState();
		  gmObj1 = new GAME_OBJECTIVE_1();
		  gmObj2 = new GAME_OBJECTIVE_2();
		  gmObj3 = new GAME_OBJECTIVE_3();
		  contUse_DC = new ControlsUseState_DC();
		  contUse_DF = new ControlsUseState_DF();
		  contUse_DR = new ControlsUseState_DR();
		  regHelp = new RegistrationHelpState();
		  raceResult = new RaceResultState();
		  achieCmpl = new AchievementCompleted();
		  gmObjCmpl = new GameObjectiveCompleted();
		  hlpScn = new HelpScreenBase();
		  raceAgain = new RaceAgain();
		  lvlCmpl = new LevelCompletedState();
		  lvlCmpl2 = new LevelCompletedState2();
		}
		
		this.dinoPenInterface = null;
		
		// The interface is looked up in order: on the object named "DinopenInterfaceGO", then on
		// this object, where it is also enabled, and then anywhere in the scene. The last two
		// lookups happen only in play mode, because this component also runs in edit mode.
		GameObject go = GameObject.Find("DinopenInterfaceGO");
		if(go != null)
		{
			dinoPenInterface = go.GetComponent<DinopenInterfacer>();
		}

		if(this.dinoPenInterface == null && Application.isPlaying)
		{
			dinoPenInterface = this.GetComponent<DinopenInterfacer>();
			if(dinoPenInterface != null && dinoPenInterface.enabled == false)
			{
				dinoPenInterface.enabled = true;
			}
		}
		
		if(Application.isPlaying)
		{
			if(this.dinoPenInterface == null)
			{
				this.dinoPenInterface = GameObject.FindObjectOfType(typeof(DinopenInterfacer)) as DinopenInterfacer;
			}
			
			if(this.dinoPenInterface == null)
			{
				Debug.LogError("dinopeninterface is null" );
			}
			
			textDisplay = this.GetComponent<TextDisplay>();
			if(textDisplay == null)
			{
				Debug.LogError("textDisplay is null" );
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		// Escape only moves to END_APPLICATION, except in a race, where GameManager pauses on it; the
		// quit itself happens in OnGUI.
		if(Input.GetKeyDown(KeyCode.Escape) && PlayerProfile.profile.profileState != PlayerProfileState.GAME_IN_PROGRESS)
		{
			this.currentState = APPLICATION_STATE.END_APPLICATION;
		}
		
		// The state step runs before the help screens and after the Escape check, so an Escape
		// press is in END_APPLICATION before this frame's OnGUI quits.
		UpdateApplicationState();

		if(regOnLaunch.isActive)
		{
		  regOnLaunch.Update();	
		}
		
		if(gmObj1.isActive)
		{
			gmObj1.Update();	
		}
		
		if(gmObj2.isActive)
		{
			gmObj2.Update();	
		}
		
		if(gmObj3.isActive)
		{
			gmObj3.Update();	
		}
		
		if(contUse_DC.isActive)
		{
			contUse_DC.Update();	
		}
		
		if(contUse_DF.isActive)
		{
			contUse_DF.Update();	
		}
		
		if(contUse_DR.isActive)
		{
			contUse_DR.Update();	
		}
		
		if(regHelp.isActive)
		{
			regHelp.Update();	
		}
		
		if(raceResult.isActive)
		{
			raceResult.Update();	
		}
		
		if(achieCmpl.isActive)
		{
			achieCmpl.Update();	
		}
		
		if(gmObjCmpl.isActive)
		{
			gmObjCmpl.Update();	
		}
		
		if(hlpScn.isActive)
		{
			hlpScn.Update();	
		}
		
		if(raceAgain.isActive)
		{
			raceAgain.Update();	
		}
		
		if(lvlCmpl.isActive)
		{
			lvlCmpl.Update();	
		}
		
		if(lvlCmpl2.isActive)
		{
			lvlCmpl2.Update();	
		}
		
		if(lvlCmpl_DC.isActive)
		{
			lvlCmpl_DC.Update();	
		}
		
		if(lvlCmpl_DF.isActive)
		{
			lvlCmpl_DF.Update();	
		}
		
		if(lvlCmpl_DR.isActive)
		{
			lvlCmpl_DR.Update();	
		}
		
		// The profile refresh and the streaming check run in every state, not only during a race.
		PlayerProfile.profile.UpdateFromServer();
		CheckStreemingProgress();
	}
	
	public void OnHomePage()
	{
		// If flagOnLaunchDisplayDone is still true from an earlier pass, the next
		// UpdateApplicationState moves straight on to HOME_PAGE.
		this.currentState = APPLICATION_STATE.LAUNCH;
	}
	
	private void UpdateApplicationState()
	{
		switch(this.currentState)
		{
		case APPLICATION_STATE.LAUNCH:
			// HOME_PAGE starts with homePageForFirst set, so its scene is loaded on the first
			// frame it becomes streamable.
			if(flagOnLaunchDisplayDone)
			{	
				this.currentState = APPLICATION_STATE.HOME_PAGE;
				this.homePageForFirst = true;
				flagHomePageDone = false;
			}
			break;
		case APPLICATION_STATE.HOME_PAGE:
			if(this.homePageForFirst)
			{
				// While the HomePage scene has not finished streaming, homePageForFirst stays true
				// and the load is retried every frame.
				if(Application.CanStreamedLevelBeLoaded("HomePage"))
				{
					Application.LoadLevel("HomePage");
					this.homePageForFirst = false;
				}
			}
			else if(flagHomePageDone)
			{
				// The transition clears displayMainMenuDone and sets mainMenuForFirst, so the
				// MAIN_MENU case loads its scene on the next frame.
				this.currentState = APPLICATION_STATE.MAIN_MENU;
				this.displayMainMenuDone = false;
				this.mainMenuForFirst = true;
				
				// These overwrite the inspector option values with the values held by
				// DinopenInterfacer.
				this.combatInFirstPerson = DinopenInterfacer.FirstPersonShooter;
				this.InvertUpDownControl = DinopenInterfacer.InvertUpDown;
				
			   // The dino and character libraries and the profile are initialized before the
			   // managers, and then the managers' Awake and Start are called directly in that
			   // order.
			   dinoLib.Initialize();
				characterLib.Initialize ();
				PlayerProfile.profile.Initialize();
				
				
	       		GameManager.gm.Awake();
	       		AchievementManager.am.Awake();
				
				GameManager.gm.Start();
			}
			break;
		case APPLICATION_STATE.MAIN_MENU:
			// Same pattern as HOME_PAGE: the scene is loaded once it is streamable, and then the
			// state waits for displayMainMenuDone.
			if(this.mainMenuForFirst)
			{
				if(Application.CanStreamedLevelBeLoaded("MainMenu_02"))
				{
					Application.LoadLevel("MainMenu_02");
					this.mainMenuForFirst = false;
				}
			}
			else if(displayMainMenuDone)
			{
				// mainMenuForFirst is set back to true so that a later return to MAIN_MENU reloads
				// the menu scene.
				currentState = APPLICATION_STATE.GAME_RUNNING;
				displayMainMenuDone = false;
				mainMenuForFirst = true;
			}
			break;
		case APPLICATION_STATE.GAME_RUNNING:
			//call gm.Update
			GameManager.gm.Update();
			// In GAME_RUNNING the managers are driven only through this class, which runs
			// GameManager.gm.Update and then AchievementManager.am.Update every frame.
			AchievementManager.am.Update();
			break;
		// Nothing happens here, because the quit itself runs in OnGUI.
		case APPLICATION_STATE.END_APPLICATION:
			break;
		}
	}

	
  public void DisplayHelpString()
  {	
	// Setting GUI.skin to null selects the default skin, so the streaming text is drawn unstyled
	// and in white.
	if(DinopenInterfacer.ShowStreaming)
	{
		GUI.skin = null;
		GUI.color = Color.white;
		GUI.Label(helpStr.rect, this.displayString);
	}
	  
    // This changes the label style of whichever skin is current, and the 20-point size remains on
    // that skin for every later label.
    GUI.skin.label.fontSize = 20;
    GUI.contentColor = Color.red;
    GUI.Label(this.windowRect2,this.displayStringLog);
 	  
  }
	
	/// <summary>
	/// Each call adds a newline and then the text, so the log begins with an empty line. The log is
	/// only ever appended to, and calls made before appMng is set are dropped.
	/// </summary>
	public static void addLogString(string str)
	{
		if(appMng != null)
		{
			appMng.displayStringLog +="\n";
			appMng.displayStringLog +=str;
		}
	}
	
	public void CheckStreemingProgress()
	{
		// The levels are checked one at a time in array order. Only the first level that is not
		// yet streamable reports progress, and at most one level is passed per frame.
		if(currIndex < levels.Length)
		{
			
			if(Application.CanStreamedLevelBeLoaded(levels[currIndex]))
			{
				currIndex ++;
			}
			else
			{		
				// For example, a stream progress of 0.42 gives 42 and the text "Streaming
				// level_01_final  42".
				percentageLoaded = Application.GetStreamProgressForLevel(levels[currIndex])*100.0f;
				
				this.displayString = "Streaming "+ levels[currIndex] + "  " + percentageLoaded.ToString();
			
			}
			
		}
		else
		{
			// currIndex never decreases, so once every level has streamed this text stays for the
			// rest of the run.
			this.displayString="Streaming Completed....";
			
		}
	
	}
	
	void OnGUI()
	{
		// gMainSkin is assigned again on every GUI pass, which undoes the null skin that
		// DisplayHelpString may have set.
		if(gMainSkin != null)
		{
			GUI.skin = gMainSkin;
		}
		
		switch(this.currentState)
		{
		case APPLICATION_STATE.GAME_RUNNING:
			GameManager.gm.OnGUI();
			AchievementManager.am.OnGUI();
			break;
		case APPLICATION_STATE.END_APPLICATION:
			Debug.Log("application quit state");
			// Escape leads here: the state stays END_APPLICATION, so Application.Quit is called on
			// every GUI pass until the application closes.
			Application.Quit();
			break;
		}
	}
	
	void MyWindow(int windowID)
	{
		if(GUILayout.Button("OK"))
		{
		}
	}
	
	public void ToggleFullScreen()
	{
      // The resolution always stays 800 by 600, and only the full-screen flag is flipped.
      Screen.SetResolution(800, 600, !Screen.fullScreen);
 
		Debug.Log("full screen button pressed");
	}
	
	public void SetFullScreen(bool flag)
	{
      Screen.SetResolution(800, 600, flag);
		Debug.Log("full screen button pressed");
	}
	
	/// <summary>
	/// The event is sent only when both appMng and its DinopenInterfacer exist; otherwise it is
	/// silently dropped.
	/// </summary>
	public static void AnalyticEventCalled(EVENT_ID id)
	{
		if(appMng != null && appMng.dinoPenInterface != null)
		{
			// The prefix is rebuilt on every call from the current game mode. For example, with
			// DINO_CHARGE the DIN_CHRG label becomes "Dino Charge" and DIN_CHRG_T01 becomes "Dino
			// Charge - Track 1". Any other mode keeps the previous prefix.
			if(appMng.currGameMode == GAME_MODE.DINO_CHARGE)
			{
				DIN_CHRG = "Dino Charge";
			}
			else if(appMng.currGameMode == GAME_MODE.DINO_FLIGHT)
			{
				DIN_CHRG = "Dino Flight";
			}
			else if(appMng.currGameMode == GAME_MODE.DINO_ROAR)
			{
				DIN_CHRG = "Dino Roar";
			}
							
			DIN_CHRG_PP = DIN_CHRG + " - PaddlePop";
			DIN_CHRG_LEN = DIN_CHRG + " - Leena";
			
			DIN_CHRG_T01 = DIN_CHRG + " - Track 1";
			DIN_CHRG_T02 = DIN_CHRG + " - Track 2";
			DIN_CHRG_T03 = DIN_CHRG + " - Track 3";
			
			DIN_CHRG_NIKO = DIN_CHRG +  " - Nikko";
			DIN_CHRG_TWIC = DIN_CHRG + " - Twitch";
			DIN_CHRG_SPIK = DIN_CHRG + " - Spike";
			
			// NONE sends nothing. The same switch also sends nothing for any EVENT_ID value that
			// has no case here.
			switch(id)
			{
			case EVENT_ID.NONE:
				break;
			case EVENT_ID.LEADERBOARD_CLICK: 
				appMng.dinoPenInterface.AnalyticEventCalled(ApplicationManager.CUSTOM, ApplicationManager.G_LB_CLK , ApplicationManager.DIN_CHRG , ApplicationManager.EMPTY_STR);
				break;
			case EVENT_ID.ACHIVEMENTS_CLICK: 
				appMng.dinoPenInterface.AnalyticEventCalled(ApplicationManager.CUSTOM, ApplicationManager.G_ACHI_CLK , ApplicationManager.DIN_CHRG , ApplicationManager.EMPTY_STR);
				break;
			case EVENT_ID.FB_ICON_CLICK: 
				appMng.dinoPenInterface.AnalyticEventCalled(ApplicationManager.CUSTOM, ApplicationManager.G_SHAR_CLK , ApplicationManager.DIN_CHRG , ApplicationManager.EMPTY_STR);
				break;
			case EVENT_ID.VELRINOR_SELECT: 
				appMng.dinoPenInterface.AnalyticEventCalled(ApplicationManager.CUSTOM, ApplicationManager.G_CHAR_SEL , ApplicationManager.DIN_CHRG_PP , ApplicationManager.EMPTY_STR);
				break;
			case EVENT_ID.LEENA_SELECT: 
				appMng.dinoPenInterface.AnalyticEventCalled(ApplicationManager.CUSTOM, ApplicationManager.G_CHAR_SEL , ApplicationManager.DIN_CHRG_LEN , ApplicationManager.EMPTY_STR);
				break;
			case EVENT_ID.STEGOSAURUS_SELECT: 
				appMng.dinoPenInterface.AnalyticEventCalled(ApplicationManager.CUSTOM, ApplicationManager.G_DINO_SEL , ApplicationManager.DIN_CHRG_STG , ApplicationManager.EMPTY_STR);
				break;
			case EVENT_ID.BABYTREX_SELECT: 
				appMng.dinoPenInterface.AnalyticEventCalled(ApplicationManager.CUSTOM, ApplicationManager.G_DINO_SEL , ApplicationManager.DIN_CHRG_BTX , ApplicationManager.EMPTY_STR);
				break;
			case EVENT_ID.VELOCIRAPTOR_SELECT: 
				appMng.dinoPenInterface.AnalyticEventCalled(ApplicationManager.CUSTOM, ApplicationManager.G_DINO_SEL , ApplicationManager.DIN_CHRG_VEL , ApplicationManager.EMPTY_STR);
				break;
			case EVENT_ID.GALLIMIMUS_SELECT: 
				appMng.dinoPenInterface.AnalyticEventCalled(ApplicationManager.CUSTOM, ApplicationManager.G_DINO_SEL , ApplicationManager.DIN_CHRG_GAL , ApplicationManager.EMPTY_STR);
				break;
			case EVENT_ID.PTERODACTYL_SELECT: 
				appMng.dinoPenInterface.AnalyticEventCalled(ApplicationManager.CUSTOM, ApplicationManager.G_DINO_SEL , ApplicationManager.DIN_CHRG_PTERODACTYL , ApplicationManager.EMPTY_STR);
				break;
			case EVENT_ID.ORNITHOCHEIRUS_SELECT: 
				appMng.dinoPenInterface.AnalyticEventCalled(ApplicationManager.CUSTOM, ApplicationManager.G_DINO_SEL , ApplicationManager.DIN_CHRG_ORNITHOCHEIRUS , ApplicationManager.EMPTY_STR);
				break;
			case EVENT_ID.RHAMPHORYNCHUS_SELECT: 
				appMng.dinoPenInterface.AnalyticEventCalled(ApplicationManager.CUSTOM, ApplicationManager.G_DINO_SEL , ApplicationManager.DIN_CHRG_RHAMPHORYNCHUS , ApplicationManager.EMPTY_STR);
				break;
			case EVENT_ID.QUETZALCOATLUS_SELECT: 
				appMng.dinoPenInterface.AnalyticEventCalled(ApplicationManager.CUSTOM, ApplicationManager.G_DINO_SEL , ApplicationManager.DIN_CHRG_QUETZALCOATLUS , ApplicationManager.EMPTY_STR);
				break;
			case EVENT_ID.TRACK1_SELECT: 
				appMng.dinoPenInterface.AnalyticEventCalled(ApplicationManager.CUSTOM, ApplicationManager.G_LVL_SEL , ApplicationManager.DIN_CHRG_T01 , ApplicationManager.EMPTY_STR);
				break;
			case EVENT_ID.TRACK2_SELECT: 
				appMng.dinoPenInterface.AnalyticEventCalled(ApplicationManager.CUSTOM, ApplicationManager.G_LVL_SEL , ApplicationManager.DIN_CHRG_T02 , ApplicationManager.EMPTY_STR);
				break;
			case EVENT_ID.TRACK3_SELECT: 
				appMng.dinoPenInterface.AnalyticEventCalled(ApplicationManager.CUSTOM, ApplicationManager.G_LVL_SEL , ApplicationManager.DIN_CHRG_T03 , ApplicationManager.EMPTY_STR);
				break;
			case EVENT_ID.TRACK1_STARTED_LOAD: 
				// Loading and racing events are sent in pairs sharing an action and label:
				// TASK_STA when the load or race starts and TASK_COMP when it finishes.
				appMng.dinoPenInterface.AnalyticEventCalled(ApplicationManager.CUSTOM, ApplicationManager.G_LVL_LOAD , ApplicationManager.DIN_CHRG_T01 , ApplicationManager.TASK_STA);
				break;
			case EVENT_ID.TRACK1_LOADED: 
				appMng.dinoPenInterface.AnalyticEventCalled(ApplicationManager.CUSTOM, ApplicationManager.G_LVL_LOAD , ApplicationManager.DIN_CHRG_T01 , ApplicationManager.TASK_COMP);
				break;
			case EVENT_ID.TRACK2_STARTED_LOAD: 
				appMng.dinoPenInterface.AnalyticEventCalled(ApplicationManager.CUSTOM, ApplicationManager.G_LVL_LOAD , ApplicationManager.DIN_CHRG_T02 , ApplicationManager.TASK_STA);
				break;
			case EVENT_ID.TRACK2_LOADED: 
				appMng.dinoPenInterface.AnalyticEventCalled(ApplicationManager.CUSTOM, ApplicationManager.G_LVL_LOAD , ApplicationManager.DIN_CHRG_T02 , ApplicationManager.TASK_COMP);
				break;
			case EVENT_ID.TRACK3_STARTED_LOAD: 
				appMng.dinoPenInterface.AnalyticEventCalled(ApplicationManager.CUSTOM, ApplicationManager.G_LVL_LOAD , ApplicationManager.DIN_CHRG_T03 , ApplicationManager.TASK_STA);
				break;
			case EVENT_ID.TRACK3_LOADED: 
				appMng.dinoPenInterface.AnalyticEventCalled(ApplicationManager.CUSTOM, ApplicationManager.G_LVL_LOAD , ApplicationManager.DIN_CHRG_T03 , ApplicationManager.TASK_COMP);
				break;
			case EVENT_ID.NIKKO_PICKED: 
				appMng.dinoPenInterface.AnalyticEventCalled(ApplicationManager.CUSTOM, ApplicationManager.G_FRN_ASS_SEL , ApplicationManager.DIN_CHRG_NIKO , ApplicationManager.EMPTY_STR);
				break;
			case EVENT_ID.TWITCH_PICKED: 
				appMng.dinoPenInterface.AnalyticEventCalled(ApplicationManager.CUSTOM, ApplicationManager.G_FRN_ASS_SEL , ApplicationManager.DIN_CHRG_TWIC , ApplicationManager.EMPTY_STR);
				break;
			case EVENT_ID.SPIKE_PICKED: 
				appMng.dinoPenInterface.AnalyticEventCalled(ApplicationManager.CUSTOM, ApplicationManager.G_FRN_ASS_SEL , ApplicationManager.DIN_CHRG_SPIK , ApplicationManager.EMPTY_STR);
				break;
			case EVENT_ID.REPLAY_TRACK1_CLICK: 
				appMng.dinoPenInterface.AnalyticEventCalled(ApplicationManager.CUSTOM, ApplicationManager.G_LVL_RPLY , ApplicationManager.DIN_CHRG_T01 , ApplicationManager.EMPTY_STR);
				break;
			case EVENT_ID.REPLAY_TRACK2_CLICK: 
				appMng.dinoPenInterface.AnalyticEventCalled(ApplicationManager.CUSTOM, ApplicationManager.G_LVL_RPLY , ApplicationManager.DIN_CHRG_T02 , ApplicationManager.EMPTY_STR);
				break;
			case EVENT_ID.REPLAY_TRACK3_CLICK: 
				appMng.dinoPenInterface.AnalyticEventCalled(ApplicationManager.CUSTOM, ApplicationManager.G_LVL_RPLY , ApplicationManager.DIN_CHRG_T03 , ApplicationManager.EMPTY_STR);
				break;
			case EVENT_ID.TRACK1_RACE_STARTS: 
				appMng.dinoPenInterface.AnalyticEventCalled(ApplicationManager.CUSTOM, ApplicationManager.G_LVL_PLY , ApplicationManager.DIN_CHRG_T01 , ApplicationManager.TASK_STA);
				break;
			case EVENT_ID.TRACK1_RACE_ENDS: 
				appMng.dinoPenInterface.AnalyticEventCalled(ApplicationManager.CUSTOM, ApplicationManager.G_LVL_PLY , ApplicationManager.DIN_CHRG_T01 , ApplicationManager.TASK_COMP);
				break;
			case EVENT_ID.TRACK2_RACE_STARTS: 
				appMng.dinoPenInterface.AnalyticEventCalled(ApplicationManager.CUSTOM, ApplicationManager.G_LVL_PLY , ApplicationManager.DIN_CHRG_T02 , ApplicationManager.TASK_STA);
				break;
			case EVENT_ID.TRACK2_RACE_ENDS: 
				appMng.dinoPenInterface.AnalyticEventCalled(ApplicationManager.CUSTOM, ApplicationManager.G_LVL_PLY , ApplicationManager.DIN_CHRG_T02 , ApplicationManager.TASK_COMP);
				break;
			case EVENT_ID.TRACK3_RACE_STARTS: 
				appMng.dinoPenInterface.AnalyticEventCalled(ApplicationManager.CUSTOM, ApplicationManager.G_LVL_PLY , ApplicationManager.DIN_CHRG_T03 , ApplicationManager.TASK_STA);
				break;
			case EVENT_ID.TRACK3_RACE_ENDS: 
				appMng.dinoPenInterface.AnalyticEventCalled(ApplicationManager.CUSTOM, ApplicationManager.G_LVL_PLY , ApplicationManager.DIN_CHRG_T03 , ApplicationManager.TASK_COMP);
				break;
			}
		}
	}
	
	/// <summary>
	/// This sets the state directly and does not reset the first-pass or done flags that the state
	/// machine relies on.
	/// </summary>
	public void setCurrentState( APPLICATION_STATE state )
	{
		this.currentState = state;
	}
	
	public void SumbitScore(string url, string worldId)
	{
		// The coroutine runs on this persistent object, so it keeps running across scene loads.
		StartCoroutine(GameWebSerivces.GetInstance().SubmitScore(url, worldId));
		
	}
	
	public void GetScore(string worldId)
	{
		StartCoroutine(GameWebSerivces.GetInstance().QueryGetProgress(worldId));
	}
}
