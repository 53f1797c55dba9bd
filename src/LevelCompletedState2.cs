/*
 * Shows the results screen after a level is finished: the title, star images chosen by medal
 * count, finishing position, own and best time, counted-up gem, time-bonus and total points, and
 * Menu, Replay and Play Next buttons. Awake runs Reset then Initialize. Start, called for each
 * showing, reads the player status into the controls, lays out the buttons and sets the focus
 * order. Update advances the counters on timers, while OnGUI picks fonts for the current language
 * and draws. Any of the three buttons sets done, which isWorkDone reports to the caller; Replay
 * and Play Next also set flags on the player status.
 */
using UnityEngine;

[System.Serializable]
public class LevelCompletedState2 : HelpScreenBase, IGUI_State
{
    /// <summary>
    /// Style holder filled from the skin's "testBG" style; OnGUI only sets its ratio.
    /// </summary>
    public ControlBase testBackGround = new ControlBase();
    /// <summary>
    /// Skin the custom styles are taken from; while it is null, Initialize looks it up and maps the
    /// styles again, which is why Start clears it.
    /// </summary>
    public GUISkin gSkin;

    /// <summary>
    /// Indexes into controls. The order of names matters, since Initialize passes each name to
    /// OnReset by casting the index back to this enum, and CONTROLS_COUNT sizes the array.
    /// </summary>
    enum ControlsEnum
    {
        BACKGROUND = 0,
        LABLE_TRACK_COMPLETED,
        STAR_1,
        STAR_2,
        STAR_3,
        LABLE_POSITION,
        LABLE_YOUR_TIME,
        LABLE_POSITION_VAL,

        LABLE_YOUR_TIME_VAL,
        LABLE_BEST_TIME,
        LABLE_BEST_TIME_VAL,
        IMAGE_GEM,
        LABLE_GEM_COUNT,
        LABLE_GEM_POINTS,
        IMAGE_TIME,
        LABLE_TIME_VAL,
        LABLE_TIME_POINTS,

        LABLE_TOTAL_POINTS,
        LABLE_TOTAL_POINTS_VAL,
        BUTTON_MENU,
        BUTTON_REPLAY,
        BUTTON_NEXT_TRACK,
		BACKGROUND_OVERLAY,

        CONTROLS_COUNT
    }

    /// <summary>
    /// One ControlBase per ControlsEnum entry; Reset fills any null slots.
    /// </summary>
    public ControlBase[] controls = new ControlBase[(int)ControlsEnum.CONTROLS_COUNT];
    string racePosStr = "1st";
	/// <summary>
	/// Holds the last own-time string built by Start; the initializer is only its value before the
	/// first Start.
	/// </summary>
	string raceFinishTime = "02 mins 15 sec";
    /// <summary>
    /// Becomes true when a button is pressed, or at once in Start when the race was quit or is
    /// being rerun; OnGUI draws nothing while it is set.
    /// </summary>
    bool done = false;
    /// <summary>
    /// When false, the Play Next button is not drawn and the other buttons move; Start sets it from
    /// the finishing place and the track.
    /// </summary>
    bool nextTrackButton = true;
    /// <summary>
    /// Current values shown by the count-up in Update; Reset sets them back to zero.
    /// </summary>
    int racePosStartPoints = 0;
	int gemsStartCount = 0;
    int gemsStartPoints = 0;
    int timeStartVal = 0;
    int timeStartPoints = 0;
    int totalStartPoints = 0;

    /// <summary>
    /// Targets for the count-up, read from the player status in Start.
    /// </summary>
    int racePosFinalPoints = 0;
    int gemsFinalCount = 0;
    int gemsFinalPoints = 0;
    int timeFinalVal = 0;
    int timeFinalPoints = 0;
    int totalFinalPoints = 0;

    /// <summary>
    /// Seconds between single steps of the gem count and of the time-bonus seconds.
    /// </summary>
    public float gemsCountUpdateDelay = 0.03f;
    /// <summary>
    /// Seconds between steps of 7 for the point counters; with zero, every Update in which
    /// Time.time has passed the last stamp takes a step.
    /// </summary>
    public float pointsUpdateDelay;
    float pointsUpdateTime = 0;
    float gemsUpdateTime = 0;
    /// <summary>
    /// Font size multiplier: 2 when the screen is wider than 1500 pixels, otherwise 1.
    /// </summary>
    int fontamplifier = 0;

    /// <summary>
    /// Maps the skin's custom styles to controls by style name, then resets every control under its
    /// enum name and applies SetRectValues. The style mapping runs only while gSkin is null, so on
    /// later calls, such as the one OnGUI makes each pass, only the reset and rect steps repeat.
    /// The main menu's skin is preferred over the ApplicationManager one; if neither exists, the
    /// styles are left as they were.
    /// </summary>
    void Initialize()
    {
        if (gSkin == null)
        {
            if (MainMenuGUI_02.mainMenu != null)
                gSkin = MainMenuGUI_02.mainMenu.gMainSkinFeb;
            else if (ApplicationManager.appMng != null)
				gSkin = ApplicationManager.appMng.gMainSkinFeb;
            if (gSkin != null)
            {
                for (int i = 0; i < gSkin.customStyles.Length; i++)
                {
                    GUIStyle s = gSkin.customStyles[i];

                    if (s.name == "testBG")
                        testBackGround.style = s;

					// Background Sprite;
					if (s.name == "UI_BG")
						controls [0].style = s;

					// Overlay Sprite;
					if (s.name == "RaceResult_Overlay")
						controls [(int)ControlsEnum.BACKGROUND_OVERLAY].style = s;

					//========Image/Font Sprites================//
					// Title
					if (s.name == "titleFont")
						controls [(int)ControlsEnum.LABLE_TRACK_COMPLETED].style = s;

					// Repeat For three stars;
					if (s.name == "Img_Star_02")
					{
                        // The filled star style goes to star n when medals exceed n minus one; for
                        // example, 2 medals fill STAR_1 and STAR_2.
                        if (PlayerProfile.profile != null && PlayerProfile.profile.playerStatus.medals > 0)
							controls [(int)ControlsEnum.STAR_1].style = s;
                        if (PlayerProfile.profile != null && PlayerProfile.profile.playerStatus.medals > 1)
							controls [(int)ControlsEnum.STAR_2].style = s;
                        if (PlayerProfile.profile != null && PlayerProfile.profile.playerStatus.medals > 2)
							controls [(int)ControlsEnum.STAR_3].style = s;
					}
					// The background style goes to each star the filled check skipped, so with 2
					// medals only STAR_3 gets it; when both styles are in the skin and a profile
					// exists, each star ends with exactly one of the two.
					if (s.name == "Img_Star_01_BG")
					{
                        if (PlayerProfile.profile != null && PlayerProfile.profile.playerStatus.medals < 1)
							controls [(int)ControlsEnum.STAR_1].style = s;
                        if (PlayerProfile.profile != null && PlayerProfile.profile.playerStatus.medals < 2)
							controls [(int)ControlsEnum.STAR_2].style = s;
                        if (PlayerProfile.profile != null && PlayerProfile.profile.playerStatus.medals < 3)
							controls [(int)ControlsEnum.STAR_3].style = s;
					}

					// Race Position;
					if (s.name == "Font_Times")
						controls [(int)ControlsEnum.LABLE_YOUR_TIME].style = s;
					// One style name can feed more than one control: Font_Times, Font_Time_Values
					// and Font_GemCount each style two labels.
					if (s.name == "Font_Times")
						controls [(int)ControlsEnum.LABLE_BEST_TIME].style = s;
					if (s.name == "Font_Points")
						controls [(int)ControlsEnum.LABLE_TOTAL_POINTS].style = s;
					if (s.name == "Font_RacePosition")
						controls [(int)ControlsEnum.LABLE_POSITION_VAL].style = s;
					if (s.name == "Font_Time_Values")
						controls [(int)ControlsEnum.LABLE_YOUR_TIME_VAL].style = s;
					if (s.name == "Font_Time_Values")
						controls [(int)ControlsEnum.LABLE_BEST_TIME_VAL].style = s;
					if (s.name == "Font_GemCount")
						controls [(int)ControlsEnum.LABLE_GEM_COUNT].style = s;
					if (s.name == "Font_GemCount")
						controls [(int)ControlsEnum.LABLE_TIME_VAL].style = s;
					
					// Labels;
					if (s.name == "Button_Menu")
						controls [(int)ControlsEnum.BUTTON_MENU].style = s;
					if (s.name == "Button_NextTrack")
						controls [(int)ControlsEnum.BUTTON_NEXT_TRACK].style = s;
					if (s.name == "Button_Replay")
						controls [(int)ControlsEnum.BUTTON_REPLAY].style = s;
					
					if (s.name == "Font_Points_Val")
						controls [(int)ControlsEnum.LABLE_TOTAL_POINTS_VAL].style = s;
					
					// Value Labels that have overrides;
					if (s.name == "Img_Gem")
						controls [(int)ControlsEnum.IMAGE_GEM].style = s;
					if (s.name == "Img_Clock")
						controls [(int)ControlsEnum.IMAGE_TIME].style = s;
                }
            }
        }

        // Runs after the style mapping on every call, passing each control its enum name.
        for (int i = 0; i < controls.Length; i++)
            controls[i].OnReset(((ControlsEnum)i).ToString());

        // Setting the Rect values;
        SetRectValues();
    }

    /// <summary>
    /// Sets the rect values which cannot be set in 
    /// text file.
    /// </summary>
    void SetRectValues()
    {
		// The Menu Button;
		controls [(int)ControlsEnum.BUTTON_MENU].useRation = false;
		// The three buttons opt out of ratio sizing, and UniformScale is given a different first
		// value per button and 77.5 for all three.
		ControlBase.UniformScale (ref controls [(int)ControlsEnum.BUTTON_MENU], 38.0f, 77.5f);
		// A default English text is assigned first and then handed by ref to TextList.GetString
		// under its AppStrings key.
		controls [(int)ControlsEnum.BUTTON_MENU].text = "Menu";
		TextList.GetString(AppStrings.MENU, ref controls[(int)ControlsEnum.BUTTON_MENU].text);

		// The Next Track Button;
		controls [(int)ControlsEnum.BUTTON_NEXT_TRACK].useRation = false;
		ControlBase.UniformScale (ref controls [(int)ControlsEnum.BUTTON_NEXT_TRACK], 46.8f, 77.5f);
		controls [(int)ControlsEnum.BUTTON_NEXT_TRACK].text = "Play Next Level";
		TextList.GetString(AppStrings.NEXT_TRACK, ref controls[(int)ControlsEnum.BUTTON_NEXT_TRACK].text);

		// The Replay Button;
		controls [(int)ControlsEnum.BUTTON_REPLAY].useRation = false;
		ControlBase.UniformScale (ref controls [(int)ControlsEnum.BUTTON_REPLAY], 55.55f, 77.5f);
		controls [(int)ControlsEnum.BUTTON_REPLAY].text = "Replay";
		TextList.GetString(AppStrings.REPLAY, ref controls[(int)ControlsEnum.BUTTON_REPLAY].text);
    }

    /// <summary>
    /// Ensures every slot of controls holds a ControlBase, sets default rect ratios and zeroes the
    /// count-up start values, so the next showing counts from zero. It must run before Initialize,
    /// which indexes controls directly and would fail on a null slot.
    /// </summary>
    private void Reset()
    {
        for (int i = 0; i < controls.Length; i++)
        {
            if (controls[i] == null)
                controls[i] = new ControlBase();
        }

        controls[(int)ControlsEnum.BACKGROUND].rectRatio.x = 50;
        controls[(int)ControlsEnum.BACKGROUND].rectRatio.y = 50;
        controls[(int)ControlsEnum.BACKGROUND].rectRatio.width = 100;
        controls[(int)ControlsEnum.BACKGROUND].rectRatio.height = 100;

        // The title, the stars and most labels share the same ratio values; the gem count and time
        // value labels further down get their own.
        controls[(int)ControlsEnum.LABLE_TRACK_COMPLETED].rectRatio.x = 48.9f;
        controls[(int)ControlsEnum.LABLE_TRACK_COMPLETED].rectRatio.y = 17.35f;
        controls[(int)ControlsEnum.LABLE_TRACK_COMPLETED].rectRatio.width = 48.6f;
        controls[(int)ControlsEnum.LABLE_TRACK_COMPLETED].rectRatio.height = 17.7f;
        controls[(int)ControlsEnum.LABLE_TRACK_COMPLETED].text = "LEVEL COMPLETED";

        controls[(int)ControlsEnum.STAR_1].rectRatio.x = 48.9f;
        controls[(int)ControlsEnum.STAR_1].rectRatio.y = 17.35f;
        controls[(int)ControlsEnum.STAR_1].rectRatio.width = 48.6f;
        controls[(int)ControlsEnum.STAR_1].rectRatio.height = 17.7f;

        controls[(int)ControlsEnum.STAR_2].rectRatio.x = 48.9f;
        controls[(int)ControlsEnum.STAR_2].rectRatio.y = 17.35f;
        controls[(int)ControlsEnum.STAR_2].rectRatio.width = 48.6f;
        controls[(int)ControlsEnum.STAR_2].rectRatio.height = 17.7f;

        controls[(int)ControlsEnum.STAR_3].rectRatio.x = 48.9f;
        controls[(int)ControlsEnum.STAR_3].rectRatio.y = 17.35f;
        controls[(int)ControlsEnum.STAR_3].rectRatio.width = 48.6f;
        controls[(int)ControlsEnum.STAR_3].rectRatio.height = 17.7f;


        controls[(int)ControlsEnum.LABLE_POSITION].rectRatio.x = 48.9f;
        controls[(int)ControlsEnum.LABLE_POSITION].rectRatio.y = 17.35f;
        controls[(int)ControlsEnum.LABLE_POSITION].rectRatio.width = 48.6f;
        controls[(int)ControlsEnum.LABLE_POSITION].rectRatio.height = 17.7f;
        // Static label texts are filled from TextList by AppStrings key.
        TextList.GetString(AppStrings.POSITION, ref controls[(int)ControlsEnum.LABLE_POSITION].text);

        controls[(int)ControlsEnum.LABLE_YOUR_TIME].rectRatio.x = 48.9f;
        controls[(int)ControlsEnum.LABLE_YOUR_TIME].rectRatio.y = 17.35f;
        controls[(int)ControlsEnum.LABLE_YOUR_TIME].rectRatio.width = 48.6f;
        controls[(int)ControlsEnum.LABLE_YOUR_TIME].rectRatio.height = 17.7f;
        TextList.GetString(AppStrings.YOUR_TIME, ref controls[(int)ControlsEnum.LABLE_YOUR_TIME].text);

        controls[(int)ControlsEnum.LABLE_BEST_TIME].rectRatio.x = 48.9f;
        controls[(int)ControlsEnum.LABLE_BEST_TIME].rectRatio.y = 17.35f;
        controls[(int)ControlsEnum.LABLE_BEST_TIME].rectRatio.width = 48.6f;
        controls[(int)ControlsEnum.LABLE_BEST_TIME].rectRatio.height = 17.7f;
        TextList.GetString(AppStrings.BEST_TIME, ref controls[(int)ControlsEnum.LABLE_BEST_TIME].text);

        controls[(int)ControlsEnum.LABLE_TOTAL_POINTS].rectRatio.x = 48.9f;
        controls[(int)ControlsEnum.LABLE_TOTAL_POINTS].rectRatio.y = 17.35f;
        controls[(int)ControlsEnum.LABLE_TOTAL_POINTS].rectRatio.width = 48.6f;
        controls[(int)ControlsEnum.LABLE_TOTAL_POINTS].rectRatio.height = 17.7f;
        TextList.GetString(AppStrings.TOTAL_POINTS, ref controls[(int)ControlsEnum.LABLE_TOTAL_POINTS].text);

        controls[(int)ControlsEnum.LABLE_POSITION_VAL].rectRatio.x = 48.9f;
        controls[(int)ControlsEnum.LABLE_POSITION_VAL].rectRatio.y = 17.35f;
        controls[(int)ControlsEnum.LABLE_POSITION_VAL].rectRatio.width = 48.6f;
        controls[(int)ControlsEnum.LABLE_POSITION_VAL].rectRatio.height = 17.7f;

        controls[(int)ControlsEnum.LABLE_YOUR_TIME_VAL].rectRatio.x = 48.9f;
        controls[(int)ControlsEnum.LABLE_YOUR_TIME_VAL].rectRatio.y = 17.35f;
        controls[(int)ControlsEnum.LABLE_YOUR_TIME_VAL].rectRatio.width = 48.6f;
        controls[(int)ControlsEnum.LABLE_YOUR_TIME_VAL].rectRatio.height = 17.7f;    
        
        controls[(int)ControlsEnum.LABLE_BEST_TIME_VAL].rectRatio.x = 48.9f;
        controls[(int)ControlsEnum.LABLE_BEST_TIME_VAL].rectRatio.y = 17.35f;
        controls[(int)ControlsEnum.LABLE_BEST_TIME_VAL].rectRatio.width = 48.6f;
        controls[(int)ControlsEnum.LABLE_BEST_TIME_VAL].rectRatio.height = 17.7f;    
        

        controls[(int)ControlsEnum.LABLE_YOUR_TIME_VAL].rectRatio.x = 48.9f;
        controls[(int)ControlsEnum.LABLE_YOUR_TIME_VAL].rectRatio.y = 17.35f;
        controls[(int)ControlsEnum.LABLE_YOUR_TIME_VAL].rectRatio.width = 48.6f;
        controls[(int)ControlsEnum.LABLE_YOUR_TIME_VAL].rectRatio.height = 17.7f;


        controls[(int)ControlsEnum.LABLE_BEST_TIME_VAL].rectRatio.x = 48.9f;
        controls[(int)ControlsEnum.LABLE_BEST_TIME_VAL].rectRatio.y = 17.35f;
        controls[(int)ControlsEnum.LABLE_BEST_TIME_VAL].rectRatio.width = 48.6f;
        controls[(int)ControlsEnum.LABLE_BEST_TIME_VAL].rectRatio.height = 17.7f;

        controls[(int)ControlsEnum.LABLE_GEM_COUNT].rectRatio.x = 38.0f;
        controls[(int)ControlsEnum.LABLE_GEM_COUNT].rectRatio.y = 27.28f;
        controls[(int)ControlsEnum.LABLE_GEM_COUNT].rectRatio.width = 15.0f;
        controls[(int)ControlsEnum.LABLE_GEM_COUNT].rectRatio.height = 5.0f;

        controls[(int)ControlsEnum.LABLE_TIME_VAL].rectRatio.x = 60.0f;
        controls[(int)ControlsEnum.LABLE_TIME_VAL].rectRatio.y = 15.0f;
        controls[(int)ControlsEnum.LABLE_TIME_VAL].rectRatio.width = 30.0f;
        controls[(int)ControlsEnum.LABLE_TIME_VAL].rectRatio.height = 5.0f;

        // Only the start values are cleared; the final values keep the last Start's numbers until
        // Start reads new ones.
        racePosStartPoints = 0;
        gemsStartCount = 0;
        gemsStartPoints = 0;
        timeStartVal = 0;
        timeStartPoints = 0;
        totalStartPoints = 0;
    }

    /// <summary>
    /// Reset must come before Initialize, because Initialize indexes controls and sets their
    /// styles.
    /// </summary>
    void Awake()
    {
        Reset();
        Initialize();
    }

    // If Track finished, initializee to new race position
    // with a delay;
    public void Start()
    {
        // Clearing done first lets the same screen object be shown again after an earlier run
        // ended it.
        done = false;
        
        if(Screen.width > 1500)
        {
            fontamplifier = 2;
        }
        else
        {
            fontamplifier = 1;
        }
        // If exit quiting the race
        if (PlayerProfile.profile.playerStatus.exitRace)
        {
            // When the race was quit, the screen ends at once without setup, so a caller checking
            // isWorkDone moves on right away.
            done = true;
            return;
        }
        if (PlayerProfile.profile.playerStatus.raceAgain)
        {
            // The same happens when a rerun was requested, for example after Replay set raceAgain
            // on an earlier showing.
            done = true;
            return;
        }

        // Reset clears the counters, and nulling gSkin makes the later Initialize map the styles
        // again, picking up the current medal count for the stars.
        Reset();
        gSkin = null;

        for (int i = 0; i < controls.Length; i++)
            controls[i].enable = true;

        ReadFromXML(ref controls);

        if (PlayerProfile.profile != null)
        {
            PlayerStatus playerStatus = PlayerProfile.profile.playerStatus;
            controls[(int)ControlsEnum.LABLE_TRACK_COMPLETED].text = "LEVEL " + PlayerProfile.profile.currTrack.displayName + " COMPLETED";
            // finishedAt values 1 to 5 pick the matching place string; any other value keeps
            // FIFTH.
            AppStrings position = AppStrings.FIFTH;
            switch (playerStatus.finishedAt)
            {
                case 1: position = AppStrings.FIRST;
                    break;
                case 2: position = AppStrings.SECOND;
                    break;
                case 3: position = AppStrings.THIRD;
                    break;
                case 4: position = AppStrings.FOURTH;
                    break;
                case 5: position = AppStrings.FIFTH;
                    break;
            }
            TextList.GetString(position, ref controls[(int)ControlsEnum.LABLE_POSITION_VAL].text);
            int minutes = 0;
            int seconds = 0;
            // Durations at or below zero, or at or above MAX_GAME_TIME, show as 00min 00s.
            // Example: 135.4 seconds gives 135.4 / 60 cast to int = 2 minutes and 135.4 % 60 =
            // 15.4, cast to 15 seconds, shown as "02min 15s".
            if (playerStatus.gameDuration > 0.0f && playerStatus.gameDuration < ApplicationManager.MAX_GAME_TIME)
            {
                minutes = (int)(playerStatus.gameDuration / 60);
                seconds = (int)(playerStatus.gameDuration % 60);
            }
            string strTime = minutes.ToString("00") + "min " + seconds.ToString("00") + "s";
            controls[(int)ControlsEnum.LABLE_YOUR_TIME_VAL].text = raceFinishTime = strTime;
            // The track's best time is formatted the same way; when it is missing or out of range,
            // the label repeats the player's own time.
            if (PlayerProfile.profile.currTrack != null
                && PlayerProfile.profile.currTrack.GetBestTime() > 0.0f
                && PlayerProfile.profile.currTrack.GetBestTime() < ApplicationManager.MAX_GAME_TIME)
            {
                float time = PlayerProfile.profile.currTrack.GetBestTime();
                float minutes2 = (int)(time / 60);
                float seconds2 = (int)(time % 60);
                string strTime2 = minutes2.ToString("00") + "min " + seconds2.ToString("00") + "s";
                controls[(int)ControlsEnum.LABLE_BEST_TIME_VAL].text = strTime2;
            }
            else
            {
                controls[(int)ControlsEnum.LABLE_BEST_TIME_VAL].text = strTime;
            }

            // Targets for the count-up in Update; the start values were zeroed by Reset above.
            racePosFinalPoints = PlayerProfile.profile.playerStatus.race_Pos_points;
            gemsFinalCount = PlayerProfile.profile.playerStatus.crystalPicked;
            gemsFinalPoints = PlayerProfile.profile.playerStatus.gem_collected_points;
            timeFinalVal = PlayerProfile.profile.playerStatus.time_bonus_secs;
            timeFinalPoints = PlayerProfile.profile.playerStatus.time_bonus_points;
            totalFinalPoints = PlayerProfile.profile.playerStatus.total_points;
            nextTrackButton = true;

            if (PlayerProfile.profile != null)
            {
                // Play Next is hidden when the player finished third or lower, or on TRACK_3.
                if (PlayerProfile.profile.playerStatus.finishedAt > 2 || (PlayerProfile.profile.currTrack.track == TRACK.TRACK_3))
                {
                    nextTrackButton = false;
                }
            }

            // With Play Next shown, Menu, Replay and Next sit at 41, 50 and 59. Without it, Menu
            // and Replay take 41 and 59, and the undrawn Next button is placed at 50.33.
            if (nextTrackButton)
            {
                controls[(int)ControlsEnum.BUTTON_MENU].rectRatio.x = 41.0f;
                controls[(int)ControlsEnum.BUTTON_REPLAY].rectRatio.x = 50.0f;
                controls[(int)ControlsEnum.BUTTON_NEXT_TRACK].rectRatio.x = 59.0f;
            }
            else
            {
                controls[(int)ControlsEnum.BUTTON_NEXT_TRACK].rectRatio.x = 50.33f;
                controls[(int)ControlsEnum.BUTTON_MENU].rectRatio.x = 41.0f;
                controls[(int)ControlsEnum.BUTTON_REPLAY].rectRatio.x = 59.0f;
            }

        }

        // Focus order is Next, Menu, Replay, with indices 0 to 2 and maxIndex 3.
        int ctr = 0;
        controls[(int)ControlsEnum.BUTTON_NEXT_TRACK].focusIndex = ctr++;
        controls[(int)ControlsEnum.BUTTON_MENU].focusIndex = ctr++;
        controls[(int)ControlsEnum.BUTTON_REPLAY].focusIndex = ctr++;
        maxIndex = ctr;


        currIndex = controls[(int)ControlsEnum.BUTTON_NEXT_TRACK].focusIndex;
        // Initialize runs after gSkin was cleared, so the styles are mapped again; Update is then
        // called once so the counter labels hold values before the first OnGUI.
        Initialize();
        TextList.GetString(AppStrings.RACE_COMPLETED, ref controls[(int)ControlsEnum.LABLE_TRACK_COMPLETED].text);
        Update();
    }

	/// <summary>
	/// Advances the count-up on two timers and then runs the base class update. Example with a gem
	/// points target of 20: on successive point ticks the shown value goes 7, 14, 21, and the next
	/// tick sets it to 20. The gem count and the time seconds instead rise by 1 per tick of their
	/// own timer.
	/// </summary>
	public override void Update ()
	{
		ControlBase.UpdateSelectedControl ();

        // Step size for the three point counters per tick.
        int GameContinueTime = 7;

        // A counter stops at its target: once it has reached or passed it, the else branch sets it
        // to the exact target on the next tick.
        if (pointsUpdateTime + pointsUpdateDelay < Time.time)
        {
            // Gems Points Logic;
            if (gemsStartPoints < gemsFinalPoints)
                gemsStartPoints += GameContinueTime;
            else
                gemsStartPoints = gemsFinalPoints;

            controls[(int)ControlsEnum.LABLE_GEM_POINTS].text = "+ " + gemsStartPoints;

            // Time Points Logic;
            if (timeStartPoints < timeFinalPoints)
                timeStartPoints += GameContinueTime;
            else
                timeStartPoints = timeFinalPoints;

            controls[(int)ControlsEnum.LABLE_TIME_POINTS].text = "+ " + timeStartPoints;

            // Total Points Logic;

            
            if (totalStartPoints < totalFinalPoints)
                totalStartPoints += GameContinueTime;
            else
                totalStartPoints = totalFinalPoints;

            controls[(int)ControlsEnum.LABLE_TOTAL_POINTS_VAL].text = totalStartPoints.ToString();

            pointsUpdateTime = Time.time;
        }

        if (gemsUpdateTime + gemsCountUpdateDelay < Time.time)
        {
            // Time Value Logic;
            if (timeStartVal < timeFinalVal)
                timeStartVal++;
            else
                timeStartVal = timeFinalVal;

            // Values under 10 get a leading zero, so 7 shows as "07s" and 12 as "12s".
            if (timeStartVal < 10)
                controls[(int)ControlsEnum.LABLE_TIME_VAL].text = "0" + timeStartVal.ToString() + "s";
            else
                controls[(int)ControlsEnum.LABLE_TIME_VAL].text = timeStartVal.ToString()  + "s";

            gemsUpdateTime = Time.time;

            // gemsStartPoints Logic;
            if (gemsStartCount < gemsFinalCount)
                gemsStartCount++;
            else
                gemsStartCount = gemsFinalCount;

            // The gem count is padded the same way, without a unit.
            if (gemsStartCount < 10)
                controls[(int)ControlsEnum.LABLE_GEM_COUNT].text = "0" + gemsStartCount.ToString();
            else
                controls[(int)ControlsEnum.LABLE_GEM_COUNT].text = gemsStartCount.ToString();

            gemsUpdateTime = Time.time;
        }

        base.Update();
	}

	/// <summary>
	/// Draws the screen on each GUI pass until done is set. It calls Initialize every time, which
	/// resets the controls and the button rects again, and then applies fonts and sizes by language
	/// code before drawing.
	/// </summary>
	public void OnGUI()
	{
        if (done)
        {
            return;
        }

		Initialize ();
  

        if (Screen.width > 1500)
        {
            fontamplifier = 2;
        }
        else
        {
            fontamplifier = 1;
        }

        // Language codes 1 and 17 use the localised fonts and 36 uses the Thai fonts, both with
        // fixed sizes scaled by fontamplifier; other languages only get fonts and keep the style's
        // sizes.
        if (LanguageSelection.getlanguage() == 1 || LanguageSelection.getlanguage() == 17)
        {
            controls[(int)ControlsEnum.LABLE_TOTAL_POINTS_VAL].style.font = fonttest.localised_fontlarge;
            controls[(int)ControlsEnum.LABLE_YOUR_TIME].style.font = fonttest.localised_fontsmall;
            controls[(int)ControlsEnum.LABLE_TIME_VAL].style.font = fonttest.localised_fontmedium;
            controls[(int)ControlsEnum.LABLE_BEST_TIME].style.font = fonttest.localised_fontsmall;
            controls[(int)ControlsEnum.LABLE_BEST_TIME_VAL].style.font = fonttest.localised_fontmedium;
            controls[(int)ControlsEnum.LABLE_POSITION_VAL].style.font = fonttest.localised_fontlarge;
            controls[(int)ControlsEnum.LABLE_TIME_VAL].style.font = fonttest.localised_fontsmall;
            controls[(int)ControlsEnum.LABLE_YOUR_TIME_VAL].style.font = fonttest.localised_fontmedium;
            controls[(int)ControlsEnum.LABLE_GEM_COUNT].style.font = fonttest.localised_fontsmall;

            controls[(int)ControlsEnum.LABLE_TOTAL_POINTS_VAL].style.fontSize = 50 * fontamplifier;
            controls[(int)ControlsEnum.LABLE_YOUR_TIME].style.fontSize = 30 * fontamplifier;
            controls[(int)ControlsEnum.LABLE_TIME_VAL].style.fontSize = 35 * fontamplifier;
            controls[(int)ControlsEnum.LABLE_BEST_TIME].style.fontSize = 30 * fontamplifier;
            controls[(int)ControlsEnum.LABLE_BEST_TIME_VAL].style.fontSize = 25 * fontamplifier;
            controls[(int)ControlsEnum.LABLE_POSITION_VAL].style.fontSize = 50 * fontamplifier;
            controls[(int)ControlsEnum.LABLE_TIME_VAL].style.fontSize = 30 * fontamplifier;
            controls[(int)ControlsEnum.LABLE_YOUR_TIME_VAL].style.fontSize = 25 * fontamplifier;
            controls[(int)ControlsEnum.LABLE_GEM_COUNT].style.fontSize = 30 * fontamplifier;
            controls[(int)ControlsEnum.LABLE_TOTAL_POINTS].style.fontSize = 20 * fontamplifier;
        }
        else if (LanguageSelection.getlanguage() == 36)
        {
            controls[(int)ControlsEnum.LABLE_TOTAL_POINTS_VAL].style.font = fonttest.Thai_Largefont;
            controls[(int)ControlsEnum.LABLE_YOUR_TIME].style.font = fonttest.Thai_SmallFont;
            controls[(int)ControlsEnum.LABLE_TIME_VAL].style.font = fonttest.Thai_MedFont;
            controls[(int)ControlsEnum.LABLE_BEST_TIME].style.font = fonttest.Thai_SmallFont;
            controls[(int)ControlsEnum.LABLE_BEST_TIME_VAL].style.font = fonttest.Thai_MedFont;
            controls[(int)ControlsEnum.LABLE_POSITION_VAL].style.font = fonttest.Thai_Largefont;
            controls[(int)ControlsEnum.LABLE_TIME_VAL].style.font = fonttest.Thai_SmallFont;
            controls[(int)ControlsEnum.LABLE_YOUR_TIME_VAL].style.font = fonttest.Thai_MedFont;
            controls[(int)ControlsEnum.LABLE_GEM_COUNT].style.font = fonttest.Thai_SmallFont;

            controls[(int)ControlsEnum.LABLE_TOTAL_POINTS_VAL].style.fontSize = 50 * fontamplifier;
            controls[(int)ControlsEnum.LABLE_YOUR_TIME].style.fontSize = 30 * fontamplifier;
            controls[(int)ControlsEnum.LABLE_TIME_VAL].style.fontSize = 35 * fontamplifier;
            controls[(int)ControlsEnum.LABLE_BEST_TIME].style.fontSize = 30 * fontamplifier;
            controls[(int)ControlsEnum.LABLE_BEST_TIME_VAL].style.fontSize = 25 * fontamplifier;
            controls[(int)ControlsEnum.LABLE_POSITION_VAL].style.fontSize = 50 * fontamplifier;
            controls[(int)ControlsEnum.LABLE_TIME_VAL].style.fontSize = 30 * fontamplifier;
            controls[(int)ControlsEnum.LABLE_YOUR_TIME_VAL].style.fontSize = 25 * fontamplifier;
            controls[(int)ControlsEnum.LABLE_GEM_COUNT].style.fontSize = 30 * fontamplifier;
            controls[(int)ControlsEnum.LABLE_TOTAL_POINTS].style.fontSize = 20 * fontamplifier;
        }
        else
        {
            controls[(int)ControlsEnum.LABLE_TOTAL_POINTS_VAL].style.font = fonttest.fontlarge;
            controls[(int)ControlsEnum.LABLE_YOUR_TIME].style.font = fonttest.fontsmall;
            controls[(int)ControlsEnum.LABLE_TIME_VAL].style.font = fonttest.localised_fontmedium;
            controls[(int)ControlsEnum.LABLE_BEST_TIME].style.font = fonttest.fontsmall;
            controls[(int)ControlsEnum.LABLE_BEST_TIME_VAL].style.font = fonttest.fontmedium;
            controls[(int)ControlsEnum.LABLE_POSITION_VAL].style.font = fonttest.fontlarge;
            controls[(int)ControlsEnum.LABLE_TIME_VAL].style.font = fonttest.fontsmall;
            controls[(int)ControlsEnum.LABLE_YOUR_TIME_VAL].style.font = fonttest.fontmedium;
            controls[(int)ControlsEnum.LABLE_GEM_COUNT].style.font = fonttest.fontsmall;
        }

        testBackGround.SetRatio("", 50, 50, 100, 100);

        // Draw order sets the layering: background and overlay first, then stars, labels and
        // icons, then the buttons on top.
        GUI.Box(controls[(int)ControlsEnum.BACKGROUND].rect, "", controls[(int)ControlsEnum.BACKGROUND].style);
		GUI.Box(controls[(int)ControlsEnum.BACKGROUND_OVERLAY].rect, "", controls[(int)ControlsEnum.BACKGROUND_OVERLAY].style);

		GUI.Box(controls[(int)ControlsEnum.STAR_1].rect, "", controls[(int)ControlsEnum.STAR_1].style);
		GUI.Box(controls[(int)ControlsEnum.STAR_2].rect, "", controls[(int)ControlsEnum.STAR_2].style);
		GUI.Box(controls[(int)ControlsEnum.STAR_3].rect, "", controls[(int)ControlsEnum.STAR_3].style);

		// User Result Labels and Points;
        GUI.Label(controls[(int)ControlsEnum.LABLE_YOUR_TIME].rect, controls[(int)ControlsEnum.LABLE_YOUR_TIME].text, controls[(int)ControlsEnum.LABLE_YOUR_TIME].style);
        GUI.Label(controls[(int)ControlsEnum.LABLE_BEST_TIME].rect, controls[(int)ControlsEnum.LABLE_BEST_TIME].text, controls[(int)ControlsEnum.LABLE_BEST_TIME].style);

		controls[(int)ControlsEnum.LABLE_POSITION_VAL].DisplayLableStyle();
		controls[(int)ControlsEnum.LABLE_YOUR_TIME_VAL].DisplayLableStyle();
		controls[(int)ControlsEnum.LABLE_BEST_TIME_VAL].DisplayLableStyle();
		controls[(int)ControlsEnum.LABLE_GEM_COUNT].DisplayLableStyle();
		controls[(int)ControlsEnum.LABLE_TIME_VAL].DisplayLableStyle();
		controls[(int)ControlsEnum.LABLE_TOTAL_POINTS_VAL].DisplayLableStyle();

		// Gem Icon and Clock Icon;
		GUI.Box(controls[(int)ControlsEnum.IMAGE_GEM].rect, "", controls[(int)ControlsEnum.IMAGE_GEM].style);
		GUI.Box(controls[(int)ControlsEnum.IMAGE_TIME].rect, "", controls[(int)ControlsEnum.IMAGE_TIME].style);
		// Menu only ends the screen; it sets no status flag.
		if(controls[(int)ControlsEnum.BUTTON_MENU].DisplayButtonStyle())
		{
			MainMenuGUI_02.PlayButtonClickIfPresent(MainMenuGUI_02.ButtonSoundType.ButtonSound_Click);
			done = true;
		}
		
		// Only display it if the track is not the last track one;
        if (nextTrackButton && controls[(int)ControlsEnum.BUTTON_NEXT_TRACK].DisplayButtonStyle())
        {
			MainMenuGUI_02.PlayButtonClickIfPresent(MainMenuGUI_02.ButtonSoundType.ButtonSound_Click);
            // The button is drawn only when nextTrackButton is true, because the && stops before
            // DisplayButtonStyle; pressing it sets playNextLeve on the player status for the code
            // that acts after the screen ends.
            PlayerProfile.profile.playerStatus.playNextLeve = true;
            done = true;
		}
		if (controls[(int)ControlsEnum.BUTTON_REPLAY].DisplayButtonStyle())
		{
			MainMenuGUI_02.PlayButtonClickIfPresent(MainMenuGUI_02.ButtonSoundType.ButtonSound_Click);
			// Replay sets raceAgain, which also makes the next Start end this screen at once.
			PlayerProfile.profile.playerStatus.raceAgain = true;
            done = true;
		}
	}
	

	// States that determine if they can exit or not.
	public void Exit()
	{
		// Exit only clears isActive; fields such as done keep their values until Start runs again.
		isActive = false;
	}
	
	public bool isWorkDone()
	{
		// Reports to the caller driving this IGUI_State that a button was pressed or that Start
		// skipped the screen.
		return done;
	}
}
