/*
 * Builds and draws a controls-help overlay, or a full-screen loading panel when isLoadingScreen is
 * set, from a fixed array of ControlBase entries indexed by the constants below. Start fills any
 * null slots and gives each entry a name, a default ratio rectangle and localized text. It then
 * reads layout from XML through the base class and calls Initialize, which picks styles from the
 * shared skin by style name. OnGUI applies language-specific fonts on every pass and draws the
 * chosen labels. Outside loading mode it waits out a short countdown, then accepts any key or the
 * OK button to set done. Callers poll isWorkDone and call Exit.
 */
using UnityEngine;
using System;
using System.Text;

[System.Serializable]
public class ControlsUseState_DR : HelpScreenBase,IGUI_State
{
	/// <summary>
	/// Indices into controls. CONTROLS_COUNT sizes the array, so it must stay one more than the
	/// highest index; each index is also used directly in Start, Initialize and OnGUI.
	/// </summary>
	public const int BACKGROUND_OVERLAY		= 0;
	public const int BUTTON_OK				= 1;
	public const int LABLE_TITLE			= 2;
	public const int LABLE_STEER_LEFT		= 3;
	public const int LABLE_STEER_RIGHT		= 4;
	public const int LABLE_BRAKE			= 5;
	public const int LABLE_JUMP				= 6;
	public const int LABLE_FORWARD			= 7;
	public const int LABLE_PRESS_ANY_KEY	= 8;
	public const int LABLE_FRIEND_TITLE     = 9;
	public const int LABLE_NICO_DISC	    = 10;
	public const int LABLE_TWITCH_DISC	    = 11;
    public const int LABLE_SPIKE            = 12;
	public const int BACKGROUND_TEST        = 13;
	public const int BACKGROUND			    = 14;
	public const int TIP_TITLE				= 15;
	public const int TIP_DESC				= 16;
	public const int CONTROLS_COUNT			= 17;
	
	/// <summary>
	/// Set only in OnGUI when the player dismisses the help. Once it is true, OnGUI draws nothing
	/// more and isWorkDone reports completion.
	/// </summary>
	private bool done;
	
	private GUISkin gSkin;
	/// <summary>
	/// Chooses between the loading panel and the controls help. It must be set before Start, since
	/// Start picks the loading text from it and Initialize the loading style.
	/// </summary>
	[HideInInspector]
	public bool isLoadingScreen;
	/// <summary>
	/// Multiplier for the font sizes set in OnGUI. It is 2 on screens wider than 1500 pixels and 1
	/// otherwise, so a size of 30 becomes 60 on a 1920-wide screen.
	/// </summary>
	private int fontamplifier;
	public ControlBase[] controls = new ControlBase[CONTROLS_COUNT];
	/// <summary>
	/// Countdown used in OnGUI, reduced by dicrementStep on each non-loading pass. Input is
	/// accepted only once it falls below 3.
	/// </summary>
	private float	waitDuration = 4f;
	private float	dicrementStep = 0.03f;
	
	public ControlsUseState_DR()
	{
		
	}
	
	public void Start()
	{
		done	 = false;
		
		if(Screen.width > 1500)
		{
			fontamplifier = 2;
		}
		else
		{
			fontamplifier = 1;
		}

		// Serialized arrays can carry null slots, so each missing entry is created before any
		// SetRatio call dereferences it.
		for(int i = 0; i < controls.Length; i++)
		{
		    if(controls[i] == null)
		    {
		        controls[i] = new ControlBase();
		    }
		}
        // The overlay text comes from entry 2 of the tutorial message array on
        // HelpScreeManager.tut, not from TextList.
        controls[BACKGROUND_OVERLAY].SetRatio("BACKGROUND_OVERLAY",51,50,80,65);
		controls[BACKGROUND_OVERLAY].text = HelpScreeManager.tut.helpMsq[2];
		
						  
		controls[BUTTON_OK].SetRatio("OK", 51f, 54.5f, 16f, 10f); 
		controls[BUTTON_OK].text 		= "OK";
		
		controls[LABLE_TITLE].SetRatio("TITLE", 51f, 54.5f, 16f, 10f); 
		TextList.GetString(AppStrings.CONTROLS,ref controls[LABLE_TITLE].text);
		
		controls[LABLE_STEER_LEFT].SetRatio("LABLE_STEER_LEFT", 51f, 54.5f, 16f, 10f); 
		TextList.GetString(AppStrings.STEER_LEFT,ref controls[LABLE_STEER_LEFT].text);

		controls[LABLE_STEER_RIGHT].SetRatio("LABLE_STEER_RIGHT", 51f, 54.5f, 16f, 10f); 
		TextList.GetString(AppStrings.STEER_RIGHT,ref controls[LABLE_STEER_RIGHT].text);
		
		controls[LABLE_BRAKE].SetRatio("LABLE_BRAKE", 51f, 54.5f, 16f, 10f); 
		TextList.GetString(AppStrings.BRAKE,ref controls[LABLE_BRAKE].text);

		controls[LABLE_JUMP].SetRatio("LABLE_JUMP", 51f, 54.5f, 16f, 10f); 
		TextList.GetString(AppStrings.JUMP_CROUCH,ref controls[LABLE_JUMP].text);

		controls[LABLE_FORWARD].SetRatio("LABLE_FORWARD", 51f, 54.5f, 16f, 10f); 
		TextList.GetString(AppStrings.ROAR,ref controls[LABLE_FORWARD].text);

		controls[LABLE_PRESS_ANY_KEY].SetRatio("PRESS_ANY_KEY", 51f, 54.5f, 16f, 10f); 
		// In loading mode the label first gets the literal text and is then passed by ref to
		// TextList.GetString with the loading key. Outside loading mode its text is left as it
		// was.
		if(isLoadingScreen)
		{
			controls[LABLE_PRESS_ANY_KEY].text = "Loading........";
			TextList.GetString(AppStrings.MSG_LOADING_DR,ref controls[LABLE_PRESS_ANY_KEY].text);
		}
		
		controls[LABLE_FRIEND_TITLE].SetRatio("LABLE_FRIEND_TITLE", 51f, 54.5f, 16f, 10f); 
        TextList.GetString(AppStrings.FRIEND_ASSIST,ref controls[LABLE_FRIEND_TITLE].text);
		
		controls[LABLE_NICO_DISC].SetRatio("LABLE_NICO_DISC", 51f, 54.5f, 16f, 10f); 
		
		// The loaded scene index is compared with 10 and 11, the values of these two constants. On
		// those scenes the second-help text is used; on all others the standard one is used.
		if(Application.loadedLevel == LABLE_NICO_DISC || Application.loadedLevel == LABLE_TWITCH_DISC )
		{
			TextList.GetString(AppStrings.NICO_HELP_SECOND_HELP,ref controls[LABLE_NICO_DISC].text);
		}
		else
		{
			TextList.GetString(AppStrings.NICO_HELP_DR,ref controls[LABLE_NICO_DISC].text);
		}
		
        controls[LABLE_SPIKE].SetRatio("LABLE_SPIKE", 51f, 54.5f, 16f, 10f);
        TextList.GetString(AppStrings.SPIKE_HELP_DR, ref controls[LABLE_SPIKE].text);
		
		controls[LABLE_TWITCH_DISC].SetRatio("LABLE_TWITCH_DISC", 51f, 54.5f, 16f, 10f); 
        TextList.GetString(AppStrings.TWICH_HELP_DR, ref controls[LABLE_TWITCH_DISC].text);
		
		controls[BACKGROUND_TEST].SetRatio("BACKGROUND_TEST", 50f, 50f, 100f, 100f); 
		controls[BACKGROUND].SetRatio("BACKGROUND", 50f, 50f, 100f, 100f); 
		
		controls[TIP_TITLE].SetRatio("TIP_TITLE", 51f, 54.5f, 16f, 10f); 
		TextList.GetString(AppStrings.TIP_TITLE,ref controls[TIP_TITLE].text);
		
		controls[TIP_DESC].SetRatio("TIP_DESC", 51f, 54.5f, 16f, 10f); 
		TextList.GetString(AppStrings.TIP_DESC,ref controls[TIP_DESC].text);

		if(!isLoadingScreen) // at the time of helps instead of loading at the top of level
		{
			if(done)
			{
				return;
			}
		}
		
		// Only the OK button joins the focus ordering. It gets index 0, so maxIndex becomes 1 and
		// focus starts on it.
		int index = 0;

		controls[BUTTON_OK].focusIndex	= index++;		
		maxIndex = index;
		currIndex = controls[BUTTON_OK].focusIndex;
		
		// ReadFromXML runs after the defaults above, so any layout it loads replaces them. It runs
		// before Initialize, which then assigns styles.
		ReadFromXML(ref controls);
		
		Initialize();
		Update();
		
		// Restarting the countdown here makes each Start wait afresh, even if an earlier run
		// already counted down.
		waitDuration = 4f;
	}
	
	/// <summary>
	/// Looks up styles only while gSkin is null. The skin comes from the main menu if one exists,
	/// else from the application manager; if neither exists, gSkin stays null and a later call
	/// tries again. Once a skin is found, each custom style is matched by name against every
	/// control, so one style object can go to several controls.
	/// </summary>
	public void Initialize()
	{
		if(gSkin == null)
		{
			if(MainMenuGUI_02.mainMenu != null)
		    {
				gSkin = MainMenuGUI_02.mainMenu.gMainSkinFeb;
			}
			else if(ApplicationManager.appMng != null)
			{
				gSkin = ApplicationManager.appMng.gMainSkinFeb;
			}
			
			if(gSkin != null)
			{
				for(int i = 0; i < gSkin.customStyles.Length; ++i)
				{
					GUIStyle style = gSkin.customStyles[i];
					if(style.name == "TipsAndTricks_Overlay_DR")
					{
						controls[BACKGROUND_OVERLAY].style = style;
					}
					if(style.name == "Button_Done")
					{
						controls[BUTTON_OK].style = style;
					}
					if(style.name == "Font_Controls_Title")
					{
						controls[LABLE_TITLE].style = style;
					}
					
					// In loading mode the press-any-key label takes loadingFont and an x ratio of
					// 75; otherwise it takes Font_Control_Keys and 26.5. The x value is written on
					// every loop pass, not only on a name match.
					if(isLoadingScreen)
					{
						if(style.name == "loadingFont")
						{
							controls[LABLE_PRESS_ANY_KEY].style = style;
						}
						controls[LABLE_PRESS_ANY_KEY].rectRatio.x = 75;
					}
					if(style.name == "Font_Control_Keys")
					{
						controls[LABLE_STEER_LEFT].style = style;
					}
					if(style.name == "Font_Control_Keys")
					{
						controls[LABLE_STEER_RIGHT].style = style;
					}
					if(style.name == "Font_Control_Keys")
					{
						controls[LABLE_BRAKE].style = style;
					}	
					if(style.name == "Font_Control_Keys")
					{
						controls[LABLE_JUMP].style = style;
					}	
					if(style.name == "Font_Control_Keys")
					{
						controls[LABLE_FORWARD].style = style;
					}
					if(!isLoadingScreen)
					{
						if(style.name == "Font_Control_Keys")
						{
							controls[LABLE_PRESS_ANY_KEY].style = style;
						}
						controls[LABLE_PRESS_ANY_KEY].rectRatio.x = 26.5f;
					}
					
					if(style.name == "Font_Controls_Title")
					{
						controls[LABLE_FRIEND_TITLE].style = style;
					}	
					if(style.name == "Font_Friend_Disc")
					{
						controls[LABLE_NICO_DISC].style = style;
					}
					if(style.name == "Font_Friend_Disc")
					{
						controls[LABLE_TWITCH_DISC].style = style;
					}
                    if (style.name == "Font_Friend_Disc")
                    {
                        controls[LABLE_SPIKE].style = style;
                    }
					if(style.name == "TESTBG" )
					{
						controls[BACKGROUND_TEST].style = style;	
					}
					if(style.name == "UI_BG_CDR1" )
					{
						controls[BACKGROUND].style = style;	
					}
					if(style.name == "Font_Controls_Title")
					{
						controls[TIP_TITLE].style = style;
					}
					if(style.name == "Font_Friend_Disc")
					{
						controls[TIP_DESC].style = style;
					}	
                }
			} 
		}
		
	}
	
	public override void Update()
	{
		base.Update();
	}
	
	/// <summary>
	/// Runs on every GUI pass while done is false; after that nothing is drawn.
	/// </summary>
	public void OnGUI()
	{
		if(false == done)
		{
			// GUIStyle is a reference type, so these font and size changes alter the skin's shared
			// style objects. Controls given the same style in Initialize, such as the key labels,
			// all change together. Languages 1 and 17 use the localized font set and language 36
			// the Thai fonts; both branches also set sizes scaled by fontamplifier.
			if(LanguageSelection.getlanguage() == 1 || LanguageSelection.getlanguage() == 17 ){
				controls[LABLE_PRESS_ANY_KEY].style.font = fonttest.localised_fontlarge;
				controls[LABLE_TITLE].style.font = fonttest.localised_fontmedium;
				controls[LABLE_STEER_LEFT].style.font = fonttest.localised_fontsmall;
				controls[LABLE_JUMP].style.font = fonttest.localised_fontsmall;
				controls[LABLE_FRIEND_TITLE].style.font = fonttest.localised_fontmedium;
				controls[LABLE_NICO_DISC].style.font = fonttest.localised_fontmedium;
				controls[LABLE_TWITCH_DISC].style.font = fonttest.localised_fontmedium;
                controls[LABLE_SPIKE].style.font = fonttest.localised_fontmedium;
				
				controls[LABLE_PRESS_ANY_KEY].style.fontSize = 30 * fontamplifier;
				controls[LABLE_TITLE].style.fontSize = 35 * fontamplifier;
				controls[LABLE_STEER_LEFT].style.fontSize = 25 * fontamplifier;
				controls[LABLE_JUMP].style.fontSize = 25 * fontamplifier;
				controls[LABLE_FRIEND_TITLE].style.fontSize = 35 * fontamplifier;
				controls[LABLE_NICO_DISC].style.fontSize = 25 * fontamplifier;
				controls[LABLE_TWITCH_DISC].style.fontSize = 25 * fontamplifier;
                controls[LABLE_SPIKE].style.fontSize = 25 * fontamplifier;
				
			}
			else if( LanguageSelection.getlanguage() == 36 ){
				controls[LABLE_PRESS_ANY_KEY].style.font = fonttest.Thai_Largefont;
				controls[LABLE_TITLE].style.font = fonttest.Thai_MedFont;
				controls[LABLE_STEER_LEFT].style.font = fonttest.Thai_SmallFont;
				controls[LABLE_JUMP].style.font = fonttest.Thai_SmallFont;
				controls[LABLE_FRIEND_TITLE].style.font = fonttest.Thai_MedFont;
				controls[LABLE_NICO_DISC].style.font = fonttest.Thai_MedFont;
				controls[LABLE_TWITCH_DISC].style.font = fonttest.Thai_MedFont;
                controls[LABLE_SPIKE].style.font = fonttest.Thai_MedFont;
				
				controls[LABLE_PRESS_ANY_KEY].style.fontSize = 30 * fontamplifier;
				controls[LABLE_TITLE].style.fontSize = 35 * fontamplifier;
				controls[LABLE_STEER_LEFT].style.fontSize = 25 * fontamplifier;
				controls[LABLE_JUMP].style.fontSize = 25 * fontamplifier;
				controls[LABLE_FRIEND_TITLE].style.fontSize = 35 * fontamplifier;
				controls[LABLE_NICO_DISC].style.fontSize = 25 * fontamplifier;
				controls[LABLE_TWITCH_DISC].style.fontSize = 25 * fontamplifier;
                controls[LABLE_SPIKE].style.fontSize = 25 * fontamplifier;
			}else{
				controls[LABLE_PRESS_ANY_KEY].style.font = fonttest.fontlarge;
				controls[LABLE_TITLE].style.font = fonttest.fontmedium;
				controls[LABLE_STEER_LEFT].style.font = fonttest.fontsmall;
				controls[LABLE_JUMP].style.font = fonttest.fontsmall;
				controls[LABLE_FRIEND_TITLE].style.font = fonttest.fontmedium;
				controls[LABLE_NICO_DISC].style.font = fonttest.fontsmall;
				controls[LABLE_TWITCH_DISC].style.font = fonttest.fontsmall;
                controls[LABLE_SPIKE].style.font = fonttest.fontsmall;
				controls[TIP_DESC].style.font = fonttest.fontsmall;
			}
			
		    ControlBase.UniformScale(ref controls[BUTTON_OK],76.5f,76.7f);
		    
			// Loading mode draws just the full-screen background and the loading label. Help mode
			// draws the overlay and its labels.
			if(isLoadingScreen)
			{
				GUI.Box(controls[BACKGROUND].rect, string.Empty, controls[BACKGROUND].style);
				controls[LABLE_PRESS_ANY_KEY].DisplayLableStyle();
			}
			else
			{
				GUI.Box(controls[BACKGROUND_OVERLAY].rect, string.Empty, controls[BACKGROUND_OVERLAY].style);
				controls[LABLE_TITLE].DisplayLableStyle();
				
				controls[LABLE_JUMP].DisplayLableStyle();
				controls[LABLE_FORWARD].DisplayLableStyle();
				controls[LABLE_PRESS_ANY_KEY].DisplayLableStyle();
				
				controls[LABLE_FRIEND_TITLE].DisplayLableStyle();
				controls[LABLE_NICO_DISC].DisplayLableStyle();
				controls[LABLE_TWITCH_DISC].DisplayLableStyle();
                controls[LABLE_SPIKE].DisplayLableStyle();
			}
			
		if(!isLoadingScreen)
		{
			// Starting at 4 with a step of 0.03, the value first drops below 3 on the 34th pass (4
			// - 34 × 0.03 = 2.98). OnGUI can run several times per frame, so the wait is counted
			// in passes, not seconds.
			waitDuration -= dicrementStep;
			if(waitDuration < 3)
			{
				// Because of short-circuit evaluation, on a pass where any key is down GUI.Button
				// is not called, so the OK button is not drawn that pass. Dismissing also clears
				// showControlsHelp in the player profile.
				if((Input.anyKeyDown) || GUI.Button(controls[BUTTON_OK].rect, string.Empty, controls[BUTTON_OK].style))
				{
					done 	 = true;
					PlayerProfile.profile.showControlsHelp 	= false;
				}
			}
		}
		}
	}
	
		
	/// <summary>
	/// Clears the inherited isActive flag and leaves done as it is.
	/// </summary>
	public void Exit()
	{
		isActive = false;
	}
	public bool isWorkDone()
	{
		return done;
	}	
}
