/*
 * Shows the controls-help overlay for flight play, or a loading screen when isLoadingScreen is
 * set, using Unity's immediate-mode GUI over a fixed array of ControlBase entries that also holds
 * a tip title and description. Start must run first. It fills empty slots, gives each control a
 * layout ratio and localized text, sets focus on the OK button, and then calls ReadFromXML and
 * Initialize, which attaches GUIStyles from a shared skin by name. OnGUI applies language-specific
 * fonts and draws one of the two layouts. After a countdown, any key press or the OK button sets
 * done, which isWorkDone reports.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ControlsUseState_DF : HelpScreenBase, IGUI_State
{
	
	/// <summary>
	/// Slot indices into controls; CONTROLS_COUNT must stay one more than the highest index
	/// (TIP_DESC) so the array has a slot for each.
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
	public const int TIP_TITLE				= 15;
	public const int TIP_DESC				= 16;

	public const int	CONTROLS_COUNT 		= 17;

	/// <summary>
	/// Set when the help is dismissed; OnGUI then returns at once. Only Start resets it.
	/// </summary>
	bool done;
	GUISkin gSkin;
	/// <summary>
	/// Switches Start, Initialize and OnGUI between the loading layout (background plus one
	/// message) and the help layout; hidden in the Inspector, so it is set from code.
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
	/// input counts only once it drops below 3. From 4 with a step of 0.03 that takes 34 calls (4 -
	/// 34 × 0.03 = 2.98). These are GUI events, not seconds, since OnGUI can run several times per
	/// frame.
	/// </summary>
	private float waitDuration = 4f;
	private float dicrementStep	= 0.03f;
	
	/// <summary>
	/// Indexed by the constants above; Start fills any null entry.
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
		controls[BACKGROUND_OVERLAY].text = HelpScreeManager.tut.helpMsq[2];
		
		controls[LABLE_TITLE].SetRatio("TITLE",51,54.5f,16,10);
		TextList.GetString(AppStrings.CONTROLS,ref controls[LABLE_TITLE].text);

		controls[LABLE_STEER_LEFT].SetRatio("LABLE_STEER_LEFT",51,54.5f,16,10);
		TextList.GetString(AppStrings.STEER_LEFT,ref controls[LABLE_STEER_LEFT].text);
		
		controls[LABLE_STEER_RIGHT].SetRatio("LABLE_STEER_RIGHT",51,54.5f,16,10);
		TextList.GetString(AppStrings.STEER_RIGHT,ref controls[LABLE_STEER_RIGHT].text);
		
		controls[LABLE_BRAKE].SetRatio("LABLE_BRAKE",51,54.5f,16,10);
		TextList.GetString(AppStrings.BRAKE,ref controls[LABLE_BRAKE].text);
		
		controls[LABLE_JUMP].SetRatio("LABLE_JUMP",51,54.5f,16,10);
		// This slot keeps the jump name but shows the SHOOT string on this screen.
		TextList.GetString(AppStrings.SHOOT,ref controls[LABLE_JUMP].text);
		
		controls[LABLE_FORWARD].SetRatio("LABLE_FORWARD",51,54.5f,16,10);
		TextList.GetString(AppStrings.MOVE_FORWARD,ref controls[LABLE_FORWARD].text);
		
		controls[LABLE_PRESS_ANY_KEY].SetRatio("PRESS_ANY_KEY",51,54.5f,16,10);
		// On the loading screen the prompt gets placeholder text, replaced by the localized
		// MSG_LOADING_DF string when the mode is DINO_FLIGHT. The friend title's layout is set
		// only outside the loading screen, while its text is fetched in both cases.
		if(isLoadingScreen)
		{
			controls[LABLE_PRESS_ANY_KEY].text = "Loading........";
			if(ApplicationManager.appMng.currGameMode == GAME_MODE.DINO_FLIGHT)
				TextList.GetString(AppStrings.MSG_LOADING_DF,ref controls[LABLE_PRESS_ANY_KEY].text);
		}
		else
		{
			controls[LABLE_FRIEND_TITLE].SetRatio("LABLE_FRIEND_TITLE",51,54.5f,16,10);
			
		}
		TextList.GetString(AppStrings.FRIEND_ASSIST,ref controls[LABLE_FRIEND_TITLE].text);
		
		controls[LABLE_NICO_DISC].SetRatio("LABLE_NICO_DISC",51,54.5f,16,10);
		// Unlike the mode-dependent choice in the other help screen, these friend-help texts
		// always use the plain strings.
		TextList.GetString(AppStrings.NICO_HELP,ref controls[LABLE_NICO_DISC].text);
		
		controls[LABLE_SPIKE].SetRatio("LABLE_SPIKE",51,54.5f,16,10);
		TextList.GetString(AppStrings.SPIKE_HELP,ref controls[LABLE_SPIKE].text);
		
		controls[LABLE_TWITCH_DISC].SetRatio("LABLE_TWITCH_DISC",51,54.5f,16,10);
		TextList.GetString(AppStrings.TWICH_HELP,ref controls[LABLE_TWITCH_DISC].text);
		
		controls[BACKGROUND_TEST].SetRatio("BACKGROUND_TEST",50,50,100,100);
		
		controls[BACKGROUND].SetRatio("BACKGROUND",50,50,100,100);
		
		// The tip title and description are extra slots, styled in Initialize and drawn only in
		// the help layout.
		controls[TIP_TITLE].SetRatio("TIP_TITLE",51,54.5f,16,10);
		TextList.GetString(AppStrings.TIP_TITLE,ref controls[TIP_TITLE].text);
		
		controls[TIP_DESC].SetRatio("TIP_DESC",51,54.5f,16,10);
		TextList.GetString(AppStrings.TIP_DESC,ref controls[TIP_DESC].text);
	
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
				
				// Matches the skin's custom styles by name, leaving a control untouched when its
				// name is absent. The overlay uses the _DF style and the background uses UI_BG.
				// Controls matched to the same name share one GUIStyle object, so changing one
				// control's style changes them all.
				for (int i=0; i<gSkin.customStyles.Length; i++) 
				{
					GUIStyle s = gSkin.customStyles[i];
					if(s.name == "TipsAndTricks_Overlay_DF") controls[BACKGROUND_OVERLAY].style = s;
					if(s.name == "Button_Done") controls[BUTTON_OK].style = s;
					if(s.name == "Font_Controls_Title") controls[LABLE_TITLE].style = s;
					
					// These rectRatio.x writes sit outside the name checks and run on every loop
					// pass: the prompt is placed at 75 on the loading screen and 26.5 otherwise,
					// provided the skin has at least one custom style.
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
					if(s.name == "UI_BG") controls[BACKGROUND].style = s;
					if(s.name == "Font_Controls_Title") controls[TIP_TITLE].style = s;
					if(s.name == "Font_Friend_Disc") controls[TIP_DESC].style = s;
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
		// localised fonts, 36 the Thai fonts, both with sizes scaled by fontamplifier (tip title
		// 35 becomes 70 on a 1920-pixel-wide screen). Other languages get default fonts and keep
		// existing sizes. When controls share a GUIStyle, the last font written in a block applies
		// to all of them.
		if (LanguageSelection.getlanguage() == 1 || LanguageSelection.getlanguage() == 17) {
			controls [LABLE_PRESS_ANY_KEY].style.font = fonttest.localised_fontsmall;
			controls [LABLE_TITLE].style.font = fonttest.localised_fontmedium;
			controls [LABLE_STEER_LEFT].style.font = fonttest.localised_fontsmall;
			controls [LABLE_JUMP].style.font = fonttest.localised_fontsmall;
			controls [LABLE_FRIEND_TITLE].style.font = fonttest.localised_fontmedium;
			controls [LABLE_NICO_DISC].style.font = fonttest.localised_fontmedium;
			controls [LABLE_TWITCH_DISC].style.font = fonttest.localised_fontmedium;
			controls [LABLE_SPIKE].style.font = fonttest.localised_fontmedium;
			controls [TIP_TITLE].style.font = fonttest.localised_fontlarge;
			controls [TIP_DESC].style.font = fonttest.localised_fontsmall;
			controls [LABLE_PRESS_ANY_KEY].style.fontSize = 30 * fontamplifier;
			controls [LABLE_TITLE].style.fontSize = 35 * fontamplifier;
			controls [LABLE_STEER_LEFT].style.fontSize = 25 * fontamplifier;
			controls [LABLE_JUMP].style.fontSize = 25 * fontamplifier;
			controls [LABLE_FRIEND_TITLE].style.fontSize = 35 * fontamplifier;
			controls [LABLE_NICO_DISC].style.fontSize = 25 * fontamplifier;
			controls [LABLE_TWITCH_DISC].style.fontSize = 25 * fontamplifier;
			controls [LABLE_SPIKE].style.fontSize = 25 * fontamplifier;
			controls [TIP_TITLE].style.fontSize = 35 * fontamplifier;
			controls [TIP_DESC].style.fontSize = 25 * fontamplifier;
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
			controls [TIP_TITLE].style.font = fonttest.Thai_Largefont;
			controls [TIP_DESC].style.font = fonttest.Thai_SmallFont;
			controls [LABLE_PRESS_ANY_KEY].style.fontSize = 30 * fontamplifier;
			controls [LABLE_TITLE].style.fontSize = 35 * fontamplifier;
			controls [LABLE_STEER_LEFT].style.fontSize = 25 * fontamplifier;
			controls [LABLE_JUMP].style.fontSize = 25 * fontamplifier;
			controls [LABLE_FRIEND_TITLE].style.fontSize = 35 * fontamplifier;
			controls [LABLE_NICO_DISC].style.fontSize = 25 * fontamplifier;
			controls [LABLE_TWITCH_DISC].style.fontSize = 25 * fontamplifier;
			controls [LABLE_SPIKE].style.fontSize = 25 * fontamplifier;
			controls [TIP_TITLE].style.fontSize = 35 * fontamplifier;
			controls [TIP_DESC].style.fontSize = 25 * fontamplifier;
		} else {
			controls [LABLE_PRESS_ANY_KEY].style.font = fonttest.fontlarge;
			controls [LABLE_TITLE].style.font = fonttest.fontlarge;
			controls [LABLE_STEER_LEFT].style.font = fonttest.fontsmall;
			controls [LABLE_JUMP].style.font = fonttest.fontsmall;
			controls [LABLE_FRIEND_TITLE].style.font = fonttest.fontlarge;
			controls [LABLE_NICO_DISC].style.font = fonttest.fontsmall;
			controls [LABLE_TWITCH_DISC].style.font = fonttest.fontsmall;
			controls [LABLE_SPIKE].style.font = fonttest.fontsmall;
			controls [TIP_TITLE].style.font = fonttest.fontlarge;
			controls [TIP_DESC].style.font = fonttest.fontsmall;
		}
		
		// The OK button's rectangle is rescaled on each call before it serves as the hit area
		// below.
		ControlBase.UniformScale(ref controls[BUTTON_OK],86.5f,76.7f);
		// The loading layout draws only the background and prompt. The help layout draws the
		// overlay and every label, including brake, forward, prompt and the tip pair.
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
			controls[LABLE_BRAKE].DisplayLableStyle();
			controls[LABLE_JUMP].DisplayLableStyle();
			controls[LABLE_FORWARD].DisplayLableStyle();
			controls[LABLE_PRESS_ANY_KEY].DisplayLableStyle();
			
			controls[LABLE_FRIEND_TITLE].DisplayLableStyle();
			controls[LABLE_NICO_DISC].DisplayLableStyle();
			controls[LABLE_TWITCH_DISC].DisplayLableStyle();
			controls[LABLE_SPIKE].DisplayLableStyle();
			controls[TIP_TITLE].DisplayLableStyle();
			controls[TIP_DESC].DisplayLableStyle();
		}
		if(!isLoadingScreen){
			waitDuration-=dicrementStep;
			if(waitDuration<3f) {
				// After the countdown, any key or mouse press on this call dismisses, as does a
				// click on OK. With ||, the button is not drawn on calls where Input.anyKeyDown is
				// true.
				if (Input.anyKeyDown||GUI.Button(controls[BUTTON_OK].rect,string.Empty, controls[BUTTON_OK].style) ) {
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
