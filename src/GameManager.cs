/*
 * Drives the in-game flow through one static GameManager, keyed on
 * PlayerProfile.profile.profileState. Update first runs CheckStateChange, which acts once on each
 * new state by comparing it with lastState. It then runs OnUpdateState, which polls the current
 * state and moves it forward once loading, help screens or the end-of-race delay are done. OnGUI
 * reapplies control styles through Initialize on every call, draws the loading and help screens,
 * and offers pause during a race. Pausing freezes Time.timeScale and hands control to a Pause
 * component, whose result returns through jobDoneCallBack.
 */
using UnityEngine;

public class GameManager 
{
    /// <summary>
    /// Indices into the controls array; CONTROLS_COUNT is not a control but sizes the array, so a
    /// new control must be added before it.
    /// </summary>
    public enum ControlsEnum
    {
        BACKGROUND,
        BUTTON_PAUSE,
        LABLE_LOADING,
        FULL_SCREEN,
        FULL_SCREEN_MIN,
        CONTROLS_COUNT
    }
   
    /// <summary>
    /// Single shared instance, assigned by the static constructor.
    /// </summary>
    public static GameManager gm;
    
    /// <summary>
    /// True while StartGame has frozen time for loading; CheckStateChange clears it when the level
    /// is ready or the race starts.
    /// </summary>
    private bool gamePaused = false;
    /// <summary>
    /// Set by OnPause; while it is set, Initialize no longer turns showGUI back on. Being static,
    /// it is shared by every instance.
    /// </summary>
    public static bool stopGameUpdate = false;

    /// <summary>
    /// Last profile state acted on by CheckStateChange; starting at GAME_BEFORE_LOADING means the
    /// first different state triggers its handler.
    /// </summary>
    private PlayerProfileState lastState = PlayerProfileState.GAME_BEFORE_LOADING;
    
    /// <summary>
    /// One ControlBase per ControlsEnum value; slots start null and are filled by Reset or
    /// Initialize.
    /// </summary>
    public ControlBase[] controls = new ControlBase[(int)ControlsEnum.CONTROLS_COUNT];
   
    public GUISkin gSkin = null;
    GUIStyle backGroundStyle = new GUIStyle();

    public Texture2D backdrop;
    public bool showGUI = true;
    public bool showGameMenu = false;
    bool isInitialized = false;
    /// <summary>
    /// Time.time at which GAME_ENDED was handled; OnUpdateState waits 4 seconds past it before
    /// showing end-of-race help.
    /// </summary>
    public float gameEndedTime = 0f;
   
    public bool showHelpScreen = true;

 
    Pause pause;
    /// <summary>
    /// Seconds during which the pause button and Escape are ignored; Update counts it down by
    /// Time.deltaTime until it is no longer positive.
    /// </summary>
    public float PauseWait = 0f;

    /// <summary>
    /// Creates the shared instance when the type is first used, before any static member is read.
    /// </summary>
    static GameManager()
    {
        if (gm == null)
        {
            gm = new GameManager();
        }
    }

    /// <summary>
    /// Runs on every OnGUI call. It fills empty control slots, picks the GUI skin, binds styles to
    /// controls by style name, then calls OnReset on each control with its enum name, for example
    /// "BUTTON_PAUSE". The skin from MainMenuGUI_02.mainMenu takes priority over the one on
    /// ApplicationManager; with neither, no styles are rebound.
    /// </summary>
    void Initialize()
    {
        for (int i = 0; i < controls.Length; ++i )
        {
            if (controls[i] == null)
                controls[i] = new ControlBase();

        }

       

        if (MainMenuGUI_02.mainMenu != null)
        {
            gSkin = MainMenuGUI_02.mainMenu.gMainSkinFeb;
            
        }
        else if (ApplicationManager.appMng != null)
        {
            gSkin = ApplicationManager.appMng.gMainSkinFeb;
            
        }
        // The backdrop is applied only when one is assigned; otherwise backGroundStyle keeps its
        // default background.
        if (backdrop != null)
        {
            backGroundStyle.normal.background = backdrop;

        }
        if (gSkin != null)
        {
            foreach (GUIStyle gs in gSkin.customStyles)
            {
                // The pause styles are only picked when appMng is set, since the game mode comes
                // from it.
                if( (ApplicationManager.appMng != null) && ((int)ApplicationManager.appMng.currGameMode == (int)GAME_MODE.DINO_COMBAT) &&(gs.name == "pause_img_dc"))
                {
                    controls[(int)GameManager.ControlsEnum.BUTTON_PAUSE].style = gs;
                }
                if((ApplicationManager.appMng != null) && (ApplicationManager.appMng.currGameMode == GAME_MODE.DINO_FLIGHT) && (gs.name =="pause_img"))
                {
                    controls[(int)GameManager.ControlsEnum.BUTTON_PAUSE].style = gs;
                }
                if ((ApplicationManager.appMng != null) && (ApplicationManager.appMng.currGameMode == GAME_MODE.DINO_ROAR) && (gs.name == "pause_img_dr"))
                {
                    controls[(int)GameManager.ControlsEnum.BUTTON_PAUSE].style = gs;
                }
                // Loading and full-screen styles are matched by name alone, whatever the game
                // mode.
                if(gs.name == "LoadingBG")
                {
                    controls[(int)ControlsEnum.LABLE_LOADING].style = gs;
                }
                if (gs.name == "Button_FullScr_Max")
                {
                    controls[(int)ControlsEnum.FULL_SCREEN].style = gs;
                }
                if (gs.name == "Button_FullScr_Min")
                {
                    controls[(int)ControlsEnum.FULL_SCREEN_MIN].style = gs;
                }
            }
            
            // Once OnPause has set stopGameUpdate, this stops forcing the GUI back on, so a pause
            // keeps it hidden until jobDoneCallBack shows it again.
            if (!stopGameUpdate)
                showGUI = true;
            
        }


        // OnReset runs after styles are bound, so each control sees its final style; the cast
        // relies on index i matching the enum order.
        for (int i = 0; i < controls.Length; i ++ )
        {
            ControlsEnum ce = (ControlsEnum)i;
            controls[i].OnReset(ce.ToString());
        }
    }

    /// <summary>
    /// Sets layout values for each control. BACKGROUND gets the full screen size in pixels, the
    /// pause button gets a per-mode rectangle and text, and the loading and full-screen controls
    /// get fixed values. Slots are created first, so no assignment touches a null entry.
    /// </summary>
    public void Reset()
    {
        for (int i = 0; i < controls.Length; ++i)
        {
            if (controls[i] == null)
                controls[i] = new ControlBase();

        }
        controls[(int)ControlsEnum.BACKGROUND].rectRatio.x = 0;
        controls[(int)ControlsEnum.BACKGROUND].rectRatio.y = 0;

        controls[(int)ControlsEnum.BACKGROUND].rectRatio.width = Screen.width;
        controls[(int)ControlsEnum.BACKGROUND].rectRatio.height = Screen.height;

        // Only the three listed game modes place the pause button; in any other mode, or without
        // an ApplicationManager, its rectangle and text stay as they were.
        if ((ApplicationManager.appMng != null) && ((int)ApplicationManager.appMng.currGameMode == (int)GAME_MODE.DINO_COMBAT))
        {
            controls[(int)ControlsEnum.BUTTON_PAUSE].rectRatio.x = 96.0f;
            controls[(int)ControlsEnum.BUTTON_PAUSE].rectRatio.y = 6.0f;

            controls[(int)ControlsEnum.BUTTON_PAUSE].rectRatio.width = 6.0f;
            controls[(int)ControlsEnum.BUTTON_PAUSE].rectRatio.height = 8.0f;
            // The text is seeded with a fallback and passed by reference, so GetString can replace
            // it with the PAUSE string.
            controls[(int)ControlsEnum.BUTTON_PAUSE].text = "OP";
            TextList.GetString(AppStrings.PAUSE, ref controls[(int)ControlsEnum.BUTTON_PAUSE].text);
        }
        else if ((ApplicationManager.appMng != null) && (ApplicationManager.appMng.currGameMode ==GAME_MODE.DINO_ROAR))
        {
            controls[(int)ControlsEnum.BUTTON_PAUSE].rectRatio.x = 96.0f;
            controls[(int)ControlsEnum.BUTTON_PAUSE].rectRatio.y = 6.0f;

            controls[(int)ControlsEnum.BUTTON_PAUSE].rectRatio.width = 6.0f;
            controls[(int)ControlsEnum.BUTTON_PAUSE].rectRatio.height = 8.0f;
            controls[(int)ControlsEnum.BUTTON_PAUSE].text = "OP";
            TextList.GetString(AppStrings.PAUSE, ref controls[(int)ControlsEnum.BUTTON_PAUSE].text);
        }
        else if ((ApplicationManager.appMng != null) && (ApplicationManager.appMng.currGameMode == GAME_MODE.DINO_FLIGHT))
        {
            controls[(int)ControlsEnum.BUTTON_PAUSE].rectRatio.x = 96.0f;
            controls[(int)ControlsEnum.BUTTON_PAUSE].rectRatio.y = 6.0f;

            // Dino Flight uses a larger button (9 by 10) than Combat and Roar (6 by 8); x and y
            // are the same in all three.
            controls[(int)ControlsEnum.BUTTON_PAUSE].rectRatio.width = 9.0f;
            controls[(int)ControlsEnum.BUTTON_PAUSE].rectRatio.height = 10.0f;
            controls[(int)ControlsEnum.BUTTON_PAUSE].text = "OP";
            TextList.GetString(AppStrings.PAUSE,ref controls[(int)ControlsEnum.BUTTON_PAUSE].text);
        }

        controls[(int)ControlsEnum.LABLE_LOADING].rectRatio.x = 50.0f;
        controls[(int)ControlsEnum.LABLE_LOADING].rectRatio.y = 50.0f;
        controls[(int)ControlsEnum.LABLE_LOADING].rectRatio.width = 100.0f;
        controls[(int)ControlsEnum.LABLE_LOADING].rectRatio.height = 100.0f;
        controls[(int)ControlsEnum.LABLE_LOADING].text = "LOADING.......";

        controls[(int)ControlsEnum.FULL_SCREEN].rectRatio.x = 96.6f;
        controls[(int)ControlsEnum.FULL_SCREEN].rectRatio.y = 95.5f;
        controls[(int)ControlsEnum.FULL_SCREEN].rectRatio.width = 7.5f;
        controls[(int)ControlsEnum.FULL_SCREEN].rectRatio.height = 10.0f;

        // Uses the same rectangle as FULL_SCREEN, so the two buttons occupy the same spot.
        controls[(int)ControlsEnum.FULL_SCREEN_MIN].rectRatio.x = 96.6f;
        controls[(int)ControlsEnum.FULL_SCREEN_MIN].rectRatio.y =95.5f;
        controls[(int)ControlsEnum.FULL_SCREEN_MIN].rectRatio.width = 7.5f;
        controls[(int)ControlsEnum.FULL_SCREEN_MIN].rectRatio.height =10.0f;
    }
    /// <summary>
    /// Calls Reset, which also creates the control slots that Start then enables.
    /// </summary>
    public void Awake()
    {
        Reset();
      
    }

    /// <summary>
    /// Enables every control. Each slot is dereferenced, so Reset or Initialize must have run first
    /// to fill them.
    /// </summary>
    public void Start()
    {     
        for (int i = 0; i < controls.Length; ++i)
        {
            controls[i].enable = true;
        }
        
    }

    /// <summary>
    /// Prefers the current race's level name and falls back to the current track's when the race is
    /// null or its name is empty; returns an empty string when neither has one. For example, a race
    /// name of "" and a track name of "Level1" give "Level1".
    /// </summary>
    public string GetCurrentLevelName()
    {
        string levelName = string.Empty;
        if (PlayerProfile.profile.currRace != null)
        {
            levelName = PlayerProfile.profile.currRace.levelName;
        }
        if (levelName.Length == 0 && PlayerProfile.profile.currTrack != null)
        {
            levelName = PlayerProfile.profile.currTrack.levelName;
        }
        return levelName;
    }

    /// <summary>
    /// Acts once per transition: the handler runs only on the first call that sees profileState
    /// differ from lastState, and lastState is updated before the switch.
    /// </summary>
    public void CheckStateChange()
    {
        if (lastState != PlayerProfile.profile.profileState)
        {
            lastState = PlayerProfile.profile.profileState;
            switch (lastState)
            {
               
                case PlayerProfileState.GAME_LOADING:
                    // If the level cannot be loaded yet, lastState is rewound to
                    // GAME_BEFORE_LOADING, so the next call sees a change again and retries for as
                    // long as the profile stays in GAME_LOADING.
                    if (Application.CanStreamedLevelBeLoaded(GetCurrentLevelName()))
                    {
                        // StartGame is asked to start paused, which freezes time until the level
                        // is ready.
                        StartGame(GetCurrentLevelName(), true);
                    }
                    else
                    {
                        lastState = PlayerProfileState.GAME_BEFORE_LOADING;
                    }
                    break;
                case PlayerProfileState.GAME_AFTER_LOADING:
                    {
                        // Undoes the time freeze set by StartGame now that the level has loaded.
                        Time.timeScale = 1.0f;
                        gamePaused = false;
                        // Analytics events are sent only for the three listed tracks; any other
                        // track value sends nothing. currTrack has to be non-null here.
                        switch(PlayerProfile.profile.currTrack.track)
                        {
                            case TRACK.TRACK_1:
                                ApplicationManager.AnalyticEventCalled(EVENT_ID.TRACK1_LOADED);
                                break;
                            case TRACK.TRACK_2:
                                ApplicationManager.AnalyticEventCalled(EVENT_ID.TRACK2_LOADED);
                                break;
                            case TRACK.TRACK_3:
                                ApplicationManager.AnalyticEventCalled(EVENT_ID.TRACK3_LOADED);
                                break;
                            default:
                                break;
                        }
                                               
                    }
                    break;
                case PlayerProfileState.GAME_IN_PROGRESS:
                    {
                        // Clears only a freeze left by loading; a pause from OnPause does not set
                        // gamePaused, so it is unaffected.
                        if (gamePaused)
                        {
                            Time.timeScale = 1.0f;
                            gamePaused = false;
                        }
                        switch (PlayerProfile.profile.currTrack.track)
                        {
                            case TRACK.TRACK_1:
                                ApplicationManager.AnalyticEventCalled(EVENT_ID.TRACK1_RACE_STARTS);
                                break;
                            case TRACK.TRACK_2:
                                ApplicationManager.AnalyticEventCalled(EVENT_ID.TRACK2_RACE_STARTS);
                                break;
                            case TRACK.TRACK_3:
                                ApplicationManager.AnalyticEventCalled(EVENT_ID.TRACK3_RACE_STARTS);
                                break;
                            default:
                                break;
                        }
                    }
                    break;
                case PlayerProfileState.GAME_ENDED:
                    {
                       
                        if (PlayerHUD.hud != null)
                        {
                            PlayerHUD.hud.HideGUI(true);
                        }

                        // Records the end time only while time is running; with time frozen,
                        // gameEndedTime keeps its earlier value.
                        if (Time.timeScale > 0)
                            gameEndedTime = Time.time;
                       
                        showHelpScreen = false ;
                    }
                    break;
                case PlayerProfileState.GAME_OBJECTIVE_COMPLETED:
                    break;
               }
        }
    }   
    
    /// <summary>
    /// Polls the current profile state on every Update and moves it on once its wait condition
    /// holds. The new state's one-time handling then happens in the next CheckStateChange.
    /// </summary>
    public void OnUpdateState()
    {
        switch (PlayerProfile.profile.profileState)   
        {
                case PlayerProfileState.GAME_LOADING:
                    // Waits until level loading has finished and SetupGame accepts the paused
                    // start, then moves on to GAME_AFTER_LOADING.
                    if (Application.isLoadingLevel == false)
                    {

                        if((SetupGame.setupGame != null ) && SetupGame.setupGame.PauseOnStart(true))
                            PlayerProfile.profile.profileState = PlayerProfileState.GAME_AFTER_LOADING;
                     }
                break;
                case PlayerProfileState.GAME_AFTER_LOADING:
                    showHelpScreen = true;

                // If a race manager exists and its race is past RACE_STARTING, help is hidden and
                // the state stays put; otherwise the state advances once the help screens report
                // done.
                if ((SetupGame.setupGame != null) && (SetupGame.setupGame.rm != null) && (SetupGame.setupGame.rm.raceState != RACE_STATES.RACE_STARTING))
                    {
                        showHelpScreen = false;

                    }
                    else
                    {
                        if (HelpScreeManager.tut.helpProcessDone )
                        {
                            if (SetupGame.setupGame != null)
                                SetupGame.setupGame.PauseOnStart(false);
                            showGUI = true;
                            showGameMenu = true;
                            PlayerProfile.profile.profileState = PlayerProfileState.GAME_IN_PROGRESS;

                        }
                    }
                break;

            case PlayerProfileState.GAME_IN_PROGRESS:
                    break;

            case PlayerProfileState.GAME_ENDED:
                {
                    // Waits 4 seconds of game time after the race ended; for example, with
                    // gameEndedTime 10 this returns until Time.time passes 14.
                    if (gameEndedTime + 4.0f > Time.time)
                    {
                        return;

                    }

                    showHelpScreen = true;
                    // The help manager must itself be in GAME_ENDED and have finished its screens
                    // before an outcome is chosen.
                    if (HelpScreeManager.tut.currState != PlayerProfileState.GAME_ENDED)
                        return;

                    if (HelpScreeManager.tut.helpProcessDone )
                    {
                        // Status flags are checked in order: next level, race again, objective
                        // completed, exit. The first true flag decides; with none set, the race is
                        // evaluated and the main menu is shown.
                        if (PlayerProfile.profile.playerStatus.playNextLeve)
                        {
                            PlayerProfile.profile.UpdateObjective();
                            PlayerProfile.profile.GetNextLevel();
                            // Setting GAME_LOADING makes CheckStateChange start loading the level
                            // chosen by GetNextLevel.
                            PlayerProfile.profile.profileState = PlayerProfileState.GAME_LOADING;
                        }
                        else if (PlayerProfile.profile.playerStatus.raceAgain)
                        {
                            PlayerProfile.profile.UpdateObjective();
                            PlayerProfile.profile.profileState = PlayerProfileState.GAME_LOADING;
                        }
                        else if (PlayerProfile.profile.playerStatus.objectiveCompleted)
                        {
                            // The status is saved into lastPlayerStatus only when the
                            // ApplicationManager's dinoPenInterface reports bLoginCallBack.
                            if (ApplicationManager.appMng != null && ApplicationManager.appMng.dinoPenInterface !=null && ApplicationManager.appMng.dinoPenInterface.bLoginCallBack)
                            {
                                PlayerProfile.profile.lastPlayerStatus.Copy(PlayerProfile.profile.playerStatus);
                            }
                            PlayerProfile.profile.profileState = PlayerProfileState.GAME_OBJECTIVE_COMPLETED;
                        }
                        else if (PlayerProfile.profile.playerStatus.exitRace)
                        {
                            PlayerProfile.profile.profileState = PlayerProfileState.GAME_BEFORE_LOADING;
                            ApplicationManager.appMng.ShowMainMenu();
                        }
                        else
                        {
                            PlayerProfile.profile.profileState = PlayerProfileState.GAME_BEFORE_LOADING;
                            PlayerProfile.profile.EvaluateCurrentRace();
                            ApplicationManager.appMng.ShowMainMenu();
                            
                        }
                        
                    }
                }   break;
        
            // Once the objective help is done, progress is updated and evaluated before the main
            // menu is shown and the state returns to pre-loading.
            case PlayerProfileState.GAME_OBJECTIVE_COMPLETED:
                {
                   if(HelpScreeManager.tut.helpProcessDone )
                    {
                        PlayerProfile.profile.UpdateObjective();
                        PlayerProfile.profile.EvaluateCurrentRace();
                        ApplicationManager.appMng.ShowMainMenu();
                        PlayerProfile.profile.profileState = PlayerProfileState.GAME_BEFORE_LOADING;
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Loads the named level and sends a track analytics event when the name matches the current
    /// track's level. With startPaused, time is frozen and gamePaused is set.
    /// </summary>
    void StartGame(string gameName, bool startPaused)
    {
        if (PlayerProfile.profile != null && PlayerProfile.profile.currTrack.levelName == gameName)
        {
            switch (PlayerProfile.profile.currTrack.track)
            {
                case TRACK.TRACK_1:
                    ApplicationManager.AnalyticEventCalled(EVENT_ID.TRACK1_STARTED_LOAD);
                    break;
                case TRACK.TRACK_2:
                    ApplicationManager.AnalyticEventCalled(EVENT_ID.TRACK2_STARTED_LOAD);
                    break;
                case TRACK.TRACK_3:
                    ApplicationManager.AnalyticEventCalled(EVENT_ID.TRACK3_STARTED_LOAD);
                    break;
                default:
                    break;
            }
        }
        Application.LoadLevel(gameName);
        if (startPaused)
        {
            Time.timeScale = 0.0f;
            gamePaused = true;
        }
        // The status is copied before Reset, so the previous run's results survive in
        // lastPlayerStatus.
        if (PlayerProfile.profile != null)
        {
            PlayerProfile.profile.lastPlayerStatus.Copy(PlayerProfile.profile.playerStatus);
            PlayerProfile.profile.playerStatus.Reset();
        }
    }

    /// <summary>
    /// Order matters: CheckStateChange handles a new state before OnUpdateState polls it, so a
    /// transition made by OnUpdateState is acted on in the next call.
    /// </summary>
    public void Update()
    {        
                 
        CheckStateChange();
        OnUpdateState();
        if (PauseWait > 0)
            PauseWait -= Time.deltaTime;
    }

   
    /// <summary>
    /// Receives the Pause component's result. BACK or OK resumes time and shows the GUI and HUD
    /// again; EXIT reports the game as completed. Results from any object other than a Pause are
    /// ignored.
    /// </summary>
    public void jobDoneCallBack(MonoBehaviour obj, GUI_RESULT result)
    {
        // if come from Pause Screen no need to display again 
        if (obj is Pause)
        {
            pause.enabled = false;
            // resume game 
            if (result == GUI_RESULT.BACK || result == GUI_RESULT.OK)
            {
                showGUI = true;
                Time.timeScale = 1.0f;
                if (PlayerHUD.hud != null)
                {
                    PlayerHUD.hud.HideGUI(false);
                }
            }
            else if (result == GUI_RESULT.EXIT)
            {
                if (PlayerProfile.profile != null)
                {
                    PlayerProfile.profile.OnGameCompleted();
                }
            }
            return;
        }
        
    }
   
    /// <summary>
    /// On first use, finds or adds a Pause component on the ApplicationManager's object and hooks
    /// jobDoneCallBack to it. When a Pause is available, it is shown, time is frozen and the GUI
    /// and player HUD are hidden; without an ApplicationManager nothing happens.
    /// </summary>
    void OnPause()
    {
  
        if (pause == null&& ApplicationManager.appMng !=null)
        {
            pause = ApplicationManager.appMng.gameObject.GetComponent<Pause>();

             if (pause == null)
             {
                
                 pause =ApplicationManager.appMng.gameObject.AddComponent<Pause>();                 
            
              }
            if (pause != null)
            {
                pause.jobDoneDel = jobDoneCallBack;
            }
       }
        if (pause != null)
        {
            stopGameUpdate = true;
            pause.OnEnable();

            // pause game 
            Time.timeScale = 0.0f;
            showGUI = false;
            if (PlayerHUD.hud != null)
            {
                PlayerHUD.hud.HideGUI(true);
            }
        }


    }
    /// <summary>
    /// Per GUI pass, styles are reapplied, state changes are handled and the skin is set. The
    /// loading screen is drawn while loading and the help screen whenever enabled. Pause via button
    /// or Escape works only while showGUI and showGameMenu are set, the race is in progress and
    /// PauseWait has run out.
    /// </summary>
    public void OnGUI()
    {
        Initialize();
        CheckStateChange();
        if (gSkin != null)
        {
            GUI.skin = gSkin;

        }

        
        if (PlayerProfile.profile.profileState == PlayerProfileState.GAME_LOADING)
        {
            HelpScreeManager.tut.ShowLoadingScreen();
        }
        if (showHelpScreen)
            HelpScreeManager.tut.OnGUI();


        if ((showGUI) && showGameMenu)
        {
            if (PlayerProfile.profile.profileState == PlayerProfileState.GAME_IN_PROGRESS && PauseWait<= 0)
            {
                
                if (controls[(int)ControlsEnum.BUTTON_PAUSE].DisplayButtonStyle())
                {
                    OnPause();
                }
                // Escape opens the same pause as the button.
                if (Input.GetKeyDown(KeyCode.Escape))
                    OnPause();
            }
        }

        if (ApplicationManager.appMng != null)
        {
            ApplicationManager.appMng.DisplayHelpString();
        }
       

    }

    

    

}

/// <summary>
/// Pairs a spawned GameObject with its ParticleSystem; set gObject first, then call init to look up
/// the component.
/// </summary>
public class ParticleInstance
{
    public ParticleSystem particle;
    public GameObject gObject;
    public ParticleInstance()
    {
        particle= null;
        gObject= null;
    }
    public void init()
    {
        particle = gObject.GetComponent<ParticleSystem>();
    }
}
