/*
 * Runs the main menu as an immediate-mode GUI component built on a fixed array of ControlBase
 * entries indexed by ControlsEnum. Initialize takes each control's style from named custom styles
 * in gMainSkinFeb, Reset lays the controls out, and Initialize also sets the keyboard focus order.
 * OnGUI draws the menu while showGUI is true and sends clicks through ButtonPressed, which opens
 * settings, login, achievements, the leaderboard, or the avatar, dino and track screens for the
 * current mode. Each component screen gets jobDoneCallBack as its jobDoneDel, and that callback
 * reopens the menu, moves to the next screen or starts the game. Update tracks profile state, Tab
 * and arrow focus, and an inspector-triggered dump of the layout to XML.
 */
using System;
using System.IO;
using UnityEngine;

using System.Xml;

//controls identified in xml must be appear in same order.

//titling background should controled by lable, rather than image;
[ExecuteInEditMode]
public class MainMenuGUI_02 : MonoBehaviour
{
    /// <summary>
    /// Not drawn here; Start hands it to ApplicationManager as gMainSkin when the manager exists.
    /// </summary>
    public GUISkin			gSkin;
    public GUISkin 			charAndDinoSkin;
    /// <summary>
    /// Source of every custom style matched by name in Initialize, and the GUI.skin set at the
    /// start of each OnGUI pass; Start also publishes it on ApplicationManager.
    /// </summary>
    public GUISkin 			gMainSkinFeb;
    /// <summary>
    /// The dino prefabs below are written into DinoLibrary in Start, each only when it is set, so
    /// an empty field keeps whatever prefab the library entry already holds.
    /// </summary>
    public GameObject		prefabBABY_TREX;
    public GameObject		prefabSTEGOSAURUS;
    public GameObject		prefabGALLIMIMUS;
    public GameObject		prefabVELECIRAPTOR;
    public GameObject		prefabTRICERATOPS;
    public GameObject		prefabORNITHOCHEIRUS;
    public GameObject		prefabPTERODACTYL;
    public GameObject		prefabQUETZALCOATLUS;
    public GameObject		prefabRHAMPHORYNCHUS;
    public GameObject		prefabPTERANODON;
    public GameObject		prefabMEGARAPTOR;
    public GameObject		prefabPARASAUROLOPHUS;
    public GameObject		prefabBACKTHORN;
    public GameObject		prefabCERATOSAURUSI;
    public GameObject   	prefabTREX;
    /// <summary>
    /// Unlike the dino prefabs, these two are assigned to the matching character entries even when
    /// left empty.
    /// </summary>
    public GameObject		prefabMax;
    public GameObject		prefabLeena;

    /// <summary>
    /// Put into backGroundStyle by Initialize when set; menuBackDrop goes into menuBackGroundStyle
    /// the same way.
    /// </summary>
    public Texture2D		backdrop;
    public Texture2D		menuBackDrop;


	//things runtime
	private int				currIndex = 0;
    /// <summary>
    /// One past the highest focus index handed out in Initialize: 8 normally, 7 on the web player,
    /// where the exit button gets none.
    /// </summary>
    private int				maxIndex = 0;
	
	/// <summary>
	/// Set to this instance in both Awake and Start; PlayButtonClickIfPresent goes through it to
	/// play the menu's click sound from other screens.
	/// </summary>
	public static 			MainMenuGUI_02 mainMenu = null;
	
	/// <summary>
	/// The sub-screen components below start empty and are looked up on, or added to, a game object
	/// the first time their screen opens, then reused.
	/// </summary>
	private AchievementsGUI playerAchievements = null;
	private LeaderBoard		leaderBoard = null;
	private Options			options = null;
	private Login			login = null;

    private SelectAvatarAndDino_DR selectAvatarAndDino_DR = null;
    private SelectAvatarAndDino_DF selectAvatarAndDino_DF = null;
    private SelectAvatarAndDino_DC selectAvatarAndDino_DC = null;

    private TrackSelection_DC   trackSelect_DC = null;
    private TrackSelection_DF   trackSelect_DF = null;
    private TrackSelection_DR   trackSelect_DR = null;


    /// <summary>
    /// Found in Initialize through the scene object named SoundManager; PlayButtonClick does
    /// nothing while it is null.
    /// </summary>
    public SoundManager soundMgr = null;

	private int					Crystals;
	private int					tokens;
	private float				TimeSinceStart;

	/// <summary>
	/// Last profile state acted on by CheckPlayerProfileState; a change away from this value is
	/// what triggers re-enabling the controls.
	/// </summary>
	public PlayerProfileState	lastState;
	/// <summary>
	/// Cleared by ReadFromXML once it has run.
	/// </summary>
	public bool					updateFromXML;
	/// <summary>
	/// Inspector switch: when set, the next CheckKeyboardFocusAndUpdate pass writes the layout XML
	/// once and clears it.
	/// </summary>
	public bool					updateXML;
	/// <summary>
	/// Time of the last OnEnable; ButtonPressed ignores clicks until 0.3 seconds after it.
	/// </summary>
	public float				waitTime;

	/// <summary>
	/// Visibility per ControlsEnum value, indexed by the enum's integer: index 2 is BUTTON_EXIT,
	/// hidden on the web player in Start; index 3 is BUTTON_INVITE_FRIEND, which starts hidden;
	/// index 8 is BUTTON_FB, refreshed on each OnGUI pass.
	/// </summary>
	private bool[]			showControls = new bool[]{
        true, true, true, false, true, true, true, true, true, false, false, false
    };


    /// <summary>
    /// Only the first image is used, as the background of TutorialImagesStyle.
    /// </summary>
    public Texture2D[]				TutorialImages = new Texture2D[3];
    private GUIStyle				TutorialImagesStyle = new GUIStyle();
    private GUIStyle				backGroundStyle	= new GUIStyle();
    private GUIStyle				menuBackGroundStyle	= new GUIStyle();

	//the follow variable are used to determined the logo's position
	//
	private float shadowMasterTargetX;
	private float shadowMasterStartX=150f;
	//
	public ControlBase[] 			controls = new ControlBase[(int) ControlsEnum.CONTROLS_COUNT];


	//add on 30/01/2012
	public bool						canSelectAvatarAndDino = true;
	public bool						canSelectAvatar = true;
	/// <summary>
	/// When false, the track screen is skipped and PlayGame is called at once;
	/// canSelectAvatarAndDino does the same for the avatar and dino screen, passing straight on to
	/// track selection.
	/// </summary>
	public bool						canSelectTrack = true;
	public bool 					canSelectDino = true;
	
	
	/// <summary>
	/// True while the menu itself is drawn; cleared whenever a sub-screen opens and set again by
	/// jobDoneCallBack when one returns.
	/// </summary>
	private bool showGUI = true;
	
	public bool showFBButton = true;
	
	/// <summary>
	/// Copied from HelpScreeManager.tut.helpProcessDone at the end of each Update; while false,
	/// clicks are ignored and focus does not move.
	/// </summary>
	private bool isHelpProcessDone = true;

	private string starts = "******";

	/// <summary>
	/// Builds the controls' styles and focus order. It runs in both Awake and Start, so it must
	/// give the same result when called twice: it reassigns fields rather than appending to them.
	/// </summary>
	void Initialize()
	{

		if(backdrop!=null)
		{
			backGroundStyle.normal.background = backdrop;
		}
	
		if(menuBackDrop!=null)
		{
			menuBackGroundStyle.normal.background = menuBackDrop;
		}
		
		
		// The field is set at its declaration, so this always applies TutorialImages[0], which may
		// itself be null.
		if(TutorialImagesStyle!=null)
		{
			TutorialImagesStyle.normal.background = TutorialImages[0];
		}


		//assign new style to controls
		if(gMainSkinFeb != null)
        {
            // Each custom style is compared against every known name, so when two styles share a
            // name, the later one in the skin wins for that control.
            for (int i = 0; i < gMainSkinFeb.customStyles.Length; ++i)
            {
                GUIStyle itor = gMainSkinFeb.customStyles[i];

                // Only the background style matching the current GAME_MODE is taken; with no
                // ApplicationManager, the BACKGROUND control keeps whatever style it had.
                if(itor.name=="HomePageBG")
                {
                    if(ApplicationManager.appMng != null && ApplicationManager.appMng.currGameMode==GAME_MODE.DINO_FLIGHT)
                    {
                        controls[(uint)ControlsEnum.BACKGROUND].style = itor;
                    }
                }
                if (itor.name == "HomePageBG_DC")
                {
                    if (ApplicationManager.appMng != null && ApplicationManager.appMng.currGameMode == GAME_MODE.DINO_CHASE)
                    {
                        controls[(uint)ControlsEnum.BACKGROUND].style = itor;
                    }
                }
                if (itor.name == "HomePageBG_DR")
                {
                    if (ApplicationManager.appMng != null && ApplicationManager.appMng.currGameMode == GAME_MODE.DINO_ROAR)
                    {
                        controls[(uint)ControlsEnum.BACKGROUND].style = itor;
                    }
                }
                if (itor.name == "Button_Close")
                {
                    controls[(uint)ControlsEnum.BUTTON_EXIT].style = itor;
                }

                if (itor.name == "Button_Settings")
                {
                    controls[(uint)ControlsEnum.BUTTON_SETTINGS].style = itor;
                }

                if (itor.name == "Button_FaceBook")
                {
                    controls[(uint)ControlsEnum.BUTTON_FB].style = itor;
                }

                if (itor.name == "Button_LeaderBoard")
                {
                    controls[(uint)ControlsEnum.BUTTON_LEADERBOARD].style = itor;
                }

                if (itor.name == "Button_Play")
                {
                    controls[(uint)ControlsEnum.BUTTON_PLAY_GAME].style = itor;
                }

                if (itor.name == "Button_Achievements")
                {
                    controls[(uint)ControlsEnum.BUTTON_ACHIEVEMENTS].style = itor;
                }

                if (itor.name == "Img_MaxFull")
                {
                    controls[(uint)ControlsEnum.IMAGE_MAX].style = itor;
                }

                if (itor.name == "Img_LeenaFull")
                {
                    controls[(uint)ControlsEnum.IMAGE_LEENA].style = itor;
                }

                if (itor.name == "Img_ShadowMasterFull")
                {
                    controls[(uint)ControlsEnum.IMAGE_SHADOWMASTER].style = itor;
                }

                if (itor.name == "Button_FullScr_Max")
                {
                    controls[(uint)ControlsEnum.FULL_SCREEN_MAX].style = itor;
                }

                if (itor.name == "Button_FullScr_Min")
                {
                    controls[(uint)ControlsEnum.FULL_SCREEN_MIN].style = itor;
                }



                if (itor.name == "Button_InviteFriend")
                {
                    controls[(uint)ControlsEnum.BUTTON_INVITE_FRIEND].style = itor;
                }

                if (itor.name == "Button_Home")
                {
                    controls[(uint)ControlsEnum.BUTTON_HOME].style = itor;
                }


                if (itor.name == "Button_Login")
                {
                    controls[(uint)ControlsEnum.BUTTON_LOGIN].style = itor;
                }

                if (itor.name == "Img_Logo")
                {
                    controls[(uint)ControlsEnum.IMAGE_LOGO].style = itor;
                    // The logo style's texture is replaced with logolocalised.currlogo only while
                    // ApplicationManager has a dinoPenInterface; otherwise the skin's own Img_Logo
                    // texture stays.
                    if (ApplicationManager.appMng != null && ApplicationManager.appMng.dinoPenInterface != null)
                    {
                        controls[(uint)ControlsEnum.IMAGE_LOGO].style.normal.background = logolocalised.currlogo;
                    }
                }
            }

		}

		//Here to initilize all the control if uses clicks
		for(int i=0;i<controls.Length;++i)
		{
			// Each control is reset under its enum name, the same name used as its element name in
			// the layout XML.
			ControlsEnum tenum = (ControlsEnum)i;
			controls[i].OnReset(tenum.ToString());
			controls[i].useRation = false;
		}



        // Focus indices start at 1 and follow the order below: PLAY_GAME 1, LEADERBOARD 2,
        // ACHIEVEMENTS 3, SETTINGS 4, FB 5, both full-screen buttons 6, and EXIT 7 when it gets
        // one.
        int iFocusOn = 1;

        controls[(uint)ControlsEnum.BUTTON_PLAY_GAME].focusIndex = iFocusOn++;
        controls[(uint)ControlsEnum.BUTTON_PLAY_GAME].useHover = true;

        controls[(uint)ControlsEnum.BUTTON_PLAY_GAME].scaleAnimOnFocus = false;

        controls[(uint)ControlsEnum.BUTTON_LEADERBOARD].focusIndex = iFocusOn++;
        controls[(uint)ControlsEnum.BUTTON_LEADERBOARD].useHover = true;
        controls[(uint)ControlsEnum.BUTTON_LEADERBOARD].scaleAnimOnFocus = false;

        controls[(uint)ControlsEnum.BUTTON_ACHIEVEMENTS].focusIndex = iFocusOn++;
        controls[(uint)ControlsEnum.BUTTON_ACHIEVEMENTS].useHover = true;
        controls[(uint)ControlsEnum.BUTTON_ACHIEVEMENTS].scaleAnimOnFocus = false;


        controls[(uint)ControlsEnum.BUTTON_SETTINGS].focusIndex = iFocusOn++;
        controls[(uint)ControlsEnum.BUTTON_SETTINGS].useHover = true;
        controls[(uint)ControlsEnum.BUTTON_SETTINGS].scaleAnimOnFocus = false;

        controls[(uint)ControlsEnum.BUTTON_FB].focusIndex = iFocusOn++;
        controls[(uint)ControlsEnum.BUTTON_FB].useHover = true;
        controls[(uint)ControlsEnum.BUTTON_FB].scaleAnimOnFocus = false;



        // OnGUI draws only one of the two full-screen buttons at a time, so sharing index 6 keeps
        // focus landing on whichever is visible; the increment on FULL_SCREEN_MIN is what moves
        // past 6.
        controls[(uint)ControlsEnum.FULL_SCREEN_MAX].focusIndex = iFocusOn;//same index for both controls
        controls[(uint)ControlsEnum.FULL_SCREEN_MAX].useHover = true;
        controls[(uint)ControlsEnum.FULL_SCREEN_MAX].scaleAnimOnFocus = false;

        controls[(uint)ControlsEnum.FULL_SCREEN_MIN].focusIndex = iFocusOn++;
        controls[(uint)ControlsEnum.FULL_SCREEN_MIN].useHover = true;
        controls[(uint)ControlsEnum.FULL_SCREEN_MIN].scaleAnimOnFocus = false;

		// On the web player the exit button gets no focus index and Start hides it, so Tab cannot
		// land on it.
		if(
			!Application.isWebPlayer
		  )
		{
            controls[(uint)ControlsEnum.BUTTON_EXIT].focusIndex = iFocusOn++;
		}

        // Example: off the web player, iFocusOn ends at 8 after EXIT takes 7, so focus cycles 0 to
        // 7; on the web player it ends at 7.
        maxIndex = iFocusOn;

		currIndex = 0;

		 showGUI = true;
		
		
 
		
		// GameObject.Find returns null when no object of that name exists, so the scene must hold
		// a SoundManager object before this runs.
		GameObject go =GameObject.Find("SoundManager");
		 
		soundMgr = go.GetComponent(typeof(SoundManager)) as SoundManager;
 		if(soundMgr==null)
		{

			Debug.LogError("soundMgr manager is NULL");
		} 

	}
	//Default layout definition.
	void Reset()
	{
		//set at staring possition
		
		for(int i=0;i<controls.Length;++i)
		{
			// Reset sizes controls from their style's background texture, so the styles Initialize
			// assigns must already be in place; this is why Awake calls Initialize before Reset.
			controls[i].useRation = false;//do not use ratio untill it is ready.
		}


          //titling background. stretching to full screen.
		
		//background texture
		controls[(uint)ControlsEnum.BACKGROUND].rect.x = 0;
		controls[(uint)ControlsEnum.BACKGROUND].rect.y =0;
		// Uses the screen size at the moment Reset runs.
		controls[(uint)ControlsEnum.BACKGROUND].rect.width = Screen.width;
		controls[(uint)ControlsEnum.BACKGROUND].rect.height = Screen.height;
			
		
		
		//the settings button
		controls[(uint)ControlsEnum.BUTTON_SETTINGS].rect.x = ControlBase.GetPrecentofXcreen(36);
		controls[(uint)ControlsEnum.BUTTON_SETTINGS].rect.y = ControlBase.GetPercentYvalue(82);
		// Button size is the style texture's pixel size times ControlBase.scalefactor: a 200 by 80
		// texture at scalefactor 1.5 gives a 300 by 120 rect.
		controls[(uint)ControlsEnum.BUTTON_SETTINGS].rect.width = controls[(uint)ControlsEnum.BUTTON_SETTINGS].style.normal.background.width*ControlBase.scalefactor;
		controls[(uint)ControlsEnum.BUTTON_SETTINGS].rect.height = controls[(uint)ControlsEnum.BUTTON_SETTINGS].style.normal.background.height*ControlBase.scalefactor;

		controls[(uint)ControlsEnum.BUTTON_SETTINGS].text = "Settings";
		//the home button

		controls[(uint)ControlsEnum.BUTTON_HOME].rect.x = ControlBase.GetPrecentofXcreen(0);
		controls[(uint)ControlsEnum.BUTTON_HOME].rect.y = ControlBase.GetPercentYvalue(0);
		controls[(uint)ControlsEnum.BUTTON_HOME].rect.width = controls[(uint)ControlsEnum.BUTTON_HOME].style.normal.background.width*ControlBase.scalefactor;
		controls[(uint)ControlsEnum.BUTTON_HOME].rect.height = controls[(uint)ControlsEnum.BUTTON_HOME].style.normal.background.height*ControlBase.scalefactor;

        controls[(uint)ControlsEnum.BUTTON_LOGIN].rect.x = ControlBase.GetPrecentofXcreen(78);
        controls[(uint)ControlsEnum.BUTTON_LOGIN].rect.y = ControlBase.GetPercentYvalue(0);
        // The login button is half that scaled size: 200 by 80 at scalefactor 1.5 becomes 150 by
        // 60.
        controls[(uint)ControlsEnum.BUTTON_LOGIN].rect.width = controls[(uint)ControlsEnum.BUTTON_LOGIN].style.normal.background.width * ControlBase.scalefactor / 2;
        controls[(uint)ControlsEnum.BUTTON_LOGIN].rect.height = controls[(uint)ControlsEnum.BUTTON_LOGIN].style.normal.background.height * ControlBase.scalefactor / 2;


		controls[(uint)ControlsEnum.BUTTON_PLAY_GAME].rect.x = ControlBase.GetPrecentofXcreen(44.5f);
		controls[(uint)ControlsEnum.BUTTON_PLAY_GAME].rect.y = ControlBase.GetPercentYvalue(67.5f);
		controls[(uint)ControlsEnum.BUTTON_PLAY_GAME].rect.width = controls[(uint)ControlsEnum.BUTTON_PLAY_GAME].style.normal.background.width*ControlBase.scalefactor;
		controls[(uint)ControlsEnum.BUTTON_PLAY_GAME].rect.height = controls[(uint)ControlsEnum.BUTTON_PLAY_GAME].style.normal.background.height*ControlBase.scalefactor;
		//the achievements button
		controls[(uint)ControlsEnum.BUTTON_ACHIEVEMENTS].rect.x=ControlBase.GetPrecentofXcreen(56);
		controls[(uint)ControlsEnum.BUTTON_ACHIEVEMENTS].rect.y = ControlBase.GetPercentYvalue(82);
		controls[(uint)ControlsEnum.BUTTON_ACHIEVEMENTS].rect.width = controls[(uint)ControlsEnum.BUTTON_ACHIEVEMENTS].style.normal.background.width*ControlBase.scalefactor;
		controls[(uint)ControlsEnum.BUTTON_ACHIEVEMENTS].rect.height = controls[(uint)ControlsEnum.BUTTON_ACHIEVEMENTS].style.normal.background.height*ControlBase.scalefactor;

		controls[(uint)ControlsEnum.BUTTON_ACHIEVEMENTS].text = "Achiev";


		// The labels, the star image and the full-screen buttons get rectRatio values instead of
		// rect, while useRation stays false for every control here.
		controls[(uint)ControlsEnum.LABLE_GEMS].rectRatio.x = 50;
		controls[(uint)ControlsEnum.LABLE_GEMS].rectRatio.y = 5;
		controls[(uint)ControlsEnum.LABLE_GEMS].rectRatio.width = 5;
		controls[(uint)ControlsEnum.LABLE_GEMS].rectRatio.height = 5;


		controls[(uint)ControlsEnum.LABLE_TOKENS].rectRatio.x = 65;
		controls[(uint)ControlsEnum.LABLE_TOKENS].rectRatio.y = 5;
		controls[(uint)ControlsEnum.LABLE_TOKENS].rectRatio.width = 5;
		controls[(uint)ControlsEnum.LABLE_TOKENS].rectRatio.height = 5;


		controls[(uint)ControlsEnum.IMAGES_STARTS].rectRatio.x = 25;
		controls[(uint)ControlsEnum.IMAGES_STARTS].rectRatio.y = 5;
		controls[(uint)ControlsEnum.IMAGES_STARTS].rectRatio.width = 5;
		controls[(uint)ControlsEnum.IMAGES_STARTS].rectRatio.height = 5;
		//end lable
		
		//the two characters and the paralax image
        controls[(uint)ControlsEnum.IMAGE_MAX].rect.x = ControlBase.GetPrecentofXcreen(.5f);
        controls[(uint)ControlsEnum.IMAGE_MAX].rect.y = ControlBase.GetPercentYvalue(35);
        controls[(uint)ControlsEnum.IMAGE_MAX].rect.width = controls[(uint)ControlsEnum.IMAGE_MAX].style.normal.background.width * ControlBase.scalefactor;
        controls[(uint)ControlsEnum.IMAGE_MAX].rect.height = controls[(uint)ControlsEnum.IMAGE_MAX].style.normal.background.height * ControlBase.scalefactor;

        controls[(uint)ControlsEnum.IMAGE_LEENA].rect.x = ControlBase.GetPrecentofXcreen(.05f);
        controls[(uint)ControlsEnum.IMAGE_LEENA].rect.y = ControlBase.GetPercentYvalue(38);
        controls[(uint)ControlsEnum.IMAGE_LEENA].rect.width = controls[(uint)ControlsEnum.IMAGE_LEENA].style.normal.background.width * ControlBase.scalefactor;
        controls[(uint)ControlsEnum.IMAGE_LEENA].rect.height = controls[(uint)ControlsEnum.IMAGE_LEENA].style.normal.background.height * ControlBase.scalefactor;

        controls[(uint)ControlsEnum.IMAGE_SHADOWMASTER].rect.x = ControlBase.GetPrecentofXcreen(74);
        controls[(uint)ControlsEnum.IMAGE_SHADOWMASTER].rect.y = ControlBase.GetPercentYvalue(35);
        controls[(uint)ControlsEnum.IMAGE_SHADOWMASTER].rect.width = controls[(uint)ControlsEnum.IMAGE_SHADOWMASTER].style.normal.background.width * ControlBase.scalefactor;
        controls[(uint)ControlsEnum.IMAGE_SHADOWMASTER].rect.height = controls[(uint)ControlsEnum.IMAGE_SHADOWMASTER].style.normal.background.height * ControlBase.scalefactor;

        // Both full-screen buttons share one spot, since only one is drawn at a time.
        controls[(uint)ControlsEnum.FULL_SCREEN_MAX].rectRatio.x = 98;
        controls[(uint)ControlsEnum.FULL_SCREEN_MAX].rectRatio.y = 98;
        controls[(uint)ControlsEnum.FULL_SCREEN_MAX].rectRatio.width = 4;
        controls[(uint)ControlsEnum.FULL_SCREEN_MAX].rectRatio.height = 4;

        controls[(uint)ControlsEnum.FULL_SCREEN_MIN].rectRatio.x = 98;
        controls[(uint)ControlsEnum.FULL_SCREEN_MIN].rectRatio.y = 98;
        controls[(uint)ControlsEnum.FULL_SCREEN_MIN].rectRatio.width = 4;
        controls[(uint)ControlsEnum.FULL_SCREEN_MIN].rectRatio.height = 4;
		//the logo in the picture


		controls[(uint)ControlsEnum.IMAGE_LOGO].useRation = false;
		// The logo's rect is left to ControlBase.UniformScale, which takes the control by
		// reference with the values 41.5 and 0.
		ControlBase.UniformScale(ref controls[(uint)ControlsEnum.IMAGE_LOGO], 41.5f, 0f);
	
		
	}
	#region GUIIMPLEMENTATION
	
	/// <summary>
	/// Runs Initialize and then Reset; with ExecuteInEditMode this also happens in the editor, so
	/// styles are reapplied there too.
	/// </summary>
	void Awake () 
	{	
		//initlaize are caled in awake, in case unity re-compiles, still able to update style
		mainMenu = this;
		Initialize();
		Reset();
	}
	/// <summary>
	/// Initialize runs again here, but Reset does not, so the rects laid out in Awake are kept
	/// while styles and focus indices are rebuilt.
	/// </summary>
	void Start () 
	{
		mainMenu = this;
		Initialize();
		for(int i=0;i<controls.Length;++i)
		{
			controls[i].enable = true;
		}

		// Index 2 of showControls is BUTTON_EXIT.
		if(Application.isWebPlayer)
		{
			showControls[2] = false;
		}

		// Publishes both skins on ApplicationManager when it exists.
		if(ApplicationManager.appMng != null)
		{
			ApplicationManager.appMng.gMainSkin = gSkin;
			ApplicationManager.appMng.gMainSkinFeb = gMainSkinFeb;
		}


		// Every library entry is checked against all fifteen dino types; an entry whose type has
		// no prefab field here, or whose field is empty, is left unchanged.
		if(DinoLibrary.IsInitialized())
		{
			for(int i=0;i<DinoLibrary.dl.dinoInfo.Length;++i)
			{
				if(DinoLibrary.dl.dinoInfo[i].dinoType == DINOS.BABY_TREX && prefabBABY_TREX!=null)
				{
					DinoLibrary.dl.dinoInfo[i].prefab = prefabBABY_TREX;
				}
				if(DinoLibrary.dl.dinoInfo[i].dinoType == DINOS.STEGOSAURUS && prefabSTEGOSAURUS!=null)
				{
					DinoLibrary.dl.dinoInfo[i].prefab = prefabSTEGOSAURUS;
				}
				if(DinoLibrary.dl.dinoInfo[i].dinoType == DINOS.GALLIMIMUS && prefabGALLIMIMUS!=null)
				{
					DinoLibrary.dl.dinoInfo[i].prefab = prefabGALLIMIMUS;
				}
				if(DinoLibrary.dl.dinoInfo[i].dinoType == DINOS.VELECIRAPTOR && prefabVELECIRAPTOR!=null)
				{
					DinoLibrary.dl.dinoInfo[i].prefab = prefabVELECIRAPTOR;
				}
				if(DinoLibrary.dl.dinoInfo[i].dinoType == DINOS.TRICERATOPS && prefabTRICERATOPS!=null)
				{
					DinoLibrary.dl.dinoInfo[i].prefab = prefabTRICERATOPS;
				}
				if(DinoLibrary.dl.dinoInfo[i].dinoType == DINOS.ORNITHOCHEIRUS && prefabORNITHOCHEIRUS!=null)
				{
					DinoLibrary.dl.dinoInfo[i].prefab = prefabORNITHOCHEIRUS;
				}
				if(DinoLibrary.dl.dinoInfo[i].dinoType == DINOS.PTERODACTYL && prefabPTERODACTYL!=null)
				{
					DinoLibrary.dl.dinoInfo[i].prefab = prefabPTERODACTYL;
				}
				if(DinoLibrary.dl.dinoInfo[i].dinoType == DINOS.QUETZALCOATLUS && prefabQUETZALCOATLUS!=null)
				{
					DinoLibrary.dl.dinoInfo[i].prefab = prefabQUETZALCOATLUS;
				}
				if(DinoLibrary.dl.dinoInfo[i].dinoType == DINOS.RHAMPHORYNCHUS && prefabRHAMPHORYNCHUS!=null)
				{
					DinoLibrary.dl.dinoInfo[i].prefab = prefabRHAMPHORYNCHUS;
				}
				if(DinoLibrary.dl.dinoInfo[i].dinoType == DINOS.PTERANODON && prefabPTERANODON!=null)
				{
					DinoLibrary.dl.dinoInfo[i].prefab = prefabPTERANODON;
				}
				if(DinoLibrary.dl.dinoInfo[i].dinoType == DINOS.MEGARAPTOR && prefabMEGARAPTOR!=null)
				{
					DinoLibrary.dl.dinoInfo[i].prefab = prefabMEGARAPTOR;
				}
				if(DinoLibrary.dl.dinoInfo[i].dinoType == DINOS.PARASAUROLOPHUS && prefabPARASAUROLOPHUS!=null)
				{
					DinoLibrary.dl.dinoInfo[i].prefab = prefabPARASAUROLOPHUS;
				}
				if(DinoLibrary.dl.dinoInfo[i].dinoType == DINOS.BACKTHORN && prefabBACKTHORN!=null)
				{
					DinoLibrary.dl.dinoInfo[i].prefab = prefabBACKTHORN;
				}
				if(DinoLibrary.dl.dinoInfo[i].dinoType == DINOS.CERATOSAURUSI && prefabCERATOSAURUSI!=null)
				{
					DinoLibrary.dl.dinoInfo[i].prefab = prefabCERATOSAURUSI;
				}
                if (DinoLibrary.dl.dinoInfo[i].dinoType == DINOS.TREX && prefabTREX != null)
				{
					DinoLibrary.dl.dinoInfo[i].prefab = prefabTREX;
				}


			}
		}

		if(ApplicationManager.appMng != null)
		{
			// Reads characterLib without a null check, so characterLib must be set whenever appMng
			// exists.
			CharacterInfo[] charlib = ApplicationManager.appMng.characterLib.charInfo;
			for(int i=0;i<charlib.Length;++i)
			{
				if(charlib[i].charType==CHARACTERS.MAX)
					charlib[i].prefab = prefabMax;
				else if(charlib[i].charType==CHARACTERS.LEENA)
					charlib[i].prefab  = prefabLeena;
			}
		}
	}
	
	

	/// <summary>
	/// Passing null enables every control; otherwise every control is first disabled, and only the
	/// listed ones are enabled again. The ref parameter is never reassigned.
	/// </summary>
	public bool EnableControls(ref ControlsEnum[] controlList)
	{
		bool allControl = false;
		if(controlList==null)
			allControl = true;
		
		try{
		for(int i= 0;i<controls.Length;++i)
		{
			controls[i].enable = allControl;
		}


		if(controlList!=null)
		{
			for(int i=0;i<controlList.Length;++i)
			{
				// A value such as CONTROLS_COUNT indexes past the array and throws, which the
				// catch turns into false; controls changed before the throw keep their new state.
				controls[ (int)controlList[i] ].enable = true;
			}
		}
		}
		catch
		{
			return false;
		}
		return true;
	}
	
	
	
	
	
	/// <summary>
	/// Receives the result of each sub-screen. The play flow goes from avatar and dino selection to
	/// track selection on GUI_RESULT_OK, then to PlayGame on any track result other than BACK; BACK
	/// from a track screen reopens avatar selection for the same mode. Settings, achievements,
	/// login, and BACK from avatar selection return to the menu, restarting its animations and the
	/// click delay through OnEnable.
	/// </summary>
	public void jobDoneCallBack(MonoBehaviour obj , GUI_RESULT result)
	{
		if(obj is Options)
		{
			options.enabled = false;
			OnInitalizeAnim();

			OnEnable();

			 showGUI = true;
		}
		else if(obj is AchievementsGUI)
		{
			playerAchievements.enabled = false;
			OnInitalizeAnim();
			OnEnable();
			showGUI = true;
		}
		else if(obj is LeaderBoard)
		{
			// Only redisplays the menu; unlike the other returns, it restarts neither the control
			// animations nor the click delay.
			leaderBoard.enabled = false;
			showGUI = true;
		}
		else
		{
			if(obj is SelectAvatarAndDino_DC)
			{
				selectAvatarAndDino_DC.enabled = false;
				
				// Any result other than OK or BACK leaves the menu hidden and opens nothing.
				if(result == GUI_RESULT.GUI_RESULT_OK)
				{
					OnSelectTrack_DC();
				}
				else if(result == GUI_RESULT.BACK)
				{
					showGUI = true;
					OnInitalizeAnim();
					OnEnable();
				}
			}
            else if (obj is SelectAvatarAndDino_DF)
            {
                selectAvatarAndDino_DF.enabled = false;

                if (result == GUI_RESULT.GUI_RESULT_OK)
                {
                    OnSelectTrack_DF();
                }
                else if (result == GUI_RESULT.BACK)
                {
                    showGUI = true;
                    OnInitalizeAnim();
                    OnEnable();
                }
            }
            else if (obj is SelectAvatarAndDino_DR)
            {
                selectAvatarAndDino_DR.enabled = false;

                if (result == GUI_RESULT.GUI_RESULT_OK)
                {
                    OnSelectTrack_DR();
                }
                else if (result == GUI_RESULT.BACK)
                {
                    showGUI = true;
                    OnInitalizeAnim();
                    OnEnable();
                }
            }
            else if (obj is TrackSelection_DC)
            {
                trackSelect_DC.enabled = false;

                if (result == GUI_RESULT.BACK)
                {
                    OnSelectAvatarAndDino_DC();
                }
                else
                {
                    PlayGame();
                }
            }
            else if (obj is TrackSelection_DF)
            {
                trackSelect_DF.enabled = false;

                if (result == GUI_RESULT.BACK)
                {
                    OnSelectAvatarAndDino_DF();
                }
                else
                {
                    PlayGame();
                }
            }
            else if (obj is TrackSelection_DR)
            {
                trackSelect_DR.enabled = false;

                if (result == GUI_RESULT.BACK)
                {
                    OnSelectAvatarAndDino_DR();
                }
                else
                {
                    PlayGame();
                }
            }
        }
        // Login matches none of the branches above, so it falls through the else branch without
        // effect and is handled here.
        if(obj is Login)
		{
			login.enabled = false;
			OnInitalizeAnim();
			
			OnEnable();
			
			 showGUI = true;
		}
	}

	/// <summary>
	/// SendFB is called only when ApplicationManager and its dinoPenInterface are present, but the
	/// analytics event is sent either way.
	/// </summary>
	void OnFb()
	{

		if(ApplicationManager.appMng != null && ApplicationManager.appMng.dinoPenInterface!=null)
		{

			ApplicationManager.appMng.dinoPenInterface.SendFB(1,1);
		}
        ApplicationManager.AnalyticEventCalled(EVENT_ID.FB_ICON_CLICK);
    }


    /// <summary>
    /// Options is looked up by name, or added, on this game object. A newly found or added
    /// component gets no initializeAnim flag; an existing one has it set to true.
    /// </summary>
    void OnSettings()
	{
		if(options==null)
		{
			options = gameObject.GetComponent("Options") as Options;
			if(options==null)
			{
				options = gameObject.AddComponent("Options") as Options;
			}
		}
		else
		{
			options.initializeAnim = true;
		}


		if(options!=null)
		{
			options.OnEnable();
			options.jobDoneDel = jobDoneCallBack;
			showGUI = false;
		}
	}

	/// <summary>
	/// Unlike the other screens, Login is found on or added to ApplicationManager's game object, so
	/// appMng must exist here.
	/// </summary>
	void OnLogin () 
	{
		if(login==null)
		{
			login = ApplicationManager.appMng.gameObject.GetComponent("Login") as Login;
			if(login==null)
			{
				login = ApplicationManager.appMng.gameObject.AddComponent("Login") as Login;
			}
		}
		else
		{
			login.initializeAnim = true;
		}
		
		if(login!=null)
		{
			login.OnEnable();
			login.jobDoneDel = jobDoneCallBack;
			showGUI = false;
		}
	}
	/// <summary>
	/// Achievements never sets initializeAnim, unlike settings and login; the analytics event fires
	/// only when the component was obtained.
	/// </summary>
	void OnAchievement () 
	{

		if(playerAchievements==null)
		{
			playerAchievements = gameObject.GetComponent("AchievementsGUI") as AchievementsGUI;
			if(playerAchievements==null)
			{
				playerAchievements = gameObject.AddComponent("AchievementsGUI") as AchievementsGUI;
			}
		}
 
		if(playerAchievements!=null)
		{
			playerAchievements.OnEnable();
			playerAchievements.jobDoneDel = jobDoneCallBack;
			showGUI = false;
            ApplicationManager.AnalyticEventCalled(EVENT_ID.ACHIVEMENTS_CLICK);
        }
    }
   /// <summary>
   /// Leaves showGUI as it is, so the menu keeps drawing; the leaderboard is opened through
   /// dinoPenInterface, which must exist.
   /// </summary>
   void OnLeaderBoard()
    {
		Debug.Log("Open LB");
		ApplicationManager.appMng.dinoPenInterface.OpenLeaderBoard();
        ApplicationManager.AnalyticEventCalled(EVENT_ID.LEADERBOARD_CLICK);
    }
    /// <summary>
    /// Only moves the profile from GAME_BEFORE_LOADING to GAME_LOADING and flags
    /// displayMainMenuDone on ApplicationManager; in any other state it changes nothing.
    /// </summary>
    void PlayGame()
    {
        //if we has finished the very first scene in the game, ie the title adn choice avatar and track
        //click "play" will bring her to the "CircuitBGNoBox" HomePage.
        if (PlayerProfile.profile.profileState == PlayerProfileState.GAME_BEFORE_LOADING)
        {
            PlayerProfile.profile.profileState = PlayerProfileState.GAME_LOADING;
            ApplicationManager.appMng.displayMainMenuDone = true;
            showGUI = false;
        }
    }
    /// <summary>
    /// Opens the track screen for this mode, adding TrackSelection_DC to this game object on first
    /// use; the _DF and _DR versions below do the same with their own types.
    /// </summary>
    void OnSelectTrack_DC()
    {
		//If the user has only one track avaliable, player will be redirect to game directly.
		if(canSelectTrack)
		{
			if(trackSelect_DC==null)
			{
				trackSelect_DC = gameObject.GetComponent("TrackSelection_DC") as TrackSelection_DC;
				if(trackSelect_DC==null)
				{
					trackSelect_DC = gameObject.AddComponent("TrackSelection_DC") as TrackSelection_DC;
				}
			}
			
			if(trackSelect_DC !=null)
			{
				trackSelect_DC.OnEnable();
				trackSelect_DC.jobDoneDel = jobDoneCallBack;
				showGUI = false;
			}
		}
		else
		{
            PlayGame();
		}
	}

    void OnSelectTrack_DF()
    {
        //If the user has only one track avaliable, player will be redirect to game directly.
        if (canSelectTrack)
        {
            if (trackSelect_DF == null)
            {
                trackSelect_DF = gameObject.GetComponent("TrackSelection_DF") as TrackSelection_DF;
                if (trackSelect_DF == null)
                {
                    trackSelect_DF = gameObject.AddComponent("TrackSelection_DF") as TrackSelection_DF;
                }
            }

            if (trackSelect_DF != null)
            {
                trackSelect_DF.OnEnable();
                trackSelect_DF.jobDoneDel = jobDoneCallBack;
                showGUI = false;
            }
        }
        else
        {
            PlayGame();
        }
    }

    void OnSelectTrack_DR()
    {
        //If the user has only one track avaliable, player will be redirect to game directly.
        if (canSelectTrack)
        {
            if (trackSelect_DR == null)
            {
                trackSelect_DR = gameObject.GetComponent("TrackSelection_DR") as TrackSelection_DR;
                if (trackSelect_DR == null)
                {
                    trackSelect_DR = gameObject.AddComponent("TrackSelection_DR") as TrackSelection_DR;
                }
            }

            if (trackSelect_DR != null)
            {
                trackSelect_DR.OnEnable();
                trackSelect_DR.jobDoneDel = jobDoneCallBack;
                showGUI = false;
            }
        }
        else
        {
            PlayGame();
        }
    }
    /// <summary>
    /// Opens avatar and dino selection for this mode; its result comes back to jobDoneCallBack,
    /// where OK leads on to OnSelectTrack_DC. The _DF and _DR versions mirror it.
    /// </summary>
    void OnSelectAvatarAndDino_DC()
    {
		if(canSelectAvatarAndDino)
		{
			//if avaliable avatar more than one
			//let the player select
			if(selectAvatarAndDino_DC==null)
			{
				selectAvatarAndDino_DC = gameObject.GetComponent("SelectAvatarAndDino_DC") as SelectAvatarAndDino_DC;
				if(selectAvatarAndDino_DC==null)
				{
					selectAvatarAndDino_DC = gameObject.AddComponent("SelectAvatarAndDino_DC") as SelectAvatarAndDino_DC;
				}
			}



			if(selectAvatarAndDino_DC!=null)
			{
				selectAvatarAndDino_DC.OnEnable();
				selectAvatarAndDino_DC.jobDoneDel = jobDoneCallBack;
				showGUI = false;
			}
		}
		else
		{
			OnSelectTrack_DC();
		}
	}

    void OnSelectAvatarAndDino_DF()
    {
        if (canSelectAvatarAndDino)
        {
            //if avaliable avatar more than one
            //let the player select
            if (selectAvatarAndDino_DF == null)
            {
                selectAvatarAndDino_DF = gameObject.GetComponent("SelectAvatarAndDino_DF") as SelectAvatarAndDino_DF;
                if (selectAvatarAndDino_DF == null)
                {
                    selectAvatarAndDino_DF = gameObject.AddComponent("SelectAvatarAndDino_DF") as SelectAvatarAndDino_DF;
                }
            }
            if (selectAvatarAndDino_DF != null)
            {
                selectAvatarAndDino_DF.OnEnable();
                selectAvatarAndDino_DF.jobDoneDel = jobDoneCallBack;
                showGUI = false;
            }
        }
        else
        {
            OnSelectTrack_DF();
        }
    }

    void OnSelectAvatarAndDino_DR()
    {
        if (canSelectAvatarAndDino)
        {
            //if avaliable avatar more than one
            //let the player select
            if (selectAvatarAndDino_DR == null)
            {
                selectAvatarAndDino_DR = gameObject.GetComponent("SelectAvatarAndDino_DR") as SelectAvatarAndDino_DR;
                if (selectAvatarAndDino_DR == null)
                {
                    selectAvatarAndDino_DR = gameObject.AddComponent("SelectAvatarAndDino_DR") as SelectAvatarAndDino_DR;
                }
            }



            if (selectAvatarAndDino_DR != null)
            {
                selectAvatarAndDino_DR.OnEnable();
                selectAvatarAndDino_DR.jobDoneDel = jobDoneCallBack;
                showGUI = false;
            }
        }
        else
        {
            OnSelectTrack_DR();
        }
    }
    /// <summary>
    /// Chooses the DC, DF or DR flow from ApplicationManager's current game mode; with no manager,
    /// or any other mode, nothing happens.
    /// </summary>
    void OnRace()
    {
        if (ApplicationManager.appMng != null && ApplicationManager.appMng.currGameMode == GAME_MODE.DINO_CHASE)
        {
            OnSelectAvatarAndDino_DC();
        }
        else if (ApplicationManager.appMng != null && ApplicationManager.appMng.currGameMode == GAME_MODE.DINO_FLIGHT)
        {
            OnSelectAvatarAndDino_DF();
        }
        else if (ApplicationManager.appMng != null && ApplicationManager.appMng.currGameMode == GAME_MODE.DINO_ROAR)
        {
            OnSelectAvatarAndDino_DR();
        }
    }

	/// <summary>
	/// Picks which SoundManager clip PlayButtonClick loads.
	/// </summary>
	public enum ButtonSoundType {ButtonSound_Click,ButtonSound_Select,ButtonSound_Scroll}

	/// <summary>
	/// Each value is the index of its control in controls and showControls, and its name is the
	/// control's XML element name. CONTROLS_COUNT sizes the array, so new entries go before it, and
	/// OnGUI draws BUTTON_SETTINGS up to but not including BUTTON_HOME in one loop, so the order
	/// matters.
	/// </summary>
	public enum ControlsEnum
	{
		BACKGROUND = 0,
		BUTTON_SETTINGS,
		BUTTON_EXIT,
		BUTTON_INVITE_FRIEND,
		BUTTON_LEADERBOARD,
		BUTTON_PLAY_GAME,
		BUTTON_ACHIEVEMENTS,
		BUTTON_HOME,
		BUTTON_FB,
		BUTTON_LOGIN,
		LABLE_GEMS,
		LABLE_TOKENS,
		IMAGES_STARTS,
		BOX_VIDEO,
		IMAGE_MAX,
		IMAGE_LEENA,
		FULL_SCREEN_MAX,
		FULL_SCREEN_MIN,
		IMAGE_SHADOWMASTER,
		IMAGE_LOGO,
		CONTROLS_COUNT
	}

	/// <summary>
	/// Loads the clip into this object's AudioSource and plays it, replacing any sound still
	/// playing on that source.
	/// </summary>
	public void PlayButtonClick(ButtonSoundType type)
	{
		if(soundMgr!=null)
		{
			switch(type)
			{
			case ButtonSoundType.ButtonSound_Click:
				audio.clip=soundMgr.ButtonClick;
				break;
			case ButtonSoundType.ButtonSound_Scroll:
				audio.clip=soundMgr.ButtonNext;
				break;
			case ButtonSoundType.ButtonSound_Select:
				audio.clip=soundMgr.ButtonSelect;
				break;
			}
			audio.Play();
		}
	}
	
	/// <summary>
	/// The click sound for screens that can be shown without the main menu: played by the main menu
	/// when there is one, else not at all.
	/// </summary>
	public static void PlayButtonClickIfPresent(ButtonSoundType type)
	{
		if(mainMenu != null)
			mainMenu.PlayButtonClick(type);
	}
	
	/// <summary>
	/// Common gate for every menu button: a click is dropped within 0.3 seconds of OnEnable, while
	/// the help process runs, or while an integrated interface shows a popup. Otherwise the click
	/// sound plays before the action.
	/// </summary>
	void ButtonPressed(ControlsEnum button)
 	{
		// Example: OnEnable at 12.0 seconds sets waitTime to 12.0, so presses before 12.3 are
		// ignored.
		if(waitTime+0.3f>Time.realtimeSinceStartup)
		{
			return ;//wait for sound to finish
		}
		
		if(!isHelpProcessDone)
		{
			return ;
		}
		
		// The popup check runs only when DinopenInterfacer.IsIntegrated, and it expects
		// dinoPenInterface to be set whenever appMng exists.
		if(DinopenInterfacer.IsIntegrated)
		{
			if(ApplicationManager.appMng!=null && ApplicationManager.appMng.dinoPenInterface.isPopUpEnabled())
			{
				return;
			}
		}
		
		PlayButtonClick(ButtonSoundType.ButtonSound_Click);
			switch(button)
			{
			case ControlsEnum.BUTTON_SETTINGS:
				OnSettings();
				break;
			case ControlsEnum.BUTTON_EXIT:
				Application.Quit();
				break;
			// Invite friend, and any value without a case, only plays the click.
			case ControlsEnum.BUTTON_INVITE_FRIEND:
				break;
			case ControlsEnum.BUTTON_LEADERBOARD:
				OnLeaderBoard();
				break;
			case ControlsEnum.BUTTON_PLAY_GAME:
				OnRace();
				break;
			case ControlsEnum.BUTTON_ACHIEVEMENTS:
				OnAchievement();
				break;
			case ControlsEnum.BUTTON_FB:
				OnFb();
				break;
			case ControlsEnum.BUTTON_LOGIN:
				OnLogin();
				break;
			}
	}
    /// <summary>
    /// Restarts every control's entry animation; called when the menu comes back from a sub-screen.
    /// </summary>
    void OnInitalizeAnim()
    {
        for (int i = 0; i < controls.Length; ++i)
        {
            controls[i].OnInitializeAnim();
        }
    }

    /// <summary>
    /// Draws the menu only while showGUI is true; ApplicationManager's help string is drawn on
    /// every pass, even while a sub-screen hides the menu.
    /// </summary>
    void OnGUI()
	{



		if(showGUI)
		{
			#region BACK_GROUND
			if(gMainSkinFeb != null)
			{
				
				GUI.skin = gMainSkinFeb;
			}

			//background texture
			controls[(uint)ControlsEnum.BACKGROUND].Update();
			
			
			// These controls are updated before drawing; the FB button is updated only while
			// bFaceBookEnabled is true.
			controls[(uint)ControlsEnum.BUTTON_PLAY_GAME].Update();
			controls[(uint)ControlsEnum.BUTTON_SETTINGS].Update();
			controls[(uint)ControlsEnum.BUTTON_LOGIN].Update();
			controls[(uint)ControlsEnum.BUTTON_LEADERBOARD].Update();
			controls[(uint)ControlsEnum.BUTTON_ACHIEVEMENTS].Update();

            if (ApplicationManager.appMng != null && ApplicationManager.appMng.dinoPenInterface != null && ApplicationManager.appMng.dinoPenInterface.bFaceBookEnabled)
            {
                controls[(uint)ControlsEnum.BUTTON_FB].Update();
            }
            // Drawn before the buttons and images, so they appear on top of it.
            GUI.Box(controls[(uint)ControlsEnum.BACKGROUND].rect, string.Empty , controls[(uint)ControlsEnum.BACKGROUND].style);

  

            if (GUI.Button (controls[(uint)ControlsEnum.BUTTON_ACHIEVEMENTS].rect, string.Empty ,controls[(uint)ControlsEnum.BUTTON_ACHIEVEMENTS].style)) 
            {
                ButtonPressed(ControlsEnum.BUTTON_ACHIEVEMENTS);
            }

			if( ApplicationManager.appMng != null && ApplicationManager.appMng.dinoPenInterface != null )
			{
				// Index 8 is BUTTON_FB; it follows bFaceBookEnabled whenever the interface exists.
				showControls[8] = ApplicationManager.appMng.dinoPenInterface.bFaceBookEnabled;
			}
			
			// Covers indexes 1 to 6, BUTTON_SETTINGS through BUTTON_ACHIEVEMENTS; a hidden entry
			// such as BUTTON_INVITE_FRIEND is neither drawn nor clickable.
			for(int i=(int)ControlsEnum.BUTTON_SETTINGS; i<(int)ControlsEnum.BUTTON_HOME; ++i)
			{
				if(showControls[i])
				{
					if(controls[i].DisplayButtonStyle())
					{
						ButtonPressed( (ControlsEnum)i );
					}
				}
			}

			// The login button shows only while GameWebSerivces reports a player ID of -1.
			if(GameWebSerivces.GetInstance().GetPlayerID() == -1)
			{
				if (GUI.Button (controls[(uint)ControlsEnum.BUTTON_LOGIN].rect, string.Empty ,controls[(uint)ControlsEnum.BUTTON_LOGIN].style))
				{
					ButtonPressed(ControlsEnum.BUTTON_LOGIN);
				}
			}
			
			GUI.Box(controls[(uint)ControlsEnum.IMAGE_LOGO].rect , string.Empty, controls[(uint)ControlsEnum.IMAGE_LOGO].style);
			GUI.Box(controls[(uint)ControlsEnum.IMAGE_LEENA].rect , string.Empty, controls[(uint)ControlsEnum.IMAGE_LEENA].style);
			GUI.Box(controls[(uint)ControlsEnum.IMAGE_MAX].rect , string.Empty, controls[(uint)ControlsEnum.IMAGE_MAX].style);
			GUI.Box(controls[(uint)ControlsEnum.IMAGE_SHADOWMASTER].rect , string.Empty, controls[(uint)ControlsEnum.IMAGE_SHADOWMASTER].style);

			if(GUI.Button (controls[(uint)ControlsEnum.BUTTON_HOME].rect, string.Empty ,controls[(uint)ControlsEnum.BUTTON_HOME].style)) 
			{
				// The profile state is reset before the level check, so it changes even when
				// HomePage cannot be loaded yet.
				PlayerProfile.profile.profileState = PlayerProfileState.GAME_BEFORE_LOADING;
				
				if(Application.CanStreamedLevelBeLoaded("HomePage") )
				{
					ApplicationManager.appMng.OnHomePage ();
				}
			}
			

			// The help screen is drawn after the menu, so it sits on top of it.
			HelpScreeManager.tut.OnGUI();
			
			// Exactly one full-screen button is shown: MAX in windowed mode and MIN in full
			// screen; both call the same toggle.
			if(!Screen.fullScreen)
			{
                if (controls[(uint)ControlsEnum.FULL_SCREEN_MAX].DisplayButtonStyle())
                {
                    if(ApplicationManager.appMng!=null)
						ApplicationManager.appMng.ToggleFullScreen();
				}
            }
			else
			{
                if (controls[(uint)ControlsEnum.FULL_SCREEN_MIN].DisplayButtonStyle())
                {
                    if(ApplicationManager.appMng!=null)
						ApplicationManager.appMng.ToggleFullScreen();
				}
            }
			
			if(ApplicationManager.appMng!=null)
			{
				if(ApplicationManager.appMng.blackTexture != null)
				{
					// Darkens the screen by brightness: at 0.75 the black overlay has alpha 0.25,
					// and at 1 it is transparent. It covers everything drawn before it in this
					// pass.
					GUI.color  = new Color(0,0,0, 1-ApplicationManager.appMng.brightness);
					GUI.DrawTexture( new Rect(	0f,
					                         	0f,
					                        	Screen.width,
					                        	Screen.height),
					                ApplicationManager.appMng.blackTexture );
				}
			}
			#endregion


		}


		if(ApplicationManager.appMng != null)
		{
			ApplicationManager.appMng.DisplayHelpString();
		}
	}



	/// <summary>
	/// Acts once for each change of profile state: each of the three states below re-enables every
	/// control, and any other state is only recorded.
	/// </summary>
	void CheckPlayerProfileState()
	{
		//check profile
		if(lastState != PlayerProfile.profile.profileState)
		{
			lastState = PlayerProfile.profile.profileState ;
			switch(lastState)
			{
			case PlayerProfileState.GAME_BEFORE_LOADING:
				for(int i=0; i<controls.Length; ++i)
				{
					controls[i].enable = true;
				}
				break;
			case PlayerProfileState.GAME_ENDED:
				for(int i=0; i<controls.Length; ++i)
				{
					controls[i].enable = true;
				}
				break;
			case PlayerProfileState.GAME_OBJECTIVE_COMPLETED:
				for(int i=0; i<controls.Length; ++i)
				{
					controls[i].enable = true;
				}
				break;
			default:
				break;
			}
		}
	}
	/// <summary>
	/// Loads a TextAsset from Resources named after this class's type name, and passes each element
	/// that has attributes to the control whose ControlsEnum name matches the element name.
	/// </summary>
	private void ReadFromXML()
	{
		string className = this.GetType().ToString();


		TextAsset txt = (TextAsset)Resources.Load(className,typeof(TextAsset));

		if(txt!=null)
		{
			// lets check if xml file exists
			Debug.Log( " reading "+ className );
			 StringReader textReader  = new StringReader(txt.ToString());
			 XmlTextReader textXmlReader =  new XmlTextReader(textReader);
			ControlsEnum target ;

			while(textXmlReader.Read())
			{
				XmlNodeType myNodeType = textXmlReader.NodeType;
				//check to see if this is an element (rather than text, an attribute, etc.)
				if (myNodeType == XmlNodeType.Element)
					//notice that this would also be true for XmlNodeType.EndElement
				{

					Debug.Log(textXmlReader.Name + "  " + textXmlReader.Value );


					// Elements without attributes are skipped before any parsing.
					if(textXmlReader.HasAttributes)
					{
						target= ControlsEnum.BACKGROUND;

						try {
							// A name that is not a ControlsEnum value throws here; the message is
							// logged and that element skipped, while the remaining elements are
							// still read.
							target = (ControlsEnum)Enum.Parse(typeof(ControlsEnum),textXmlReader.Name);
							controls[(int)target].ReadFromXML(ref textXmlReader);
						}
						catch(Exception e)
						{
							Debug.Log(e.Message);
							continue;
						}

					}
				}
			}
			Debug.Log(" finished reading "+ className );
		}
		updateFromXML = false;
	}

	/// <summary>
	/// Writes the current layout only over an existing XML file; it never creates one.
	/// </summary>
	private void CheckXMLUpdate()
	{
		if(updateXML)
		{
			
			// The path is relative to the process's working directory.
			string path = ".\\Assets\\Resources\\";
			string fileName = this.GetType().ToString() + ".xml";
			if( File.Exists(path + fileName) )
			{
				XmlTextWriter myXmlTextWriter = new XmlTextWriter(path + fileName,null);
				myXmlTextWriter.Formatting = Formatting.Indented;
				myXmlTextWriter.WriteStartDocument();
				myXmlTextWriter.WriteStartElement("Control");



				// Writes one child element per control, in ControlsEnum order and named after it,
				// under a single Control root; ReadFromXML matches the same names.
				for( int i=0; i<controls.Length; ++i)
				{
					myXmlTextWriter.WriteStartElement(((ControlsEnum)i).ToString());

					controls[i].WriteToXML(ref myXmlTextWriter);
					myXmlTextWriter.WriteEndElement();

				}

				myXmlTextWriter.WriteEndElement();
				myXmlTextWriter.WriteEndDocument();
				myXmlTextWriter.Close();
				Debug.Log(fileName + " updated");
			}
			else
			{
				Debug.Log(fileName + " notFound");
			}

			// Cleared even when the file is missing, so each request makes a single attempt.
			updateXML = false;
		}

	}

	//
	private void CheckKeyboardFocusAndUpdate()
	{
		// While the menu is hidden there is no focus movement, no control update from here, and no
		// XML write until the menu is shown again.
		if(!showGUI)
		{
			return;
		}
		
		if(isHelpProcessDone)
		{
			// Tab and Right move forward and Left moves back, wrapping: with maxIndex 8, Right at
			// 7 goes to 0 and Left at 0 goes to 7.
			if (Input.GetKeyDown(KeyCode.Tab)||Input.GetKeyDown(KeyCode.RightArrow))
			{
				currIndex++;
				if(currIndex >= maxIndex)
					currIndex = 0;
			} else if (Input.GetKeyDown(KeyCode.LeftArrow))
			{
				currIndex--;
				if(currIndex < 0)
					currIndex = maxIndex - 1;
			}
		}

		if(controls!=null)
		{
			for( int i=0;i<controls.Length;++i)
			{
				// Controls with a focus index are updated with the current slot and true; the rest
				// use the plain Update.
				if(controls[i].focusIndex>-1)
				{
					controls[i].Update(currIndex,true);
				}
				else
				{
					controls[i].Update();
				}
			}
		}
		
		
		ControlBase.UpdateSelectedControl();
		
		CheckXMLUpdate();
		
	}
	
	/// <summary>
	/// Order within a frame: profile state first, then raw axis logging, then focus and XML, and
	/// only then the help flag, so focus handling sees the help state from the previous frame.
	/// </summary>
	void Update()
	{

        CheckPlayerProfileState();
		float ve=Input.GetAxisRaw("Vertical");
		if(ve!=0)
		{
			Debug.Log( " v  " + ve.ToString() );
		}
		float ho=Input.GetAxisRaw("Horizontal");
		if(ho!=0)
		{
			Debug.Log( " h  " + ho.ToString() );
		}

         CheckKeyboardFocusAndUpdate();

        isHelpProcessDone = HelpScreeManager.tut.helpProcessDone;

  
		
	}
	
	#endregion
	
	#region EVENT_FUNCTIONS
	/// <summary>
	/// Unity calls it when the component is enabled, and jobDoneCallBack calls it directly on each
	/// return to the menu; either way ButtonPressed ignores clicks for the next 0.3 seconds.
	/// </summary>
	public void OnEnable()
	{
		waitTime = Time.realtimeSinceStartup;
	}
	
	#endregion
}
