/*
 * Shows a full-screen objective card (overlay, crystal image and localized objective text) naming
 * the crystal the player must win, and reports completion through isWorkDone. Start lays out the
 * controls and picks the text from the current track and game mode; if no branch matches, done
 * stays true and OnGUI draws nothing. Initialize resolves GUIStyles by name from the gMainSkinFeb
 * skin, and OnGUI re-runs it whenever the game mode differs from the one the styles were resolved
 * for. Space or a left mouse release dismisses the card, but only once waitDuration has counted
 * down below 2.
 */
using UnityEngine;

[System.Serializable]
public class GAME_OBJECTIVE_1 : HelpScreenBase, IGUI_State
{
	public const int BACKGROUND = 0;
	public const int BUTTON_NEXT = 1;
	public const int IMAGE_CRYSTAL = 2;
	public const int GAME_OBJECT_STRING = 3;
	public const int BACKGROUND_TEST = 4;
	public const int CONTROLS_COUNT = 5;

	/// <summary>
	/// Multiplier for localized font sizes: 2 when the screen is wider than 1500 pixels, else 1, so
	/// the size 25 used in OnGUI becomes 50 on wide screens.
	/// </summary>
	private int fontamplifier;
	private bool done = false;

	private GUISkin gSkin;
	public ControlBase[] controls = new ControlBase[CONTROLS_COUNT] ;

	/// <summary>
	/// Decremented by Time.deltaTime on every OnGUI call; input is accepted only once it drops
	/// below 2, so from 4 the card ignores input for the first 2 seconds of accumulated time.
	/// </summary>
	float waitDuration = 4f;
	float startTime;
	/// <summary>
	/// Mode that the crystal style was chosen for; OnGUI compares it with the live mode to decide
	/// whether to re-resolve styles.
	/// </summary>
	GAME_MODE currgameMode = GAME_MODE.DINO_FLIGHT;

	public void Start()
	{
		// Starts true so the screen is skipped unless one of the track branches below configures
		// an objective and clears it.
		done = true;
		//initialize array if there is no override defined in the Unity editor
		for(int i = 0; i < controls.Length; i++)
		{
			if(controls[i]==null)
			{
				controls[i] = new ControlBase();
			}
		}

		if(Screen.width>1500)
			fontamplifier = 2;
		else
			fontamplifier = 1 ;

		if(PlayerProfile.profile != null && PlayerProfile.profile.currGame != null && PlayerProfile.profile.currTrack != null)
		{
			if(PlayerProfile.profile.currTrack.track == TRACK.TRACK_1 || PlayerProfile.profile.currTrack.track == TRACK.TRACK_2)
			{
				// On tracks 1 and 2 the card appears only when the current game holds more than
				// two tracks; with two or fewer, done stays true.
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
			else if(PlayerProfile.profile.currTrack.track == TRACK.TRACK_3)
			{
				// Track 3 uses a slightly higher, shorter text box and crystal position, the
				// "2"/"3" string variants, and no track-count check.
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

		controls[BUTTON_NEXT].SetRatio("NEXT",51,68,18,8);
		TextList.GetString(AppStrings.NEXT,ref controls[BUTTON_NEXT].text);
		controls[BACKGROUND_TEST].SetRatio("BACKGROUND_TEST",50,50,100,100);

		// Only the Next button gets a focus index, so maxIndex is 1 and the base Tab/arrow
		// navigation always wraps currIndex back to 0.
		int i_ControlIndex = 0;
		controls[BUTTON_NEXT].focusIndex = i_ControlIndex++;
		maxIndex = i_ControlIndex;
		currIndex =  controls[BUTTON_NEXT].focusIndex;	

		// Styles must be resolved before the first OnGUI; ReadFromXML is not called here, so
		// contList stays null and base Update moves only the focus cursor.
		Initialize();
		Update();

		startTime = Time.time;
		waitDuration = 4f;
	}
	public void Initialize()
	{
		// Resolution runs only while gSkin is null; the main menu's skin is preferred over the
		// application manager's.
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
					if(curStyle.name == "Objective_Overlay")
					{
						controls[BACKGROUND].style =  curStyle;
					}
					if(curStyle.name == "Font_Objective")
					{
						controls[GAME_OBJECT_STRING].style =  curStyle;
					}

					// The charge image is taken whenever its style is present, regardless of mode;
					// the flight and roar images below replace it only if they come later in
					// customStyles, so array order decides which crystal shows.
					if(curStyle.name == "Imy_CrystalOfCharge")
					{
						controls[IMAGE_CRYSTAL].style = curStyle;
					}
					if(PlayerProfile.profile != null && PlayerProfile.profile.currGame != null)
					{
						if(ApplicationManager.appMng.currGameMode == GAME_MODE.DINO_FLIGHT &&
						   curStyle.name == "Img_CrystalOfFlight")
						{
							controls[IMAGE_CRYSTAL].style = curStyle;
						}
						if(ApplicationManager.appMng.currGameMode == GAME_MODE.DINO_ROAR &&
						   curStyle.name == "Img_CrystalOfRoar")
						{
							controls[IMAGE_CRYSTAL].style = curStyle;
						}
					}
				}
			}
			// Recorded even when no skin was found; this dereferences ApplicationManager.appMng,
			// so it must exist here.
			currgameMode = ApplicationManager.appMng.currGameMode;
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

		if(currgameMode != ApplicationManager.appMng.currGameMode)
		{
			// Clearing gSkin forces Initialize to scan the styles again for the new mode's
			// crystal.
			gSkin =null;
			Initialize();
		}

		// Language codes 1 and 17 use the localized medium font and 36 the Thai font, both at 25
		// times the amplifier; any other code only swaps the font and keeps the style's size.
		if(LanguageSelection.getlanguage()==1 || (LanguageSelection.getlanguage()==17))
		{
			controls[GAME_OBJECT_STRING].style.font = fonttest.localised_fontmedium;
			controls[GAME_OBJECT_STRING].style.fontSize = 25*fontamplifier;
		}
		else if(LanguageSelection.getlanguage()==36)
		{
			controls[GAME_OBJECT_STRING].style.font = fonttest.Thai_MedFont;
			controls[GAME_OBJECT_STRING].style.fontSize = 25*fontamplifier;
		}
		
		else
		{
			controls[GAME_OBJECT_STRING].style.font= fonttest.fontmedium;
		}

		GUI.Box(controls[BACKGROUND].rect,string.Empty,controls[BACKGROUND].style);
		GUI.Box(controls[IMAGE_CRYSTAL].rect,string.Empty,controls[IMAGE_CRYSTAL].style);
		
		GUI.Box(controls[GAME_OBJECT_STRING].rect,controls[GAME_OBJECT_STRING].text,controls[GAME_OBJECT_STRING].style);
		
		waitDuration -= Time.deltaTime;

		if(waitDuration<2f)
		{
			if(Input.GetKey(KeyCode.Space)||Input.GetMouseButtonUp(0))
			{
				MainMenuGUI_02.PlayButtonClickIfPresent(MainMenuGUI_02.ButtonSoundType.ButtonSound_Click);
				
				// Clears input state so the same key or click that closed the card is not also
				// read by whatever runs next.
				Input.ResetInputAxes();
				done = true;
			}
		}
	}

	/// <summary>
	/// Only clears isActive; done keeps its value, so isWorkDone still reports completion.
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
