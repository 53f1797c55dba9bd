/*
 * Draws the race HUD with Unity's immediate-mode GUI and drives the on-screen side of the race
 * state machine. Awake and Start fill the controls array: Initialize binds each slot to a GUIStyle
 * from gSkin by name, and Reset lays the slots out in pixels from those styles' textures.
 * OnStateChanged records the new state and clears stateDisplayDone. OnGUI then calls the method
 * for currState, which sets stateDisplayDone when its fade or countdown ends, and
 * OnDisplayProcessDone reports that flag back. Update pulls gems, race position and time from the
 * avatar Controller and grows the roar and health bars that OnGUI_RaceRunning draws, keeping roar
 * state in static fields shared with the static roar methods.
 */
using System;
using System.Text;
using System.IO;
using System.Xml;

using UnityEngine;

/// <summary>
/// ExecuteInEditMode makes Unity run this component's callbacks such as Awake, Update and OnGUI in
/// the editor as well as in play mode.
/// </summary>
[ExecuteInEditMode]
public class PlayerHUD_DR : PlayerHUD
{
    #region internalData
    /// <summary>
    /// Found on the same GameObject in Start; while it is null, OnGUI returns before drawing
    /// anything.
    /// </summary>
    private RaceManager rm;
    /// <summary>
    /// Cleared by HideGUI(true); Initialize sets it to true each time it runs, and Start then keeps
    /// it only when a RaceManager was found.
    /// </summary>
    bool showGUI = true;
    /// <summary>
    /// Picked lazily in Update from Controller.sortedPlayers; the last entry with isAvatar set
    /// wins.
    /// </summary>
    private Controller avatar;
    public GUISkin gSkin;
    public Font defaultFont;
    ParticleManager particleMgr; 
    private Texture2D friendAssistTex;
    public Texture2D spikeTex; 
    public Texture2D nicoTex; 
    public Texture2D twichTex;
    public Texture2D crystalTex;

    public Texture2D miniMapTex;
    public Texture2D avatarTex;
    public Texture2D enemyTex;
    public Texture2D mapMaskTex;
    Texture2D mapDrawTex;
    public float terrainWidth = 800;
    public float terrainHeight = 800;
    /// <summary>
    /// Roar bar position as a percentage of screen width and height, recomputed on every
    /// RACE_RUNNING draw; for example x 845 on a 1920-wide screen gives 44.
    /// </summary>
    public float POSX, POSY;
	
	public bool rotateMap = true;
	public int laps;
	
	/// <summary>
	/// Copied from the avatar's CrystalsCollected each Update; a change from lastGems starts the
	/// one-second gem icon animation.
	/// </summary>
	public int Gems;
	float stateStartTime;
	/// <summary>
	/// Set in Start to 2 when the screen is wider than 1500 pixels, else 1; it multiplies the
	/// GEMS_COUNT font size chosen in OnGUI, giving 35 or 70.
	/// </summary>
	int fontamplifier;	
    private string recordTimeStr = "--:--:--";
    private string currentTimeStr = "--:--:--";
    public string lapString = string.Empty;
    public Texture2D blackTexture;
    public int totalLaps = 3;

    public float angle;
    /// <summary>
    /// Last value read from FiendAssitBase.GetCurentFriend as an int; zero skips the friend assist
    /// icon, and any other value indexes pickUpsStyles.
    /// </summary>
    int currFrined = 0;
    #endregion

    /// <summary>
    /// Selects which OnGUI_* method OnGUI calls; OnStateChanged sets it.
    /// </summary>
    public RACE_STATES currState = RACE_STATES.RACE_SETUP;

    #region player

    int avatarIndex = 0;
    int plyImgWidth, plyImgHeight;
    public float imgCropX = 0, imgCropY = 0;

    bool isInWrongDirection = false;
    bool lastWrongDirection = false;
    float wrongDirStartTime = 0;

    float racePosChangeTime = 0f;

    /// <summary>
    /// Countdown text control; OnGUI_RaceStarting centers it at 50% by 50% and sets its text to 4,
    /// 3, 2, 1 and then GO.
    /// </summary>
    ControlBase startingText = new ControlBase();
    /// <summary>
    /// Set by OnStateChanged so the next OnGUI_RaceStarting call restarts the countdown from 4.
    /// </summary>
    bool stateJustchanged = true;
    int startingCount = 4;
    /// <summary>
    /// Seconds each countdown number stays before the next one.
    /// </summary>
    float eachNumberDuration = 1;

    /// <summary>
    /// Alpha of the black overlay in WAITING_FOR_START; it starts at 1 (opaque), falls by deltaTime
    /// times fadeInMultiplier, and the state counts as done once it reaches fadeCutOff.
    /// </summary>
    public float alphaFadeValue = 1;
    public float fadeInMultiplier = 0.1f;
    public float fadeCutOff = 0.5f;
    #endregion

    #region controls

    public float gammaValue = 1;
    float lastGammaValue = 1;

    /// <summary>
    /// Cleared by ReadFromXML whether or not the layout asset was found.
    /// </summary>
    public bool updateFromXML = false;

    /// <summary>
    /// Set by ReadFromXML to the controls array once a layout asset is found; CheckXMLUpdate writes
    /// nothing while it is null.
    /// </summary>
    ControlBase[] contList;
    /// <summary>
    /// When set, the next Update has CheckXMLUpdate write the controls back to the layout XML,
    /// after which it is cleared.
    /// </summary>
    public bool updateXML = false;

    public Vector2 pivot = new Vector2();
    /// <summary>
    /// Full-health bar width in pixels; Start replaces 234 with the scaled width of the health bar
    /// texture.
    /// </summary>
    float HealthBarWidth = 234;

    /// <summary>
    /// Each constant is a slot in controls; Initialize gives the slot its name and skin style, and
    /// Reset gives it its rectangle.
    /// </summary>
    private const int BOX_FULL_SCREEN = 0;
    private const int BUTTON_PAUSE = 1;
    private const int ROAR_DEACTIVE = 2;
    private const int FRIEND_ASSIST_IMAGE = 3;
    private const int FRIEND_ASSIST_LABLE = 4;
    private const int GEMS_COUNT = 5;
    private const int GEM_IMAGE = 6;
    private const int BOX_ROAR_GAUGE_BG = 7;
    private const int BOX_ROAR_GAUGE_BAR = 8;
    private const int BUTTON_ROAR = 9;
    private const int HEALTH_GAUGUE_BG = 10;
    private const int HEALTH_GAUGUE_BAR = 11;
    private const int LEVEL_PROGRESS_BAR = 12;
    private const int PLAYER_ICON = 13;
    private const int ENEMY_ICON = 14;
    private const int HUD_BG = 15;
    private const int ROAR_ACTIVE = 16;

    /// <summary>
    /// Size of controls, one more than the highest slot constant.
    /// </summary>
    private const int CONTROLS_COUNT = 17;

    /// <summary>
    /// Pickup icon styles indexed by (int)PICKUPS and filled by name from gSkin in Initialize; a
    /// slot with no matching style stays null.
    /// </summary>
    private GUIStyle[] pickUpsStyles = new GUIStyle[6]; 
    public ControlBase[] controls = new ControlBase[CONTROLS_COUNT];

    Rect HealthTextureCropRect = new Rect(0, 0, ControlBase.GetPrecentofXcreen(0.5f), ControlBase.GetPercentYvalue(0.5f));
    public float healthBarWidth = 0.5f;

    GUIStyle MEGARAPTOR_CrcStyle = new GUIStyle();
    GUIStyle SPINOSAURUS_CrcStyle = new GUIStyle();
    GUIStyle CARNATAURUS_CrcStyle = new GUIStyle();
    GUIStyle PARASAUROLOPHUS_CrcStyle = new GUIStyle();
    GUIStyle TREX_CrcStyle = new GUIStyle();
    GUIStyle MAX_CrcStyle = new GUIStyle();
    GUIStyle LEENA_CrcStyle = new GUIStyle();
    GUIStyle SHADOW_MASTER_CrcStyle = new GUIStyle();
    GUIStyle QUEEN_FELEENA_CrcStyle = new GUIStyle();
    GUIStyle RED_CIRCLE_CrcStyle = new GUIStyle();
   

    Rect RoreTextureCropRect = new Rect(0, 0, ControlBase.GetPrecentofXcreen(0.5f), ControlBase.GetPercentYvalue(0.5f));
    public float roreBarWidth = 0.5f;


    #region MAP

    float mapWidth = 400, mapHeight = 400;
    float mapX = 800, mapY = 600;

    public float imgCrop = 0.2f;
    Rect mapCropRect = new Rect(0, 0, 0.5f, 0.5f);
    Rect mapActiveRect = new Rect(0, 0, 2000, 2000);

    /// <summary>
    /// Last accepted race position; it only changes for positions 0 to 4, and at most once per
    /// racePosChangeDelay seconds.
    /// </summary>
    int lastRacePos = -1;
    float racePosChangeDelay = 1;

    bool nitroCollected = false;
    float nitroCollectedTime = 0;

    PICKUPS currFriend = PICKUPS.NONE, lastFriend = PICKUPS.NONE;
    #endregion

    /// <summary>
    /// Gems value seen by the previous Update; a difference starts the gem animation.
    /// </summary>
    int lastGems;
    /// <summary>
    /// The gem icon steps through dimondFrames for loopDuration seconds after each change and then
    /// keeps the last frame shown.
    /// </summary>
    float loopDuration = 1.0f;
    float loopStartTime = 0;
    /// <summary>
    /// Animation clock: it starts at the time of the change and advances by deltaTime, giving ten
    /// frames per second.
    /// </summary>
    float indexStartTime = 0;
    #endregion

    /// <summary>
    /// Width in pixels of a full roar gauge; static so the static roar methods can use it. Start
    /// replaces 198 with the scaled width of the gauge background texture.
    /// </summary>
    static int Max_Roar_Length = 198;
	
	
    #region Static Score Data
    /// <summary>
    /// Pending roar growth in pixels, set by ComputeRoarPercentage, added to the gauge once in the
    /// next RACE_RUNNING Update and then cleared; a second call before that Update overwrites the
    /// value rather than adding to it.
    /// </summary>
    static float RoarValue = 0f;
    /// <summary>
    /// Gauge width in whole pixels after the last Update, read by GetRoarMeterValue.
    /// </summary>
    static int CurrWidth = 0;
    /// <summary>
    /// Seconds since the last ComputeRoarPercentage call, counted only during RACE_RUNNING; at 3
    /// the HUD grows the gauge by 1% itself. Being static, it carries over from one race to the
    /// next.
    /// </summary>
    static float m_StartTime = 0.0f;
    #endregion

    /// <summary>
    /// Binds every control slot to its name through OnReset, then scans gSkin.customStyles and
    /// assigns each style whose name matches exactly. The match is case-sensitive, so crystal_img
    /// and Crystal_img go to different targets. A target whose style is absent from the skin keeps
    /// its earlier value. Crc_max and Crc_leena each feed two targets: the character style field
    /// and the PLAYER_ICON or ENEMY_ICON control. OnGUI_RaceRunning calls this on every draw, so
    /// the control styles are rebound from the skin each time.
    /// </summary>
    void Initialize()
    {
        controls[BOX_FULL_SCREEN].OnReset("BOX_FULL_SCREEN");
        controls[BUTTON_PAUSE].OnReset("BUTTON_PAUSE");
        controls[ROAR_DEACTIVE].OnReset("ROAR_DEACTIVE");
        controls[FRIEND_ASSIST_IMAGE].OnReset("FRIEND_ASSIST_IMAGE");
        controls[FRIEND_ASSIST_LABLE].OnReset("FRIEND_ASSIST_LABLE");
        controls[GEMS_COUNT].OnReset("GEMS_COUNT");
        controls[GEM_IMAGE].OnReset("GEM_IMAGE");
        controls[BOX_ROAR_GAUGE_BG].OnReset("BOX_ROAR_GAUGE_BG");
        controls[BOX_ROAR_GAUGE_BAR].OnReset("BOX_ROAR_GAUGE_BAR");
        controls[BUTTON_ROAR].OnReset("BUTTON_ROAR");
        controls[HEALTH_GAUGUE_BG].OnReset("HEALTH_GAUGUE_BG");
        controls[HEALTH_GAUGUE_BAR].OnReset("HEALTH_GAUGUE_BAR");
        controls[LEVEL_PROGRESS_BAR].OnReset("LEVEL_PROGRESS_BAR");
        controls[PLAYER_ICON].OnReset("PLAYER_ICON");
        controls[ENEMY_ICON].OnReset("ENEMY_ICON");
        controls[HUD_BG].OnReset("HUD_BG");
        controls[ROAR_ACTIVE].OnReset("ROAR_ACTIVE");

        if (gSkin != null)
        {
            for (int i = 0; i < gSkin.customStyles.Length; i++)
            {
                GUIStyle style = gSkin.customStyles[i];

                if (style.name == "crystal_img")
                {
                    pickUpsStyles[(int)PICKUPS.CRYSTAL] = style;
                }
                if (style.name == "Spike_img")
                {
                    pickUpsStyles[(int)PICKUPS.SPIKE_PICKUP] = style;
                }

                if (style.name == "Nico_img")
                {              
                    pickUpsStyles[(int)PICKUPS.NICO_PICKUP] = style;                          
                }
                if (style.name == "Twich_img")
                {                  
                    pickUpsStyles[(int)PICKUPS.TWICH_PICKUP] = style;                     
                }
                if (style.name == "emptyPickup_img")
                {                     
                    pickUpsStyles[(int)PICKUPS.NONE] = style;                     
                }

                if (style.name == "Crc_megaraptor")
                {
                    MEGARAPTOR_CrcStyle = style;
                }
                if (style.name == "Crc_spinosaurus")
                {
                    SPINOSAURUS_CrcStyle = style;
                }
                if (style.name == "Crc_carnataurus")
                {
                    CARNATAURUS_CrcStyle = style;
                }
                if (style.name == "Crc_parasaurolophus")
                {
                    PARASAUROLOPHUS_CrcStyle = style;
                }
                if (style.name == "Crc_trex")
                {
                    TREX_CrcStyle = style;
                }
                if (style.name == "Crc_max")
                {
                    MAX_CrcStyle = style;
                }
                if (style.name == "Crc_leena")
                {
                    LEENA_CrcStyle = style;
                }

                if (style.name == "Crc_shadowMaster")
                {
                    SHADOW_MASTER_CrcStyle = style;
                }
                if (style.name == "Crc_quanfeleena")
                {
                    QUEEN_FELEENA_CrcStyle = style;
                }
                if (style.name == "Crc_redcircle")
                {
                    RED_CIRCLE_CrcStyle = style;
                }
                if (style.name == "fullScreen_img")
                {
                    controls[BOX_FULL_SCREEN].style = style;
                }

                if (style.name == "pause_img_dr")
                {
                    controls[BUTTON_PAUSE].style = style;
                }

                if (style.name == "RoarDeactive")
                {
                    controls[ROAR_DEACTIVE].style = style;
                }

                if (style.name == "FriendAssistImage")
                {
                    controls[FRIEND_ASSIST_IMAGE].style = style;
                }

                if (style.name == "FriendAssistFont")
                {
                    controls[FRIEND_ASSIST_LABLE].style = style;
                }

                if (style.name == "GemsCountFont")
                {
                    controls[GEMS_COUNT].style = style;
                }

                if (style.name == "Crystal_img")
                {
                    controls[GEM_IMAGE].style = style;
                }

                if (style.name == "GaugeRoreBG")
                {
                    controls[BOX_ROAR_GAUGE_BG].style = style;
                }

                if (style.name == "GaugeRoreBar")
                {
                    controls[BOX_ROAR_GAUGE_BAR].style = style;
                }

                if (style.name == "ButtonRore")
                {
                    controls[BUTTON_ROAR].style = style;
                }

                if (style.name == "GaugeHealthBG")
                {
                    controls[HEALTH_GAUGUE_BG].style = style;
                }

                if (style.name == "GaugeHealthBar")
                {
                    controls[HEALTH_GAUGUE_BAR].style = style;
                }

                if (style.name == "LevelProgressBG")
                {
                    controls[LEVEL_PROGRESS_BAR].style = style;
                }

                if (style.name == "Crc_max")
                {
                    controls[PLAYER_ICON].style = style;
                }

                if (style.name == "Crc_leena")
                {
                    controls[ENEMY_ICON].style = style;
                }

                if (style.name == "Hud_BG")
                {
                    controls[HUD_BG].style = style;
                }

                if (style.name == "RoarActive")
                {
                    controls[ROAR_ACTIVE].style = style;
                }
            }
        }

        showGUI = true;

    }

    /// <summary>
    /// Lays out controls in screen pixels (useRation false) from the percentage helpers and each
    /// style's background texture scaled by ControlBase.scalefactor. It must therefore run after
    /// Initialize has assigned the styles, and it needs those textures present. The roar bar starts
    /// at width 0, an empty gauge that Update grows. The gem icon is drawn at a quarter of its
    /// texture size and the roar button at twice its size. FRIEND_ASSIST_IMAGE keeps ratio layout
    /// given in percent. Unity also calls a method named Reset when the component is added or reset
    /// in the Editor.
    /// </summary>
    void Reset()
    {
        controls[HUD_BG].useRation = false;
        controls[HUD_BG].rect.x = 0;
        controls[HUD_BG].rect.y = 0;
        controls[HUD_BG].rect.width = Screen.width;
        controls[HUD_BG].rect.height = controls[HUD_BG].style.normal.background.height * ControlBase.scalefactor;

        controls[HEALTH_GAUGUE_BAR].useRation = false;
        controls[HEALTH_GAUGUE_BAR].rect.x = ControlBase.GetPrecentofXcreen(4.8f);
        controls[HEALTH_GAUGUE_BAR].rect.y = ControlBase.GetPercentYvalue(3.6f);
        controls[HEALTH_GAUGUE_BAR].rect.width = controls[HEALTH_GAUGUE_BAR].style.normal.background.width * ControlBase.scalefactor;
        controls[HEALTH_GAUGUE_BAR].rect.height = controls[HEALTH_GAUGUE_BAR].style.normal.background.height * ControlBase.scalefactor;

        controls[HEALTH_GAUGUE_BG].useRation = false;
        controls[HEALTH_GAUGUE_BG].rect.x = ControlBase.GetPrecentofXcreen(3.0f);
        controls[HEALTH_GAUGUE_BG].rect.y = ControlBase.GetPercentYvalue(2.0f);
        controls[HEALTH_GAUGUE_BG].rect.width = controls[HEALTH_GAUGUE_BG].style.normal.background.width * ControlBase.scalefactor;
        controls[HEALTH_GAUGUE_BG].rect.height = controls[HEALTH_GAUGUE_BG].style.normal.background.height * ControlBase.scalefactor;

        controls[BOX_ROAR_GAUGE_BAR].useRation = false;
        controls[BOX_ROAR_GAUGE_BAR].rect.x = ControlBase.GetPrecentofXcreen(44);
        controls[BOX_ROAR_GAUGE_BAR].rect.y = ControlBase.GetPercentYvalue(96);
        controls[BOX_ROAR_GAUGE_BAR].rect.width = 0;
        controls[BOX_ROAR_GAUGE_BAR].rect.height = controls[BOX_ROAR_GAUGE_BAR].style.normal.background.height * ControlBase.scalefactor;

        controls[BOX_ROAR_GAUGE_BG].useRation = false;
        controls[BOX_ROAR_GAUGE_BG].rect.x = ControlBase.GetPrecentofXcreen(43.9f);
        controls[BOX_ROAR_GAUGE_BG].rect.y = ControlBase.GetPercentYvalue(95.8f);
        controls[BOX_ROAR_GAUGE_BG].rect.width = controls[BOX_ROAR_GAUGE_BG].style.normal.background.width * ControlBase.scalefactor;
        controls[BOX_ROAR_GAUGE_BG].rect.height = controls[BOX_ROAR_GAUGE_BG].style.normal.background.height * ControlBase.scalefactor;

        controls[GEM_IMAGE].useRation = false;
        controls[GEM_IMAGE].rect.x = ControlBase.GetPrecentofXcreen(45);
        controls[GEM_IMAGE].rect.y = ControlBase.GetPercentYvalue(0.5f);
        controls[GEM_IMAGE].rect.width = controls[GEM_IMAGE].style.normal.background.width * ControlBase.scalefactor/4f;
        controls[GEM_IMAGE].rect.height = controls[GEM_IMAGE].style.normal.background.height * ControlBase.scalefactor/4f;

        controls[GEMS_COUNT].useRation = false;
        // PropotinatemScale sets the gem counter's rectangle from the four numbers; the ref lets
        // it write to the array slot directly.
        ControlBase.PropotinatemScale(ref controls[GEMS_COUNT], 53, 3, 18, 20);

        controls[BUTTON_ROAR].useRation = false;
        controls[BUTTON_ROAR].rect.x = ControlBase.GetPrecentofXcreen(38);   
        controls[BUTTON_ROAR].rect.y = ControlBase.GetPercentYvalue(68);
        controls[BUTTON_ROAR].rect.width = controls[BUTTON_ROAR].style.normal.background.width * ControlBase.scalefactor * 2;
        controls[BUTTON_ROAR].rect.height = controls[BUTTON_ROAR].style.normal.background.height * ControlBase.scalefactor*2;

        controls[FRIEND_ASSIST_IMAGE].rectRatio.x = 8;
        controls[FRIEND_ASSIST_IMAGE].rectRatio.y = 48.5f;
        controls[FRIEND_ASSIST_IMAGE].rectRatio.width = 14;
        controls[FRIEND_ASSIST_IMAGE].rectRatio.height = 18.5f;

        // Localized label texts are written straight into the controls' text fields through ref.
        TextList.GetString(AppStrings.FRIEND_ASSIST, ref controls[FRIEND_ASSIST_LABLE].text);
        TextList.GetString(AppStrings.PAUSE, ref controls[BUTTON_PAUSE].text);
    }

    /// <summary>
    /// Registers this as the shared PlayerHUD.hud, loads the string table, then binds the styles
    /// before Reset lays them out; the order matters because Reset reads the styles' textures and
    /// the label strings.
    /// </summary>
    void Awake()
    {
        PlayerHUD.hud = this; 
        TextList.Initialize();
        Initialize();
        Reset();
    }

    /// <summary>
    /// Runs after Awake. It binds the styles again, enables every control, and sizes the roar and
    /// health maxima from their textures; for example, a 99-pixel gauge texture at scalefactor 2
    /// gives a Max_Roar_Length of 198. The HUD only shows when a RaceManager is on the same
    /// GameObject.
    /// </summary>
    void Start()
    {
        Debug.Log("Start hud");

        PlayerHUD.hud = this; 
        Initialize();

        if (Screen.width > 1500)
        {
            fontamplifier = 2;
        }
        else
        {
            fontamplifier = 1;
        }

        for (int i = 0; i < controls.Length; i++)
        {
            controls[i].enable = true;
        }
        rm = GetComponent<RaceManager>();
        showGUI = rm != null;

        alphaFadeValue = 1.0f;

        // The countdown particles are optional; without a ParticleManager object,
        // OnGUI_RaceStarting skips them.
        GameObject rmObj = GameObject.Find("ParticleManager");
        if (rmObj != null)
        {
            particleMgr = rmObj.GetComponent<ParticleManager>();
        }
        Max_Roar_Length = (int)(controls[BOX_ROAR_GAUGE_BG].style.normal.background.width * ControlBase.scalefactor);
        HealthBarWidth = (int)(controls[HEALTH_GAUGUE_BAR].style.normal.background.width * ControlBase.scalefactor); ;
    }

    void OnGUI_RaceSetup()
    {

    }

    /// <summary>
    /// Fades out a full-screen black texture. Each call lowers alpha by deltaTime times
    /// fadeInMultiplier, clamped to 0..1, and marks the state done once alpha reaches fadeCutOff.
    /// With the defaults 1, 0.1 and 0.5 this takes about 5 seconds of calls, but the decrement is
    /// applied on every OnGUI call, and Unity can call OnGUI more than once per frame. Without a
    /// black texture the state is done at once.
    /// </summary>
    void OnGUI_WaitingForStart()
    {
        if (blackTexture != null)
        {
            alphaFadeValue -= Mathf.Clamp01(Time.deltaTime * fadeInMultiplier);
            GUI.color = new Color(0, 0, 0, alphaFadeValue);

            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), blackTexture);

            stateDisplayDone = (alphaFadeValue <= fadeCutOff);
        }
        else
        {
            stateDisplayDone = true;
        }
    }

    /// <summary>
    /// Runs the 4-3-2-1-GO countdown. The first call after a state change resets the text to 4, and
    /// each time eachNumberDuration passes the count drops by one. With 1 second per number: at 1 s
    /// the particles start and 3 shows, then 2 and 1 follow, and at 4 s GO shows and
    /// stateDisplayDone is set.
    /// </summary>
    void OnGUI_RaceStarting()
    {
        if (pauseRaceStart)
            return;
        if (stateJustchanged)
        {
            stateStartTime = Time.time;
            this.startingCount = 4;
            this.startingText.rectRatio.x = 50;
            this.startingText.rectRatio.y = 50;
            this.startingText.OnReset(this.startingCount.ToString());
            stateJustchanged = false;
        }

        if (stateStartTime + eachNumberDuration < Time.time)
        {
            // The particle countdown starts once, on the first tick while the count is still 4.
            if (startingCount == 4 && particleMgr != null && particleMgr.countDown != null)
            {
                particleMgr.StartSequence(particleMgr.countDown, 0);
            }

            startingCount--;
            startingText.text = startingCount.ToString();
            if (startingCount == 0)
            {
                startingText.text = "GO";
            }
            stateDisplayDone = startingCount < 1;
            stateStartTime = Time.time;
        }
    }

    /// <summary>
    /// Spawns a copy of the effect prefab as a child of the main camera, 5 units along the camera's
    /// forward axis, so it moves with the view; a null prefab does nothing.
    /// </summary>
    public override void DisplayEffect(GameObject obj)
    {
        if (obj != null)
        {
            GameObject objInst = (GameObject)Instantiate(obj);
            if (objInst != null)
            {
                objInst.transform.parent = Camera.mainCamera.transform;
                objInst.transform.localPosition = Vector3.forward * 5;
            }
            return;
        }
    }

    /// <summary>
    /// Uses the startingCount left over from RACE_STARTING: after eachNumberDuration seconds the
    /// state is done only if that countdown had reached zero.
    /// </summary>
    void OnGUI_RaceStarted()
    {
        if (stateStartTime + eachNumberDuration < Time.time)
        {
            stateDisplayDone = startingCount < 1;
        }
    }

    /// <summary>
    /// Draws the running-race HUD in back-to-front order: background strip, gem icon and count,
    /// friend icon, roar gauge, health gauge, then the roar button. Initialize runs first on each
    /// call, so the styles are rebound from the skin before drawing.
    /// </summary>
    void OnGUI_RaceRunning()
    {
        // The gem count font is chosen by language code; in RACE_RUNNING this replaces the font
        // that OnGUI picked, while the fontSize OnGUI set stays.
        if (LanguageSelection.getlanguage() == 1 || LanguageSelection.getlanguage() == 17)
            controls[GEMS_COUNT].style.font = fonttest.localised_fontmedium;
        else if (LanguageSelection.getlanguage() == 36)
            controls[GEMS_COUNT].style.font = fonttest.localised_fontmedium;
        else
            controls[GEMS_COUNT].style.font = fonttest.fontmedium;

        Initialize();	

        GUI.Box(controls[HUD_BG].rect, string.Empty,controls[HUD_BG].style);

        GUI.Box(controls[GEM_IMAGE].rect, string.Empty,controls[GEM_IMAGE].style);
		GUI.Label(controls[GEMS_COUNT].rect,GemPickUp.GemsCollected.ToString(),controls[GEMS_COUNT].style);
        currFrined = (int)FiendAssitBase.GetCurentFriend();
        if (currFrined != 0)
        {
			// The icon's style is swapped for the current pickup's style from pickUpsStyles.
			controls[FRIEND_ASSIST_IMAGE].style = pickUpsStyles[currFrined];
			GUI.Box(controls[FRIEND_ASSIST_IMAGE].rect,string.Empty,controls[FRIEND_ASSIST_IMAGE].style);
        }
		
        GUI.Box(controls[BOX_ROAR_GAUGE_BG].rect,string.Empty, controls[BOX_ROAR_GAUGE_BG].style);
        // Gauge bars are drawn with DrawTexture, so the width set in Update stretches the texture
        // rather than cropping it.
        GUI.DrawTexture(controls[BOX_ROAR_GAUGE_BAR].rect, (Texture)controls[BOX_ROAR_GAUGE_BAR].style.normal.background);

        GUI.Box(controls[HEALTH_GAUGUE_BG].rect,string.Empty, controls[HEALTH_GAUGUE_BG].style);
        GUI.DrawTexture(controls[HEALTH_GAUGUE_BAR].rect, (Texture)controls[HEALTH_GAUGUE_BAR].style.normal.background);

        POSX=((100)*controls[BOX_ROAR_GAUGE_BAR].rect.x)/Screen.width;
        POSY=((100)*controls[BOX_ROAR_GAUGE_BAR].rect.y)/Screen.height;

        // The button shows the active roar texture only when the gauge is full; because Update
        // clamps the width to Max_Roar_Length, not being below it means exactly full. This writes
        // into the skin's ButtonRore style object itself, so the change is kept in the skin.
        if(controls[BOX_ROAR_GAUGE_BAR].rect.width<Max_Roar_Length)
        {
            controls[BUTTON_ROAR].style.normal.background = controls[ROAR_DEACTIVE].style.normal.background;
        }
        else
        {
            controls[BUTTON_ROAR].style.normal.background = controls[ROAR_ACTIVE].style.normal.background;
        }
        GUI.Box(controls[BUTTON_ROAR].rect, string.Empty, controls[BUTTON_ROAR].style);
    }

    void OnGUI_FinishLineReached()
    {
    }
    void OnGUI_RestartRace()
    {

    }

    #region public Interface 

    #region Events
    /// <summary>
    /// Called when the race changes state: stores the new state, restarts the state clock, makes
    /// OnGUI_RaceStarting reinitialize, and clears the done flag until the new state's display
    /// finishes.
    /// </summary>
    public override void OnStateChanged(RACE_STATES newState)
    {
        stateStartTime = Time.time;
        stateJustchanged = true;
        stateDisplayDone = false;
        currState = newState;
    }
    /// <summary>
    /// Tells the caller whether the current state's fade or countdown is finished.
    /// </summary>
    public override bool OnDisplayProcessDone()
    {
        return stateDisplayDone;
    }
    #endregion

    #endregion
    /// <summary>
    /// Skips drawing while hidden or without a RaceManager. Otherwise it applies the skin and
    /// default font, sets the gem count font for the current language, and draws the current state.
    /// Last, it lays a black overlay over everything with alpha equal to 1 minus the app
    /// brightness; a brightness of 0.8 gives alpha 0.2, so any brightness below 1 darkens the whole
    /// HUD.
    /// </summary>
    void OnGUI()
    {
        if (showGUI == false || rm == null)
            return;

        if (gSkin != null) { GUI.skin = gSkin; }
        if (defaultFont != null) { GUI.skin.font = defaultFont; }

        if (LanguageSelection.getlanguage() == 1 || LanguageSelection.getlanguage() == 17)
        {
            controls[GEMS_COUNT].style.font = fonttest.localised_fontmedium;
            controls[GEMS_COUNT].style.fontSize = 35 * fontamplifier;
        }
        else if (LanguageSelection.getlanguage() == 36)
        {
            controls[GEMS_COUNT].style.font = fonttest.Thai_MedFont;
            controls[GEMS_COUNT].style.fontSize = 35 * fontamplifier;
        }
        else
            controls[GEMS_COUNT].style.font = fonttest.fontmedium;

        // States not listed here draw nothing.
        switch (currState)
        {
            case RACE_STATES.RACE_SETUP:
                {
                    OnGUI_RaceSetup();
                } break;
            case RACE_STATES.WAITING_FOR_START:
                {
                    OnGUI_WaitingForStart();
                } break;
            case RACE_STATES.RACE_STARTING:
                {
                    OnGUI_RaceStarting();
                } break;
            case RACE_STATES.RACE_STARTED:
                {
                    OnGUI_RaceStarted();
                } break;
            case RACE_STATES.RACE_RUNNING:
                {
                    OnGUI_RaceRunning();
                } break;
            case RACE_STATES.FINISH_LINE_REACHED:
                {
                    OnGUI_FinishLineReached();
                } break;

            case RACE_STATES.RACE_RESTART:
                {
                    OnGUI_RestartRace();
                } break;
        }
        if (ApplicationManager.appMng != null && ApplicationManager.appMng.blackTexture != null)
        {
            GUI.color = new Color(0, 0, 0, (1f - ApplicationManager.appMng.brightness));
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), ApplicationManager.appMng.blackTexture);
        }
    }

    /// <summary>
    /// Per-frame bookkeeping: the gem icon animation, avatar stats, control selection, the XML
    /// write-back and, during RACE_RUNNING, the roar and health bars.
    /// </summary>
    void Update()
    {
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
                // The frame index comes from the animation clock at ten frames per second, wrapped
                // to the frame count: a clock of 12.34 s gives 123, and with 8 frames 123 % 8 = 3.
                int index = (int)(indexStartTime * 10);
                index %= ApplicationManager.appMng.dimondFrames.Length;
                controls[GEM_IMAGE].style.normal.background = ApplicationManager.appMng.dimondFrames[index];
                indexStartTime += Time.deltaTime;
            }
        }

        if (avatar != null)
        {
            // After lap 3, Update returns here, so the gauges, XML write-back and control
            // selection stop updating.
            if (avatar.lapNumber > 3)
            {
                return;
            }
            Gems = avatar.CrystalsCollected;

            int racePos = avatar.GetRacePosition();
            // A new position is accepted only in the range 0 to 4, and only once
            // racePosChangeDelay seconds have passed since the last accepted change.
            if (lastRacePos != racePos && racePos >= 0 && racePos < 5)
            {
                if (racePosChangeTime + racePosChangeDelay < Time.time)
                {
                    lastRacePos = racePos;
                    racePosChangeTime = Time.time;
                }
            }
            // Race time is total time plus current lap time; 135.678 s gives m = 2 and s = 15.678,
            // formatted as 02:15.68.
            float lt = (avatar.totalTime + avatar.m_LapTime);
            float s =  lt % 60;
            float m = (int)(lt / 60);
                                  
            currentTimeStr = m.ToString("00") + ":" + s.ToString("00.00");
			
			controls[GEMS_COUNT].text = ""+avatar.CrystalsCollected;			
        }
        else
        {
            // Until an avatar is found the search repeats each frame; if several players have
            // isAvatar set, the last one in sortedPlayers is kept.
            foreach (Controller c in Controller.sortedPlayers)
            {
                if (c.isAvatar)
                {
                    avatar = c;
                }
            }
        }
        ControlBase.UpdateSelectedControl();
        CheckXMLUpdate();
        if (currState == RACE_STATES.RACE_RUNNING)
        {
            // Every 3 seconds of running, the gauge gains 1% of Max_Roar_Length on its own, which
            // is 1.98 pixels at 198; an outside call to ComputeRoarPercentage also restarts this
            // 3-second wait.
            if (m_StartTime >= 3.0f)
            ComputeRoarPercentage(1);
            m_StartTime += Time.deltaTime;
            // Pending growth is applied once, clamped to 0..Max_Roar_Length, copied into CurrWidth
            // for GetRoarMeterValue, then cleared so it is not added twice.
            controls[BOX_ROAR_GAUGE_BAR].rect.width += RoarValue;
            controls[BOX_ROAR_GAUGE_BAR].rect.width = Mathf.Clamp(controls[BOX_ROAR_GAUGE_BAR].rect.width, 0, Max_Roar_Length);
            CurrWidth = (int)controls[BOX_ROAR_GAUGE_BAR].rect.width;
            RoarValue = 0;
            // The health bar width follows player health every frame, scaled by
            // GetPlayerHealthBarValue.
            controls[HEALTH_GAUGUE_BAR].rect.width = GetPlayerHealthBarValue(DinoRoreController.GetPlayerHealth());
        }
    }
 
    /// <summary>
    /// Hiding makes OnGUI return before drawing; Update keeps running.
    /// </summary>
    public override void HideGUI(bool hide)
    {
        showGUI = !hide;
    }



    #region XML stuff

    /// <summary>
    /// Loads a TextAsset from Resources named after the runtime type name. Each XML element that
    /// has attributes is handed, in document order, to the next entry of conts; extra elements are
    /// counted but not read. Afterwards contList points at controls rather than conts, and that is
    /// what CheckXMLUpdate writes back. A parse error is logged and stops reading, keeping the
    /// controls read so far.
    /// </summary>
    public void ReadFromXML(ref ControlBase[] conts)
    {
        string Filename = base.GetType().ToString();

        TextAsset r = (TextAsset)Resources.Load(Filename, typeof(TextAsset));
        if (r != null)
        {
            contList = controls;

            StringReader stringReader = new StringReader(r.ToString());

            XmlTextReader reader = new XmlTextReader(stringReader);
            // A null resolver stops the reader from fetching external DTDs or entities.
            reader.XmlResolver = null;

            int i = 0;
            try
            {
                while (reader.Read())
                {
                    XmlNodeType nType = reader.NodeType;
                    // if it is a start of an element then look for its attributes.

                    if (nType == XmlNodeType.Element)
                    {
                        // Is there an attribute?

                        if (reader.HasAttributes)
                        {
                            if (i < conts.Length)
                            {
                                conts[i].ReadFromXML(ref reader);
                            }
                            i++;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                Debug.Log(ex.Message);
            }
        }
        updateFromXML = false;
    }

    /// <summary>
    /// When updateXML is set and ReadFromXML has found a layout, it writes every control as an
    /// element named by its controlName, under a root Control element. The target is the XML file
    /// under Assets/Resources, relative to the working directory. It only overwrites an existing
    /// file and otherwise logs notFound. updateXML is cleared in both cases, but it stays set while
    /// contList is null.
    /// </summary>
    public void CheckXMLUpdate()
    {
        if (updateXML && contList != null)
        {
            string path = ".\\Assets\\Resources\\";
            string fname = base.GetType().ToString() + ".xml";

            XmlTextWriter writer;
            if (File.Exists(path + fname))
            {
                writer = new XmlTextWriter(path + fname, null);
                writer.Formatting = Formatting.Indented;

                writer.WriteStartDocument();
                writer.WriteStartElement("Control");

                for (int i = 0; i < contList.Length; i++)
                {
                    // controlName must be a valid XML element name, since WriteStartElement throws
                    // otherwise.
                    writer.WriteStartElement(contList[i].controlName);
                    contList[i].WriteToXML(ref writer);
                    writer.WriteEndElement();
                }

                writer.WriteEndElement();
                writer.WriteEndDocument();
                writer.Close();
                Debug.Log(fname + " updated");
            }
            else
            {
                Debug.Log(fname + " notFound");
            }

            updateXML = false;
        }
    }
    #endregion
    #region Progress Bar Roar
    /// <summary>
    /// Sets the pending roar growth to evalue percent of a full gauge and restarts the 3-second
    /// auto-fill wait; for example, evalue 25 with 198 gives 49.5 pixels. Update adds the growth on
    /// the next RACE_RUNNING frame.
    /// </summary>
    public static void ComputeRoarPercentage(int evalue)
    {
        m_StartTime = 0.0f;
        RoarValue = (((Max_Roar_Length * evalue) / 100f));
    } 
    /// <summary>
    /// Returns the current width as a percentage of Max_Roar_Length, 100 at full; it returns 0 when
    /// the bar is empty.
    /// </summary>
    public static int GetRoarMeterValue()
    {
        // Integer division truncates: a CurrWidth of 100 out of 198 gives 10000 / 198 = 50.
        if (CurrWidth != 0)
            return ((CurrWidth * 100) / Max_Roar_Length);
        else
            return 0;
    }
    /// <summary>
    /// Scales health from 0..100 to a pixel width: 75 on a 234-pixel bar gives 175.5. Values
    /// outside 0..100 are not clamped.
    /// </summary>
    float GetPlayerHealthBarValue(int PlayerHealth)
    {
        return(HealthBarWidth * PlayerHealth / 100f);
    }
    #endregion
}
