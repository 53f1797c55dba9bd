/*
 * Shows a one-button notice with a background panel, the AFTER_10_RACES label and a GOT_IT button,
 * finishing when the button is pressed. Start first runs the same track and game-mode checks as
 * the objective card, which decide whether done becomes false, then overwrites the background and
 * crystal rects with the notice layout. ReadFromXML can then replace the coded rects from a
 * Resources text asset named after the class. Initialize takes styles from the gSkin or gMainSkin
 * skins by name, and OnGUI draws only the background, label and button until done is set.
 */
using UnityEngine;

[System.Serializable]
public class GAME_OBJECTIVE_2 : HelpScreenBase, IGUI_State
{
	public const int BACKGROUND = 0;
	public const int BUTTON_OK = 1;
	public const int IMAGE_CRYSTAL = 2;
	public const int GAME_OBJECT_STRING = 3;
	public const int LABLE_MESSAGE = 4;
	public const int CONTROLS_COUNT = 5;
	
	private bool done = false;
	
	private GUISkin gSkin;
	public ControlBase[] controls = new ControlBase[CONTROLS_COUNT] ;
	
	public void Start()
	{
		//initialize array if there is no override defined in the Unity editor
		for(int i = 0; i < controls.Length; i++)
		{
			if(controls[i]==null)
			{
				controls[i] = new ControlBase();
			}
		}
		// Defaults to finished; only a matching track branch below makes the notice visible.
		done = true;
		
		if(PlayerProfile.profile != null && PlayerProfile.profile.currGame != null && PlayerProfile.profile.currTrack != null)
		{
			if(PlayerProfile.profile.currTrack.track == TRACK.TRACK_1 || PlayerProfile.profile.currTrack.track == TRACK.TRACK_2)
			{
				// Tracks 1 and 2 show the notice only when the current game has more than two
				// tracks.
				if(PlayerProfile.profile.currGame.tracks.Count>2)
				{
						controls[BACKGROUND].SetRatio("BACKGROUND",49.6f,49.5f,45.5f,50.1f);
						controls[GAME_OBJECT_STRING].SetRatio("Objective",50,62.3f,40,8);
						controls[IMAGE_CRYSTAL].SetRatio("CRYSTAL",49.5f,46.2f,26.5f,38);
						
						if(ApplicationManager.appMng.currGameMode == GAME_MODE.DINO_CHARGE)
						{
							TextList.GetString(AppStrings.WIN_CRYSTAL_OF_CHARGE,ref controls[GAME_OBJECT_STRING].text);
						}
						else if(ApplicationManager.appMng.currGameMode == GAME_MODE.DINO_FLIGHT)
						{
							TextList.GetString(AppStrings.WIN_CRYSTAL_OF_FLIGHT,ref controls[GAME_OBJECT_STRING].text);
						}
						else if(ApplicationManager.appMng.currGameMode == GAME_MODE.DINO_ROAR)
						{
							TextList.GetString(AppStrings.WIN_CRYSTAL_OF_ROAR,ref controls[GAME_OBJECT_STRING].text);
						}
						
						done = false;

				}
			}
			else if(PlayerProfile.profile.currTrack.track == TRACK.TRACK_3 && PlayerProfile.profile.currTrack.currObjective == RACE_OBJECTIVES.BEAT_GARDIAN_DINO)
			{
				controls[BACKGROUND].SetRatio("BACKGROUND",49.6f,49.5f,45.5f,50.1f);
				controls[GAME_OBJECT_STRING].SetRatio("Objective",50,61.3f,40,6);
				controls[IMAGE_CRYSTAL].SetRatio("CRYSTAL",49.5f,42f,26.5f,38);
			
				if(ApplicationManager.appMng.currGameMode == GAME_MODE.DINO_CHARGE)
				{
					TextList.GetString(AppStrings.WIN_CRYSTAL_OF_CHARGE2,ref controls[GAME_OBJECT_STRING].text);
				}
				else if(ApplicationManager.appMng.currGameMode == GAME_MODE.DINO_FLIGHT)
				{
					TextList.GetString(AppStrings.WIN_CRYSTAL_OF_FLIGHT2,ref controls[GAME_OBJECT_STRING].text);
				}
				else if(ApplicationManager.appMng.currGameMode == GAME_MODE.DINO_ROAR)
				{
					TextList.GetString(AppStrings.WIN_CRYSTAL_OF_ROAR3,ref controls[GAME_OBJECT_STRING].text);
				}
				
				done = false;
			}
		}
		// These calls replace the BACKGROUND and CRYSTAL ratios set in the branches above, so
		// those branches end up deciding only done and the GAME_OBJECT_STRING text.
		controls[BACKGROUND].SetRatio("BACKGROUND",51,50,80,65);
		controls[BACKGROUND].text = "To unlock the next race track and to save your progress you need to register.";
		
		controls[IMAGE_CRYSTAL].SetRatio("CRYSTAL",51,48,20,20);
		
		controls[BUTTON_OK].SetRatio("OK",51,47,18,8);
		TextList.GetString(AppStrings.GOT_IT,ref controls[BUTTON_OK].text);
		
		
		// The label is given the same ratio as the OK button (centre 51,47, size 18 by 8) before
		// any XML override.
		controls[LABLE_MESSAGE].SetRatio("LABLE_MESSAGE",51,47,18,8);
		TextList.GetString(AppStrings.AFTER_10_RACES,ref controls[LABLE_MESSAGE].text);
		
		int i_ControlIndex = 0;
		// The single focusable control is the OK button at index 0, giving maxIndex 1.
		controls[BUTTON_OK].focusIndex = i_ControlIndex++;
		maxIndex = i_ControlIndex;
		currIndex =  controls[BUTTON_OK].focusIndex;		
		// Runs after the coded layout so values from the XML asset win; if the asset exists it
		// also sets contList, letting base Update drive these controls.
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
				gSkin = MainMenuGUI_02.mainMenu.gSkin;
			}
			else if(ApplicationManager.appMng != null)
			{
				gSkin = ApplicationManager.appMng.gMainSkin;
			}
			if(gSkin != null)
			{
				//search through the custom styles to find matches
				for(int i = 0; i < gSkin.customStyles.Length; i++)
				{
					GUIStyle curStyle = gSkin.customStyles[i];
					
					if(curStyle.name == "after_race_10")
					{
						controls[BACKGROUND].style =  curStyle;
					}
					if(curStyle.name == "crystalchargesmall")
					{
						controls[IMAGE_CRYSTAL].style = curStyle;
					}
				
					if(curStyle.name == "ButtonCommon")
					{
						controls[BUTTON_OK].style =  curStyle;
					}
				
					if(curStyle.name == "mediumTxtFont")
					{
						controls[LABLE_MESSAGE].style =  curStyle;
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
		// Called on every draw but only does work while gSkin is null, which also retries the
		// lookup if no skin was available during Start.
		Initialize();
		GUI.Box(controls[BACKGROUND].rect,string.Empty,controls[BACKGROUND].style);
		controls[LABLE_MESSAGE].DisplayLableStyle();
			
		// Pressing the button ends the notice; the next OnGUI call returns at the done check.
		if(controls[BUTTON_OK].DisplayButtonStyleText())
		{
			MainMenuGUI_02.PlayButtonClickIfPresent(MainMenuGUI_02.ButtonSoundType.ButtonSound_Click);
			
			done = true;
		}
	}
	
	public void Exit()
	{
		isActive = false;
		
	}
	public bool isWorkDone()
	{
		return done;
	}
}
