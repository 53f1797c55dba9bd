/*
 * Draws the in-race heads-up display with Unity's immediate-mode GUI and exposes, through
 * OnDisplayProcessDone, whether the current race state's display has finished. Awake and Start lay
 * out and style a fixed array of ControlBase entries addressed by the index constants, taking
 * styles from the GUISkin by name and choosing fonts by language. The race side pushes states
 * through OnStateChanged, and OnGUI then dispatches on currState to a per-state handler that may
 * set stateDisplayDone. Update reads crystals, remaining time, lap time and friend assist from the
 * DFMainController cached by UpdateProperties and formats them for OnGUI to draw.
 */
using UnityEngine;
using System;

[ExecuteInEditMode]
public class PlayerHUD_DF : PlayerHUD
{
	/// <summary>
	/// Indices into controls; each must stay below CONTROLS_COUNT, which sizes the array, so a new
	/// entry needs its own index and a larger count.
	/// </summary>
	private const int	FRIEND_ASSIST_IMAGE		= 0;
	private const int	FRIEND_ASSIST_LABLE		= 1;
	private const int 	GEMS_COUNT				= 2;
	private const int	GEM_IMAGE				= 3;
	private const int 	LABLE_TIME_RECORD		= 4;
	private const int 	LABLE_TIME_CURRENT		= 5;	
	private const int	BUTTON_PAUSE			= 6;
	private const int	RACE_POSITIONS			= 7;
	private const int	LABLE_LAP				= 8;
	private const int	MINI_MAP				= 9;
	/// <summary>
	/// The five marker indices must stay consecutive, because Reset and Start loop from
	/// MINI_MAP_PLAYER0 to MINI_MAP_PLAYER4 inclusive.
	/// </summary>
	private const int	MINI_MAP_PLAYER0		= 10;
	private const int	MINI_MAP_PLAYER1		= 11;
	private const int	MINI_MAP_PLAYER2		= 12;
	private const int	MINI_MAP_PLAYER3		= 13;
	private const int	MINI_MAP_PLAYER4		= 14;
	private const int	LABLE_WRONG_DIR			= 15;
	
	private const int	BOX_RECORD				= 16;
	private const int	BOX_TIME				= 17;
	private const int	BOX_LAP					= 18;
	private const int	BOX_RACE_POS			= 19;
	private const int	BOX_GEM_BG				= 20;
	private const int	BOX_FULL_SCREEN			= 21;
	
	private const int	CONTROLS_COUNT			= 22;
	
	/// <summary>
	/// Found on the same GameObject in Start; OnGUI draws nothing while it is null.
	/// </summary>
	RaceManager 		rm						= null;
	/// <summary>
	/// Set only by UpdateProperties; Update skips all live HUD values until it is set.
	/// </summary>
	DFMainController	avatar					= null;
	
	public GUISkin 		gSkin;
	public Texture2D 	backdrop;
	public Font			defaultFont;
	private ParticleManager particleMgr;
	public float 		terrainWidth		 	= 800.0f;
	public float 		terrainHeight			= 800.0f;
	public bool			rotateMap				= true;
	
	/// <summary>
	/// Set to rm != null in Start and toggled by HideGUI; OnGUI returns early when false.
	/// </summary>
	private bool 		showGUI					= true;
	private GUIStyle 	backGroundStyle			= new GUIStyle();
	/// <summary>
	/// Shown unchanged unless Start finds a best time inside the valid range.
	/// </summary>
	private String 		recordTimeStr			= "--:--:--";
	private String 		currentTimeStr			= "--:--:--";
	public String		lapString				= string.Empty;
	
	private Texture2D 	friendAssistTex;
	public Texture2D 	spikeTex;
	public Texture2D 	nicoTex;
	public Texture2D 	twichTex;
	public Texture2D 	crystalTex;
	public Texture2D	miniMapTex;
	public Texture2D	avatarTex;
	public Texture2D	enemyTex;
	public Texture2D	mapMaskTex;
	private Texture2D	mapDrawTex;
	
	public int 			laps						= 0;
	public int 			totalLaps					= 3;
	/// <summary>
	/// Overwritten from the avatar each Update; any change restarts the gem animation.
	/// </summary>
	public int 			Gems						= 0;
	public ControlBase	backGround					= new ControlBase();
	public ControlBase	[]controls					= new ControlBase[CONTROLS_COUNT];
	private ControlBase startingText				= new ControlBase();
	
	/// <summary>
	/// Filled by skin style name in Start: slot 0 crystal, 1 Spike, 2 Twich, 3 Nico, 5 empty;
	/// Update indexes it with the PICKUPS value cast to int.
	/// </summary>
	GUIStyle[] 			pickUpsStyles				= new GUIStyle[6];
	GUIStyle[] 			racePosStyles				= new GUIStyle[6];
	GUIStyle[] 			lapNOStyles					= new GUIStyle[3];
	GUIStyle[] 			trackStyles					= new GUIStyle[3];
	
	/// <summary>
	/// Raised by OnStateChanged and consumed by the first RaceStarting call, which stamps the start
	/// time and resets the countdown text.
	/// </summary>
	private bool		stateJustchanged			= true;
	/// <summary>
	/// Countdown value, lowered once every eachNumberDuration seconds; starting at 1 it reaches 0,
	/// shown as GO, after one step.
	/// </summary>
	private int			startingCount				= 1;
	private float 		eachNumberDuration			= 1f;
	private float		stateStartTime;
	public Texture2D	blackTexture;
	public float		angle;
	/// <summary>
	/// Reset to 1 in Start and lowered by WaitingForStart until it reaches fadeCutOff.
	/// </summary>
	public float 		alphaFadeValue				= 1.0f;
	public float		fadeInMultiplier			= 0.1f;
	public float		fadeCutOff					= 0.5f;
	public Vector2		pivot						= new Vector2();

	float 				lastTimeScale				= 1.0f;
	/// <summary>
	/// 2 on screens wider than 1500, otherwise 1; multiplies the font sizes set in Start.
	/// </summary>
	private	int			fontamplifier;
	
	GUIStyle 			QUETZALCOATLUS_CrcStyle		= new GUIStyle();
	GUIStyle 			PTERODACTYL_CrcStyle		= new GUIStyle();
	GUIStyle 			RHAMPHORYNCHUS_CrcStyle		= new GUIStyle();
	GUIStyle 			ORNITHOCHEIRUS_CrcStyle		= new GUIStyle();
	GUIStyle 			PTERANODON_CrcStyle			= new GUIStyle();
	GUIStyle 			MAX_CrcStyle				= new GUIStyle();
	GUIStyle 			LEENA_CrcStyle				= new GUIStyle();
	GUIStyle 			SHADOW_MASTER_CrcStyle		= new GUIStyle();
	GUIStyle 			QUEEN_FELEENA_CrcStyle		= new GUIStyle();
	GUIStyle 			RED_CIRCLE_CrcStyle			= new GUIStyle();
	
	float				mapWidth					= 400;
	float				mapHeight					= 400;
	float				mapX						= 800;
	float				mapY						= 600;
	public float 		imgCrop						= 0.2f;
	Rect 				mapCropRect					= new Rect(0.0f, 0.0f, 0.5f, 0.5f);
	Rect 				mapActiveRect				= new Rect(0.0f, 0.0f, 2000, 2000);
	int 				lastRacePos					= -1;
	float 				racePosChangeDelay			= 1.0f;
	int 				avatarIndex					= 0;
	
	int 				plyImgWidth					= 0;
	int 				plyImgHeight					= 0;
	public float 		imgCropX					= 0.0f;
	public float 		imgCropY					= 0.0f;
	
	private bool		isInWrongDirection			= false;
	private bool		lastWrongDirection			= false;
	private float		wrongDirStartTime 			= 0.0f;
	
	private	float 		racePosChangeTime			= 0.0f;
	
	private PICKUPS		currFriend					= PICKUPS.NONE;
	private PICKUPS 	lastFriend;
	
	private int			lastGems					= 0;
	/// <summary>
	/// The gem image animates for loopDuration seconds after the last change of Gems.
	/// </summary>
	private float		loopStartTime				= 0.0f;
	private float		loopDuration				= 1.0f;
	/// <summary>
	/// Animation clock: starts at Time.time on a gem change and advances by deltaTime each animated
	/// frame.
	/// </summary>
	private float		indexStartTime				= 0.0f;
	
	/// <summary>
	/// Time the friend assist image last switched to a non-empty pickup; assistdisplayout seconds
	/// later Update reverts it to the empty style.
	/// </summary>
	private float		assistdisplayin				= 0.0f;
	private float		assistdisplayout			= 10.0f;
	
	public float		gammaValue;
	private float		lastGammaValue;
	
	public override void UpdateProperties (SetupGame setupGame)
	{
		// Both links are checked so a setup without a dino leaves avatar unchanged instead of
		// failing.
		if(setupGame.avatarAndDino != null && setupGame.avatarAndDino.dino != null)
		{
			avatar = setupGame.avatarAndDino.dino.GetComponent<DFMainController>();	
		}
		
	}
	
	
	private void Initialize()
	{
		if(backdrop != null)
		{
			backGroundStyle.normal.background = backdrop;	
		}
		controls[FRIEND_ASSIST_IMAGE].OnReset("Friend assist image");
		controls[FRIEND_ASSIST_LABLE].OnReset("Friend assist lable");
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
		
		// Copies the map control's rect into the cached map fields after the OnReset calls above.
		mapWidth		= controls[MINI_MAP].rect.width;
		mapHeight		= controls[MINI_MAP].rect.height;
		mapX			= controls[MINI_MAP].rect.x;
		mapY			= controls[MINI_MAP].rect.y;
		
		plyImgWidth		= (int)controls[MINI_MAP_PLAYER0].rect.width;
		plyImgHeight	= (int)controls[MINI_MAP_PLAYER0].rect.height;
		
		controls[LABLE_WRONG_DIR].OnReset("Going In Wrong Direction");
		
		showGUI = true;
	}
	
	
	/// <summary>
	/// Assigns layout ratios and localised texts; Awake runs it before Initialize so the ratios
	/// exist when the controls are reset.
	/// </summary>
	private void Reset()
	{
		// FRIEND ASSIST
		controls[FRIEND_ASSIST_IMAGE].rectRatio.x		= 8.0f;
		controls[FRIEND_ASSIST_IMAGE].rectRatio.y		= 50.0f;
		controls[FRIEND_ASSIST_IMAGE].rectRatio.width	= 14.0f;
		controls[FRIEND_ASSIST_IMAGE].rectRatio.height	= 18.5f;
		
		controls[FRIEND_ASSIST_LABLE].rectRatio.x		= 50.0f;
		controls[FRIEND_ASSIST_LABLE].rectRatio.y		= 10.6f;
		controls[FRIEND_ASSIST_LABLE].rectRatio.width	= 38.0f;
		controls[FRIEND_ASSIST_LABLE].rectRatio.height	= 19.0f;
		// TextList writes the localised string into the control text through the ref argument.
		TextList.GetString(AppStrings.FRIEND_ASSIST, ref controls[FRIEND_ASSIST_LABLE].text);
		
		// CRYSTALS
		controls[GEMS_COUNT].rectRatio.x				= 36.6f;
		controls[GEMS_COUNT].rectRatio.y				= 10.0f;
		controls[GEMS_COUNT].rectRatio.width			= 10.0f;
		controls[GEMS_COUNT].rectRatio.height			= 5.0f;
		
		controls[GEM_IMAGE].rectRatio.x					= 41.5f; 
		controls[GEM_IMAGE].rectRatio.y					= 10.2f;
		controls[GEM_IMAGE].rectRatio.width				= 6f;
		controls[GEM_IMAGE].rectRatio.height			= 10.0f;
		
		// TIMINGS LABLES
		controls[LABLE_TIME_RECORD].rectRatio.x			= 64.7f; 
		controls[LABLE_TIME_RECORD].rectRatio.y			= 9.6f;
		controls[LABLE_TIME_RECORD].rectRatio.width		= 10.0f;
		controls[LABLE_TIME_RECORD].rectRatio.height	= 5.0f;
		TextList.GetString(AppStrings.RECORD_TIME, ref controls[LABLE_TIME_RECORD].text);
		
		controls[LABLE_TIME_CURRENT].rectRatio.x		= 61.5f; 
		controls[LABLE_TIME_CURRENT].rectRatio.y		= 10.3f;
		controls[LABLE_TIME_CURRENT].rectRatio.width	= 10.0f;
		controls[LABLE_TIME_CURRENT].rectRatio.height	= 5.0f;
		TextList.GetString(AppStrings.CURRENT_TIME, ref controls[LABLE_TIME_CURRENT].text);
		
		// PAUSE
		controls[BUTTON_PAUSE].rectRatio.x				= 95.0f;
		controls[BUTTON_PAUSE].rectRatio.y				= 5.0f;
		controls[BUTTON_PAUSE].rectRatio.width			= 8.0f;
		controls[BUTTON_PAUSE].rectRatio.height			= 5.0f;
		TextList.GetString(AppStrings.PAUSE, ref controls[BUTTON_PAUSE].text);
		
		// RACE POSITIONS
		controls[RACE_POSITIONS].rectRatio.x			= 3.0f;
		controls[RACE_POSITIONS].rectRatio.y			= 3.0f;
		controls[RACE_POSITIONS].rectRatio.width		= 5.0f;
		controls[RACE_POSITIONS].rectRatio.height		= 5.0f;
		
		// LAPS
		controls[LABLE_LAP].rectRatio.x					= 49.5f;
		controls[LABLE_LAP].rectRatio.y					= 11.0f;
		controls[LABLE_LAP].rectRatio.width				= 10.0f;
		controls[LABLE_LAP].rectRatio.height			= 10.6f;
		TextList.GetString(AppStrings.LAPS, ref controls[LABLE_LAP].text);
		// Keeps the localised lap text, since Update later overwrites the label with the remaining
		// seconds.
		lapString = controls[LABLE_LAP].text;
		
		// MINI MAP
		controls[MINI_MAP].rectRatio.x					= 89.0f;
		controls[MINI_MAP].rectRatio.y					= 80.0f;
		controls[MINI_MAP].rectRatio.width				= 25.5f;
		controls[MINI_MAP].rectRatio.height				= 38.0f;
		
		// Markers use a fixed 45 by 45 rect with useRation off instead of ratios.
		for (int i = MINI_MAP_PLAYER0; i <= MINI_MAP_PLAYER4; i++)
		{
			controls[i].rect.width						= 45.0f;
			controls[i].rect.height						= 45.0f;
			controls[i].useRation						= false;
		}
				 						
	
		// WRONG DIRECTION 
		controls[LABLE_WRONG_DIR].rectRatio.x			= 52.0f;
		controls[LABLE_WRONG_DIR].rectRatio.y			= 30.0f;
		controls[LABLE_WRONG_DIR].rectRatio.width		= 40.0f;
		controls[LABLE_WRONG_DIR].rectRatio.height		= 30.0f;
		// Literal English text, not taken from TextList.
		controls[LABLE_WRONG_DIR].text					= "Going in wrong direction";
		
		
		// BOX_RECORD
		controls[BOX_RECORD].rectRatio.x				= 57.9f;
		controls[BOX_RECORD].rectRatio.y				= 11.0f;
		controls[BOX_RECORD].rectRatio.width			= 14f;
		controls[BOX_RECORD].rectRatio.height			= 8.5f;
		TextList.GetString(AppStrings.RECORD_TIME, ref controls[BOX_RECORD].text);
		
		// BOX_RACE_POS
		controls[BOX_RACE_POS].rectRatio.x				= 11.0f;
		controls[BOX_RACE_POS].rectRatio.y				= 16.2f;
		controls[BOX_RACE_POS].rectRatio.width			= 24.0f;
		controls[BOX_RACE_POS].rectRatio.height			= 34.0f;
		
		// BOX_TIME
		controls[BOX_TIME].rectRatio.x					= 60.0f;
		controls[BOX_TIME].rectRatio.y					= 7.5f;
		controls[BOX_TIME].rectRatio.width				= 14f;
		controls[BOX_TIME].rectRatio.height				= 8.5f;
		TextList.GetString(AppStrings.CURRENT_TIME, ref controls[BOX_TIME].text);
		
		// BOX_LAP
		controls[BOX_LAP].rectRatio.x					= 8.0f;
		controls[BOX_LAP].rectRatio.y					= 93.5f;
		controls[BOX_LAP].rectRatio.width				= 14f;
		controls[BOX_LAP].rectRatio.height				= 8.5f;
		// BOX_GEM
		controls[BOX_GEM_BG].rectRatio.x				= 44.52f;
		controls[BOX_GEM_BG].rectRatio.y				= 5.2f;
		controls[BOX_GEM_BG].rectRatio.width			= 18.54f;
		controls[BOX_GEM_BG].rectRatio.height			= 15.2f;
		// HUD BACKGROUND
		controls[FRIEND_ASSIST_LABLE].rectRatio.x		= 50;
		controls[FRIEND_ASSIST_LABLE].rectRatio.y		= 11.5f;
		controls[FRIEND_ASSIST_LABLE].rectRatio.width	= 50;
		controls[FRIEND_ASSIST_LABLE].rectRatio.height	= 25f;
	}
	
	
	/// <summary>
	/// Registers this instance as the shared HUD before laying out, then Reset must precede
	/// Initialize.
	/// </summary>
	void Awake()
	{
		PlayerHUD.hud	= this;
		TextList.Initialize();
		Reset();
		Initialize();
	}
	
	
	void Start () 
	{
		if(Screen.width > 1500)
		{
			fontamplifier = 2;
		}
		else
		{
			fontamplifier = 1;
		}
		
		PlayerHUD.hud	= this;
		Initialize();
		// Every control is enabled, then the five mini-map markers are disabled again.
		for (int i = 0; i < controls.Length; i++)
		{
			controls[i].enable = true;
		}	
		for (int i = MINI_MAP_PLAYER0; i <= MINI_MAP_PLAYER4; i++)
		{
			controls[i].enable = false;
		}		
		rm				= GetComponent<RaceManager>();
		showGUI 		= (rm != null);
		alphaFadeValue 	= 1.0f;
		
		if(gSkin != null)
		{
			// Styles are matched by exact name; a name missing from the skin leaves its slot
			// unchanged, null for the style arrays.
			for (int i = 0; i < gSkin.customStyles.Length; i++)
			{
				GUIStyle g = gSkin.customStyles[i];
				if(g.name == "testBG")
				{
					backGround.style 	= g;
				}
				if(g.name == "crystal_img")
				{
					pickUpsStyles[0]	= g;
				}
				if(g.name == "crystal_img")
				{
					controls[GEM_IMAGE].style 	= g;
				}
				if(g.name == "Spike_img")
				{
					pickUpsStyles[1] 	= g;
				}
				if(g.name == "Nico_img")
				{
					pickUpsStyles[3] 	= g;
				}
				if(g.name == "Twich_img")
				{
					pickUpsStyles[2] 	= g;
				}
				if(g.name == "emptyPickup_img")
				{
					pickUpsStyles[5] 	= g;
				}
				if(g.name == "1st")
				{
					racePosStyles[0] 	= g;
				}
				if(g.name == "2nd")
				{
					racePosStyles[1]	= g;
				}
				if(g.name == "3rd")
				{
					racePosStyles[2]	= g;
				}
				if(g.name == "4th")
				{
					racePosStyles[3]	= g;
				}
				if(g.name == "5th")
				{
					racePosStyles[4]	= g;
				}
				if(g.name == "6th")
				{
					racePosStyles[5] 	= g;
				}
				if(g.name == "lap1")
				{
					lapNOStyles[0] 		= g;
				}
				if(g.name == "lap2")
				{
					lapNOStyles[1] 		= g;
				}
				if(g.name == "lap3")
				{
					lapNOStyles[2] 		= g;
				}
				
				// The same GUIStyle object from font_time goes to both boxes and both time labels,
				// so any font change on one of them applies to all four.
				if(g.name == "font_time")
				{			
					controls[BOX_RECORD].style 	= g;
				}	
							
				if(g.name == "font_time")
				{			
					controls[BOX_TIME].style 	= g;
				}	
				
				if(g.name == "Track01")
				{
					trackStyles[0] 		= g;
				}
				if(g.name == "Track02")
				{
					trackStyles[1] 		= g;
				}
				if(g.name == "Track03")
				{
					trackStyles[2] 		= g;
				}
				if(g.name == "font_time")	
				{			
					controls[LABLE_TIME_RECORD].style 	= g;
				}	
				if(g.name == "font_time")	
				{			
					controls[LABLE_TIME_CURRENT].style 	= g;
				}	
				if(g.name == "font_number")	
				{			
					controls[GEMS_COUNT].style 	= g;
				}	
				if(g.name == "Crc_QUETZALCOATLUS")	
				{			
					QUETZALCOATLUS_CrcStyle			= g;
				}
				if(g.name == "Crc_PTERODACTYL")		
				{			
					PTERODACTYL_CrcStyle			= g;
				}	
				if(g.name == "Crc_RHAMPHORYNCHUS")		
				{			
					RHAMPHORYNCHUS_CrcStyle			= g;
				}	
				if(g.name == "Crc_ORNITHOCHEIRUS")		
				{			
					ORNITHOCHEIRUS_CrcStyle			= g;
				}	
				if(g.name == "Crc_PTERANODON")		
				{			
					PTERANODON_CrcStyle				= g;
				}	
				if(g.name == "Crc_max")				
				{			
					MAX_CrcStyle					= g;
				}	
				if(g.name == "Crc_leena")			
				{			
					LEENA_CrcStyle					= g;
				}	
				if(g.name == "Crc_shadowMaster")	
				{			
					SHADOW_MASTER_CrcStyle			= g;
				}	
				if(g.name == "Crc_quanfeleena")		
				{			
					QUEEN_FELEENA_CrcStyle			= g;
				}	
				if(g.name == "Crc_redcircle")		
				{			
					RED_CIRCLE_CrcStyle				= g;
				}	
				if(g.name == "gemBG")				
				{			
					controls[BOX_GEM_BG].style 		= g;
				}	
				
				if(g.name == "wrongDir")
				{
					controls[LABLE_WRONG_DIR].style = g;
				}	
				
				if(g.name == "hud_new_bg")
				{
					controls[FRIEND_ASSIST_LABLE].style = g;
				}	
				
				if(g.name == "time_remain_font")				
				{			
					controls[LABLE_LAP].style 	= g;
				}	
			}
			
			// The mini-map style follows the current track; without a profile or track, the first
			// track style is used.
			if(PlayerProfile.profile != null && PlayerProfile.profile.currTrack != null)
			{
				switch(PlayerProfile.profile.currTrack.track)
				{
					case TRACK.TRACK_1:
						if(trackStyles[0] != null)
						{
							controls[MINI_MAP].style 	= trackStyles[0];
						}
						break;					
					case TRACK.TRACK_2:
						if(trackStyles[1] != null)
						{
							controls[MINI_MAP].style 	= trackStyles[1];
						}
						break;					
					case TRACK.TRACK_3:
						if(trackStyles[2] != null)
						{
							controls[MINI_MAP].style 	= trackStyles[2];
						}
						break;					
				}
				float t = PlayerProfile.profile.currTrack.GetBestTime();
				// Only a best time above 0 and below MAX_GAME_TIME is shown; 61.25 gives s = 1.25
				// and m = 1, formatted as 01:01.25.
				if(t > 0 && t < ApplicationManager.MAX_GAME_TIME)
				{   
					float s = t % 60;
					float m = (int) (t / 60);
					recordTimeStr = m.ToString("00") + ":" + s.ToString("00.00");
				}
			}
			else
			{
				if(trackStyles[0] != null)
				{
					controls[MINI_MAP].style 	= trackStyles[0];
				}
			}
		}
			
		// The scene needs an object named ParticleManager here, because Find returns null
		// otherwise and GetComponent is called on the result.
		particleMgr 	= GameObject.Find("ParticleManager").GetComponent<ParticleManager>();
		
		// Language ids 1 and 17 get the localised font, 36 the Thai font, any other the default
		// font.
		if(LanguageSelection.getlanguage() == 1 || LanguageSelection.getlanguage() == 17)
		{
			controls[GEMS_COUNT].style.font						= fonttest.localised_fontmedium;
			
			controls[LABLE_TIME_RECORD].style.font		= fonttest.localised_fontmedium;
			
			controls[LABLE_TIME_CURRENT].style.font		= fonttest.localised_fontmedium;
			
			// Both time labels share one style when font_time was found, so the later size of 25
			// times fontamplifier is the one both keep.
			controls[GEMS_COUNT].style.fontSize					= 25 * fontamplifier;
			controls[LABLE_TIME_RECORD].style.fontSize	= 50 * fontamplifier;
			controls[LABLE_TIME_CURRENT].style.fontSize	= 25 * fontamplifier;
		}
		else if(LanguageSelection.getlanguage() == 36)
		{
			controls[GEMS_COUNT].style.font						= fonttest.Thai_MedFont;
			
			controls[LABLE_TIME_RECORD].style.font		= fonttest.Thai_MedFont;
			
			controls[LABLE_TIME_CURRENT].style.font		= fonttest.Thai_MedFont;
			
			controls[GEMS_COUNT].style.fontSize					= 25 * fontamplifier;
			controls[LABLE_TIME_RECORD].style.fontSize	= 50 * fontamplifier;
			controls[LABLE_TIME_CURRENT].style.fontSize	= 25 * fontamplifier;
		}
		else
		{
			// In this branch only fonts change; font sizes stay as the skin defines them.
			controls[GEMS_COUNT].style.font						= fonttest.fontmedium;
			
			controls[LABLE_TIME_RECORD].style.font		= fonttest.fontmedium;
			
			controls[LABLE_TIME_CURRENT].style.font		= fonttest.fontmedium;
		}
	}
	
	
	private void OnGUI_RaceSetup()
	{
		
	}
	
	
	/// <summary>
	/// Fades a black screen overlay until its alpha drops to fadeCutOff; without blackTexture the
	/// state finishes at once.
	/// </summary>
	private void OnGUI_WaitingForStart()
	{
		if(blackTexture != null)
		{
			// Each call subtracts deltaTime times fadeInMultiplier, clamped to 0..1; at deltaTime
			// 0.02 and 0.1 that is 0.002, so 250 calls take alpha from 1.0 to 0.5.
			alphaFadeValue	-= Mathf.Clamp01(Time.deltaTime * fadeInMultiplier);
			
			GUI.color		= new Color(0.0f, 0.0f, 0.0f, alphaFadeValue);
			
			GUI.DrawTexture(new Rect(0.0f, 0.0f, Screen.width, Screen.height), blackTexture);
		
			stateDisplayDone= (alphaFadeValue <= fadeCutOff) ;
		}
		else
		{
			stateDisplayDone = true;
		}
	}
	
	
	private void OnGUI_RaceStarting()
	{
		// While the base class pauses the start, the countdown timer does not advance and
		// stateDisplayDone stays false.
		if(pauseRaceStart)
			return;
		if (stateJustchanged)
		{
			stateStartTime 			= Time.time;
			startingText.rectRatio.x = startingText.rectRatio.y	= 50;
			startingText.OnReset(startingCount.ToString());
			stateJustchanged		= false;
		}	
		MessageProperties 	msgPrp	 = new MessageProperties();
		// One countdown step after every eachNumberDuration seconds, measured from the last step.
		if (stateStartTime + eachNumberDuration < Time.time)
		{
			if(ApplicationManager.appMng == null)
			{
				if(startingCount > 0 && particleMgr != null && particleMgr.countDown != null)
				{
					// The particle step is 4 minus the count, so a count of 1 plays step 3 before
					// dropping to 0.
					particleMgr.StartSequence(particleMgr.countDown, 4 - startingCount);
				}
				startingCount--;
				startingText.text = startingCount.ToString();
				if(startingCount == 0)
				{
					startingText.text 	= "GO";
				}
				// The state is done once the count reaches 0, that is, after GO.
				stateDisplayDone	= (startingCount < 1);
				stateStartTime 		= Time.time;
			}
			else
			{
				startingCount--;
				msgPrp.msg 	= startingCount.ToString();
				if(startingCount == 0)
				{
					TextList.GetString(AppStrings.MSG_GO, ref msgPrp.msg);
				}
				// With an ApplicationManager the number is shown as a 3 second message with end
				// font size 100, and GO comes from TextList.
				msgPrp.endFntSize = 100;
				msgPrp.displayTime=3f;
				if(ApplicationManager.appMng != null && ApplicationManager.appMng.textDisplay != null)
				{
					ApplicationManager.appMng.textDisplay.displayMessage(msgPrp);
				}
				stateDisplayDone	= (startingCount < 1);
				stateStartTime 		= Time.time;
			}
		}
	}
	
	/// <summary>
	/// Spawns a copy of the prefab as a child of the main camera, 11 units in front of it in camera
	/// space, so it follows the camera.
	/// </summary>
	public override void DisplayEffect(GameObject obj)
	{
		if(obj != null)
		{
			GameObject g = (GameObject)GameObject.Instantiate(obj);
			if(g != null)
			{
				g.transform.parent = Camera.mainCamera.transform;
				g.transform.localPosition = Vector3.forward * 11.0f;
			}
		}
	}
	
	/// <summary>
	/// Finishes the state once eachNumberDuration has passed since the state change, provided the
	/// countdown has reached 0.
	/// </summary>
	private void OnGUI_RaceStarted()
	{
		if (stateStartTime + eachNumberDuration < Time.time)
		{
			stateDisplayDone= (startingCount < 1);
		}
	}
	
	/// <summary>
	/// Reinitialises the controls on each call before drawing the background, friend assist,
	/// remaining time, gem count and lap time.
	/// </summary>
	private void OnGUI_RaceRunning()
	{
		Initialize();

		backGround.SetRatio("", 50, 50, 100, 100);
		GUI.Box(backGround.rect, "", backGround.style);
		
		GUI.Box(controls[FRIEND_ASSIST_LABLE].rect, "", controls[FRIEND_ASSIST_LABLE].style);
		
		
		GUI.Box(controls[FRIEND_ASSIST_IMAGE].rect, "", controls[FRIEND_ASSIST_IMAGE].style);
		
		GUI.Label(controls[LABLE_LAP].rect, controls[LABLE_LAP].text, controls[LABLE_LAP].style);
		GUI.Box(controls[GEM_IMAGE].rect, "", controls[GEM_IMAGE].style);
		GUI.Label(controls[GEMS_COUNT].rect, Gems.ToString(), controls[GEMS_COUNT].style);

		controls[LABLE_TIME_CURRENT].rect.x -= 2;
		controls[LABLE_TIME_CURRENT].rect.y -= 2;
		GUI.Label(controls[LABLE_TIME_CURRENT].rect, currentTimeStr, controls[LABLE_TIME_CURRENT].style);
		
		// The game manager's own GUI is drawn after the HUD, so it appears on top.
		if(GameManager.gm != null)
		{
			GameManager.gm.OnGUI();
		}
	}
	
	
	private void OnGUI_FinishLineReached()
	{
	}
	
	
	private void OnGUI_RestartRace()
	{
	}
	
	
	/// <summary>
	/// Restarts the display timing for the new state; the per-state handler must set
	/// stateDisplayDone again before OnDisplayProcessDone reports true.
	/// </summary>
	public override void OnStateChanged(RACE_STATES newState)
	{
		stateStartTime 			= Time.time;
		stateJustchanged		= true;
		stateDisplayDone 		= false;
		currState 				= newState;
	}
	
	
	public override bool OnDisplayProcessDone()
	{
		return stateDisplayDone;
	}
	
	private RACE_STATES 			currState;
	
	/// <summary>
	/// Applies the skin and default font, draws the current state's handler, then darkens the whole
	/// screen by the global brightness.
	/// </summary>
	private void OnGUI()
	{
		if (!showGUI || rm == null)
		{
			return;
		}	
		if(gSkin != null)
		{
			GUI.skin = gSkin;
		}
		if(defaultFont != null)
		{
			// Sets the font on GUI.skin, which is gSkin when one is assigned, otherwise whatever
			// skin is active.
			GUI.skin.font = defaultFont;
		}	
		
		switch(currState)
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
		// Overlay alpha is 1 minus brightness, so a brightness of 0.8 lays a 0.2 black layer over
		// the HUD.
		if(ApplicationManager.appMng != null && ApplicationManager.appMng.blackTexture != null)
		{
			GUI.color		= new Color(0.0f, 0.0f, 0.0f, (1 - ApplicationManager.appMng.brightness));
			
			GUI.DrawTexture(new Rect(0.0f, 0.0f, Screen.width, Screen.height), ApplicationManager.appMng.blackTexture);
		}
	}
	
	
	/// <summary>
	/// Advances the gem animation, then copies live values from the avatar into HUD fields and
	/// control texts.
	/// </summary>
	void Update ()
	{
		if (lastGems != Gems)
		{
			lastGems						= Gems;
			loopStartTime					= Time.time;
			indexStartTime					= Time.time;
		}
		
		if (loopStartTime + loopDuration > Time.time)
		{	
			if(ApplicationManager.appMng != null && ApplicationManager.appMng.dimondFrames.Length > 0)
			{	
			
				// Ten frames per second of animation clock: 12.34 gives 123, and with 8 frames 123
				// % 8 selects frame 3.
				int index					= (int) (indexStartTime * 10f) ;
				index						%= ApplicationManager.appMng.dimondFrames.Length;
				
				controls[GEM_IMAGE].style.normal.background	= ApplicationManager.appMng.dimondFrames[index];
				
				indexStartTime				+= Time.deltaTime;
			}
		}
		if (avatar != null)
		{
			Gems						= avatar.CrystalsCollected;
			
			// Truncates toward zero, so 12.9 seconds remaining shows as 12.
			int seconds					= (int)avatar.timeRemaining;
			
			controls[LABLE_LAP].text	= seconds.ToString();
			currFriend					= avatar.FriendAssist;
			// lastFriend starts at the default PICKUPS value, so the first change is the first
			// non-default assist.
			if (currFriend != lastFriend)
			{
				// The PICKUPS value must lie within 0..5 to index the array; lastFriend updates
				// only when that slot holds a style, so otherwise the check repeats each frame.
				if(pickUpsStyles[(int)currFriend] != null)
				{
					// For the default (zero) value the check above reads slot 0, filled from
					// crystal_img, so the empty style is applied only when that skin style exists.
					if(currFriend == default(PICKUPS))
					{
						if(pickUpsStyles[5] != null)
						{
							controls[FRIEND_ASSIST_IMAGE].style = pickUpsStyles[5];
						}
					}
					else
					{
						controls[FRIEND_ASSIST_IMAGE].style 	= pickUpsStyles[(int)currFriend];
						assistdisplayin 						= Time.time;
					}
					lastFriend = currFriend;
				}
			}
			
			// Ten seconds after the last non-empty assist, the image is reset to the empty style
			// on every Update.
			if(assistdisplayin + assistdisplayout < Time.time)
			{
				controls[FRIEND_ASSIST_IMAGE].style 		= pickUpsStyles[5];
				currFriend 									= PICKUPS.NONE;
			}
			float t 			= avatar.m_LapTime;
			
			// A lap time of 125.5 gives s = 5.5 and m = 2, formatted as 02:05.50.
			float s 			= t % 60;
			float m 			= (int) (t / 60);
			currentTimeStr		= m.ToString("00") + ":" + s.ToString("00.00");
			
			controls[GEMS_COUNT].text	= avatar.CrystalsCollected.ToString();
		}
		
		ControlBase.UpdateSelectedControl();
	}
	
	/// <summary>
	/// Only hides or shows drawing; Update keeps running.
	/// </summary>
	public override void HideGUI(bool hide)
	{
		showGUI = !hide;
	}
}
