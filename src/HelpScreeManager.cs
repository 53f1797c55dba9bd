/*
 * Runs the sequence of help and information screens tied to the player profile's state, and draws
 * a loading screen for each game mode. The static constructor builds the one instance, which is
 * reached through tut. OnGUI is meant to be called every GUI pass. When the profile state changes,
 * it looks up the current race's list of screen types for that state, and CreateHelpInstance turns
 * the entry at helpIndex into an IGUI_State: either a shared object held by ApplicationManager or
 * a new one. Each screen gets Start and SetActive, is drawn until isWorkDone returns true, and
 * gets Exit before the next one; helpProcessDone marks the end of the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class HelpScreeManager
{
    /// <summary>
    /// Holds the instance made by the static constructor; the instance constructor is private, so
    /// only code inside this class can create one.
    /// </summary>
    public static HelpScreeManager tut;

    /// <summary>
    /// Fills helpMsq with loading tip texts, each placed at the index given by a LOADING_TIPS value
    /// cast to int.
    /// </summary>
    HelpScreeManager()
    {
        // Pads the list to 17 empty entries first, because assigning through the List indexer to a
        // slot that does not exist yet throws; every LOADING_TIPS value used below must therefore
        // be less than 17.
        int loopCtr = 17;
        while (helpMsq.Count < loopCtr)
            helpMsq.Add(string.Empty);

        helpMsq[(int)LOADING_TIPS.LOADING_START_TIP_1] = "Race against Other dinos! \n Hit the button RACE";
        helpMsq[(int)LOADING_TIPS.LOADING_START_TIP_2] = "Your Dino will run automatically \n steer left and right to turn";
        helpMsq[(int)LOADING_TIPS.LOADING_START_TIP_3] = "You can jump over obstacles....";
		helpMsq[(int)LOADING_TIPS.LOADING_START_TIP_4] = "Or pass under low obstacles....";
		helpMsq[(int)LOADING_TIPS.LOADING_START_TIP_5] = "Finish 3rd for moving into next race ";
		helpMsq[(int)LOADING_TIPS.LOADING_START_TIP_6] = "Invite friends, you'll earn 50 crystals!";
		helpMsq[(int)LOADING_TIPS.LOADING_START_TIP_7] = "Pickup 30 crystals for moving into next race";
		helpMsq[(int)LOADING_TIPS.LOADING_START_TIP_8] = "Finish 2nd for moving into next race";
		helpMsq[(int)LOADING_TIPS.LOADING_START_TIP_9] = "Pickup 40 crystals for moving into next race";
		helpMsq[(int)LOADING_TIPS.LOADING_START_TIP_10] = "Finish 1st for moving into next race";
        helpMsq[(int)LOADING_TIPS.LOADING_START_TIP_11] = "Beat your onw record to complete this track and earn the charge crystal! ";
        // Tips 12 to 16 are kept as empty strings.
        helpMsq[(int)LOADING_TIPS.LOADING_START_TIP_12] = string.Empty;
        helpMsq[(int)LOADING_TIPS.LOADING_START_TIP_13] = string.Empty;
        helpMsq[(int)LOADING_TIPS.LOADING_START_TIP_14] = string.Empty;
        helpMsq[(int)LOADING_TIPS.LOADING_START_TIP_15] = string.Empty;
        helpMsq[(int)LOADING_TIPS.LOADING_START_TIP_16] = string.Empty;
    }

    /// <summary>
    /// Runs once, before the type is first used; tut is null at that point, so this always builds
    /// the instance.
    /// </summary>
    static HelpScreeManager()
    {
        if (tut == null)
            tut = new HelpScreeManager();
    }

    /// <summary>
    /// Last profile state seen by OnGUI; a difference from PlayerProfile.profile.profileState is
    /// what restarts the screen sequence.
    /// </summary>
    public PlayerProfileState currState;
    /// <summary>
    /// Screen being shown now; null when none is active.
    /// </summary>
    IGUI_State currObject;

    /// <summary>
    /// Position in infoScn of the screen being shown.
    /// </summary>
    int helpIndex = 0;
    /// <summary>
    /// Screen types for the current profile state; stays null until OnGUI first sees a state
    /// change.
    /// </summary>
    INFO_SCREEN_TYPES[] infoScn;

    public List<string> helpMsq = new List<string>();
    /// <summary>
    /// Set true once every screen in infoScn has finished, or at once when the list for the state
    /// is empty.
    /// </summary>
    public bool helpProcessDone = false;
    /// <summary>
    /// Loading-screen objects, one per game mode, created on the first ShowLoadingScreen call for
    /// that mode and reused on later calls.
    /// </summary>
    ControlsUseState_DF loadingObj_DF;
    ControlsUseState_DC loadingObj_DC;
    ControlsUseState_DR loadingObj_DR;

    /// <summary>
    /// Sets currObject for infoScn[helpIndex]. For each type, when ApplicationManager.appMng exists
    /// and its updateHelpScreens flag is set, the object kept on appMng is reused; otherwise a new
    /// instance is made. Callers must keep helpIndex below infoScn.Length, since the Length check
    /// here only rules out an empty array. A screen type with no case leaves currObject unchanged.
    /// </summary>
    public void CreateHelpInstance()
    {
        if (infoScn.Length > 0)
        {
            switch (infoScn[helpIndex])
            {
                case INFO_SCREEN_TYPES.REGISTRATION_ON_LAUNCH:
                    if (ApplicationManager.appMng != null && ApplicationManager.appMng.updateHelpScreens)
                    {
                        currObject = ApplicationManager.appMng.regOnLaunch;
                    }
                    else
                    {
                        currObject = new RegistrationOnLaunchState();
                    }
                    break;
                case INFO_SCREEN_TYPES.GAME_OBJECTIVE_1:
                    if (ApplicationManager.appMng != null && ApplicationManager.appMng.updateHelpScreens)
                    {
                        currObject = ApplicationManager.appMng.gmObj1;
                    }
                    else
                    {
                        currObject = new GAME_OBJECTIVE_1();
                    }
                    break;

                case INFO_SCREEN_TYPES.GAME_OBJECTIVE_2:
                    if (ApplicationManager.appMng != null && ApplicationManager.appMng.updateHelpScreens)
                    {
                        currObject = ApplicationManager.appMng.gmObj1;
                    }
                    else
                    {
                        currObject = new GAME_OBJECTIVE_1();
                    }
                    break;

                case INFO_SCREEN_TYPES.GAME_OBJECTIVE_3:
                    if (ApplicationManager.appMng != null && ApplicationManager.appMng.updateHelpScreens)
                    {
                        currObject = ApplicationManager.appMng.gmObj1;
                    }
                    else
                    {
                        currObject = new GAME_OBJECTIVE_1();
                    }
                    break;

                // The controls screen depends on currGameMode: DINO_CHARGE, DINO_FLIGHT and
                // DINO_ROAR each have their own class, and in any other mode currObject keeps its
                // previous value.
                case INFO_SCREEN_TYPES.CONTROLS_USE:
                    if (ApplicationManager.appMng != null && ApplicationManager.appMng.updateHelpScreens)
                    {
                        if (ApplicationManager.appMng.currGameMode == GAME_MODE.DINO_CHARGE)
                        {
                            currObject = ApplicationManager.appMng.contUse_DC;
                        }
                        else if (ApplicationManager.appMng.currGameMode == GAME_MODE.DINO_FLIGHT)
                        {
                            currObject = ApplicationManager.appMng.contUse_DF;
                        }
                        else if (ApplicationManager.appMng.currGameMode == GAME_MODE.DINO_ROAR)
                        {
                            currObject = ApplicationManager.appMng.contUse_DR;
                        }
                    }
                    else
                    {
                        if (ApplicationManager.appMng.currGameMode == GAME_MODE.DINO_CHARGE)
                        {
                            currObject = new ControlsUseState_DC();
                        }
                        else if (ApplicationManager.appMng.currGameMode == GAME_MODE.DINO_FLIGHT)
                        {
                            currObject = new ControlsUseState_DF();
                        }
                        else if (ApplicationManager.appMng.currGameMode == GAME_MODE.DINO_ROAR)
                        {
                            currObject = new ControlsUseState_DR();
                        }
                    }
                    break;

                case INFO_SCREEN_TYPES.REGISTRATION_AFTER_RACE:
                    if (ApplicationManager.appMng != null && ApplicationManager.appMng.updateHelpScreens)
                    {
                        currObject = ApplicationManager.appMng.regHelp;
                    }
                    else
                    {
                        currObject = new RegistrationHelpState();
                    }
                    break;

                case INFO_SCREEN_TYPES.GAME_STATUS:
                    if (ApplicationManager.appMng != null && ApplicationManager.appMng.updateHelpScreens)
                    {
                        currObject = ApplicationManager.appMng.raceResult;
                    }
                    else
                    {
                        currObject = new RaceResultState();
                    }
                    break;

                case INFO_SCREEN_TYPES.ACHIEVEMENTS:
                    if (ApplicationManager.appMng != null && ApplicationManager.appMng.updateHelpScreens)
                    {
                        currObject = ApplicationManager.appMng.achieCmpl;
                    }
                    else
                    {
                        currObject = new AchievementCompleted();
                    }
                    break;

                case INFO_SCREEN_TYPES.GAME_OBJECTIVE_COMPLETED:
                    if (ApplicationManager.appMng != null && ApplicationManager.appMng.updateHelpScreens)
                    {
                        currObject = ApplicationManager.appMng.gmObjCmpl;
                    }
                    else
                    {
                        currObject = new GameObjectiveCompleted();
                    }
                    break;

                case INFO_SCREEN_TYPES.RACE_AGAIN:
                    if (ApplicationManager.appMng != null && ApplicationManager.appMng.updateHelpScreens)
                    {
                        currObject = ApplicationManager.appMng.raceAgain;
                    }
                    else
                    {
                        currObject = new RaceAgain();
                    }
                    break;

                // Level-complete screens are chosen by game mode the same way as the controls
                // screens.
                case INFO_SCREEN_TYPES.LEVEL_COMPLETE:
                    if (ApplicationManager.appMng != null && ApplicationManager.appMng.updateHelpScreens)
                    {
                        if (ApplicationManager.appMng.currGameMode == GAME_MODE.DINO_CHARGE)
                        {
                            currObject = ApplicationManager.appMng.lvlCmpl_DC;
                        }
                        else if (ApplicationManager.appMng.currGameMode == GAME_MODE.DINO_FLIGHT)
                        {
                            currObject = ApplicationManager.appMng.lvlCmpl_DF;
                        }
                        else if (ApplicationManager.appMng.currGameMode == GAME_MODE.DINO_ROAR)
                        {
                            currObject = ApplicationManager.appMng.lvlCmpl_DR;
                        }
                    }
                    else
                    {
                        if (ApplicationManager.appMng.currGameMode == GAME_MODE.DINO_CHARGE)
                        {
                            currObject = new LevelCompletedState_DC();
                        }
                        else if (ApplicationManager.appMng.currGameMode == GAME_MODE.DINO_FLIGHT)
                        {
                            currObject = new LevelCompletedState_DF();
                        }
                        else if (ApplicationManager.appMng.currGameMode == GAME_MODE.DINO_ROAR)
                        {
                            currObject = new LevelCompletedState_DR();
                        }
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Drives the screen sequence and does nothing while the profile has no current race. Example
    /// with an infoScn of two entries: on the state change, the first screen is created, started
    /// and activated at index 0. On the call where it reports done, the index becomes 1, the first
    /// screen is exited and the second is started. When that one reports done, index 2 is past the
    /// end, so helpProcessDone is set and currObject is cleared.
    /// </summary>
    public void OnGUI()
    {
        RaceProgress race = PlayerProfile.profile.currRace;
        if (race == null)
            return;

        // currState starts at its type's default value, so a profile that is already in that state
        // on the first call is not seen as a change.
        if (currState != PlayerProfile.profile.profileState)
        {
            currState = PlayerProfile.profile.profileState;

            // Defaults to an empty array when the race has no entry for this state, so the Length
            // checks below work without a null test.
            infoScn = new INFO_SCREEN_TYPES[0];
            if (race.infoScreens.ContainsKey(currState))
                infoScn = race.infoScreens[currState];

            helpIndex = 0;
            helpProcessDone = false;

            // The previous state's screen is exited before the list is replaced, even if it had
            // not finished.
            if (currObject != null)
            {
                currObject.Exit();
                currObject = null;
            }

            // helpIndex is 0 here, so this only asks whether the list has any entry.
            if (infoScn.Length > helpIndex)
            {
                CreateHelpInstance();
                if (currObject != null)
                {
                    currObject.Start();
                    currObject.SetActive(true);
                }
            }
            else
                helpProcessDone = true;

        }

        // Drawing runs on the same call as a restart, so a newly created screen is drawn at once.
        if (currObject != null)
        {
            currObject.OnGUI();

            if (currObject.isWorkDone())
            {
                // Moves to the next entry only after the current screen reports done; the old
                // screen is exited before its replacement is created.
                helpIndex++;
                if (infoScn.Length > helpIndex)
                {
                    currObject.Exit();
                    CreateHelpInstance();

                    if (currObject != null)
                    {
                        currObject.Start();
                        currObject.SetActive(true);
                    }
                }
                else
                {
                    // Clearing currObject stops further drawing until the next profile state
                    // change.
                    helpProcessDone = true;
                    currObject.Exit();
                    currObject = null;
                }
            }
        }
    }

    /// <summary>
    /// Shows the controls screen of the current game mode as a loading screen. The first call for a
    /// mode creates the screen with isLoadingScreen set, then starts, activates and updates it,
    /// without drawing it. Later calls only call its OnGUI. Nothing is shown when
    /// ApplicationManager.appMng is null or the mode is none of the three.
    /// </summary>
    public void ShowLoadingScreen()
    {
        if (ApplicationManager.appMng != null && ApplicationManager.appMng.currGameMode == GAME_MODE.DINO_CHARGE)
        {
            if (loadingObj_DC == null)
            {
                loadingObj_DC = new ControlsUseState_DC();
                loadingObj_DC.isLoadingScreen = true;
                loadingObj_DC.Start();
                loadingObj_DC.SetActive(true);
                loadingObj_DC.Update();
            }
            else
            {
                loadingObj_DC.OnGUI();
            }
        }
        else if (ApplicationManager.appMng != null && ApplicationManager.appMng.currGameMode == GAME_MODE.DINO_FLIGHT)
        {
            if (loadingObj_DF == null)
            {
                loadingObj_DF = new ControlsUseState_DF();
                loadingObj_DF.isLoadingScreen = true;
                loadingObj_DF.Start();
                loadingObj_DF.SetActive(true);
                loadingObj_DF.Update();
            }
            else
            {
                loadingObj_DF.OnGUI();
            }
        }
        else if (ApplicationManager.appMng != null && ApplicationManager.appMng.currGameMode == GAME_MODE.DINO_ROAR)
        {
            if (loadingObj_DR == null)
            {
                loadingObj_DR = new ControlsUseState_DR();
                loadingObj_DR.isLoadingScreen = true;
                loadingObj_DR.Start();
                loadingObj_DR.SetActive(true);
                loadingObj_DR.Update();
            }
            else
            {
                loadingObj_DR.OnGUI();
            }
        }
    }
}
