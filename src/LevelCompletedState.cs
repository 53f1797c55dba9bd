/*
 * Shows the end-of-race results screen. It keeps one ControlBase per ControlsEnum value: Reset
 * gives them layout and placeholder text, Initialize gives them skin styles, and SetRectValues
 * gives the buttons their position and text. Start then copies the race outcome from
 * PlayerProfile.profile.playerStatus into the labels and the target counters. Each Update counts
 * the shown points up in steps of 50 and the gem count up by one, each on its own timer. OnGUI
 * draws the labels and the Menu, Next Level and Replay buttons; a press sets status flags and the
 * shared done field, which isWorkDone reports to the caller.
 */
using UnityEngine;

[System.Serializable]
public class LevelCompletedState : HelpScreenBase, IGUI_State
{
    /// <summary>
    /// Source of the custom styles that Initialize looks up by name. If left null in the inspector
    /// it is taken from MainMenuGUI_02.mainMenu, or failing that from ApplicationManager.appMng;
    /// once set, the lookup is skipped on later calls.
    /// </summary>
    public GUISkin gSkin = null;
    /// <summary>
    /// Each value is an index into controls, and CONTROLS_COUNT is the array length, so a new
    /// control must be added before it. Initialize also passes each value's name to OnReset.
    /// </summary>
    enum ControlsEnum
    {
        BACKGROUND = 0,
        LABLE_TITLE,
        LABLE_FINISH_TIME,
        LABLE_FINISH_TIME_VALUE,

        LABLE_RACE_POS,
        LABLE_RACE_POS_VALUE,
        LABLE_RACE_POS_POINTS,

        LABLE_GEMS_COLLECTED,
        LABLE_GEMS_COLLECTED_VALUE,
        LABLE_GEMS_COLLECTED_POINTS,

        LABLE_TIME_BONUS,
        LABLE_TIME_BONUS_VALUE,
        LABLE_TIME_BONUS_POINTS,

        LABLE_TOTAL_POINTS,
        LABLE_TOTAL_POINTS_VALUE,
        LABLE_TOTAL_POINTS_POINTS,

        LABLE_MEDALS,
        LABLE_MEDALS_VALUE_1,
        LABLE_MEDALS_VALUE_2,
        LABLE_MEDALS_VALUE_3,

        BUTTON_MENU,
        BUTTON_PLAY_NEXT_LEVEL,
        BUTTON_REPLAY,
        BUTTON_EXIT,

        CONTROLS_COUNT,
    }

    private string racePosStr = "1st";
    /// <summary>
    /// Appended after LABLE_FINISH_TIME's text in OnGUI; Start replaces this placeholder with the
    /// formatted race duration.
    /// </summary>
    private string raceFinishTime = "02 mins 15 sec";
    bool done = false;
    /// <summary>
    /// The Start* values are what is currently shown; Update moves each one toward its matching
    /// Final* value.
    /// </summary>
    private int racePosStartPoints = 0;
    private int gemsStartCount = 0;
    private int gemsStartPoints = 0;
    private int timeStartPoints = 0;
    private int totalStartPoints = 0;

    /// <summary>
    /// Targets copied from the player status in Start; they stay zero if PlayerProfile.profile is
    /// null.
    /// </summary>
    private int racePosFinalPoints = 0;
    private int gemsFinalCount = 0;
    private int gemsFinalPoints = 0;
    private int timeFinalPoints = 0;
    private int totalFinalPoints = 0;
    private int dynounlocscore = 0;

    /// <summary>
    /// Time.time of the last step of each counter, compared against the matching delay in Update.
    /// </summary>
    private float pointsUpdateTime = 0;
    private float gemsUpdateTime = 0;
    /// <summary>
    /// Seconds between counter steps. The test is a strict less-than against Time.time, so a delay
    /// of zero steps the counter on every frame in which time has advanced.
    /// </summary>
    public float pointsUpdateDelay = 0;
    public float gemsCountUpdateDelay = 0;

    /// <summary>
    /// Receives the "testBG" style in Initialize; OnGUI sets its ratio to 50, 50, 100, 100, the
    /// same values Reset gives BACKGROUND.
    /// </summary>
    public ControlBase testBackGround = new ControlBase();
    /// <summary>
    /// Slots start out null; Reset fills them, and that has to happen before Initialize, Start or
    /// OnGUI dereference any entry.
    /// </summary>
    public ControlBase[] controls = new ControlBase[(int)ControlsEnum.CONTROLS_COUNT]; 

    /// <summary>
    /// Applies skin styles, then resets every control and reapplies the button setup. OnGUI calls
    /// it on every GUI event, so the work after the style block runs each time.
    /// </summary>
    private void Initialize()
    {
        // The style search only runs while gSkin is null. If neither source has a skin, gSkin
        // stays null and the next call tries again.
        if (gSkin == null)
        {
            if (MainMenuGUI_02.mainMenu != null)
                gSkin = MainMenuGUI_02.mainMenu.gSkin;
            else
            {
                if (ApplicationManager.appMng != null)
                    gSkin = ApplicationManager.appMng.gMainSkin;
            }

            if (gSkin != null)
            {
                // Every custom style's name is compared against all targets; a style matching none
                // is ignored, and when two styles share a name the later one wins.
                for (int i = 0; i < gSkin.customStyles.Length; i++)
                {
                    GUIStyle style = gSkin.customStyles[i];
                    if (style.name == "testBG")
                        testBackGround.style = style;

                    if (style.name == "LevelCompleteBG")
                        controls[(int)ControlsEnum.BACKGROUND].style = style;

                    // The title style depends on the current track: TRACK_2 gives
                    // "LevelComplete_2", TRACK_3 gives "LevelComplete_3", and any other track, a
                    // null profile or a null currTrack gives "LevelComplete_1".
                    string strName = "LevelComplete_1";
                    if (PlayerProfile.profile != null)
                    {
                        if (PlayerProfile.profile.currTrack != null)
                        {
                            if (PlayerProfile.profile.currTrack.track == TRACK.TRACK_2)
                                strName = "LevelComplete_2";
                            if (PlayerProfile.profile.currTrack.track == TRACK.TRACK_3)
                                strName = "LevelComplete_3";
                        }
                    }

                    if (style.name == strName)
                        controls[(int)ControlsEnum.LABLE_TITLE].style = style;

                    if (style.name == "time_font")
                        controls[(int)ControlsEnum.LABLE_FINISH_TIME].style = style;

                    // "Font_LvlCom" styles all six value and points labels drawn in OnGUI.
                    if (style.name == "Font_LvlCom")
                        controls[(int)ControlsEnum.LABLE_RACE_POS_VALUE].style = style;

                    if (style.name == "Font_LvlCom")
                        controls[(int)ControlsEnum.LABLE_RACE_POS_POINTS].style = style;

                    if (style.name == "Font_LvlCom")
                        controls[(int)ControlsEnum.LABLE_GEMS_COLLECTED_VALUE].style = style;

                    if (style.name == "Font_LvlCom")
                        controls[(int)ControlsEnum.LABLE_GEMS_COLLECTED_POINTS].style = style;

                    if (style.name == "Font_LvlCom")
                        controls[(int)ControlsEnum.LABLE_TIME_BONUS_POINTS].style = style;

                    if (style.name == "Font_LvlCom")
                        controls[(int)ControlsEnum.LABLE_TOTAL_POINTS_POINTS].style = style;

                    // "ButtonCommon" is shared by the Menu and Replay buttons.
                    if (style.name == "ButtonCommon")
                        controls[(int)ControlsEnum.BUTTON_MENU].style = style;

                    if (style.name == "PlayCircle")
                        controls[(int)ControlsEnum.BUTTON_PLAY_NEXT_LEVEL].style = style;

                    if (style.name == "ButtonCommon")
                        controls[(int)ControlsEnum.BUTTON_REPLAY].style = style;

                    if (style.name == "exit")
                        controls[(int)ControlsEnum.BUTTON_EXIT].style = style;
                }
            }
        }

        // Each control gets its enum name, so index 0 gets "BACKGROUND". SetRectValues then runs
        // again because it sets up the button fields.
        for (int i = 0; i < controls.Length; i++)
            controls[i].OnReset(((ControlsEnum)i).ToString());


        SetRectValues();
    }

    /// <summary>
    /// Places the three buttons on one row at y 77.5: Menu at 38 (46.8 - 8.8), Next Level at 46.8
    /// and Replay at 55.55. useRation is cleared before UniformScale is called.
    /// </summary>
    void SetRectValues()
    {
        controls[(int)ControlsEnum.BUTTON_MENU].useRation = false;
        ControlBase.UniformScale(ref controls[(int)ControlsEnum.BUTTON_MENU], (46.8f - 8.8f), 77.5f);
        // The English literal is assigned before TextList.GetString receives the field by ref, so
        // the field already holds text when that call runs.
        controls[(int)ControlsEnum.BUTTON_MENU].text = "Menu";
        TextList.GetString(AppStrings.MENU, ref controls[(int)ControlsEnum.BUTTON_MENU].text);

        controls[(int)ControlsEnum.BUTTON_PLAY_NEXT_LEVEL].useRation = false;
        ControlBase.UniformScale(ref controls[(int)ControlsEnum.BUTTON_PLAY_NEXT_LEVEL], (46.8f), 77.5f);
        controls[(int)ControlsEnum.BUTTON_PLAY_NEXT_LEVEL].text = "Play Next Level";
        TextList.GetString(AppStrings.NEXT_TRACK, ref controls[(int)ControlsEnum.BUTTON_PLAY_NEXT_LEVEL].text);

        controls[(int)ControlsEnum.BUTTON_REPLAY].useRation = false;
        ControlBase.UniformScale(ref controls[(int)ControlsEnum.BUTTON_REPLAY], 55.55f, 77.5f);
        controls[(int)ControlsEnum.BUTTON_REPLAY].text = "Replay";
        TextList.GetString(AppStrings.REPLAY, ref controls[(int)ControlsEnum.BUTTON_REPLAY].text);
    }
    /// <summary>
    /// Allocates any missing controls, then writes the default layout in rectRatio and the default
    /// text. Start calls it before ReadFromXML, and Awake calls it before Initialize.
    /// </summary>
    private void Reset()
    {
        // Needed because the field initializer creates an array of nulls; without this step every
        // later access to controls[i] would throw.
        for (int i = 0; i < controls.Length; i++)
        {
            if (controls[i] == null)
                controls[i] = new ControlBase();
        }
     
        controls[(int)ControlsEnum.BACKGROUND].rectRatio.x = 50.0f;
        controls[(int)ControlsEnum.BACKGROUND].rectRatio.y = 50.0f;
        controls[(int)ControlsEnum.BACKGROUND].rectRatio.width = 100.0f;
        controls[(int)ControlsEnum.BACKGROUND].rectRatio.height = 100.0f;

        controls[(int)ControlsEnum.LABLE_TITLE].rectRatio.x = 48.9f;
        controls[(int)ControlsEnum.LABLE_TITLE].rectRatio.y = 17.35f;
        controls[(int)ControlsEnum.LABLE_TITLE].rectRatio.width = 48.6f;
        controls[(int)ControlsEnum.LABLE_TITLE].rectRatio.height = 17.7f;
        // Start overwrites this with the track's displayName, for example "LEVEL 3 COMPLETED".
        // OnGUI draws the title as an empty-text box, so only its style is seen.
        controls[(int)ControlsEnum.LABLE_TITLE].text = "LEVEL COMPLETED";

        controls[(int)ControlsEnum.LABLE_FINISH_TIME].rectRatio.x = (50.0f - 12.0f);
        controls[(int)ControlsEnum.LABLE_FINISH_TIME].rectRatio.y = 27.28f;
        controls[(int)ControlsEnum.LABLE_FINISH_TIME].rectRatio.width = 15.0f;
        controls[(int)ControlsEnum.LABLE_FINISH_TIME].rectRatio.height = 5.0f;
        // The time is shown by appending raceFinishTime to this text in OnGUI, for example "Finish
        // Time :02 mins 15 secs".
        controls[(int)ControlsEnum.LABLE_FINISH_TIME].text = "Finish Time :";

        controls[(int)ControlsEnum.LABLE_FINISH_TIME_VALUE].rectRatio.x = (50.0f + 10.0f);
        controls[(int)ControlsEnum.LABLE_FINISH_TIME_VALUE].rectRatio.y = 15.0f;
        controls[(int)ControlsEnum.LABLE_FINISH_TIME_VALUE].rectRatio.width = 30.0f;
        controls[(int)ControlsEnum.LABLE_FINISH_TIME_VALUE].rectRatio.height = 5.0f;
        controls[(int)ControlsEnum.LABLE_FINISH_TIME_VALUE].text = "02 mins 15 sec";

        controls[(int)ControlsEnum.LABLE_RACE_POS].rectRatio.x = 20.0f;
        controls[(int)ControlsEnum.LABLE_RACE_POS].rectRatio.y = 30.0f;
        controls[(int)ControlsEnum.LABLE_RACE_POS].rectRatio.width = 10.0f;
        controls[(int)ControlsEnum.LABLE_RACE_POS].rectRatio.height = 10.0f;
        controls[(int)ControlsEnum.LABLE_RACE_POS].text = "Race \n Position";

        controls[(int)ControlsEnum.LABLE_RACE_POS_VALUE].rectRatio.x = (49.70f + 5.6f);
        controls[(int)ControlsEnum.LABLE_RACE_POS_VALUE].rectRatio.y = 34.6f;
        controls[(int)ControlsEnum.LABLE_RACE_POS_VALUE].rectRatio.width = 10.0f;
        controls[(int)ControlsEnum.LABLE_RACE_POS_VALUE].rectRatio.height = 5.0f;
        controls[(int)ControlsEnum.LABLE_RACE_POS_VALUE].text = "1st";

        controls[(int)ControlsEnum.LABLE_RACE_POS_POINTS].rectRatio.x = 58.8f;
        controls[(int)ControlsEnum.LABLE_RACE_POS_POINTS].rectRatio.y = (47.30f - 7.85f);
        controls[(int)ControlsEnum.LABLE_RACE_POS_POINTS].rectRatio.width = 10.0f;
        controls[(int)ControlsEnum.LABLE_RACE_POS_POINTS].rectRatio.height = 5.0f;
        // The points texts here are placeholders; Update replaces them with the counter values on
        // its first step.
        controls[(int)ControlsEnum.LABLE_RACE_POS_POINTS].text = "300 pts";

        controls[(int)ControlsEnum.LABLE_GEMS_COLLECTED].rectRatio.x = 40.0f;
        controls[(int)ControlsEnum.LABLE_GEMS_COLLECTED].rectRatio.y = 30.0f;
        controls[(int)ControlsEnum.LABLE_GEMS_COLLECTED].rectRatio.width = 10.0f;
        controls[(int)ControlsEnum.LABLE_GEMS_COLLECTED].rectRatio.height = 10.0f;
        controls[(int)ControlsEnum.LABLE_GEMS_COLLECTED].text = "Gems \n Collected";

        controls[(int)ControlsEnum.LABLE_GEMS_COLLECTED_VALUE].rectRatio.x = (50.0f - 0.8f);
        controls[(int)ControlsEnum.LABLE_GEMS_COLLECTED_VALUE].rectRatio.y = (59.28f - 11.10f);
        controls[(int)ControlsEnum.LABLE_GEMS_COLLECTED_VALUE].rectRatio.width = 10.0f;
        controls[(int)ControlsEnum.LABLE_GEMS_COLLECTED_VALUE].rectRatio.height = 5.0f;
        controls[(int)ControlsEnum.LABLE_GEMS_COLLECTED_VALUE].text = "100";

        controls[(int)ControlsEnum.LABLE_GEMS_COLLECTED_POINTS].rectRatio.x = 58.7f;
        controls[(int)ControlsEnum.LABLE_GEMS_COLLECTED_POINTS].rectRatio.y = 48.09f;
        controls[(int)ControlsEnum.LABLE_GEMS_COLLECTED_POINTS].rectRatio.width = 10.0f;
        controls[(int)ControlsEnum.LABLE_GEMS_COLLECTED_POINTS].rectRatio.height = 5.0f;
        controls[(int)ControlsEnum.LABLE_GEMS_COLLECTED_POINTS].text = "500 pts";

        controls[(int)ControlsEnum.LABLE_TIME_BONUS].rectRatio.x = 60.0f;
        controls[(int)ControlsEnum.LABLE_TIME_BONUS].rectRatio.y = 30.0f;
        controls[(int)ControlsEnum.LABLE_TIME_BONUS].rectRatio.width = 10.0f;
        controls[(int)ControlsEnum.LABLE_TIME_BONUS].rectRatio.height = 10.0f;
        controls[(int)ControlsEnum.LABLE_TIME_BONUS].text = "Time \n Bonus";

        controls[(int)ControlsEnum.LABLE_TIME_BONUS_VALUE].rectRatio.x = 60.0f;
        controls[(int)ControlsEnum.LABLE_TIME_BONUS_VALUE].rectRatio.y = 40.0f;
        controls[(int)ControlsEnum.LABLE_TIME_BONUS_VALUE].rectRatio.width = 10.0f;
        controls[(int)ControlsEnum.LABLE_TIME_BONUS_VALUE].rectRatio.height = 5.0f;
        controls[(int)ControlsEnum.LABLE_TIME_BONUS_VALUE].text = "";

        controls[(int)ControlsEnum.LABLE_TIME_BONUS_POINTS].rectRatio.x = (50.0f + 8.5f);
        controls[(int)ControlsEnum.LABLE_TIME_BONUS_POINTS].rectRatio.y = 57.17f;
        controls[(int)ControlsEnum.LABLE_TIME_BONUS_POINTS].rectRatio.width = 10.0f;
        controls[(int)ControlsEnum.LABLE_TIME_BONUS_POINTS].rectRatio.height = 5.0f;
        controls[(int)ControlsEnum.LABLE_TIME_BONUS_POINTS].text = "500 pts";

        controls[(int)ControlsEnum.LABLE_TOTAL_POINTS].rectRatio.x = (10.0f +  70.0f);
        controls[(int)ControlsEnum.LABLE_TOTAL_POINTS].rectRatio.y = 30.0f;
        controls[(int)ControlsEnum.LABLE_TOTAL_POINTS].rectRatio.width = 10.0f;
        controls[(int)ControlsEnum.LABLE_TOTAL_POINTS].rectRatio.height = 10.0f;
        controls[(int)ControlsEnum.LABLE_TOTAL_POINTS].text = "Total \n Points";

        controls[(int)ControlsEnum.LABLE_TOTAL_POINTS_VALUE].rectRatio.x = (10.0f + 70.0f);
        controls[(int)ControlsEnum.LABLE_TOTAL_POINTS_VALUE].rectRatio.y = 40.0f;
        controls[(int)ControlsEnum.LABLE_TOTAL_POINTS_VALUE].rectRatio.width = 10.0f;
        controls[(int)ControlsEnum.LABLE_TOTAL_POINTS_VALUE].rectRatio.height = 5.0f;
        controls[(int)ControlsEnum.LABLE_TOTAL_POINTS_VALUE].text = "";

        controls[(int)ControlsEnum.LABLE_TOTAL_POINTS_POINTS].rectRatio.x = (50.0f + 8.23f);
        controls[(int)ControlsEnum.LABLE_TOTAL_POINTS_POINTS].rectRatio.y = 65.9f;
        controls[(int)ControlsEnum.LABLE_TOTAL_POINTS_POINTS].rectRatio.width = 10.0f;
        controls[(int)ControlsEnum.LABLE_TOTAL_POINTS_POINTS].rectRatio.height = 5.0f;
        controls[(int)ControlsEnum.LABLE_TOTAL_POINTS_POINTS].text = "1300 pts";

        controls[(int)ControlsEnum.LABLE_MEDALS].rectRatio.x = 20.0f;
        controls[(int)ControlsEnum.LABLE_MEDALS].rectRatio.y = 70.0f;
        controls[(int)ControlsEnum.LABLE_MEDALS].rectRatio.width = 10.0f;
        controls[(int)ControlsEnum.LABLE_MEDALS].rectRatio.height = 5.0f;
        controls[(int)ControlsEnum.LABLE_MEDALS].text = "Medals";

        controls[(int)ControlsEnum.LABLE_MEDALS_VALUE_1].rectRatio.x = 40.0f;
        controls[(int)ControlsEnum.LABLE_MEDALS_VALUE_1].rectRatio.y = 70.0f;
        controls[(int)ControlsEnum.LABLE_MEDALS_VALUE_1].rectRatio.width = 10.0f;
        controls[(int)ControlsEnum.LABLE_MEDALS_VALUE_1].rectRatio.height = 5.0f;
        controls[(int)ControlsEnum.LABLE_MEDALS_VALUE_1].text = "1";

        controls[(int)ControlsEnum.LABLE_MEDALS_VALUE_2].rectRatio.x = 60.0f;
        controls[(int)ControlsEnum.LABLE_MEDALS_VALUE_2].rectRatio.y = 70.0f;
        controls[(int)ControlsEnum.LABLE_MEDALS_VALUE_2].rectRatio.width = 10.0f;
        controls[(int)ControlsEnum.LABLE_MEDALS_VALUE_2].rectRatio.height = 5.0f;
        controls[(int)ControlsEnum.LABLE_MEDALS_VALUE_2].text = "2";

        controls[(int)ControlsEnum.LABLE_MEDALS_VALUE_3].rectRatio.x = 80.0f;
        controls[(int)ControlsEnum.LABLE_MEDALS_VALUE_3].rectRatio.y = 70.0f;
        controls[(int)ControlsEnum.LABLE_MEDALS_VALUE_3].rectRatio.width = 10.0f;
        controls[(int)ControlsEnum.LABLE_MEDALS_VALUE_3].rectRatio.height = 5.0f;
        controls[(int)ControlsEnum.LABLE_MEDALS_VALUE_3].text = "3";
    }

    /// <summary>
    /// If a rerace is already flagged, setup is skipped and done makes OnGUI draw nothing.
    /// </summary>
    void Awake()
    {
        if (PlayerProfile.profile.playerStatus.raceAgain)
        {
            done = true;
            return;
        }
        Reset();
        Initialize();
    }

	// Use this for initialization
	public new void Start () {
        // Cleared first so that the exit checks below, or a button press, decide the outcome anew
        // on each Start.
        done = false;
        if (PlayerProfile.profile.playerStatus.exitRace)
        {
            done = true;
            return;
        }
        if (PlayerProfile.profile.playerStatus.raceAgain)
        {
            done = true;
            return;
        }
        Reset();
        for (int i = 0; i < controls.Length; i++)
        {
            controls[i].enable = true;
        }
        // Runs after Reset and the enable loop, so anything it writes into controls lands on top
        // of the hardcoded layout and the enabled flags.
        ReadFromXML(ref controls);

        if (PlayerProfile.profile != null)
        {
            PlayerStatus status = PlayerProfile.profile.playerStatus;

            // Any place after first marks the work as done at once, so OnGUI never draws the
            // screen. For example, finishedAt 3 sets done, though the labels are still filled in.
            if (PlayerProfile.profile.playerStatus.finishedAt > 1)
                done = true;

            controls[(int)ControlsEnum.LABLE_TITLE].text = "LEVEL " + PlayerProfile.profile.currTrack.displayName + " COMPLETED";
            
            string strPosition = string.Empty;
            // Only places 1 to 5 have text; any other value leaves the position label empty.
            switch (status.finishedAt)
            {
                case 1: strPosition = "1st"; break;
                case 2: strPosition = "2nd"; break;
                case 3: strPosition = "3rd"; break;
                case 4: strPosition = "4th"; break;
                case 5: strPosition = "5th"; break;
            }
            controls[(int)ControlsEnum.LABLE_RACE_POS_VALUE].text = strPosition; ;

            // The duration is cut to whole seconds before splitting: 135.7 becomes 135, giving min
            // 2 and sec 15, formatted as "02 mins 15 secs".
            int min = (int)((int)status.gameDuration / 60);
            int sec = (int)((int)status.gameDuration % 60);
            string strTime = min.ToString("00") + " mins " + sec.ToString("00") + " secs";

            controls[(int)ControlsEnum.LABLE_FINISH_TIME_VALUE].text = raceFinishTime = strTime;
            racePosFinalPoints = PlayerProfile.profile.playerStatus.race_Pos_points;
            gemsFinalCount = PlayerProfile.profile.playerStatus.crystalPicked;
            gemsFinalPoints = PlayerProfile.profile.playerStatus.gem_collected_points;
            timeFinalPoints = PlayerProfile.profile.playerStatus.time_bonus_points;
            totalFinalPoints = PlayerProfile.profile.playerStatus.total_points;
        }

        // Focus order is Next Level 0, Menu 1, Replay 2, so maxIndex is 3 and selection starts on
        // Next Level.
        int index = 0;
        controls[(int)ControlsEnum.BUTTON_PLAY_NEXT_LEVEL].focusIndex = index++;
        controls[(int)ControlsEnum.BUTTON_MENU].focusIndex = index++;
        controls[(int)ControlsEnum.BUTTON_REPLAY].focusIndex = index++;

        maxIndex = index;
        currIndex = controls[(int)ControlsEnum.BUTTON_PLAY_NEXT_LEVEL].focusIndex;

        // Runs after ReadFromXML so the styles and SetRectValues are applied last. The Update call
        // after it shows the first counter step before the first frame.
        Initialize();
        Update();
	}

    /// <summary>
    /// Steps the four point counters and the gem count toward their targets on separate timers,
    /// then calls the base Update.
    /// </summary>
    public override void Update()
    {
        ControlBase.UpdateSelectedControl();

        // While below the target, a counter rises by 50; once it reaches or passes the target, it
        // snaps to the target. With a target of 130, the label reads 50, 100, 150, then 130 on the
        // next tick.
        int deltaPoints = 50;
        if (pointsUpdateTime + pointsUpdateDelay < Time.time)
        {
            if (racePosStartPoints < racePosFinalPoints)
                racePosStartPoints += deltaPoints;
            else
                racePosStartPoints = racePosFinalPoints;

            controls[(int)ControlsEnum.LABLE_RACE_POS_POINTS].text = racePosStartPoints + " pts";

            if (gemsStartPoints < gemsFinalPoints)
                gemsStartPoints += deltaPoints;
            else
                gemsStartPoints = gemsFinalPoints;
            
            controls[(int)ControlsEnum.LABLE_GEMS_COLLECTED_POINTS].text = gemsStartPoints + " pts";

            if (timeStartPoints < timeFinalPoints)
                timeStartPoints += deltaPoints;
            else
                timeStartPoints = timeFinalPoints;
            controls[(int)ControlsEnum.LABLE_TIME_BONUS_POINTS].text = timeStartPoints + " pts";

            if (totalStartPoints < totalFinalPoints)
                totalStartPoints += deltaPoints;
            else
                totalStartPoints = totalFinalPoints;

            controls[(int)ControlsEnum.LABLE_TOTAL_POINTS_POINTS].text = totalStartPoints + " pts";

            // Restarting the timer from the current time means the next step comes one
            // pointsUpdateDelay later.
            pointsUpdateTime = Time.time;
        }

        // The gem count rises by one per tick: a target of 7 takes seven ticks of
        // gemsCountUpdateDelay, then stays at 7.
        if (gemsUpdateTime + gemsCountUpdateDelay < Time.time)
        {
            if (gemsStartCount < gemsFinalCount)
                gemsStartCount ++;
            else
                gemsStartCount  = gemsFinalCount;

            controls[(int)ControlsEnum.LABLE_GEMS_COLLECTED_VALUE].text = gemsStartCount.ToString();
            gemsUpdateTime = Time.time;
        }

    base.Update();
    }
    
    /// <summary>
    /// Draws nothing once done is set. Otherwise it re-runs Initialize, draws the background,
    /// title, time and five counter labels, and handles the three buttons.
    /// </summary>
    public void OnGUI()
    {
        if (done)
            return;

        // Called on every GUI event, so the style lookup and button setup are in place before the
        // first draw even if Start returned early.
        Initialize();

        testBackGround.SetRatio(string.Empty, 50.0f, 50.0f, 100.0f, 100.0f);

        // Both boxes pass empty text, so only the style's artwork shows; the title style is the
        // track-specific one chosen in Initialize.
        GUI.Box(controls[(int)ControlsEnum.BACKGROUND].rect, "", controls[(int)ControlsEnum.BACKGROUND].style);
        GUI.Box(controls[(int)ControlsEnum.LABLE_TITLE].rect, "", controls[(int)ControlsEnum.LABLE_TITLE].style);

        GUI.Label(controls[(int)ControlsEnum.LABLE_FINISH_TIME].rect, controls[(int)ControlsEnum.LABLE_FINISH_TIME].text + raceFinishTime, controls[(int)ControlsEnum.LABLE_FINISH_TIME].style);

        GUI.Label(controls[(int)ControlsEnum.LABLE_RACE_POS_POINTS].rect, controls[(int)ControlsEnum.LABLE_RACE_POS_POINTS].text, controls[(int)ControlsEnum.LABLE_RACE_POS_POINTS].style);
        GUI.Label(controls[(int)ControlsEnum.LABLE_GEMS_COLLECTED_VALUE].rect, controls[(int)ControlsEnum.LABLE_GEMS_COLLECTED_VALUE].text, controls[(int)ControlsEnum.LABLE_GEMS_COLLECTED_VALUE].style);
        GUI.Label(controls[(int)ControlsEnum.LABLE_GEMS_COLLECTED_POINTS].rect, controls[(int)ControlsEnum.LABLE_GEMS_COLLECTED_POINTS].text, controls[(int)ControlsEnum.LABLE_GEMS_COLLECTED_POINTS].style);
        GUI.Label(controls[(int)ControlsEnum.LABLE_TIME_BONUS_POINTS].rect, controls[(int)ControlsEnum.LABLE_TIME_BONUS_POINTS].text, controls[(int)ControlsEnum.LABLE_TIME_BONUS_POINTS].style);
        GUI.Label(controls[(int)ControlsEnum.LABLE_TOTAL_POINTS_POINTS].rect, controls[(int)ControlsEnum.LABLE_TOTAL_POINTS_POINTS].text, controls[(int)ControlsEnum.LABLE_TOTAL_POINTS_POINTS].style);

        // Menu sets no status flag, so the caller sees done with neither playNextLeve nor
        // raceAgain set.
        if (controls[(int)ControlsEnum.BUTTON_MENU].DisplayButtonStyleText())
        {
            MainMenuGUI_02.PlayButtonClickIfPresent(MainMenuGUI_02.ButtonSoundType.ButtonSound_Click);
            done = true; 
        }

        // Next Level uses DisplayButtonStyle while Menu and Replay use DisplayButtonStyleText; the
        // Next Level button has the "PlayCircle" style.
        if (controls[(int)ControlsEnum.BUTTON_PLAY_NEXT_LEVEL].DisplayButtonStyle())
        {
            MainMenuGUI_02.PlayButtonClickIfPresent(MainMenuGUI_02.ButtonSoundType.ButtonSound_Click);
            PlayerProfile.profile.playerStatus.playNextLeve = true;
            done = true; 
        }

        if (controls[(int)ControlsEnum.BUTTON_REPLAY].DisplayButtonStyleText())
        {
            MainMenuGUI_02.PlayButtonClickIfPresent(MainMenuGUI_02.ButtonSoundType.ButtonSound_Click);
            // Awake and Start both check this flag and return with done set, skipping the screen
            // while a rerace is pending.
            PlayerProfile.profile.playerStatus.raceAgain = true;
            done = true; 
        }
    }

    /// <summary>
    /// Clears the base isActive flag but leaves done as it is.
    /// </summary>
    public void Exit()
    {
        isActive = false;
    }

    /// <summary>
    /// True after any of the three buttons is pressed, or from the start when exitRace or raceAgain
    /// was set or the player finished after first place.
    /// </summary>
    public bool isWorkDone()
    {
        return done;
    }
}
