/*
 * Shows an end-of-race screen that cycles through the player's unlocked achievements, one every
 * three seconds, and then reports completion through isWorkDone. Start builds and styles the
 * controls, fills in the first achievement and plays the achievement sound on the dino's audio
 * source. OnGUI draws the labels, runs the timer and advances curIndex. The curIndex, audio and
 * soundMgr fields carry state from Start into OnGUI, and done is the flag both of them use to stop
 * drawing.
 */
using UnityEngine;
using System;


[Serializable]

public class AchievementCompleted : HelpScreenBase, IGUI_State
{

    /// <summary>
    /// These are indexes into controls. CONTROLS_COUNT sizes the array, so a new control needs a
    /// new index below it and a larger CONTROLS_COUNT.
    /// </summary>
    public const int BACKGROUND = 0;
    public const int LABLE_TITLE = 1;
    public const int LABLE_ACHIE_DESC = 2;
    public const int IMAGE_CHARACTER = 3;
    public const int BUTTON_NEXT = 4;
    public const int LABLE_ACHIE_NAME = 5;
    public const int BACKGROUND_TEST = 6;
    public const int CONTROLS_COUNT = 7;

    private bool done = false;
    private GUISkin gSkin = null;
    public  SoundManager soundMgr;
	private AudioSource audio;

	/// <summary>
	/// Position in playerStatus.achievements of the entry being shown. Start sets it to 0, and
	/// OnGUI increments it after each three-second interval.
	/// </summary>
	private int  curIndex;

    /// <summary>
    /// Font-size multiplier: 2 on screens wider than 1500 pixels, otherwise 1. Only the two
    /// localised font branches apply it.
    /// </summary>
    private int fontamplifier;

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



        if (PlayerProfile.profile != null)
        {
            // Exiting the race or having no achievements skips the screen. done is set before
            // returning because the controls are not built on this path, so OnGUI must draw
            // nothing. With no profile, setup continues and the placeholder texts stay visible.
            if (PlayerProfile.profile.playerStatus.exitRace)
            {
                done = true;
                return;
            }
            else if (PlayerProfile.profile.playerStatus.achievements.Count == 0)
            {
                done = true;
                return;
            }
        }

        // Fills any empty slot so the SetRatio calls below never reach a null entry.
        for (int i = 0; i < controls.Length; i++)
        {
            if (controls[i] == null)
            {
                controls[i] = new ControlBase();
            }
        }

        controls[BACKGROUND_TEST].SetRatio("BACKGROUND_TEST", 50, 50, 100, 100);
        controls[BACKGROUND].SetRatio("BACKGROUND", 50, 50, 100, 82);
        controls[LABLE_TITLE].SetRatio("TITLE", 50, 35, 20, 10);
        TextList.GetString(AppStrings.UNLOCKED_ACHIEVEMENT, ref controls[LABLE_TITLE].text);

        controls[LABLE_ACHIE_DESC].SetRatio("ACHIEV_DESC", 31, 54, 10, 5);
        controls[IMAGE_CHARACTER].SetRatio("IMG_CHARACTER", 80, 40, 18, 20);
        controls[LABLE_ACHIE_NAME].SetRatio("ACHIEV_NAME", 31, 44, 10, 5);
        controls[LABLE_ACHIE_NAME].text = "[Achievement Name]";

        controls[BACKGROUND].text = "Congratulations!";
        controls[LABLE_ACHIE_DESC].text = "[Achievement Description]";
        controls[BUTTON_NEXT].SetRatio("NEXT", 50, 70, 23, 10);
        controls[BUTTON_NEXT].text = "Next";
        TextList.GetString(AppStrings.OKAY,ref controls[BUTTON_NEXT].text);

        // Runs after the defaults above and before styling, so anything it writes to the controls
        // replaces those defaults.
        ReadFromXML(ref controls);
        // The skin comes from the main menu when it exists, otherwise from the application
        // manager. With neither, no styles or fonts are set and the controls keep their defaults.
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
					if (astyle.name == "TESTBG")
					{
						controls[BACKGROUND_TEST].style = astyle;
					}

                    if (astyle.name == "Quit_Overlay")
                    {
                        controls[BACKGROUND].style = astyle;
                    }

                    if (astyle.name == "Font_Achie_Comp_Title")
                    {
                        controls[LABLE_TITLE].style = astyle;
                    }

                    if (astyle.name == "Font_Achie_Desc")
                    {
                        controls[LABLE_ACHIE_DESC].style = astyle;
                    }

                    if (astyle.name == "Font_Achie_Name")
                    {
                        controls[LABLE_ACHIE_NAME].style = astyle;
                    }
                }
				
				// Language codes 1 and 17, and code 36, get dedicated fonts with sizes scaled by
				// fontamplifier. For example, at fontamplifier 2 the title is 60, the description
				// 40 and the name 100. Every other language uses the default fonts at the style's
				// own size.
				if(LanguageSelection.getlanguage() == 1 || LanguageSelection.getlanguage() == 17)
				{
					controls[LABLE_TITLE].style.font = fonttest.localised_fontmedium;
					controls[LABLE_ACHIE_NAME].style.font = fonttest.localised_fontlarge;
					controls[LABLE_ACHIE_DESC].style.font = fonttest.localised_fontsmall;
					controls[LABLE_TITLE].style.fontSize = 30 * fontamplifier;
                    controls[LABLE_ACHIE_DESC].style.fontSize = 20 * fontamplifier;
					controls[LABLE_ACHIE_NAME].style.fontSize = 50 * fontamplifier;
				}
				else if(LanguageSelection.getlanguage() == 36)
				{
					controls[LABLE_TITLE].style.font = fonttest.Thai_MedFont;
					controls[LABLE_ACHIE_NAME].style.font = fonttest.Thai_Largefont;
					controls[LABLE_ACHIE_DESC].style.font = fonttest.Thai_SmallFont;
					controls[LABLE_TITLE].style.fontSize = 30 * fontamplifier;
                    controls[LABLE_ACHIE_DESC].style.fontSize = 20 * fontamplifier;
					controls[LABLE_ACHIE_NAME].style.fontSize = 50 * fontamplifier;
				}
				else
				{
					controls[LABLE_TITLE].style.font = fonttest.fontmedium;
					controls[LABLE_ACHIE_NAME].style.font = fonttest.fontlarge;
					controls[LABLE_ACHIE_DESC].style.font = fonttest.fontsmall;
				}
            }
        }

        if (PlayerProfile.profile != null)
        {
			curIndex=0;
			// Guards the first lookup. An empty list never gets here because of the early return
			// above.
			if(curIndex < PlayerProfile.profile.playerStatus.achievements.Count)
			{	
            	controls[LABLE_ACHIE_NAME].text = PlayerProfile.profile.playerStatus.achievements[curIndex].GetName();
            	controls[LABLE_ACHIE_DESC].text = PlayerProfile.profile.playerStatus.achievements[curIndex].GetDescription();
			}
        }

        // One focusable control gives maxIndex 1, with focus starting on BUTTON_NEXT at index 0.
        int i2 = 0;
        controls[BUTTON_NEXT].focusIndex = i2++;
        maxIndex = i2;
        currIndex = controls[BUTTON_NEXT].focusIndex;

        Update();

		GameObject soundManagerObj = GameObject.Find("SoundManager");
        soundMgr = soundManagerObj != null ? soundManagerObj.GetComponent<SoundManager>() : null;
		
        // The sound plays only when a SoundManager object and the dino's DFMainController are both
        // found. Otherwise audio stays null and OnGUI skips replaying it.
        if (soundMgr != null && SetupGame.setupGame != null && SetupGame.setupGame.avatarAndDino != null && SetupGame.setupGame.avatarAndDino.dino != null)
        {
            DFMainController dfMainCont = SetupGame.setupGame.avatarAndDino.dino.GetComponent<DFMainController>();
            if (dfMainCont != null)
            {
                audio = ((Component)dfMainCont).audio;
                if (audio != null)
                {
                    // Stops any clip already playing on the dino's source before switching it to
                    // the achievement clip.
                    if (audio.isPlaying)
                    {
                        audio.Stop();
                    }
                    audio.clip = soundMgr.Achievement;
                    audio.Play();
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
        // After completion, or after an early return from Start, nothing is drawn. done is also
        // what isWorkDone reports.
        if (done)
        {
            return;
        }

        if (gSkin != null)
        {
            GUI.skin = gSkin;
        }

        GUI.Box(controls[BACKGROUND].rect, string.Empty, controls[BACKGROUND].style);
        GUI.Label(controls[LABLE_TITLE].rect, controls[LABLE_TITLE].text, controls[LABLE_TITLE].style);
        
        GUI.Label(controls[LABLE_ACHIE_NAME].rect, controls[LABLE_ACHIE_NAME].text, controls[LABLE_ACHIE_NAME].style);
        GUI.Label(controls[LABLE_ACHIE_DESC].rect, controls[LABLE_ACHIE_DESC].text, controls[LABLE_ACHIE_DESC].style);

        // The first drawn call starts the timer. m_intTimer is cleared when the last achievement
        // finishes, so a later showing starts it again.
        if(!m_intTimer)
        {
           m_starttime = Time.time;
           m_intTimer  = true;  
        }
        

        
        // Each achievement stays up for just over three seconds. With two achievements, index 0
        // shows first. After three seconds curIndex becomes 1 and the timer restarts. After three
        // more it becomes 2, which is not below the count, so the screen finishes.
        if(Time.time - m_starttime > 3.0f)
        {
            // Clears pending input so presses made during the screen do not carry into what
            // follows.
            Input.ResetInputAxes();

			MainMenuGUI_02.PlayButtonClickIfPresent(MainMenuGUI_02.ButtonSoundType.ButtonSound_Click);
			
			curIndex++;
			if(PlayerProfile.profile != null && curIndex < PlayerProfile.profile.playerStatus.achievements.Count)
			{
					controls[LABLE_ACHIE_NAME].text = PlayerProfile.profile.playerStatus.achievements[curIndex].GetName();
					controls[LABLE_ACHIE_DESC].text = PlayerProfile.profile.playerStatus.achievements[curIndex].GetDescription();
		            m_starttime =Time.time;
					
			        if (audio != null)
			        {
			            if (audio.isPlaying)
			            {
			                audio.Stop();
			            }
			            audio.clip = soundMgr.Achievement;
			            audio.Play();
			        }
			}
			else
			{
				m_intTimer = false;
				// Dropping the sound references on completion leaves nothing for a later call to
				// replay.
				soundMgr = null;
        		audio = null;
				done = true;
			}				
		}		     
    }

    public void Exit()
    {
        // Releases the sound references and deactivates the screen; done keeps its value.
        soundMgr = null;
        audio = null;
        isActive = false;
    }

    public bool isWorkDone()
    {
        return done;
    }
}
