/*
 * Shows a registration prompt with No thanks and OK, Register buttons. It is skipped entirely when
 * the profile is already registered or the race was exited. Start builds the controls, their
 * localized text and the focus order, and Initialize binds skin styles once, including selected
 * and unselected button styles. OnGUI redraws the prompt and highlights the focused button. It
 * finishes on No thanks or once the profile reports registration; OK, Register starts a login
 * through the application manager's interface instead of finishing directly.
 */
using UnityEngine;
using System;
using System.Text;

[System.Serializable]
public class RegistrationHelpState : HelpScreenBase, IGUI_State
{
	public const int BACKGROUND_OVERLAY		= 0;
	public const int BUTTON_NO_THANKS		= 1;
	public const int BUTTON_OK_REGISTER		= 2;
	public const int	LABLE_REGISTER_MESSAGE = 3;
	public const int BACKGROUND_TEST		= 4;
	public const int BACKGROUND				= 5;
	public const int	CONTROLS_COUNT		= 6;
		
	private bool 	done;
	
	private GUISkin gSkin;
	
	public ControlBase[] controls = new ControlBase[CONTROLS_COUNT];

	private	bool	waitingForRegistration = false;	
	
	private GUIStyle selectStyle	= new GUIStyle();	
	private GUIStyle nonSelectStyle	= new GUIStyle();
	
	public RegistrationHelpState()
	{
		
	}
	
	/// <summary>
	/// Either skip condition leaves done true, so OnGUI returns at once and no controls are built.
	/// </summary>
	public void Start()
	{
		done	 = false;

		if(PlayerProfile.profile != null)
		{
			if(PlayerProfile.profile.isRegistered)
			{
				done = true;
			}
			if(PlayerProfile.profile.playerStatus.exitRace)
			{
				done = true;
				return;
			}

		}
		if(done)
		{
			return;
		}
		for(int i = 0; i < controls.Length; i++)
		{
			if(controls[i] == null)
			{
		    	controls[i] = new ControlBase();
			}
		}
		controls[BACKGROUND_OVERLAY].SetRatio("BACKGROUND_OVERLAY",51,38,52,40);
						  
		controls[LABLE_REGISTER_MESSAGE].SetRatio("Message_Register", 51f, 38f, 52f, 40f); 
		// Each text starts as a literal and is then passed by ref to TextList.GetString with its
		// localization key.
		controls[LABLE_REGISTER_MESSAGE].text 		= "To unlock the next race track and to save your progress you need to register.";
		TextList.GetString(AppStrings.HELP_REGISTRATION,ref controls[LABLE_REGISTER_MESSAGE].text);
		
		controls[BUTTON_NO_THANKS].SetRatio("BUTTON_NO_THANKS", 41f, 48f, 20f, 9f); 
		controls[BUTTON_NO_THANKS].text 		= "No, thanks";
		TextList.GetString(AppStrings.NO_THANKS,ref controls[BUTTON_NO_THANKS].text);
		
		controls[BUTTON_OK_REGISTER].SetRatio("BUTTON_OK_REGISTER", 62f, 48f, 20f, 9f); 
		controls[BUTTON_OK_REGISTER].text 		= "OK, Register";
		TextList.GetString(AppStrings.LOGIN,ref controls[BUTTON_OK_REGISTER].text);
		
		controls[BACKGROUND_TEST].SetRatio("BACKGROUND_TEST", 50f, 50f, 100f, 100f);
        controls[BACKGROUND].SetRatio("BACKGROUND", 50f, 50f, 100f, 100f); 
		
		// No thanks gets focus index 0 and OK, Register gets 1, so maxIndex is 2 and focus starts
		// on OK, Register.
		int index = 0;

		controls[BUTTON_NO_THANKS].focusIndex	= index++;		
		controls[BUTTON_OK_REGISTER].focusIndex	= index++;		
        
		maxIndex = index;
		currIndex = controls[BUTTON_OK_REGISTER].focusIndex;
		
		ReadFromXML(ref controls);
		
		Initialize();
		Update();
		
		waitingForRegistration = false;
	}
	
	/// <summary>
	/// Style lookup runs only while gSkin is null, so the call OnGUI makes on every pass costs
	/// nothing once a skin is found.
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
					if(style.name == "TESTBG" )
					{
						controls[BACKGROUND_TEST].style = style;	
					}
					if(style.name == "UI_BG" )
					{
						controls[BACKGROUND].style = style;	
					}
					if(style.name == "Quit_Overlay")
					{
						controls[BACKGROUND_OVERLAY].style = style;
					}
					if(style.name == "Font_NotSelect")
					{
						controls[BUTTON_NO_THANKS].style = style;
					}
					if(style.name == "Font_NotSelect")
					{
						controls[BUTTON_OK_REGISTER].style = style;
					}
					if(style.name == "Font_Objective_Title")
					{
						controls[LABLE_REGISTER_MESSAGE].style = style;
					}	
					if(style.name == "Font_NotSelect")
					{
						nonSelectStyle = style;
					}
					if(style.name == "Font_Select")
					{
						selectStyle = style;
					}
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

		if(done)
		{
			return;
		}
		
		Initialize();
		
		// Registration completed elsewhere ends this screen, but the prompt is still drawn for the
		// rest of this pass.
		if(PlayerProfile.profile.isRegistered)
		{
			done = true;
		}
		
		
		GUI.Box(controls[BACKGROUND_OVERLAY].rect, string.Empty, controls[BACKGROUND_OVERLAY].style);
		
		controls[LABLE_REGISTER_MESSAGE].DisplayLableStyle();
		
		// The style is swapped on every pass so the highlight follows currIndex as it changes.
		if(controls[BUTTON_NO_THANKS].focusIndex == currIndex)
		{
			controls[BUTTON_NO_THANKS].style = selectStyle;		
		}
		else
		{
			controls[BUTTON_NO_THANKS].style = nonSelectStyle;		
		}
		
        if(controls[BUTTON_NO_THANKS].DisplayButtonStyleText())
		{
			MainMenuGUI_02.PlayButtonClickIfPresent(MainMenuGUI_02.ButtonSoundType.ButtonSound_Click);
			done = true;
		}
		
		
		if(controls[BUTTON_OK_REGISTER].focusIndex == currIndex)
		{
			controls[BUTTON_OK_REGISTER].style = selectStyle;		
		}
		else
		{
			controls[BUTTON_OK_REGISTER].style = nonSelectStyle;		
		}
		
		// Without the application manager or its interface, isPopupOpen stays false.
		bool isPopupOpen = false;
		if(ApplicationManager.appMng != null &&
			ApplicationManager.appMng.dinoPenInterface != null)
		{
			if(ApplicationManager.appMng.dinoPenInterface.isPopUpEnabled())
			{
				isPopupOpen = true;
			}
			else
			{
				isPopupOpen = false;
			}
		}
		
		// DisplayButtonStyleText is evaluated first, so the button is drawn on every pass. A login
		// starts only when no popup is enabled and the interface is integrated, and this path does
		// not set done.
		if(controls[BUTTON_OK_REGISTER].DisplayButtonStyleText() && !isPopupOpen && DinopenInterfacer.IsIntegrated)
		{
			if(ApplicationManager.appMng != null &&
				ApplicationManager.appMng.dinoPenInterface != null)
			{
				// The callback flag is set before Login is called.
				ApplicationManager.appMng.dinoPenInterface.bLoginCallBack = true;
				ApplicationManager.appMng.dinoPenInterface.Login();
			}
			MainMenuGUI_02.PlayButtonClickIfPresent(MainMenuGUI_02.ButtonSoundType.ButtonSound_Click);
		}
	}
	
		
	/// <summary>
	/// Clears the inherited isActive flag; done is not changed.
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
