/*
 * Shows a controls-help overlay, or a loading screen when isLoadingScreen is set, using Unity's
 * immediate-mode GUI over a fixed array of ControlBase entries. Start must run first. It fills
 * empty slots, gives each control a layout ratio and localized text, and picks the friend-help
 * strings for the current game mode. It then puts focus on the OK button and calls ReadFromXML and
 * Initialize, which attaches GUIStyles from a shared skin by name. OnGUI then applies
 * language-specific fonts, draws either the loading layout or the help layout, and after a short
 * countdown lets the player dismiss the help by setting done, which isWorkDone reports.
 */
using UnityEngine;

[System.Serializable]
public class ControlsUseState_DC : HelpScreenBase, IGUI_State
{
	
	/// <summary>
	/// Slot indices into controls, one per ControlBase; CONTROLS_COUNT must stay one more than the
	/// highest index so the array created below has a slot for each.
	/// </summary>
	public const int BACKGROUND_OVERLAY		= 0;
	public const int BUTTON_OK				= 1;
	public const int LABLE_TITLE			= 2;
	public const int LABLE_STEER_LEFT		= 3;
	public const int LABLE_STEER_RIGHT		= 4;
	public const int LABLE_BRAKE			= 5;
	public const int LABLE_JUMP				= 6;
	public const int LABLE_FORWARD 			= 7;
	public const int LABLE_PRESS_ANY_KEY	= 8;
	public const int LABLE_FRIEND_TITLE		= 9;
	public const int LABLE_NICO_DISC		= 10;
	public const int LABLE_TWITCH_DISC		= 11;
	public const int LABLE_SPIKE			= 12;
	public const int BACKGROUND_TEST		= 13;
	public const int BACKGROUND				= 14;

	public const int 	CONTROLS_COUNT 		= 15;

	/// <summary>
	/// Set when the help is dismissed; from then on OnGUI draws nothing and isWorkDone returns
	/// true. Only Start resets it, Exit does not.
	/// </summary>
	bool done;
	GUISkin gSkin;
	/// <summary>
	/// Switches Start, Initialize and OnGUI between the loading layout (full background plus one
	/// message) and the controls-help layout; hidden in the Inspector, so it is set from code.
	/// </summary>
	[HideInInspector]
	public bool isLoadingScreen;
	/// <summary>
	/// Multiplier for the explicit font sizes set in OnGUI: 2 on screens wider than 1500 pixels,
	/// otherwise 1.
	/// </summary>
	int fontamplifier;
	
	/// <summary>
	/// Countdown that gates dismissal: each help-layout OnGUI call subtracts dicrementStep, and
	/// input is accepted only once it drops below 3. From 4 with a step of 0.03 that takes 34 calls
	/// (4 - 34 × 0.03 = 2.98). OnGUI can run several times per frame, so this counts GUI events,
	/// not seconds.
	/// </summary>
	private float waitDuration = 4f;
	private float dicrementStep	= 0.03f;
	
	/// <summary>
	/// Indexed by the constants above; Start replaces any null entry with a new ControlBase.
	/// </summary>
	public ControlBase[] controls = new ControlBase[CONTROLS_COUNT];
	
	
	public  void Start()
	{
		done =false;

		if (Screen.width > 1500) {
			this.fontamplifier = 2;
		} else {
			this.fontamplifier = 1;
		}

		// Fills slots the serializer left empty so the SetRatio and text calls below never hit a
		// null entry.
		for (int i=0; i<controls.Length; i++) 
		{ 
			if(controls[i]==null) 
			{ 
				controls[i]=new ControlBase(); 
			} 
		}
		
		controls[BACKGROUND_OVERLAY].SetRatio("BACKGROUND_OVERLAY",51,50,80,65);
		// The overlay's text comes from the help manager's message list, not from TextList.
		controls[BACKGROUND_OVERLAY].text = HelpScreeManager.tut.helpMsq[2];
		
		controls[LABLE_TITLE].SetRatio("TITLE",51,54.5f,16,10);
		// TextList.GetString writes the localized string into the control's text through the ref
		// argument.
		TextList.GetString(AppStrings.CONTROLS,ref controls[LABLE_TITLE].text);

		controls[LABLE_STEER_LEFT].SetRatio("LABLE_STEER_LEFT",51,5.5f,16,10);
		TextList.GetString(AppStrings.STEER_LEFT,ref controls[LABLE_STEER_LEFT].text);
		
		controls[LABLE_STEER_RIGHT].SetRatio("LABLE_STEER_RIGHT",-1045,49.5f,0,0);
		TextList.GetString(AppStrings.STEER_RIGHT,ref controls[LABLE_STEER_RIGHT].text);
		
		controls[LABLE_JUMP].SetRatio("LABLE_JUMP",51,54.5f,16,10);
		TextList.GetString(AppStrings.JUMP_CROUCH,ref controls[LABLE_JUMP].text);
		
		controls[LABLE_PRESS_ANY_KEY].SetRatio("PRESS_ANY_KEY",51,54.5f,16,10);
		TextList.GetString(AppStrings.PRESS_ANY_KEY,ref controls[LABLE_PRESS_ANY_KEY].text);
		// On the loading screen the prompt becomes a loading message: the hard-coded text stays
		// unless the game mode is NEW, which replaces it with the localized MSG_LOADING string.
		if(isLoadingScreen)
		{
			controls[LABLE_PRESS_ANY_KEY].text = "Loading........";
			if(ApplicationManager.appMng.currGameMode == GAME_MODE.NEW)
				TextList.GetString(AppStrings.MSG_LOADING,ref controls[LABLE_PRESS_ANY_KEY].text);
		}
		controls[LABLE_FRIEND_TITLE].SetRatio("LABLE_FRIEND_TITLE",51,54.5f,16,10);
		TextList.GetString(AppStrings.FRIEND_ASSIST,ref controls[LABLE_FRIEND_TITLE].text);
	
		controls[LABLE_NICO_DISC].SetRatio("LABLE_NICO_DISC",51,54.5f,16,10);
		// Friend-help descriptions depend on the mode: DINO_FLIGHT uses the plain help strings,
		// NEW uses the _DC variants, and any other mode leaves these three texts unchanged.
		if (ApplicationManager.appMng.currGameMode == GAME_MODE.DINO_FLIGHT)
		{
			TextList.GetString(AppStrings.NICO_HELP,ref controls[LABLE_NICO_DISC].text);
			TextList.GetString(AppStrings.SPIKE_HELP,ref controls[LABLE_SPIKE].text);
			TextList.GetString(AppStrings.TWICH_HELP,ref controls[LABLE_TWITCH_DISC].text);
		}
		else if (ApplicationManager.appMng.currGameMode == GAME_MODE.NEW)
		{
			TextList.GetString(AppStrings.NICO_HELP_DC,ref controls[LABLE_NICO_DISC].text);
			TextList.GetString(AppStrings.SPIKE_HELP_DC,ref controls[LABLE_SPIKE].text);
			TextList.GetString(AppStrings.TWICH_HELP_DC,ref controls[LABLE_TWITCH_DISC].text);
		}
		
		controls[LABLE_SPIKE].SetRatio("LABLE_SPIKE",51,54.5f,16,10);
		
		controls[LABLE_TWITCH_DISC].SetRatio("LABLE_TWITCH_DISC",51,54.5f,16,10);
		
		controls[BACKGROUND_TEST].SetRatio("BACKGROUND_TEST",50,50,100,100);
		
		controls[BACKGROUND].SetRatio("BACKGROUND",50,50,100,100);
	
		if(!isLoadingScreen)
		{
			if(done == true)
			{
				return;
			}
		}
		// The OK button is the only focusable control: it takes focus index 0, maxIndex becomes 1
		// and current focus starts on it.
		int c=	0;
		controls[BUTTON_OK]		.focusIndex =c++;
		maxIndex =	c;
		currIndex = controls[BUTTON_OK].focusIndex;
		// ReadFromXML runs after the defaults above are set, and Initialize runs after it, so
		// styles attach to the final control set.
		ReadFromXML(ref controls);

		Initialize();
		Update();
		// Restarts the countdown so every Start begins a fresh dismissal delay.
		waitDuration=4f;
	}
	
	public  void Initialize()
	{
		// Styles are looked up only once; while no skin has been found, each call tries again. The
		// main menu's skin is preferred over the application manager's.
		if(gSkin == null)
		{
			if (MainMenuGUI_02.mainMenu != null)
			{
				gSkin = MainMenuGUI_02.mainMenu.gMainSkinFeb;
			}
			else if(ApplicationManager.appMng != null)
			{
				gSkin = ApplicationManager.appMng.gMainSkinFeb;
			}
			if(gSkin!=null)
			{
				
				// Matches the skin's custom styles by name, and a missing name leaves that
				// control's style untouched. Several controls receive the same GUIStyle object, so
				// a later change to one control's style shows on every control sharing it.
				for (int i=0; i<gSkin.customStyles.Length; i++) 
				{
					GUIStyle s = gSkin.customStyles[i];
					if(s.name == "TipsAndTricks_Overlay") controls[BACKGROUND_OVERLAY].style = s;
					if(s.name == "Button_Done") controls[BUTTON_OK].style = s;
					if(s.name == "Font_Controls_Title") controls[LABLE_TITLE].style = s;
					
					// These rectRatio.x writes sit outside the name checks, so they run on every
					// loop pass: the prompt is placed at 75 on the loading screen and 26.5
					// otherwise, provided the skin has at least one custom style.
					if(isLoadingScreen)
					{
						if(s.name == "loadingFont") controls[LABLE_PRESS_ANY_KEY].style = s;
						controls[LABLE_PRESS_ANY_KEY].rectRatio.x = 75;
					}
					if(s.name == "Font_Control_Keys") controls[LABLE_STEER_LEFT].style = s;
					if(s.name == "Font_Control_Keys") controls[LABLE_STEER_RIGHT].style = s;
					if(s.name == "Font_Control_Keys") controls[LABLE_BRAKE].style = s;
					if(s.name == "Font_Control_Keys") controls[LABLE_JUMP].style = s;
					if(s.name == "Font_Control_Keys") controls[LABLE_FORWARD].style = s;
					if(!isLoadingScreen)
					{
						if(s.name == "Font_Control_Keys") controls[LABLE_PRESS_ANY_KEY].style = s;
						controls[LABLE_PRESS_ANY_KEY].rectRatio.x = 26.5f;
					}
					if(s.name == "Font_Controls_Title") controls[LABLE_FRIEND_TITLE].style = s;
					if(s.name == "Font_Friend_Disc") controls[LABLE_NICO_DISC].style = s;
					if(s.name == "Font_Friend_Disc") controls[LABLE_TWITCH_DISC].style = s;
					if(s.name == "Font_Friend_Disc") controls[LABLE_SPIKE].style = s;
					if(s.name == "TESTBG") controls[BACKGROUND_TEST].style = s;
					if(s.name == "UI_BG_DC") controls[BACKGROUND].style = s;
				}
			}
		}
	}
	
	public override void Update()
	{
		base.Update();
	}
	
	public void OnGUI()
	{
		// Once dismissed, the screen neither draws nor handles input.
		if(done == true)
		{
			return;
		}
		// Fonts are reapplied on every call from the current language: ids 1 and 17 use the
		// localised fonts, 36 the Thai fonts, and both set sizes scaled by fontamplifier (title 35
		// becomes 70 on a 1920-pixel-wide screen). Other languages get the default fonts and keep
		// their styles' existing sizes. Because controls can share a GUIStyle, the last write in a
		// block wins for all of them.
		if (LanguageSelection.getlanguage() == 1 || LanguageSelection.getlanguage() == 17) {
			controls [LABLE_PRESS_ANY_KEY].style.font = fonttest.localised_fontsmall;
			controls [LABLE_TITLE].style.font = fonttest.localised_fontmedium;
			controls [LABLE_STEER_LEFT].style.font = fonttest.localised_fontsmall;
			controls [LABLE_JUMP].style.font = fonttest.localised_fontsmall;
			controls [LABLE_FRIEND_TITLE].style.font = fonttest.localised_fontmedium;
			controls [LABLE_NICO_DISC].style.font = fonttest.localised_fontsmall;
			controls [LABLE_TWITCH_DISC].style.font = fonttest.localised_fontsmall;
			controls [LABLE_SPIKE].style.font = fonttest.localised_fontsmall;
			controls [LABLE_PRESS_ANY_KEY].style.fontSize = 30 * fontamplifier;
			controls [LABLE_TITLE].style.fontSize = 35 * fontamplifier;
			controls [LABLE_STEER_LEFT].style.fontSize = 25 * fontamplifier;
			controls [LABLE_JUMP].style.fontSize = 25 * fontamplifier;
			controls [LABLE_FRIEND_TITLE].style.fontSize = 35 * fontamplifier;
			controls [LABLE_NICO_DISC].style.fontSize = 25 * fontamplifier;
			controls [LABLE_TWITCH_DISC].style.fontSize = 25 * fontamplifier;
			controls [LABLE_SPIKE].style.fontSize = 25 * fontamplifier;
		} 
		else if (LanguageSelection.getlanguage () == 36) {
			controls [LABLE_PRESS_ANY_KEY].style.font = fonttest.Thai_SmallFont;
			controls [LABLE_TITLE].style.font = fonttest.Thai_MedFont;
			controls [LABLE_STEER_LEFT].style.font = fonttest.Thai_SmallFont;
			controls [LABLE_JUMP].style.font = fonttest.Thai_SmallFont;
			controls [LABLE_FRIEND_TITLE].style.font = fonttest.Thai_MedFont;
			controls [LABLE_NICO_DISC].style.font = fonttest.Thai_MedFont;
			controls [LABLE_TWITCH_DISC].style.font = fonttest.Thai_MedFont;
			controls [LABLE_SPIKE].style.font = fonttest.Thai_MedFont;
			controls [LABLE_PRESS_ANY_KEY].style.fontSize = 30 * fontamplifier;
			controls [LABLE_TITLE].style.fontSize = 35 * fontamplifier;
			controls [LABLE_STEER_LEFT].style.fontSize = 25 * fontamplifier;
			controls [LABLE_JUMP].style.fontSize = 25 * fontamplifier;
			controls [LABLE_FRIEND_TITLE].style.fontSize = 35 * fontamplifier;
			controls [LABLE_NICO_DISC].style.fontSize = 25 * fontamplifier;
			controls [LABLE_TWITCH_DISC].style.fontSize = 25 * fontamplifier;
			controls [LABLE_SPIKE].style.fontSize = 25 * fontamplifier;
		} else {
			controls [LABLE_PRESS_ANY_KEY].style.font = fonttest.fontsmall;
			controls [LABLE_TITLE].style.font = fonttest.fontmedium;
			controls [LABLE_STEER_LEFT].style.font = fonttest.fontsmall;
			controls [LABLE_JUMP].style.font = fonttest.fontsmall;
			controls [LABLE_FRIEND_TITLE].style.font = fonttest.fontmedium;
			controls [LABLE_NICO_DISC].style.font = fonttest.fontsmall;
			controls [LABLE_TWITCH_DISC].style.font = fonttest.fontsmall;
			controls [LABLE_SPIKE].style.font = fonttest.fontsmall;
		}
		
		// The OK button's rectangle is rescaled on each call before it serves as the hit area
		// below.
		ControlBase.UniformScale(ref controls[BUTTON_OK],77.8f,77.5f);
		// The loading layout draws only the full-screen background and the prompt. The help layout
		// draws the overlay box with the key and friend labels.
		if (isLoadingScreen)
		{
			GUI.Box(controls[BACKGROUND].rect,string.Empty,controls[BACKGROUND].style);
			controls[LABLE_PRESS_ANY_KEY].DisplayLableStyle();
		}
		else
		{
			GUI.Box(controls[BACKGROUND_OVERLAY].rect,string.Empty,controls[BACKGROUND_OVERLAY].style);
			controls[LABLE_TITLE].DisplayLableStyle();
			controls[LABLE_STEER_LEFT].DisplayLableStyle();
			controls[LABLE_STEER_RIGHT].DisplayLableStyle();
			controls[LABLE_JUMP].DisplayLableStyle();
			
			controls[LABLE_FRIEND_TITLE].DisplayLableStyle();
			controls[LABLE_NICO_DISC].DisplayLableStyle();
			controls[LABLE_TWITCH_DISC].DisplayLableStyle();
			controls[LABLE_SPIKE].DisplayLableStyle();
		}
		if(!isLoadingScreen){
			waitDuration-=dicrementStep;
			if(waitDuration<3f) {
				// Dismissal works only outside the loading screen and after the countdown. Space
				// or a left mouse release dismisses on its own; because || short-circuits, the OK
				// button is not drawn on those calls.
				if(Input.GetKey(KeyCode.Space)||Input.GetMouseButtonUp(0)||GUI.Button(controls[BUTTON_OK].rect,string.Empty, controls[BUTTON_OK].style))
				{					
					done  = true;
					// Clears the profile's flag for showing this help.
					PlayerProfile.profile.showControlsHelp  = false;
				}
			}
		}
	}
	
	public  void Exit()
	{
		// Only deactivates the screen; done keeps its value.
		isActive= false;
	}
	
	
	public bool isWorkDone ()
	{
		return done;
	}
}
