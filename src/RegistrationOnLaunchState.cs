/*
 * Prompts a player who is not registered, right after launch, to log in or continue as a guest.
 * Start returns early with done true unless justLaunched is set and the player is unregistered.
 * OnGUI swaps each button between the Font_Select and Font_NotSelect styles according to the focus
 * cursor kept by HelpScreenBase, ignores login and guest choices while the dinoPenInterface popup
 * is showing, and finishes when registration is detected or guest play is chosen. Exit re-enables
 * the main menu's controls and selection flags.
 */
using UnityEngine;
using System.Collections.Generic;
[System.Serializable]
public class RegistrationOnLaunchState : HelpScreenBase, IGUI_State
{
	public const int BACKGROUND = 0;
	public const int BUTTON_LOGIN = 1;
	public const int BUTTON_PLAY_GUEST = 2;
	public const int IMAGE_CHARACTER = 3;
	public const int TEXT_GUEST_WARNING = 4;
	public const int TITLE = 5;
	public const int BACKGROUND_TEST = 6;
	public const int CONTROLS_COUNT = 7;

	private bool done = false;
	private GUISkin gSkin;
	public ControlBase[] controls = new ControlBase[CONTROLS_COUNT] ;
	/// <summary>
	/// Empty styles are used until Initialize finds "Font_Select" and "Font_NotSelect" in the skin.
	/// </summary>
	private GUIStyle selectStyle = new GUIStyle();
	private GUIStyle nonSelectStyle = new GUIStyle();
	public void Start()
	{
		done = false;
		// Requires PlayerProfile.profile to exist. The screen is shown only when justLaunched is
		// true and isRegistered is false; every other combination finishes at once.
		if(PlayerProfile.profile.justLaunched)
		{
			if(PlayerProfile.profile.isRegistered)
			{
				done = true;
			}
			
		}
		else
		{
			done = true;
		}
		// Returning here leaves the controls array unfilled, which is acceptable only because
		// OnGUI returns while done is true.
		if(done)
		{
			return;
		}
		//initialize array if there is no override defined in the Unity editor
		for(int i = 0; i < controls.Length; i++)
		{
			if(controls[i]==null)
			{
				controls[i] = new ControlBase();
			}
		}
		controls[BACKGROUND].SetRatio("BACKGROUND",50,50,80,65);
		controls[BACKGROUND].text = "You are not registered in Dinoterra. \n you can play as a guest but you can only play on the \n first race track and your progress cannot be saved.";

		controls[BUTTON_LOGIN].SetRatio("BUTTON_LOGIN",41,66,19,10);
		TextList.GetString(AppStrings.LOGIN,ref controls[BUTTON_LOGIN].text);
		controls[BUTTON_PLAY_GUEST].SetRatio("BUTTON_PLAY_GUEST",61,66,19,10);
		TextList.GetString(AppStrings.PLAY_AS_GUEST,ref controls[BUTTON_PLAY_GUEST].text);
		
		controls[IMAGE_CHARACTER].SetRatio("IMAGE_CHARACTER",20,70,18,20);

		controls[TEXT_GUEST_WARNING].SetRatio("GUEST_WARNING_STR",50,50,50,50);
		TextList.GetString(AppStrings.GUEST_WARNNING_STR,ref controls[TEXT_GUEST_WARNING].text);

		controls[TITLE].SetRatio("MY_TITLE",50,20,50,50);
		TextList.GetString(AppStrings.REGISTER_TITLE,ref controls[TITLE].text);

		controls[BACKGROUND_TEST].SetRatio("BACKGROUND_TEST",50,50,100,100);
		
		// Two focusable buttons: login at 0 and guest at 1, so maxIndex is 2 and the cursor starts
		// on login.
		int i_ControlIndex = 0;
		controls[BUTTON_LOGIN].focusIndex = i_ControlIndex++;
		controls[BUTTON_PLAY_GUEST].focusIndex= i_ControlIndex++;
		maxIndex = i_ControlIndex;
		currIndex =  controls[BUTTON_LOGIN].focusIndex;		

		// When the XML asset exists this sets contList, so base Update hands the cursor to both
		// buttons.
		ReadFromXML(ref controls);
		Initialize();
		Update();
	}
	public void Initialize()
	{
		if(gSkin==null)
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
				//search through the custom styles to find matches
				for(int i = 0; i < gSkin.customStyles.Length; i++)
				{
					GUIStyle curStyle = gSkin.customStyles[i];
					if(curStyle.name == "TESTBG")
					{
						controls[BACKGROUND_TEST].style = curStyle;
					}
					if(curStyle.name == "Quit_Overlay")
					{
						controls[BACKGROUND].style =  curStyle;
					}
					// Both buttons start with the non-selected style, which is also kept as the
					// fallback that OnGUI swaps back to.
					if(curStyle.name == "Font_NotSelect")
					{
						controls[BUTTON_PLAY_GUEST].style =  curStyle;
					}
					if(curStyle.name == "Font_NotSelect")
					{
						controls[BUTTON_LOGIN].style =  curStyle;
					}
					if(curStyle.name == "Font_NotSelect")
					{
						nonSelectStyle =  curStyle;
					}
					if(curStyle.name == "Font_Select")
					{
						selectStyle =  curStyle;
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
		if(Application.isLoadingLevel||done)
		{
			return;
		}
		GUI.Box(controls[BACKGROUND].rect,string.Empty,controls[BACKGROUND].style);
		// Stays false when the application manager or its interface is missing.
		bool showPopUp = false;

		if(controls[BUTTON_LOGIN].focusIndex==currIndex)
		{
			controls[BUTTON_LOGIN].style = selectStyle;
		}
		else
		{
			controls[BUTTON_LOGIN].style = nonSelectStyle;
		}
		//check if the pop up is there 
          if(ApplicationManager.appMng != null && ApplicationManager.appMng.dinoPenInterface != null)  
          {
              

          	if(ApplicationManager.appMng.dinoPenInterface.isPopUpEnabled())
          	{
          		showPopUp = true; 
			}
			else
			{
				showPopUp = false;
			}

          }
		// Login starts only when no popup is open, and justLaunched stays true so the prompt can
		// reappear if login does not register the player.
		if(controls[BUTTON_LOGIN].DisplayButtonStyleText())
		{
			MainMenuGUI_02.PlayButtonClickIfPresent(MainMenuGUI_02.ButtonSoundType.ButtonSound_Click);
			
			if(showPopUp==false)
			{   
				ApplicationManager.appMng.dinoPenInterface.Login();
				
				PlayerProfile.profile.justLaunched = true;
			}  
		}
		// While no popup is open, done follows isRegistered on each call, so a successful login
		// ends the state on a later OnGUI call.
		if(showPopUp==false)
		{
			done = PlayerProfile.profile.isRegistered;
		}
		
		if(controls[BUTTON_PLAY_GUEST].focusIndex == currIndex)
		{
			controls[BUTTON_PLAY_GUEST].style = selectStyle;
		}
		else
		{
			controls[BUTTON_PLAY_GUEST].style = nonSelectStyle;
		}
		// Choosing guest clears justLaunched, so a later Start skips the prompt; done is set only
		// when no popup is open, so the click is ignored while one is.
		if(controls[BUTTON_PLAY_GUEST].DisplayButtonStyleText())
		{
			MainMenuGUI_02.PlayButtonClickIfPresent(MainMenuGUI_02.ButtonSoundType.ButtonSound_Click);
			
			if(showPopUp==false)
			{
				PlayerProfile.profile.justLaunched = false;
			}
			done = !showPopUp;
		}
	}
	public void Exit()
	{
		isActive = false;
		if(MainMenuGUI_02.mainMenu != null)
		{
			//enable all controls of the menu
			MainMenuGUI_02.ControlsEnum[] enumArr = null;
			MainMenuGUI_02.mainMenu.EnableControls(ref enumArr);
			// Chained assignment sets all three main-menu selection flags to true.
			MainMenuGUI_02.mainMenu.canSelectAvatar = MainMenuGUI_02.mainMenu.canSelectTrack = 
				MainMenuGUI_02.mainMenu.canSelectDino = true;
		}
	}
	/// <summary>
	/// Appends all seven controls in index order, then lets the base class add its own, of which it
	/// has none.
	/// </summary>
	public override void GetControlList(ref System.Collections.Generic.List<ControlBase> list)
	{
		for(int i = 0; i < controls.Length; i++)
			list.Add(controls[i]);

		base.GetControlList(ref list);
	}
	public bool isWorkDone()
	{
		return done;
	}
}
