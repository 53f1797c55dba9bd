/*
 * Asks the player whether to race again with two buttons, one of which sets
 * playerStatus.raceAgain. It reports completion through isWorkDone once either button is pressed.
 * Start skips the screen when the race was exited, lays out and styles the controls, and sets up
 * keyboard focus over the two buttons. OnGUI draws everything and handles the clicks. There is no
 * timer, so the screen stays up until a choice is made.
 */
using UnityEngine;
using System;


[Serializable]

public class RaceAgain : HelpScreenBase, IGUI_State
{

    public const int BACKGROUND = 0;
    public const int LABLE_TITLE = 1;
    public const int BUTTON_WANT_TO_RACE = 2;
    public const int BUTTON_NO_THANKS = 3;
    public const int IMAGE_MAX = 4;
    public const int IMAGE_LEENA = 5;
    public const int LABLE_MESSAGE_1 = 6;
    public const int LABLE_MESSAGE_2 = 7;
    public const int IMAGE_LINE_SEPERATOR = 8;
    public const int CONTROLS_COUNT = 9;

    private bool done = false;
    private GUISkin gSkin = null;

    public ControlBase[] controls = new ControlBase[CONTROLS_COUNT];

    public void Start()
    {
        // done starts false, so OnGUI draws the prompt until a button is pressed.
        done = false;

        // Leaving the race sets done and returns before the controls are built, so OnGUI returns
        // immediately and never touches them.
        if (PlayerProfile.profile.playerStatus.exitRace)
        {
            done = true;
            return;
        }

		for (int i = 0; i < controls.Length; i++)
        {
            if (controls[i] == null)
            {
                controls[i] = new ControlBase();
            }
        }
		
        controls[BACKGROUND].SetRatio("BACKGROUND", 51, 51, 100, 83);
        controls[LABLE_TITLE].SetRatio("TITLE", 50, 35, 20, 10);
        controls[LABLE_TITLE].text = "Race again!";
        TextList.GetString(AppStrings.RACE_AGAIN, ref controls[LABLE_TITLE].text);
        // Button texts are fixed literals, whereas the title and both messages are looked up
        // through TextList.
        controls[BUTTON_WANT_TO_RACE].SetRatio("WANT_TO_RACE", 40, 72, 20, 9);
        controls[BUTTON_WANT_TO_RACE].text = "I want to race";
        controls[BUTTON_NO_THANKS].SetRatio("NO_HANKS", 63, 72, 21, 9);
        controls[BUTTON_NO_THANKS].text = "No, thanks";
        controls[IMAGE_MAX].SetRatio("MAX", 20, 50, 20, 30);
        controls[IMAGE_LEENA].SetRatio("LEENA", 80, 50, 20, 30);

        controls[LABLE_MESSAGE_1].SetRatio("LABLE_MESSAGE_1", 80, 50, 20, 30);
        TextList.GetString(AppStrings.RACE_AGAIN_MSG1, ref controls[LABLE_MESSAGE_1].text);
        controls[LABLE_MESSAGE_2].SetRatio("LABLE_MESSAGE_2", 80, 50, 20, 30);
        TextList.GetString(AppStrings.RACE_AGAIN_MSG2, ref controls[LABLE_MESSAGE_2].text);

        controls[IMAGE_LINE_SEPERATOR].SetRatio("IMAGE_LINE_SEPERATOR", 80, 50, 20, 30);

        // Runs after the default layouts, so anything it writes to the controls replaces them, and
        // before styles are attached.
        ReadFromXML(ref controls);
        // This screen reads gSkin from the main menu, or gMainSkin from the application manager,
        // and takes all its styles from that skin.
        if (gSkin == null)
        {
            if (MainMenuGUI_02.mainMenu != null)
            {
                gSkin = MainMenuGUI_02.mainMenu.gSkin;				
            }
            else if (ApplicationManager.appMng != null)
            {
                gSkin = ApplicationManager.appMng.gMainSkin;				
            }

            if (gSkin != null)
            {
                for (int c = 0; c < gSkin.customStyles.Length; c++)
                {
                    GUIStyle astyle = gSkin.customStyles[c];
                    if (astyle.name == "raceagain")
                    {
                        controls[BACKGROUND].style = astyle;
                    }

                    // Both buttons share one style, and both message labels share another.
                    if (astyle.name == "ButtonCommon")
                    {
                        controls[BUTTON_WANT_TO_RACE].style = astyle;
                    }
                    if (astyle.name == "ButtonCommon")
                    {
                        controls[BUTTON_NO_THANKS].style = astyle;
                    }

                    if (astyle.name == "MaxFullSize_img")
                    {
                        controls[IMAGE_MAX].style = astyle;
                    }

                    if (astyle.name == "LeenaFullSize_img")
                    {
                        controls[IMAGE_LEENA].style = astyle;
                    }

                    if (astyle.name == "titleFont")
                    {
                        controls[LABLE_TITLE].style = astyle;
                    }

                    if (astyle.name == "mediumTxtFont")
                    {
                        controls[LABLE_MESSAGE_1].style = astyle;
                    }

                    if (astyle.name == "mediumTxtFont")
                    {
                        controls[LABLE_MESSAGE_2].style = astyle;
                    }

                    if (astyle.name == "AchievLineSeprate")
                    {
                        controls[IMAGE_LINE_SEPERATOR].style = astyle;
                    }

                }
            }
        }

        // The two focusable buttons get indices 0 and 1, so maxIndex is 2. Focus starts on No,
        // thanks at index 1, making declining the default choice.
        int i2 = 0;
        controls[BUTTON_WANT_TO_RACE].focusIndex = i2++;
        controls[BUTTON_NO_THANKS].focusIndex = i2++;
        maxIndex = i2;
        currIndex = controls[BUTTON_NO_THANKS].focusIndex;

        Update();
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

        if (gSkin != null)
        {
            GUI.skin = gSkin;
        }
        GUI.Box(controls[BACKGROUND].rect, string.Empty, controls[BACKGROUND].style);

        // Buttons are checked before the rest is drawn. After a click, the remaining controls are
        // still drawn for that call, and drawing stops from the next one.
        if (controls[BUTTON_WANT_TO_RACE].DisplayButtonStyleText())
        {
            MainMenuGUI_02.PlayButtonClickIfPresent(MainMenuGUI_02.ButtonSoundType.ButtonSound_Click);
            // Only this button records a wish to race again; No, thanks leaves raceAgain
            // unchanged.
            PlayerProfile.profile.playerStatus.raceAgain = true;
            done = true;
        }
        if (controls[BUTTON_NO_THANKS].DisplayButtonStyleText())
        {
            MainMenuGUI_02.PlayButtonClickIfPresent(MainMenuGUI_02.ButtonSoundType.ButtonSound_Click);
            done = true;
        }
        controls[LABLE_TITLE].DisplayLableStyle();
        GUI.Label(controls[IMAGE_LINE_SEPERATOR].rect, string.Empty, controls[IMAGE_LINE_SEPERATOR].style);
        GUI.Box(controls[IMAGE_MAX].rect, string.Empty, controls[IMAGE_MAX].style);
        GUI.Box(controls[IMAGE_LEENA].rect, string.Empty, controls[IMAGE_LEENA].style);
        controls[LABLE_MESSAGE_1].DisplayLableStyle();
        controls[LABLE_MESSAGE_2].DisplayLableStyle();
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
