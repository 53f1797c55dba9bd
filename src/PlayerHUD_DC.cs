/*
 * Draws a racing HUD with Unity's immediate-mode GUI, holding every element in the controls array
 * at the slots named by the index constants. Reset assigns ratio layouts and localised text, and
 * Initialize turns them into screen rects and caches the minimap geometry. Start binds skin custom
 * styles to elements by name. Each frame, Update reads the avatar controller set by
 * UpdateProperties to refresh gems, position, friend assist, lap, time, minimap crop and racer
 * markers. OnGUI draws the handler for the race state last passed to OnStateChanged, and
 * OnDisplayProcessDone reports when that state's display has finished.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PlayerHUD_DC : PlayerHUD 
{

    /// <summary>
    /// Each index is the previous one plus one, so the slots run FRIEND_ASSIST_IMAGE = 0 through
    /// BOX_FULL_SCREEN = 21 and CONTROLS_COUNT = 22; inserting a constant shifts every later slot
    /// and the array size with it.
    /// </summary>
    const int FRIEND_ASSIST_IMAGE = 0;
    const int FRIEND_ASSIST_LABLE = FRIEND_ASSIST_IMAGE + 1;
    const int GEMS_COUNT = FRIEND_ASSIST_LABLE + 1;
    const int GEM_IMAGE = GEMS_COUNT + 1;
    const int LABLE_TIME_RECORD = GEM_IMAGE + 1;
    const int LABLE_TIME_CURRENT = LABLE_TIME_RECORD + 1;
    const int BUTTON_PAUSE = LABLE_TIME_CURRENT + 1;
    const int RACE_POSITIONS = BUTTON_PAUSE + 1;
    const int LABLE_LAP = RACE_POSITIONS + 1;
    const int MINI_MAP = LABLE_LAP + 1;
    /// <summary>
    /// MINI_MAP_PLAYER0..4 (slots 10 to 14) are a contiguous range that the loops walk with &lt;=,
    /// so at most five racer markers exist.
    /// </summary>
    const int MINI_MAP_PLAYER0 = MINI_MAP + 1;
    const int MINI_MAP_PLAYER1 = MINI_MAP_PLAYER0 + 1;
    const int MINI_MAP_PLAYER2 = MINI_MAP_PLAYER1 + 1;
    const int MINI_MAP_PLAYER3 = MINI_MAP_PLAYER2 + 1;
    const int MINI_MAP_PLAYER4 = MINI_MAP_PLAYER3 + 1;

    const int LABLE_WRONG_DIR = MINI_MAP_PLAYER4 + 1;
    const int BOX_RECORD = LABLE_WRONG_DIR + 1;
    const int BOX_TIME = BOX_RECORD + 1;
    const int BOX_LAP = BOX_TIME + 1;
    const int BOX_RACE_POS = BOX_LAP + 1;
    const int BOX_GEM_BG = BOX_RACE_POS + 1;
    const int BOX_FULL_SCREEN = BOX_GEM_BG + 1;

    const int CONTROLS_COUNT = BOX_FULL_SCREEN + 1;
    
    /// <summary>
    /// Found in Start on the same GameObject; OnGUI draws nothing while this is null.
    /// </summary>
    RaceManager rm;
    /// <summary>
    /// Set only by UpdateProperties; while it is null, Update skips all avatar-driven refreshes but
    /// still places minimap markers.
    /// </summary>
    Controller avatar;
    public GUISkin gSkin;
    public Texture2D backdrop;
    public Font defaultFont;

    private bool showGUI = true;

    private ParticleManager particleMgr;
    /// <summary>
    /// These placeholders stay on screen until Start formats a valid best time or Update formats
    /// the running time.
    /// </summary>
    private string recordTimeStr = "--:--:--";
    private string currentTimeStr = "--:--:--";
    
    private GUIStyle backGroundStyle = new GUIStyle();
    public ControlBase backGround = new ControlBase();

    public ControlBase[] controls = new ControlBase[CONTROLS_COUNT];

    /// <summary>
    /// Indexed by the PICKUPS value cast to int: Start fills slot 0 (crystal), 1, 2, 3 and 5 (empty
    /// pickup), and Update uses slot 5 when the value is 0.
    /// </summary>
    private GUIStyle[] pickUpsStyles = new GUIStyle[6];
    /// <summary>
    /// Slot n holds the style for finishing place n+1, filled from the skin styles "1st" to "6th".
    /// </summary>
    private GUIStyle[] racePosStyles = new GUIStyle[6];
    private Texture2D friendAssistTex;
    public Texture2D spikeTex;
    public Texture2D nicoTex;
    public Texture2D twichTex;
    public Texture2D crystalTex;
    public Texture2D miniMapTex;
    public Texture2D avatarTex;
    public Texture2D enemyTex;
    public Texture2D mapMaskTex;

    /// <summary>
    /// Lap n (1 to 3) uses slot n-1.
    /// </summary>
    private GUIStyle[] lapNOStyles = new GUIStyle[3];
    /// <summary>
    /// One minimap background per track; Start picks the one matching the profile's current track.
    /// </summary>
    private GUIStyle[] trackStyles = new GUIStyle[3];

	/// <summary>
	/// Each marker style starts as an empty GUIStyle and is replaced only if the skin has a style
	/// with the matching "Crc_" name.
	/// </summary>
	private GUIStyle GALLIMIMUS_CrcStyle = new GUIStyle();
	private GUIStyle STEGOSAURUS_CrcStyle = new GUIStyle();
	private GUIStyle VICO_CrcStyle = new GUIStyle();
	private GUIStyle BABY_TREX_CrcStyle = new GUIStyle();
	private GUIStyle TRICERATOPS_CrcStyle = new GUIStyle();
	private GUIStyle MAX_CrcStyle = new GUIStyle();
	private GUIStyle LEENA_CrcStyle = new GUIStyle();
	private GUIStyle SHADOW_MASTER_CrcStyle = new GUIStyle();
	private GUIStyle QUEEN_FELEENA_CrcStyle = new GUIStyle();
	private GUIStyle RED_CIRCLE_CrcStyle = new GUIStyle();

    private Texture2D mapDrawTex;
    /// <summary>
    /// World extent on the x and z axes, used to turn world positions into 0..1 map coordinates.
    /// </summary>
    public float terrainWidth = 800;
    public float terrainHeight = 800;
    public bool rotateMap = true;
    public int laps=0;
    public int Gems = 0;
    /// <summary>
    /// Set in Start to 2 when the screen is wider than 1500 pixels and to 1 otherwise, then
    /// multiplies localised font sizes.
    /// </summary>
    private int fontamplifier;
    public string lapString = string.Empty;
    public int totalLaps = 3;
    private ControlBase startingText = new ControlBase();
    private float stateStartTime;
    bool stateJustchanged = true;
    public Texture2D blackTexture;
    public float angle = 0f;
    /// <summary>
    /// The countdown starts at 4 and steps down once per eachNumberDuration seconds, so the first
    /// number shown is 3.
    /// </summary>
    int startingCount = 4;
    float eachNumberDuration = 1f;
    /// <summary>
    /// Full-screen black alpha for the WAITING_FOR_START fade; it falls from 1 and the state counts
    /// as done at fadeCutOff.
    /// </summary>
    public float alphaFadeValue = 1f;
    public float fadeInMultiplier = 0.1f;
    public float fadeCutOff = 0.5f;
    private RACE_STATES currState;
    /// <summary>
    /// Slot of the local avatar's marker; it is drawn after the others so it sits on top.
    /// </summary>
    int avatarIndex = 0;
    int plyImgWidth;
    int plyImgHeight;
    public Vector2 pivot = new Vector2();
    float lastTimeScale = 1f;
    /// <summary>
    /// Defaults only; Initialize overwrites these with the MINI_MAP control's rect.
    /// </summary>
    float mapWidth = 400f;
    float mapHeight = 400f;
    float mapX = 800f;
    float mapY = 600f;
    /// <summary>
    /// Fraction of the map texture shown on each axis (0.2 shows a 20% by 20% window); imgCropX and
    /// imgCropY are that window's lower corner in texture coordinates.
    /// </summary>
    public float imgCrop = 0.2f;
    public float imgCropX = 0f;
    public float imgCropY = 0f;
    /// <summary>
    /// mapCropRect is the visible window in texture coordinates, and mapActiveRect is the same
    /// window in world units.
    /// </summary>
    Rect mapCropRect = new Rect(0f, 0f, 0.5f, 0.5f);
    Rect mapActiveRect = new Rect(0f, 0f,2000f,2000f);
    private bool isInWrongDirection = false;
    private bool lastWrongDirection = false;
    private float wrongDirStartTime;
    /// <summary>
    /// Together with racePosChangeDelay, this allows the position badge to change at most once per
    /// second.
    /// </summary>
    private float racePosChangeTime;
    private int lastRacePos = -1;
    private float racePosChangeDelay = 1f;
    PICKUPS currFriend = PICKUPS.NONE;
    private PICKUPS lastFriend;

    /// <summary>
    /// A change in Gems starts a loopDuration-long animation of the gem icon; indexStartTime drives
    /// the frame choice.
    /// </summary>
    private int lastGems = 0;
    private float loopStartTime;
    private float loopDuration = 1f;
    private float indexStartTime;


    public float gammaValue;
    float lastGammaValue;

    /// <summary>
    /// Takes the DinoChargeController from the avatar's dino; if either reference is missing, the
    /// previous avatar is kept.
    /// </summary>
    public override void UpdateProperties(SetupGame setupGame)
    {
        if (setupGame.avatarAndDino != null && setupGame.avatarAndDino.dino != null) 
        {
            avatar = setupGame.avatarAndDino.dino.GetComponent<DinoChargeController>();
        }
    }

    /// <summary>
    /// Runs from Awake, Start and every RACE_RUNNING OnGUI pass, so rects follow the current
    /// screen. The map and marker sizes are read only after the map's OnReset, so they match its
    /// current rect. Markers and BOX_FULL_SCREEN are not reset here.
    /// </summary>
    private void Initialize() 
    {
        if (backdrop != null) 
        {
            backGroundStyle.normal.background = backdrop;
        }

        controls[FRIEND_ASSIST_IMAGE].OnReset( "Friend assist image");
        controls[FRIEND_ASSIST_LABLE].OnReset( "Friend assist lable");
        controls[GEMS_COUNT].OnReset("Crystal count");
        controls[GEM_IMAGE].OnReset("Crystal Image");
        controls[LABLE_TIME_RECORD].OnReset("Record Time");
        controls[LABLE_TIME_CURRENT].OnReset("Current Time");
        controls[BUTTON_PAUSE].OnReset("Pause");
        controls[RACE_POSITIONS].OnReset("Positions");
        controls[LABLE_LAP].OnReset("Lap");
        controls[MINI_MAP].OnReset("Map");

        controls[BOX_RECORD].OnReset("Box Record");
        controls[BOX_TIME].OnReset("Box Time");
        controls[BOX_LAP].OnReset("Box Lap");
        controls[BOX_RACE_POS].OnReset("RacePos");
        controls[BOX_GEM_BG].OnReset("GemBG");

        mapWidth = controls[MINI_MAP].rect.width;
        mapHeight = controls[MINI_MAP].rect.height;
        mapX = controls[MINI_MAP].rect.x;
        mapY = controls[MINI_MAP].rect.y;

        plyImgWidth = (int)controls[MINI_MAP_PLAYER0].rect.width;
        plyImgHeight = (int)controls[MINI_MAP_PLAYER0].rect.height;

        controls[LABLE_WRONG_DIR].OnReset("Going In Wrong Direction");

        showGUI = true;
    }

    /// <summary>
    /// Unity also calls Reset in the editor when the component is added or reset, and Awake calls
    /// it before Initialize, so ratios and text exist before rects are derived.
    /// </summary>
    private void Reset()
    {
        //Friend Asist
        controls[FRIEND_ASSIST_IMAGE].rectRatio.x = 8;
        controls[FRIEND_ASSIST_IMAGE].rectRatio.y = 50f;
        controls[FRIEND_ASSIST_IMAGE].rectRatio.width = 14;
        controls[FRIEND_ASSIST_IMAGE].rectRatio.height = 18.5f;

        controls[FRIEND_ASSIST_LABLE].rectRatio.x = 12;
        controls[FRIEND_ASSIST_LABLE].rectRatio.y = 5f;
        controls[FRIEND_ASSIST_LABLE].rectRatio.width = 10;
        controls[FRIEND_ASSIST_LABLE].rectRatio.height = 5;

        // Writes the localised string into the control's text through the ref argument.
        TextList.GetString(AppStrings.FRIEND_ASSIST, ref controls[FRIEND_ASSIST_LABLE].text);

        //Collectables count
        controls[GEMS_COUNT].rectRatio.x = 52f;
        controls[GEMS_COUNT].rectRatio.y = 6.5f;
        controls[GEMS_COUNT].rectRatio.width = 10;
        controls[GEMS_COUNT].rectRatio.height = 5;

        controls[GEM_IMAGE].rectRatio.x = 42;
        controls[GEM_IMAGE].rectRatio.y = 7f;
        controls[GEM_IMAGE].rectRatio.width = 9;
        controls[GEM_IMAGE].rectRatio.height = 13;

        //Lable Time
        controls[LABLE_TIME_RECORD].rectRatio.x = 93.5f;
        controls[LABLE_TIME_RECORD].rectRatio.y = 6f;
        controls[LABLE_TIME_RECORD].rectRatio.width = 25f;
        controls[LABLE_TIME_RECORD].rectRatio.height = 5f;
        TextList.GetString(AppStrings.RECORD_TIME, ref controls[LABLE_TIME_RECORD].text);

        controls[LABLE_TIME_CURRENT].rectRatio.x = 93.5f;
        controls[LABLE_TIME_CURRENT].rectRatio.y = 11f;
        controls[LABLE_TIME_CURRENT].rectRatio.width = 25;
        controls[LABLE_TIME_CURRENT].rectRatio.height = 5;
        TextList.GetString(AppStrings.CURRENT_TIME, ref controls[LABLE_TIME_CURRENT].text);

        controls[BUTTON_PAUSE].rectRatio.x = 95;
        controls[BUTTON_PAUSE].rectRatio.y = 5;
        controls[BUTTON_PAUSE].rectRatio.width = 8;
        controls[BUTTON_PAUSE].rectRatio.height = 5;
        TextList.GetString(AppStrings.PAUSE, ref controls[BUTTON_PAUSE].text);

        controls[RACE_POSITIONS].rectRatio.x = 3;
        controls[RACE_POSITIONS].rectRatio.y = 3;
        controls[RACE_POSITIONS].rectRatio.width = 5f;
        controls[RACE_POSITIONS].rectRatio.height = 5f;

        //Lable Lap
        controls[LABLE_LAP].rectRatio.x = 19.4f;
        controls[LABLE_LAP].rectRatio.y = 93.6f;
        controls[LABLE_LAP].rectRatio.width = 10;
        controls[LABLE_LAP].rectRatio.height = 10.6f;
        TextList.GetString(AppStrings.LAPS, ref controls[LABLE_LAP].text);
        // Keeps the localised prefix so Update can rebuild the lap text every frame.
        lapString = controls[LABLE_LAP].text;

        //MiniMap
        controls[MINI_MAP].rectRatio.x = 89f;
        controls[MINI_MAP].rectRatio.y = 80f;
        controls[MINI_MAP].rectRatio.width = 25.5f;
        controls[MINI_MAP].rectRatio.height = 38f;

        // Markers use fixed 45 by 45 pixel rects instead of ratio layout; Update sets their x and
        // y.
        for (int i = MINI_MAP_PLAYER0; i <= MINI_MAP_PLAYER4; i++) 
        {    
	        controls[i].rect.width = 45f;
	        controls[i].rect.height = 45f;
	        controls[i].useRation = false;
        }
        
        //Wrong Direction
        controls[LABLE_WRONG_DIR].rectRatio.x = 52f;
        controls[LABLE_WRONG_DIR].rectRatio.y = 50f;
        controls[LABLE_WRONG_DIR].rectRatio.width = 40;
        controls[LABLE_WRONG_DIR].rectRatio.height = 30;
        string wrongDir = string.Empty;
        TextList.GetString(AppStrings.MSG_WRONG_DIR, ref wrongDir);
        controls[LABLE_WRONG_DIR].text = wrongDir;

        controls[BOX_RECORD].rectRatio.x = 73.6f;
        controls[BOX_RECORD].rectRatio.y = 5.5f;
        controls[BOX_RECORD].rectRatio.width = 14f;
        controls[BOX_RECORD].rectRatio.height = 8.5f;

        controls[BOX_TIME].rectRatio.x = 73.6f;
        controls[BOX_TIME].rectRatio.y = 12f;
        controls[BOX_TIME].rectRatio.width = 14f;
        controls[BOX_TIME].rectRatio.height = 8.5f;

        controls[BOX_LAP].rectRatio.x = 8f;
        controls[BOX_LAP].rectRatio.y = 93.5f;
        controls[BOX_LAP].rectRatio.width = 14f;
        controls[BOX_LAP].rectRatio.height = 8.5f;

        controls[BOX_RACE_POS].rectRatio.x = 11f;
        controls[BOX_RACE_POS].rectRatio.y = 16.2f;
        controls[BOX_RACE_POS].rectRatio.width = 24f;
        controls[BOX_RACE_POS].rectRatio.height = 34f;

        controls[BOX_GEM_BG].rectRatio.x = 44.52f;
        controls[BOX_GEM_BG].rectRatio.y = 5.2f;
        controls[BOX_GEM_BG].rectRatio.width = 18.54f;
        controls[BOX_GEM_BG].rectRatio.height = 15.2f;

        //FullScreen
        controls[FRIEND_ASSIST_LABLE].rectRatio.x = 50f;
        controls[FRIEND_ASSIST_LABLE].rectRatio.y = 13.24f;
        controls[FRIEND_ASSIST_LABLE].rectRatio.width = 100;
        controls[FRIEND_ASSIST_LABLE].rectRatio.height = 25.2f;
        
    }

    /// <summary>
    /// Stores this instance in the shared hud reference before any other setup runs.
    /// </summary>
    void Awake() 
    {
        hud = this;
        TextList.Initialize();
        Reset();
        Initialize();
    }

    void Start() 
    {

        // Font sizes are doubled on screens wider than 1500 pixels.
        if(Screen.width>1500){
			fontamplifier=2;
		}
		else{
			fontamplifier=1;
		}
        hud = this;
        Initialize();

        // Enables every element, then hides the markers until Update finds each one inside the
        // visible map window.
        for (int i = 0; i < controls.Length; i++) 
        {
            controls[i].enable = true;
        }

        for (int i = MINI_MAP_PLAYER0; i <= MINI_MAP_PLAYER4; i++)
        {
            controls[i].enable = false;
        }

        // The HUD shows only when a RaceManager sits on the same GameObject; this overrides the
        // true set by Initialize.
        rm = GetComponent<RaceManager>();
        showGUI = (rm != null);

        alphaFadeValue = 1f;
        
        // Each skin style name is tested against every known name, so one style can feed several
        // elements, and a repeated name lets the last match win. GUIStyle is a reference type, so
        // elements given the same match share one object. Fonts set later on one time label affect
        // the other. Frames written into GEM_IMAGE's style also change pickUpsStyles[0].
        if (gSkin != null) 
        {
            GUIStyle temp;
            for (int i = 0; i < gSkin.customStyles.Length; i++) 
            {
                temp = gSkin.customStyles[i];
                if(temp.name == "testBG")
                {
                    backGround.style = temp;
                }
                
                if (temp.name == "crystal_img")
                {
                    pickUpsStyles[0] = temp;
                }
                if (temp.name == "crystal_img")
                {
                    controls[GEM_IMAGE].style = temp;
                }

                if (temp.name == "Spike_img")
                {
                    pickUpsStyles[1] = temp;
                }
                if (temp.name == "Nico_img")
                {
                    pickUpsStyles[3] = temp;
                }
                if (temp.name == "Twich_img")
                {
                    pickUpsStyles[2] = temp;
                }
                if (temp.name == "emptyPickup_img")
                {
                    pickUpsStyles[5] = temp;
                }

                if (temp.name == "1st") 
                {
                    racePosStyles[0] = temp;
                }
                if (temp.name == "2nd") 
                {
                    racePosStyles[1] = temp;
                }
                if (temp.name == "3rd") 
                {
                    racePosStyles[2] = temp;
                }
                if (temp.name == "4th") 
                {
                    racePosStyles[3] = temp;
                }
                if (temp.name == "5th") 
                {
                    racePosStyles[4] = temp;
                }
                if (temp.name == "6th") 
                {
                    racePosStyles[5] = temp;
                }

                if (temp.name == "lap1")
                {
                    lapNOStyles[0] = temp;
                }
                if (temp.name == "lap2")
                {
                    lapNOStyles[1] = temp;
                }
                if (temp.name == "lap3")
                {
                    lapNOStyles[2] = temp;
                }
                
                
                //StripsStesFOrBoxes
                if (temp.name == "stripLap")
                {
					controls[BOX_LAP].style = temp;
                }
                if (temp.name == "stripRecord")
                {
					controls[BOX_RECORD].style = temp;
                }
                if (temp.name == "stripTime")
                {
					controls[BOX_TIME].style = temp;
                }
                if (temp.name == "Track01")
                {
                    trackStyles[0] = temp;
                }
                if (temp.name == "Track02")
                {
                    trackStyles[1] = temp;
                }
                if (temp.name == "Track03")
                {
                    trackStyles[2] = temp;
                }

                if (temp.name == "font_time")
                {
                    controls[LABLE_TIME_RECORD].style = temp;
                }
                if (temp.name == "font_time")
                {
                    controls[LABLE_TIME_CURRENT].style = temp;
                }
                if (temp.name == "font_number")
                {
                    controls[GEMS_COUNT].style = temp;
                }

                if (temp.name == "Crc_gallimimus")
                {
                    GALLIMIMUS_CrcStyle = temp;
                }
                if (temp.name == "Crc_stegosaurus")
                {
                    STEGOSAURUS_CrcStyle = temp;
                }
                if (temp.name == "Crc_vico")
                {
                    VICO_CrcStyle = temp;
                }
                if (temp.name == "Crc_youngTrex")
                {
                    BABY_TREX_CrcStyle = temp;
                }
                if (temp.name == "Crc_Triceratop")
                {
                    TRICERATOPS_CrcStyle = temp;
                }
                if (temp.name == "Crc_max")
                {
                    MAX_CrcStyle = temp;
                }
                if (temp.name == "Crc_leena")
                {
                    LEENA_CrcStyle = temp;
                }
                if (temp.name == "Crc_shadowMaster")
                {
                    SHADOW_MASTER_CrcStyle = temp;
                }
                if (temp.name == "Crc_quanfeleena")
                {
                    QUEEN_FELEENA_CrcStyle = temp;
                }
                if (temp.name == "Crc_redcircle")
                {
                    RED_CIRCLE_CrcStyle = temp;
                }
                
                if (temp.name == "gemBG") 
                {
                    controls[BOX_GEM_BG].style = temp;
                }

                if (temp.name == "wrongDir")
                {
                    controls[LABLE_WRONG_DIR].style = temp;
                }

                if (temp.name == "hud_new_bg")
                {
	                controls[FRIEND_ASSIST_LABLE].style = temp;
                }
                
            }
            // An unknown track keeps the map's current style; with no profile or no current track,
            // the first track style is used.
            if (PlayerProfile.profile != null && PlayerProfile.profile.currTrack != null)
            {
                switch (PlayerProfile.profile.currTrack.track)
                {
                    case TRACK.TRACK_1:
                        if (trackStyles[0] != null)
                        {   controls[MINI_MAP].style = trackStyles[0];}
                        break;
                    case TRACK.TRACK_2:
                        if (trackStyles[1] != null)
                        { controls[MINI_MAP].style = trackStyles[1]; }
                        break;
                    case TRACK.TRACK_3:
			            if (trackStyles[2] != null)
                        { controls[MINI_MAP].style = trackStyles[2];}
                        break;
                }
                float bestTime = PlayerProfile.profile.currTrack.GetBestTime();
                // Only a best time above zero and below MAX_GAME_TIME is shown; otherwise the
                // placeholder stays.
                if (bestTime > 0f && bestTime < ApplicationManager.MAX_GAME_TIME)
                {
                    // Example: 125.5 gives minutes (int)(2.09) = 2 and seconds 5.5, formatted as
                    // "02:05.50".
                    float seconds = bestTime % 60f;
                    float minutes = (int)(bestTime / 60f);
                    recordTimeStr = minutes.ToString("00") + ":" + seconds.ToString("00.00");
                }    
            }
            else
            {
                if(trackStyles[0]!=null)
                 controls[MINI_MAP].style = trackStyles[0];
            }
            
           
        }

	// Language codes 1, 17 and 36 switch the three numeric labels to the localised font at 35
	// points, or 70 on wide screens. Other languages keep the skin's font size.
	if(LanguageSelection.getlanguage()==1||LanguageSelection.getlanguage()==17){
		controls[GEMS_COUNT].style.font=fonttest.localised_fontmedium;
		controls[LABLE_TIME_RECORD].style.font=fonttest.localised_fontmedium;
		controls[LABLE_TIME_CURRENT].style.font=fonttest.localised_fontmedium;
		controls[GEMS_COUNT].style.fontSize=35*fontamplifier;
		controls[LABLE_TIME_RECORD].style.fontSize=35*fontamplifier;
		controls[LABLE_TIME_CURRENT].style.fontSize=35*fontamplifier;
	}
	else if(LanguageSelection.getlanguage()==36){
		controls[GEMS_COUNT].style.font=fonttest.localised_fontmedium;
		controls[LABLE_TIME_RECORD].style.font=fonttest.localised_fontmedium;
		controls[LABLE_TIME_CURRENT].style.font=fonttest.localised_fontmedium;
		controls[GEMS_COUNT].style.fontSize=35*fontamplifier;
		controls[LABLE_TIME_RECORD].style.fontSize=35*fontamplifier;
		controls[LABLE_TIME_CURRENT].style.fontSize=35*fontamplifier;
	}
	else{
		controls[GEMS_COUNT].style.font=fonttest.fontmedium;
		controls[LABLE_TIME_RECORD].style.font=fonttest.fontmedium;
		controls[LABLE_TIME_CURRENT].style.font=fonttest.fontmedium;
	}

        // GameObject.Find returns null when no object has this name, and the GetComponent call on
        // null then throws.
        particleMgr = GameObject.Find("ParticleManager").GetComponent<ParticleManager>();

    }

    void OnGUI_RaceSetup() { }
    /// <summary>
    /// The alpha drops by deltaTime times fadeInMultiplier on every OnGUI call. Unity calls OnGUI
    /// several times per frame, so the fade counts calls, not frames. With the defaults, 0.5 of
    /// alpha must go at 0.1 per summed second before fadeCutOff marks the state done. Without a
    /// black texture, the state is done at once.
    /// </summary>
    void OnGUI_WaitingForStart()
    {
        if (blackTexture != null)
        {
            alphaFadeValue -= Mathf.Clamp01(Time.deltaTime * fadeInMultiplier);
            GUI.color = new Color(0, 0, 0, alphaFadeValue);
            GUI.DrawTexture(new Rect(0f, 0f,Screen.width, Screen.height) , blackTexture);
            stateDisplayDone = alphaFadeValue <= fadeCutOff;
        }
        else
        {
            stateDisplayDone = true;
        }
        
    }

    void OnGUI_RaceStarting() 
    {
        // While paused, nothing advances and stateStartTime is not moved, so the first check after
        // resuming can fire a number at once.
        if(pauseRaceStart)
            return;

        // On the first pass after a state change, the timer and count restart.
        if (stateJustchanged)
        {
            stateStartTime = Time.time;
            startingCount = 4;
            startingText.rectRatio.x = startingText.rectRatio.y = 50f;
            startingText.OnReset(startingCount.ToString());
            stateJustchanged = false;
        }

        MessageProperties msgProp = new MessageProperties();

        // Each elapsed eachNumberDuration sends the next message. Starting at 4, the messages go
        // 3, 2, 1 and then the localised "go" text at 0, which is when stateDisplayDone becomes
        // true, about four seconds in.
        if (stateStartTime + eachNumberDuration < Time.time)
        {
            startingCount--;
            msgProp.msg = startingCount.ToString();
            
            if (startingCount == 0) 
            {
                TextList.GetString(AppStrings.MSG_GO, ref msgProp.msg);
            }

            msgProp.endFntSize = 100;
            msgProp.displayTime = 3f;
            if (ApplicationManager.appMng != null && ApplicationManager.appMng.textDisplay != null)
            {
                ApplicationManager.appMng.textDisplay.displayMessage(msgProp);
            }

            stateDisplayDone = startingCount < 1;
            
            stateStartTime = Time.time;
        }
    }

    /// <summary>
    /// Clones the prefab and parents it to the main camera, 5 units straight ahead.
    /// </summary>
    public void DisplayEffect(GameObject obj)
    {
        if (obj != null) 
        {
            GameObject hudEff = (GameObject)Instantiate(obj);
            if (hudEff != null) 
            {
                hudEff.transform.parent = Camera.mainCamera.transform;
                hudEff.transform.localPosition = Vector3.forward * 5;
            }
        }
    }

    /// <summary>
    /// Reuses the count left by RACE_STARTING: once a duration has passed since the state change,
    /// the state is done only if the countdown reached zero.
    /// </summary>
    void OnGUI_RaceStarted() 
    {
        if (stateStartTime + eachNumberDuration < Time.time) 
        {
            stateDisplayDone = startingCount < 1;
        }
    }

    /// <summary>
    /// Rects are rebuilt every pass, then boxes, labels, the rotated minimap with markers, and the
    /// wrong-direction text are drawn in that order; later draws cover earlier ones.
    /// </summary>
    void OnGUI_RaceRunning() 
    {
        Initialize();


		backGround.SetRatio("",50,50,100,100F);
        GUI.Box(controls[FRIEND_ASSIST_LABLE].rect, string.Empty, controls[FRIEND_ASSIST_LABLE].style);
        GUI.Box(controls[BOX_RACE_POS].rect, string.Empty, controls[BOX_RACE_POS].style);     
        GUI.Box(controls[FRIEND_ASSIST_IMAGE].rect, string.Empty, controls[FRIEND_ASSIST_IMAGE].style);
        GUI.Box(controls[BOX_LAP].rect, string.Empty, controls[BOX_LAP].style);
        GUI.Box(controls[LABLE_LAP].rect, string.Empty, controls[LABLE_LAP].style);


        GUI.Box(controls[GEM_IMAGE].rect, string.Empty, controls[GEM_IMAGE].style);
        GUI.Label(controls[GEMS_COUNT].rect, Gems.ToString(), controls[GEMS_COUNT].style);        
        controls[GEMS_COUNT].rect.x -=2;
        controls[GEMS_COUNT].rect.y -=2;
        // Drawn with LABLE_TIME_CURRENT's style; Start gives both time labels the same "font_time"
        // style, so the look is the same.
        GUI.Label(controls[LABLE_TIME_RECORD].rect, recordTimeStr, controls[LABLE_TIME_CURRENT].style);
        GUI.Label(controls[LABLE_TIME_CURRENT].rect, currentTimeStr, controls[LABLE_TIME_CURRENT].style);
        // The pivot is the map rect's centre. The rotation changes the GUI matrix, so markers
        // drawn before it is undone by -angle turn with the map. Later elements are drawn
        // unrotated.
        pivot.Set(controls[MINI_MAP].rect.x + controls[MINI_MAP].rect.width * 0.5f, controls[MINI_MAP].rect.y + controls[MINI_MAP].rect.height * 0.5f);
        if (angle != 0f) 
        {
            GUIUtility.RotateAroundPivot(angle, pivot);
        }
        
        // Only the mapCropRect window of the track texture is sampled, so the map shows the area
        // around the avatar.
        GUI.DrawTextureWithTexCoords(controls[MINI_MAP].rect, controls[MINI_MAP].style.normal.background, mapCropRect, true);
        
        ControlBase playerControl = null;
        // Other markers are drawn at once; the avatar's marker is held back and drawn after the
        // loop.
        for (int i = MINI_MAP_PLAYER0; i <= MINI_MAP_PLAYER4; i++)
        {
            if (controls[i].enable)
            {
                if (i == avatarIndex)
                {
                    playerControl = controls[i];                    
                }
                else
                {
                    GUI.DrawTexture(controls[i].rect, controls[i].style.normal.background, ScaleMode.ScaleToFit, true);
                }
            }
        }
        
        if (playerControl != null) 
        {
            GUI.DrawTexture(playerControl.rect, playerControl.style.normal.background, ScaleMode.ScaleToFit, true);
        }

        if (angle != 0f) 
        {
            GUIUtility.RotateAroundPivot(-angle, pivot);
        }
        // The warning appears only after the avatar has been going the wrong way for more than 0.5
        // seconds.
        if (isInWrongDirection == true && wrongDirStartTime + 0.5f < Time.time) 
        {
            controls[LABLE_WRONG_DIR].DisplayLableStyle();        
        }

    }

    void OnGUI_FinishLineReached() 
    {
        
    }

    void OnGUI_RestartRace() 
    {
        
    }

    /// <summary>
    /// Restarts the per-state timer and flags so the next OnGUI goes to the new state's handler,
    /// which starts fresh.
    /// </summary>
    public override void OnStateChanged(RACE_STATES newState)
    {
        stateStartTime = Time.time;
        stateJustchanged = true;
        stateDisplayDone = false;
        currState = newState;
    }

    /// <summary>
    /// True once the current state's display has finished, such as the fade reaching fadeCutOff or
    /// the countdown reaching go.
    /// </summary>
    public override bool OnDisplayProcessDone()
    {
        return stateDisplayDone;
    }

	/// <summary>
	/// The skin and default font are reapplied on every call. After the state handler, a
	/// full-screen black overlay with alpha 1 minus brightness is drawn: brightness 1 is invisible,
	/// and 0.7 gives 0.3 darkness.
	/// </summary>
	void OnGUI()
    {
		if (!showGUI || rm == null) return;

        if (gSkin != null) 
        {
            GUI.skin = gSkin;
        }

        if (defaultFont != null) 
        {
            GUI.skin.font = defaultFont;
        }

        switch (currState) 
        {
            case RACE_STATES.RACE_SETUP:
                OnGUI_RaceSetup();
                break;

            case RACE_STATES.WAITING_FOR_START:
                OnGUI_WaitingForStart();
                break;

            case RACE_STATES.RACE_STARTING:
                OnGUI_RaceStarting();
                break;

            case RACE_STATES.RACE_STARTED:
                OnGUI_RaceStarted();
                break;

            case RACE_STATES.RACE_RUNNING:
                OnGUI_RaceRunning();
                break;

            case RACE_STATES.FINISH_LINE_REACHED:
                OnGUI_FinishLineReached();
                break;

            case RACE_STATES.RACE_RESTART:
                break;
        }
        if (ApplicationManager.appMng != null && ApplicationManager.appMng.blackTexture != null)
        {
            GUI.color = new Color(0, 0, 0, 1-ApplicationManager.appMng.brightness);
            GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), ApplicationManager.appMng.blackTexture);
        }
	}

	void Update() 
    {
        // A change in the gem count restarts the one-second icon animation.
        if (lastGems != Gems)
        {
            lastGems = Gems;
            loopStartTime = Time.time;
            indexStartTime = Time.time;
        }

        if (loopStartTime + loopDuration > Time.time) 
        {
            if (ApplicationManager.appMng != null && ApplicationManager.appMng.dimondFrames.Length > 0)
            {
                // The frame index is ten times the growing timestamp, modulo the frame count.
                // Example: 12.34 gives 123, and with 8 frames that is frame 3. Since
                // indexStartTime grows by deltaTime, the icon runs at about ten frames per second.
                int index = (int)(indexStartTime * 10);
                index %= ApplicationManager.appMng.dimondFrames.Length;
                controls[GEM_IMAGE].style.normal.background = ApplicationManager.appMng.dimondFrames[index];
                indexStartTime += Time.deltaTime;
            }
        }

        if (avatar != null) 
        {
            // After lap 3, the return ends all of Update, including marker placement and
            // UpdateSelectedControl.
            if (avatar.lapNumber > 3)
                return;
                
            Gems = avatar.CrystalsCollected;
            int rPos = avatar.GetRacePosition();

            // Positions 0 to 4 are accepted. Because lastRacePos starts at -1, the first valid
            // position applies once a second has passed since racePosChangeTime.
            if (lastRacePos != rPos && rPos >= 0 && rPos < 5 && racePosChangeTime + racePosChangeDelay < Time.time)
            {
                controls[BOX_RACE_POS].style = racePosStyles[rPos];
                lastRacePos = rPos;
                racePosChangeTime = Time.time;
            }

            currFriend = avatar.FriendAssist;

            // lastFriend is updated only when a style exists for the new value, so a missing style
            // is retried every frame. Value 0 shows the empty-pickup style in slot 5.
            if (currFriend != lastFriend) 
            {
                if (pickUpsStyles[(int)currFriend] != null) 
                {
                    if ((int)currFriend == 0)
                    {
                        if (pickUpsStyles[5] != null)
                        {
                            controls[FRIEND_ASSIST_IMAGE].style = pickUpsStyles[5];
                        }
                    }
                    else
                    {
                        controls[FRIEND_ASSIST_IMAGE].style = pickUpsStyles[(int)currFriend];
                    }
                    lastFriend = currFriend;
                }
            }
            // Lap n from 1 to 3 selects lapNOStyles[n-1]; other laps keep the current style.
            if(avatar.lapNumber>0 && avatar.lapNumber<4){
                switch (avatar.lapNumber) 
                {
                    case 1:
                        controls[LABLE_LAP].style = lapNOStyles[avatar.lapNumber-1];
                        break;
                    case 2:
                        controls[LABLE_LAP].style = lapNOStyles[avatar.lapNumber-1];
                        break;
                    case 3:
                        controls[LABLE_LAP].style = lapNOStyles[avatar.lapNumber - 1];
                        break;
                }
            }
            // Example: lap 2 of 3 gives the localised prefix followed by " : 2 / 3".
            controls[LABLE_LAP].text = lapString + " : " + avatar.lapNumber + " / " + totalLaps;
            // Running time is the finished-lap total plus the current lap. Example: 75.25 gives
            // "01:15.25".
            float timeVal = avatar.totalTime + avatar.m_LapTime;
            float seconds = timeVal % 60f;
            float minutes = (int)(timeVal / 60f);
            currentTimeStr = minutes.ToString("00") + ":" + seconds.ToString("00.00");
            controls[GEMS_COUNT].text = avatar.CrystalsCollected.ToString();

            // The window is centred on the avatar and then clamped inside the texture. Example
            // with width 800 and crop 0.2: x = 760 gives 0.95 - 0.1 = 0.85, and 0.85 + 0.2 > 1
            // clamps it to 0.8. x = 40 gives -0.05, which clamps to 0.
            imgCropX = avatar.transform.position.x / terrainWidth - imgCrop * 0.5f;
            if (imgCropX + imgCrop > 1f) 
            {
                imgCropX = 1f - imgCrop;
            }
            if (imgCropX < 0) 
            {
                imgCropX = 0;
            }

            imgCropY = avatar.transform.position.z / terrainHeight - imgCrop * 0.5f;
            if (imgCropY + imgCrop > 1f) 
            {
                imgCropY = 1f - imgCrop;
            }
            if (imgCropY < 0) 
            {
                imgCropY = 0;
            }

            mapCropRect.Set(imgCropX, imgCropY, imgCrop, imgCrop);
            // Example: crop x 0.8 on width 800 starts the active area at world x 640, 160 units
            // wide.
            mapActiveRect.Set(terrainWidth * imgCropX, terrainHeight * imgCropY, terrainWidth * imgCrop, terrainHeight * imgCrop);
            
            angle = 0f;
            // The map turns against the avatar's yaw only when it shows less than the whole
            // texture and rotateMap is set.
            if (imgCrop < 1f && rotateMap) 
            {
                angle = -avatar.transform.eulerAngles.y;
            }

            // wrongDirStartTime is stamped only on the change to true, which is what the 0.5
            // second delay in OnGUI measures from.
            isInWrongDirection = avatar.isInWrongDirection;
            if (lastWrongDirection!=isInWrongDirection) 
            {
                if (isInWrongDirection) 
                {
                    wrongDirStartTime = Time.time;
                }
                lastWrongDirection = isInWrongDirection;
            }
        }

        // Racers fill marker slots in sortedPlayers order, and the avatar's slot is recorded for
        // drawing on top. A racer is shown only if strictly inside the visible window. Its
        // position is converted to 0..1 within the window, then to screen pixels centred on the
        // marker.
        int plyIndex = MINI_MAP_PLAYER0;
        float posX;
        float posZ;
        foreach (Controller player in Controller.sortedPlayers) 
        {
            if (player == avatar) 
            {
                avatarIndex = plyIndex;
            }

            posX = player.transform.position.x / terrainWidth;
            posZ = player.transform.position.z / terrainHeight;

            if (posX > imgCropX && posX < imgCropX + imgCrop && posZ > imgCropY && posZ < imgCropY + imgCrop)
            {
                posX = (player.transform.position.x - mapActiveRect.x) / mapActiveRect.width;
                posZ = (player.transform.position.z - mapActiveRect.y) / mapActiveRect.height;

                // Y is flipped because world z grows up the map while GUI y grows down. Example:
                // map at (100, 50), size 200, window position (0.5, 0.25), marker 45: x = 100 +
                // 100 - 22.5 = 177.5 and y = 50 + 150 - 22.5 = 177.5.
                controls[plyIndex].rect.x = mapX + (mapWidth * posX) - (plyImgWidth * 0.5f);
                controls[plyIndex].rect.y = mapY + (mapHeight - (mapHeight * posZ)) - (plyImgHeight * 0.5f);
                controls[plyIndex].enable = true;
            }
            else
            {
                controls[plyIndex].enable = false;
            }

            // GetHudType fills both values. charID -1 leaves the style alone, humans map through
            // CHARACTERS and others through DINOS, and an unmatched id keeps the slot's previous
            // style.
            bool isHuman = false;
            int charID = -1;
            player.GetHudType(ref isHuman, ref charID);
            if (charID > -1) 
            {
                if (isHuman)
                {
                    CHARACTERS character = (CHARACTERS)charID;
                    switch (character) 
                    {
                        case CHARACTERS.MAX:
                            controls[plyIndex].style = MAX_CrcStyle;
                            break;
                        case CHARACTERS.LEENA:
                            controls[plyIndex].style = LEENA_CrcStyle;
                            break;
                        case CHARACTERS.SHADOW_MASTER:
                            controls[plyIndex].style = SHADOW_MASTER_CrcStyle;
                            break;
                        case CHARACTERS.QUEEN_FELINA:
                            controls[plyIndex].style = QUEEN_FELEENA_CrcStyle;
                            break;
                    }
                }
                else 
                {
                    DINOS dino = (DINOS)charID;
                    switch (dino) 
                    {
                        case DINOS.GALLIMIMUS:
                            controls[plyIndex].style = GALLIMIMUS_CrcStyle;
                            break;

                        case DINOS.STEGOSAURUS:
                            controls[plyIndex].style = STEGOSAURUS_CrcStyle;
                            break;

                        case DINOS.VELECIRAPTOR:
                            controls[plyIndex].style = VICO_CrcStyle;
                            break;

                        case DINOS.BABY_TREX:
                            controls[plyIndex].style = BABY_TREX_CrcStyle;
                            break;

                        case DINOS.TRICERATOPS:
                            controls[plyIndex].style = TRICERATOPS_CrcStyle;
                            break;
                    }
                }
            }

            // Stops after the fifth racer, since only five marker slots exist.
            plyIndex++;
            if(plyIndex>MINI_MAP_PLAYER4)
                break;
        }

        for(; plyIndex<MINI_MAP_PLAYER4; plyIndex++)
        {
            
            controls[plyIndex].enable = false;
        }

	    ControlBase.UpdateSelectedControl();
    }

	/// <summary>
	/// Start and Initialize also write showGUI, so a hide requested before Start is undone there.
	/// </summary>
	public override void HideGUI(bool hide)
	{
		showGUI = !hide;
    }
}
