/*
 * Shows a fixed-length objective-complete screen with a title, a mode-specific message and a
 * crystal image, then reports completion through isWorkDone. Start lays out the controls, picks
 * the message from ApplicationManager.appMng.currGameMode and decides whether the screen is needed
 * at all. Initialize finds the skin and attaches styles. OnGUI reapplies fonts on each call, draws
 * for three seconds and then sets done. If the game mode changes while the screen is up, OnGUI
 * reloads the styles first.
 */
using UnityEngine;
using System;


[Serializable]

public class GameObjectiveCompleted : HelpScreenBase, IGUI_State
{

    public const int BACKGROUND = 0;
    public const int BUTTON_NEXT = 1;
    public const int IMAGE_CRYSTAL = 2;
    public const int LABLE_TITILE = 3;
    public const int LABLE_MESSAGE = 4;
    public const int BACKGROUND_TEST = 5;
    public const int CONTROLS_COUNT = 6;

    /// <summary>
    /// 2 when Screen.width exceeds 1500, otherwise 1. It scales the title and message sizes only in
    /// the localised font branches.
    /// </summary>
    private int fontamplifier;

    private bool done = false;
    private GUISkin gSkin = null;

	/// <summary>
	/// Game mode the styles were loaded for. OnGUI compares it with the current mode to decide when
	/// Initialize must run again.
	/// </summary>
	private GAME_MODE currgameMode = GAME_MODE.DINO_FLIGHT;
    public ControlBase[] controls = new ControlBase[CONTROLS_COUNT];

    public void Start()
    {
        done = false;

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
            if (controls[i] == null)
            {
                controls[i] = new ControlBase();
            }
        }
		
        controls[BACKGROUND].SetRatio("BACKGROUND", 51, 50, 80, 65);
        controls[BACKGROUND].text = "You have beaten the guardian \n dino and have won the Crystal of \n Charge.";
        controls[IMAGE_CRYSTAL].SetRatio("CRYSTAL", 51, 48, 20, 20);
        controls[BUTTON_NEXT].SetRatio("NEXT", 51, 68, 18, 8);
        controls[BUTTON_NEXT].text = "Next";
        TextList.GetString(AppStrings.NEXT,ref controls[BUTTON_NEXT].text);

        controls[LABLE_TITILE].SetRatio("LABLE_TITLE", 51, 68, 18, 8);
        TextList.GetString(AppStrings.CONGRATULATIONS,ref controls[LABLE_TITILE].text);
        controls[LABLE_MESSAGE].SetRatio("LABLE_MESSAGE", 51, 68, 18, 6);
        // The guardian-dino message is the default. DINO_FLIGHT and DINO_ROAR override it, but
        // only when a profile with a current game exists.
        TextList.GetString(AppStrings.BEATEN_GUARDIAN_DINO,ref controls[LABLE_MESSAGE].text);
        if(PlayerProfile.profile != null && PlayerProfile.profile.currGame != null)
        {
	    	if(ApplicationManager.appMng.currGameMode == GAME_MODE.DINO_FLIGHT)
	    	{
	        	TextList.GetString(AppStrings.BEATEN_SKYHUNTER,ref controls[LABLE_MESSAGE].text);        
		    }
			else if(ApplicationManager.appMng.currGameMode == GAME_MODE.DINO_ROAR)
			{
				TextList.GetString(AppStrings.BEATEN_SHADOW_MASTER,ref controls[LABLE_MESSAGE].text);
            }
        }

        controls[BACKGROUND_TEST].SetRatio("BACKGROUND_TEST", 50, 50, 100, 100);
		// done is set, skipping the screen, when the profile's flag for the current mode is unset.
		// The flag is beatenGardianDino for the mode whose value is 0, isSkyHunterKilled for
		// DINO_FLIGHT and objectiveCompleted for DINO_ROAR. With no profile the screen is shown.
		if (ApplicationManager.appMng.currGameMode == 0)
        {
	        if (PlayerProfile.profile != null && !PlayerProfile.profile.playerStatus.beatenGardianDino)
	        {
	            done = true;
	        }
        }
        else if (ApplicationManager.appMng.currGameMode == GAME_MODE.DINO_FLIGHT)
        {
	        if (PlayerProfile.profile != null && !PlayerProfile.profile.playerStatus.isSkyHunterKilled)
	        {
	            done = true;
	        }
		}
		else if(ApplicationManager.appMng.currGameMode == GAME_MODE.DINO_ROAR)
		{
	        if (PlayerProfile.profile != null && !PlayerProfile.profile.playerStatus.objectiveCompleted)
	        {
	            done = true;
	        }
		}

        ReadFromXML(ref controls);

        // BUTTON_NEXT is the only focusable control, so maxIndex is 1 and focus starts at index 0.
        int i2 = 0;
        controls[BUTTON_NEXT].focusIndex = i2++;
        maxIndex = i2;
        currIndex = controls[BUTTON_NEXT].focusIndex;
		// Initialize runs after ReadFromXML, so styles are attached to the controls as they stand
		// after loading.
		Initialize();
        Update();
    }
	
	public void Initialize()
	{
		// This block runs only while gSkin is null, and OnGUI nulls it before calling again so
		// that a mode change reloads the styles. currgameMode is recorded here, inside that block.
		if (gSkin == null)
        {
            if (MainMenuGUI_02.mainMenu != null)
            {
                gSkin = MainMenuGUI_02.mainMenu.gMainSkinFeb;				
            }
            else if (ApplicationManager.appMng != null)
            {
                gSkin = ApplicationManager.appMng.gMainSkinFeb;				
            }

            if (gSkin != null)
            {
                for (int c = 0; c < gSkin.customStyles.Length; c++)
                {
                    GUIStyle astyle = gSkin.customStyles[c];
					
                    if (astyle.name == "Quit_Overlay")
                    {
                        controls[BACKGROUND].style = astyle;
                    }
                    
                    if (astyle.name == "Font_Objective_Title")
                    {
                        controls[LABLE_TITILE].style = astyle;
                    }
                    if (astyle.name == "Font_Objective")
                    {
                        controls[LABLE_MESSAGE].style = astyle;
                    }
					// Several names can match IMAGE_CRYSTAL in one pass. Each match overwrites the
					// previous one, so the last matching style in the skin's order is kept.
					if (astyle.name == "Imy_CrystalOfCharge")
                    {
                        controls[IMAGE_CRYSTAL].style = astyle;
                    }
					if (PlayerProfile.profile != null && PlayerProfile.profile.currGame != null)
					{
						if(ApplicationManager.appMng.currGameMode == GAME_MODE.DINO_FLIGHT)
						{
							if (astyle.name == "Img_CrystalOfFlight")
	                        {
	                            controls[IMAGE_CRYSTAL].style = astyle;
	                        }
			    		}
			    		if(ApplicationManager.appMng.currGameMode == GAME_MODE.DINO_ROAR)
						{
							if (astyle.name == "Img_CrystalOfRoar")
	                        {
	                            controls[IMAGE_CRYSTAL].style = astyle;
	                        }
            			}	
					}
                }
            }
			currgameMode = ApplicationManager.appMng.currGameMode;
        }

		
	}

    public override void Update()
    {
        base.Update();
    }

    public void OnGUI()
    {
        if (done)
        {
            return;
        }

        // Detects a mode switch after Start. Clearing gSkin is what lets Initialize reload the
        // crystal image for the new mode.
        if (currgameMode != ApplicationManager.appMng.currGameMode)
        {
            gSkin = null;
            Initialize();
        }

        // Fonts are reassigned on every call because Initialize may have replaced the styles.
        // Codes 1 and 17, and code 36, also set sizes: with fontamplifier 2 the title is 100 and
        // the message 50. Other languages keep the style sizes.
        if(LanguageSelection.getlanguage() == 1 || LanguageSelection.getlanguage() == 17)
        {
            controls[LABLE_TITILE].style.font = fonttest.localised_fontlarge;
            controls[LABLE_MESSAGE].style.font = fonttest.localised_fontmedium;
            controls[LABLE_TITILE].style.fontSize = 50 * fontamplifier;
            controls[LABLE_MESSAGE].style.fontSize = 25 * fontamplifier;
        }
        else if(LanguageSelection.getlanguage() == 36)
        {
            controls[LABLE_TITILE].style.font = fonttest.Thai_Largefont;
            controls[LABLE_MESSAGE].style.font = fonttest.Thai_MedFont;
            controls[LABLE_TITILE].style.fontSize = 50 * fontamplifier;
            controls[LABLE_MESSAGE].style.fontSize = 25 * fontamplifier;
        }
        else
        {
            controls[LABLE_TITILE].style.font = fonttest.fontlarge;
            controls[LABLE_MESSAGE].style.font = fonttest.fontmedium;
        }

        // Later calls draw on top, so the full-screen backdrop goes first, the crystal goes over
        // the overlay, and the labels come last.
        GUI.Box(controls[BACKGROUND_TEST].rect, string.Empty, controls[BACKGROUND_TEST].style);
        GUI.Box(controls[BACKGROUND].rect, string.Empty, controls[BACKGROUND].style);
        GUI.Box(controls[IMAGE_CRYSTAL].rect, string.Empty, controls[IMAGE_CRYSTAL].style);

        controls[LABLE_MESSAGE].DisplayLableStyle();
        controls[LABLE_TITILE].DisplayLableStyle();

        // The timer starts on the first drawn call. After three seconds done is set and m_intTimer
        // is cleared, so a later showing restarts it.
        if(!m_intTimer)
        {
           m_starttime = Time.time;
           m_intTimer  = true;
        }
        
        if(Time.time - m_starttime > 3.0f)
        {
				
			MainMenuGUI_02.PlayButtonClickIfPresent(MainMenuGUI_02.ButtonSoundType.ButtonSound_Click);
			// Clears input so presses made during the screen do not reach the next screen.
			Input.ResetInputAxes();
            done = true;
            m_intTimer = false;
        }		
		
    }

    public void Exit()
    {
        // Only deactivates the screen; done keeps its value.
        isActive = false;
    }

    public bool isWorkDone()
    {
        return done;
    }
}
