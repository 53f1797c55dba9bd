/*
 * Shows the end-of-race results: finishing position, race time and best time, medals, trophy, and
 * new-record and unlocked-track badges, with Next and Race Again buttons. Start skips everything
 * when the race was exited. Otherwise Reset fills default ratio rectangles and text, ReadFromXML
 * applies the saved layout, and values from the player profile become display strings and flags.
 * Initialize binds skin styles by name and resets each control with its enum name; OnGUI calls it
 * again on every pass before drawing. Either button sets done, and Race Again also sets the
 * raceAgain flag in the profile.
 */
using UnityEngine;
using System;
using System.Text;

[System.Serializable]
public class RaceResultState : HelpScreenBase, IGUI_State
{
	/// <summary>
	/// Can be assigned from outside. If it is still null, Initialize takes it from the main menu or
	/// the application manager.
	/// </summary>
	public 	GUISkin		gSkin;
	public 	Texture2D 	backdrop;
	

	/// <summary>
	/// Holds a style name once Start maps a finishing place of 1 to 5. For any other place it keeps
	/// its previous value, which Initialize then looks for among the skin styles.
	/// </summary>
	private string racePosStr	= "1st";
	private string yourTimeStr	= "03 : 45";
	private string bestTimeStr	= "03 : 10";
	
	private bool	done;
	
	private bool	beatenOwnRecord = false;
	private bool	unlockedNewTrack = false;
	private bool	showTrophy	= false;
	/// <summary>
	/// Number of medal boxes OnGUI draws, from 0 to 3, set from the crystal ratio in Start.
	/// </summary>
	public int		noOfMedals	= 0;
	/// <summary>
	/// Saves the medal x ratio while OnGUI shifts it for each medal, so it can be put back
	/// afterwards.
	/// </summary>
	public float	medalXStart	= 0;
	/// <summary>
	/// Horizontal step between medal boxes, in the same ratio units as rectRatio.x.
	/// </summary>
	public float	medalXGap	= 10;
	public ControlBase testBackGround = new ControlBase();
	private GUIStyle backGroundStyle		= new GUIStyle();
	
	/// <summary>
	/// Sized by CONTROLS_COUNT, the last enum member, so a new control must be inserted before
	/// CONTROLS_COUNT.
	/// </summary>
	public ControlBase[] controls = new ControlBase[(int)ControlsEnum.CONTROLS_COUNT];

	/// <summary>
	/// Each member's integer value indexes controls, and its ToString name is what Initialize
	/// passes to OnReset. Renaming or reordering members changes both.
	/// </summary>
	private enum ControlsEnum {BACKGROUND = 0, IMAGE_CURRENT_AND_BEST,LABLE_YOUR_TIME_VALUE, LABLE_BEST_TIME_VALUE,IMAGE_NEW_RECORD, IMAGE_MEDAL, 
							IMAGE_TROPHY, IMAGE_RACE_POS, IMAGE_TRACK, IMAGE_TEXT_UNLOCKED,BUTTON_NEXT,
							LABLE_BEST_TIME, LABLE_YOUR_TIME, LABLE_TRACK_UNLOCKED,BUTTON_RACE_AGAIN,
							CONTROLS_COUNT};
	
	/// <summary>
	/// Runs from Start and on every OnGUI pass. The skin is fetched only while null, but the style
	/// loop and the OnReset pass over all controls run on every call. Styles and rectangles
	/// therefore follow any change made to rectRatio or racePosStr since the last pass.
	/// </summary>
	private void Initialize()
	{
		if(gSkin == null)
		{
			if(MainMenuGUI_02.mainMenu != null)
		    {
				gSkin = MainMenuGUI_02.mainMenu.gSkin;
			}
			else if(ApplicationManager.appMng != null)
			{
				gSkin = ApplicationManager.appMng.gMainSkin;
			}
		}
		
		if(gSkin != null)
		{
			for(int i = 0; i < gSkin.customStyles.Length; ++i)
			{
				GUIStyle style = gSkin.customStyles[i];
				
				if(style.name == "testBG")
				{
					testBackGround.style = style;
				}
				if(style.name == "RaceResultBG")
				{
					controls[(int)ControlsEnum.BACKGROUND].style = style;
				}
				// Matches the position image style named by racePosStr, for example RaceResult_2nd
				// after a second-place finish.
				if(style.name == racePosStr)
				{
					controls[(int)ControlsEnum.IMAGE_RACE_POS].style = style;
				}
				if(style.name == "currAndBest_img")
				{
					controls[(int)ControlsEnum.IMAGE_CURRENT_AND_BEST].style = style;
				}
				if(style.name == "time_font")
				{
					controls[(int)ControlsEnum.LABLE_BEST_TIME_VALUE].style = style;
				}
				
				if(style.name == "time_font")
				{
					controls[(int)ControlsEnum.LABLE_YOUR_TIME_VALUE].style = style;
				}
				if(style.name == "newRecord_img")
				{
					controls[(int)ControlsEnum.IMAGE_NEW_RECORD].style = style;
				}
				if(style.name == "medal_img")
				{
					controls[(int)ControlsEnum.IMAGE_MEDAL].style = style;
				}
				if(style.name == "Trophy_img")
				{
					controls[(int)ControlsEnum.IMAGE_TROPHY].style = style;
				}
				if(style.name == racePosStr)
				{
					controls[(int)ControlsEnum.IMAGE_RACE_POS].style = style;
				}
				if(style.name == "miniMap_img")
				{
					controls[(int)ControlsEnum.IMAGE_TRACK].style = style;
				}
				if(style.name == "UHaveUnlockedTrack_txt")
				{
					controls[(int)ControlsEnum.IMAGE_TEXT_UNLOCKED].style = style;
				}
				if(style.name == "ButtonCommon")
				{
					controls[(int)ControlsEnum.BUTTON_NEXT].style = style;
				}
				if(style.name == "mediumTxtFont")
				{
					controls[(int)ControlsEnum.LABLE_YOUR_TIME].style = style;
				}
				if(style.name == "mediumTxtFont")
				{
					controls[(int)ControlsEnum.LABLE_BEST_TIME].style = style;
				}
				if(style.name == "mediumTxtFont")
				{
					controls[(int)ControlsEnum.LABLE_TRACK_UNLOCKED].style = style;
				}
				if(style.name == "ButtonCommon")
				{
					controls[(int)ControlsEnum.BUTTON_RACE_AGAIN].style = style;
				}
			}
		}
		
		// The cast from index to enum relies on the enum values running from 0 to CONTROLS_COUNT -
		// 1 in array order. Every slot must be non-null here, which Reset ensures before Start
		// calls this.
		for(int i = 0; i < controls.Length; ++i)
		{
			ControlsEnum	ctrlEnum = (ControlsEnum)i;
			controls[i].OnReset(ctrlEnum.ToString());
		}		     
	}
	
	/// <summary>
	/// Creates any missing controls and writes their default ratio rectangles and localized text.
	/// Start runs it before ReadFromXML so that loaded layout can replace these values.
	/// </summary>
	private void Reset()
	{		
		for(int i = 0; i < controls.Length; i++)
		{
		    if(controls[i] == null)
		    {
		        controls[i] = new ControlBase();
		    }
		}
		
		controls[(int)ControlsEnum.BACKGROUND].rectRatio.x 		= 49.5f;
		controls[(int)ControlsEnum.BACKGROUND].rectRatio.y 		= 50f;
		controls[(int)ControlsEnum.BACKGROUND].rectRatio.width 	= 100f;
		controls[(int)ControlsEnum.BACKGROUND].rectRatio.height = 100f;
		
		controls[(int)ControlsEnum.IMAGE_CURRENT_AND_BEST].rectRatio.x 		= 23.5f;   
		controls[(int)ControlsEnum.IMAGE_CURRENT_AND_BEST].rectRatio.y 		= 35f;   
		controls[(int)ControlsEnum.IMAGE_CURRENT_AND_BEST].rectRatio.width 	= 15.2f;  
		controls[(int)ControlsEnum.IMAGE_CURRENT_AND_BEST].rectRatio.height = 11.1f;  
		
		controls[(int)ControlsEnum.LABLE_YOUR_TIME_VALUE].rectRatio.x 		= 36.8f;     
		controls[(int)ControlsEnum.LABLE_YOUR_TIME_VALUE].rectRatio.y 		= 34.55f;    
		controls[(int)ControlsEnum.LABLE_YOUR_TIME_VALUE].rectRatio.width 	= 10f;   
		controls[(int)ControlsEnum.LABLE_YOUR_TIME_VALUE].rectRatio.height	= 10f;   
		
		controls[(int)ControlsEnum.LABLE_BEST_TIME_VALUE].rectRatio.x 		= 36.8f; 
		controls[(int)ControlsEnum.LABLE_BEST_TIME_VALUE].rectRatio.y 		= 40.3f;
		controls[(int)ControlsEnum.LABLE_BEST_TIME_VALUE].rectRatio.width 	= 10f;
		controls[(int)ControlsEnum.LABLE_BEST_TIME_VALUE].rectRatio.height 	= 10f;
		
		controls[(int)ControlsEnum.IMAGE_NEW_RECORD].rectRatio.x 		= 14.2f;
		controls[(int)ControlsEnum.IMAGE_NEW_RECORD].rectRatio.y 		= 21f;
		controls[(int)ControlsEnum.IMAGE_NEW_RECORD].rectRatio.width 	= 17.75f;
		controls[(int)ControlsEnum.IMAGE_NEW_RECORD].rectRatio.height 	= 18.11f;
		
		controls[(int)ControlsEnum.IMAGE_MEDAL].rectRatio.x 		= 59.78f;
        controls[(int)ControlsEnum.IMAGE_MEDAL].rectRatio.y         = 33.1f;
        controls[(int)ControlsEnum.IMAGE_MEDAL].rectRatio.width     = 13f;
        controls[(int)ControlsEnum.IMAGE_MEDAL].rectRatio.height    = 23.6f;
		
		controls[(int)ControlsEnum.IMAGE_TROPHY].rectRatio.x 			= 32.9f;
		controls[(int)ControlsEnum.IMAGE_TROPHY].rectRatio.y 			= 53f;
		controls[(int)ControlsEnum.IMAGE_TROPHY].rectRatio.width 		= 14.6f;
		controls[(int)ControlsEnum.IMAGE_TROPHY].rectRatio.height 		= 18.7f;
		
		controls[(int)ControlsEnum.IMAGE_RACE_POS].rectRatio.x 			= 59.7f;
		controls[(int)ControlsEnum.IMAGE_RACE_POS].rectRatio.y 			= 52.84f;
		controls[(int)ControlsEnum.IMAGE_RACE_POS].rectRatio.width 		= 38.3f;
        controls[(int)ControlsEnum.IMAGE_RACE_POS].rectRatio.height     = 12.43f;
		
		controls[(int)ControlsEnum.IMAGE_TRACK].rectRatio.x 			= 32.9f;
		controls[(int)ControlsEnum.IMAGE_TRACK].rectRatio.y 			= 70.1f;
		controls[(int)ControlsEnum.IMAGE_TRACK].rectRatio.width 		= 17.5f;
		controls[(int)ControlsEnum.IMAGE_TRACK].rectRatio.height 		= 15.5f;
		
		controls[(int)ControlsEnum.IMAGE_TEXT_UNLOCKED].rectRatio.x 	= 61f; 
		controls[(int)ControlsEnum.IMAGE_TEXT_UNLOCKED].rectRatio.y 	= 70.2f; 
		controls[(int)ControlsEnum.IMAGE_TEXT_UNLOCKED].rectRatio.width 	= 33.4f;
		controls[(int)ControlsEnum.IMAGE_TEXT_UNLOCKED].rectRatio.height 	= 15.2f;
		
		// BUTTON_NEXT, LABLE_TRACK_UNLOCKED and BUTTON_RACE_AGAIN all start from the same ratio
		// rectangle here, unless ReadFromXML gives them other values.
		controls[(int)ControlsEnum.BUTTON_NEXT].rectRatio.x 		= 52f;
        controls[(int)ControlsEnum.BUTTON_NEXT].rectRatio.y         = 85f;
        controls[(int)ControlsEnum.BUTTON_NEXT].rectRatio.width     = 18f;
        controls[(int)ControlsEnum.BUTTON_NEXT].rectRatio.height    = 8f;
		TextList.GetString(AppStrings.NEXT,ref controls[(int)ControlsEnum.BUTTON_NEXT].text);
		
		controls[(int)ControlsEnum.LABLE_BEST_TIME].rectRatio.x 	= 32.9f;
		controls[(int)ControlsEnum.LABLE_BEST_TIME].rectRatio.y 	= 70.1f;
		controls[(int)ControlsEnum.LABLE_BEST_TIME].rectRatio.width = 17.5f;
		controls[(int)ControlsEnum.LABLE_BEST_TIME].rectRatio.height = 15.5f;
		TextList.GetString(AppStrings.BEST_TIME,ref controls[(int)ControlsEnum.LABLE_BEST_TIME].text);
		
		controls[(int)ControlsEnum.LABLE_YOUR_TIME].rectRatio.x 	= 61f; 
		controls[(int)ControlsEnum.LABLE_YOUR_TIME].rectRatio.y 	= 70.2f; 
		controls[(int)ControlsEnum.LABLE_YOUR_TIME].rectRatio.width = 33.4f;
		controls[(int)ControlsEnum.LABLE_YOUR_TIME].rectRatio.height = 15.2f;
		TextList.GetString(AppStrings.YOUR_TIME,ref controls[(int)ControlsEnum.LABLE_YOUR_TIME].text);
		
		controls[(int)ControlsEnum.LABLE_TRACK_UNLOCKED].rectRatio.x 	= 52f; 
		controls[(int)ControlsEnum.LABLE_TRACK_UNLOCKED].rectRatio.y 	= 85f; 
		controls[(int)ControlsEnum.LABLE_TRACK_UNLOCKED].rectRatio.width 	= 18f;
		controls[(int)ControlsEnum.LABLE_TRACK_UNLOCKED].rectRatio.height 	= 8f;
		TextList.GetString(AppStrings.HAVE_UNLOCKED_LEVEL,ref controls[(int)ControlsEnum.LABLE_TRACK_UNLOCKED].text);
		
		controls[(int)ControlsEnum.BUTTON_RACE_AGAIN].rectRatio.x 		= 52f;
        controls[(int)ControlsEnum.BUTTON_RACE_AGAIN].rectRatio.y         = 85f;
        controls[(int)ControlsEnum.BUTTON_RACE_AGAIN].rectRatio.width     = 18f;
        controls[(int)ControlsEnum.BUTTON_RACE_AGAIN].rectRatio.height    = 8f;
		TextList.GetString(AppStrings.RACE_AGAIN,ref controls[(int)ControlsEnum.BUTTON_RACE_AGAIN].text);
	}
	
	public void Start()
	{
		// done is cleared before the exitRace check, so OnGUI draws the results unless the
		// race was exited.
		done = false;
		// An exited race leaves done true, so OnGUI returns at once and isWorkDone reports
		// completion immediately.
		if(PlayerProfile.profile.playerStatus.exitRace)
		{
			done = true;
			return;
		}		
		Reset();
		
		ReadFromXML(ref controls);
		
		// Every control is enabled, whatever state an earlier run left it in.
		for(int i = 0; i < controls.Length; i++)
		{
			controls[i].enable = true;
		}
		
		if(PlayerProfile.profile != null)
		{
			PlayerStatus	status = PlayerProfile.profile.playerStatus;
			switch(status.finishedAt)
			{
			case 1:
				racePosStr = "RaceResult_1st";
				break;
			case 2:
				racePosStr = "RaceResult_2nd";
				break;
			case 3:
				racePosStr = "RaceResult_3rd";
				break;
			case 4:
				racePosStr = "RaceResult_4th";
				break;
			case 5:
				racePosStr = "RaceResult_5th";
				break;
			}
			
			// Only a first-place finish shows the trophy.
			showTrophy = (status.finishedAt == 1);
			
			float	seconds = 0;
			int		mins	= 0;
			// Minutes and seconds are both truncated. A duration of 225.7 gives mins 3 and seconds
			// 45, shown as "03 : 45".
			mins	= (int)(status.gameDuration/60);
			seconds	= (int)(status.gameDuration % 60);
			yourTimeStr = mins.ToString("00") + " : " + seconds.ToString("00");
			// The best time defaults to this race's time. It is replaced below only when the
			// track's stored best lies strictly between 0 and MAX_GAME_TIME.
			bestTimeStr = yourTimeStr;

			
			if(PlayerProfile.profile.currTrack != null)
			{
				TrackProgress	progress = PlayerProfile.profile.currTrack;
				if(progress.bestRaceTime > 0 && progress.bestRaceTime < ApplicationManager.MAX_GAME_TIME)
				{
					mins	= (int)(progress.bestRaceTime/60);
					seconds	= (int)(progress.bestRaceTime % 60);
					bestTimeStr = mins.ToString("00") + " : " + seconds.ToString("00");
				}
			}
			
			beatenOwnRecord = (status.beatenOwnRecord);
			unlockedNewTrack = (status.unlockedNewTrack);
			
			noOfMedals = 0;
			if(ApplicationManager.appMng	!= null)
			{
				// Float division, so with 20 crystals per game, 17 picked gives 0.85 and 3 medals,
				// 15 gives 0.75 and 2, 13 gives 0.65 and 1, and 12 (0.6) gives none. If
				// CrystalPerGame is 0, the ratio is infinity (3 medals) when any crystal was
				// picked, or NaN (no medals) when none was.
				float ratio = (float)(status.crystalPicked) / (float)(ApplicationManager.appMng.CrystalPerGame);
				if(ratio >= 0.85f)
				{
					noOfMedals = 3;
				}
				else if(ratio >= 0.75f)
				{
					noOfMedals = 2;
				}
				else if(ratio >= 0.65f)
				{
					noOfMedals = 1;
				}
			}
			
			// Set after ReadFromXML, so this x ratio replaces any loaded one: 50 for places below
			// first, 61 for first.
			if(status.finishedAt > 1)
			{
				controls[(int)ControlsEnum.IMAGE_RACE_POS].rectRatio.x 			= 50f;
			}
			else
			{
				controls[(int)ControlsEnum.IMAGE_RACE_POS].rectRatio.x 			= 61f;
			}
		}
		
		// Only Next takes part in focus ordering, with index 0, so maxIndex is 1.
		int index = 0;

		controls[(int)ControlsEnum.BUTTON_NEXT].focusIndex	= index++;		
		maxIndex = index;
		currIndex = controls[(int)ControlsEnum.BUTTON_NEXT].focusIndex;
		
		Initialize();
		Update();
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
		
		if(gSkin != null)
		{
		// Sets the global GUI skin for the rest of this pass when one was found.
		GUI.skin = gSkin;         
		}          
		// Called on every pass so the OnReset calls inside pick up ratio changes, including the
		// medal x restored at the end of the previous pass.
		Initialize();
		testBackGround.SetRatio("", 50.0f,50.0f,100.0f,100.0f);
		GUI.Box(controls[(int)ControlsEnum.BACKGROUND].rect, string.Empty, controls[(int)ControlsEnum.BACKGROUND].style);


     	controls[(int)ControlsEnum.LABLE_BEST_TIME	].DisplayLableStyle();
		controls[(int)ControlsEnum.LABLE_YOUR_TIME	].DisplayLableStyle();	

        GUI.Label(controls[(int)ControlsEnum.LABLE_YOUR_TIME_VALUE].rect, yourTimeStr, controls[(int)ControlsEnum.LABLE_YOUR_TIME_VALUE].style);
        GUI.Label(controls[(int)ControlsEnum.LABLE_BEST_TIME_VALUE].rect, bestTimeStr, controls[(int)ControlsEnum.LABLE_BEST_TIME_VALUE].style);
        
		if(beatenOwnRecord)
		{
			GUI.Box(controls[(int)ControlsEnum.IMAGE_NEW_RECORD].rect, string.Empty, controls[(int)ControlsEnum.IMAGE_NEW_RECORD].style);
		}
		
		// Each medal box is drawn at the current rect; then x moves right by medalXGap and OnReset
		// runs before the next box. With x at 59.78, a gap of 10 and 3 medals, the boxes sit at
		// 59.78, 69.78 and 79.78.
		medalXStart = controls[(int)ControlsEnum.IMAGE_MEDAL].rectRatio.x;
		
		for(int i = 0; i < noOfMedals; i++)
		{
			GUI.Box(controls[(int)ControlsEnum.IMAGE_MEDAL].rect, string.Empty, controls[(int)ControlsEnum.IMAGE_MEDAL].style);
			controls[(int)ControlsEnum.IMAGE_MEDAL].rectRatio.x += medalXGap;
			controls[(int)ControlsEnum.IMAGE_MEDAL].OnReset();
		}
		
		// Putting x back keeps the medals from drifting further right on each pass.
		controls[(int)ControlsEnum.IMAGE_MEDAL].rectRatio.x = medalXStart;
		
		if(showTrophy)
		{
            GUI.Box(controls[(int)ControlsEnum.IMAGE_TROPHY].rect, string.Empty, controls[(int)ControlsEnum.IMAGE_TROPHY].style);
		}
		
		GUI.Box(controls[(int)ControlsEnum.IMAGE_RACE_POS].rect, string.Empty, controls[(int)ControlsEnum.IMAGE_RACE_POS].style);
		
		if(unlockedNewTrack)
		{
			GUI.Box(controls[(int)ControlsEnum.IMAGE_TRACK].rect, string.Empty, controls[(int)ControlsEnum.IMAGE_TRACK].style);
			controls[(int)ControlsEnum.LABLE_TRACK_UNLOCKED].DisplayLableStyle();
		}
		
		// When DinopenInterfacer is integrated, Next finishes only while its popup is not enabled.
		// Otherwise a click finishes at once.
		if(controls[(int)ControlsEnum.BUTTON_NEXT].DisplayButtonStyleText())
		{
			if(DinopenInterfacer.IsIntegrated)
			{
				if(!ApplicationManager.appMng.dinoPenInterface.isPopUpEnabled())
				{
					MainMenuGUI_02.PlayButtonClickIfPresent(MainMenuGUI_02.ButtonSoundType.ButtonSound_Click);
					done = true;
				}
			}
			else
			{
				MainMenuGUI_02.PlayButtonClickIfPresent(MainMenuGUI_02.ButtonSoundType.ButtonSound_Click);
				done = true;
			}
		}
		
		// Records raceAgain in the player status before finishing, so the result can be told apart
		// from Next.
		if(controls[(int)ControlsEnum.BUTTON_RACE_AGAIN].DisplayButtonStyleText())
		{
			MainMenuGUI_02.PlayButtonClickIfPresent(MainMenuGUI_02.ButtonSoundType.ButtonSound_Click);
			PlayerProfile.profile.playerStatus.raceAgain = true;
			done = true;
		}
	}
	
		
	/// <summary>
	/// Clears the inherited isActive flag and leaves done unchanged.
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
