/*
 * Draws a scrollable achievements screen with Unity's immediate-mode GUI and reports a back press
 * through the inherited jobDoneDel delegate. Reset, called from Awake, fills the controls array
 * and sets each control's percentage layout. Start loads the achievement list from
 * AchievementManager and binds skin styles by name, choosing the background by the current game
 * mode. Update and CheckKeyboardFocusAndUpdate handle the arrow and Tab keys and tick every
 * control. OnGUI re-runs Initialize, draws one page of rows, and then derives startIndex from
 * vSliderValue for the next call. OnEnable resets the slider and the back-button delay.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ExecuteInEditMode makes Unity run this component's messages in the editor as well, so the layout
/// can be seen outside play mode.
/// </summary>
[ExecuteInEditMode]
public class AchievementsGUI : childGUIBase 
{

	public GUISkin gSkin;
	public Texture2D backdrop = null;
	
	/// <summary>
	/// Number of rows that do not fit on one page, which is also the largest startIndex. OnGUI
	/// writes it only when there are more achievements than showAmount.
	/// </summary>
	public int noOfElements =0;
	
	/// <summary>
	/// Set to 1 or 2 in Start from the screen width; OnGUI multiplies the base font sizes by it.
	/// </summary>
	private int fontAmplifier;
	
	/// <summary>
	/// Keyboard focus index passed to controls that have a focusIndex; it wraps between 0 and
	/// maxIndex.
	/// </summary>
	private int currIndex;
	private int maxIndex;
	
	/// <summary>
	/// Index of the first achievement row drawn. It is computed at the end of each OnGUI call, so a
	/// slider move shows on the following call.
	/// </summary>
	public int startIndex =0;	
	/// <summary>
	/// Scroll position, kept within 0..1 by the slider range and by the arrow-key clamps in Update.
	/// </summary>
	public float vSliderValue = 0;
	
	/// <summary>
	/// Slider distance per row, 1 / (rows - showAmount).
	/// </summary>
	public float stepValue= 0;
	
	/// <summary>
	/// The order matters. Each value indexes controls, its name is passed to OnReset, and OnGUI
	/// copies rects by the literal indices 2 to 7 (ACHIEV_TITLE to LINE_SEPARATOR). CONTROLS_COUNT
	/// sizes the array and must stay last.
	/// </summary>
	private enum ControlsEnum
	{
		BACKGROUND = 0,
		LABLE_TITLE,
		ACHIEV_TITLE,
		ACHIEV_DESC,
		ACHIEV_VAL,
		ACHIEV_MAX,
		ACHIEV_COMPLETE_IMAGE,
		LINE_SEPARATOR,
		BUTTON_BACK,
		V_SLIDER_ACHIEVEMENTS,
		FULL_SCREEN,
		FULL_SCREEN_MIN,
		BACKGROUND_OVERLAY,
		CONTROLS_COUNT
	}
	public ControlBase testBackGround = new ControlBase();
	GUIStyle backGroundStyle = new GUIStyle();
	/// <summary>
	/// Holds one entry per ControlsEnum value; Reset replaces null entries so that later code can
	/// index any slot.
	/// </summary>
	public ControlBase[] controls= new ControlBase[(int)ControlsEnum.CONTROLS_COUNT];
		
	private bool showGUI= true;
	
	/// <summary>
	/// Subtracted from the amplified font sizes; Start overwrites the inspector value.
	/// </summary>
	public int fontoffset= 1;
	GUIStyle slideStyleSmallest = new GUIStyle();
	GUIStyle slideStyleSmall = new GUIStyle();
	GUIStyle slideStyleMedium = new GUIStyle();
	GUIStyle slideStyleLarge = new GUIStyle();
	
	GUIStyle sliderThumbStyle = new GUIStyle();
	GUIStyle fontStyler = new GUIStyle();
	/// <summary>
	/// Called from Awake, Start and every OnGUI call. It applies the backdrop texture when one is
	/// set and gives each control its enum name through OnReset. Every controls entry must be
	/// non-null, which Reset ensures.
	/// </summary>
	private void Initialize()
	{
		if (backdrop != null) 
		{
			backGroundStyle.normal.background = backdrop;	
		}
		
		for (int i = 0; i < controls.Length; i++) 
		{
			ControlsEnum index = (ControlsEnum)i;
			controls[i].OnReset(index.ToString());
		}
		
		
		showGUI = true;
		
		
	}
	
	/// <summary>
	/// Unity also sends Reset when the component is added or reset in the inspector. The rectRatio
	/// values are percentages of the screen.
	/// </summary>
	void Reset()
	{
		for (int i = 0; i < controls.Length; i++) 
		{
			if (controls[i] == null) {
				controls[i] = new ControlBase();
			}
		}
		
		controls[(int)ControlsEnum.BACKGROUND].rectRatio.x = 50.0f;
		controls[(int)ControlsEnum.BACKGROUND].rectRatio.y = 50.0f;
		controls[(int)ControlsEnum.BACKGROUND].rectRatio.width = 100.0f;
		controls[(int)ControlsEnum.BACKGROUND].rectRatio.height = 100.0f;
		
		controls[(int)ControlsEnum.BACKGROUND_OVERLAY].rectRatio.x = 48.94f;
		controls[(int)ControlsEnum.BACKGROUND_OVERLAY].rectRatio.y = 50.0f;
		controls[(int)ControlsEnum.BACKGROUND_OVERLAY].rectRatio.width = 76.0f;
		controls[(int)ControlsEnum.BACKGROUND_OVERLAY].rectRatio.height = 99.0f;
		
		// useRation is turned off for the title because OnGUI sets its rect in pixels on every
		// call.
		controls[(int)ControlsEnum.LABLE_TITLE].useRation = false;
		
		controls[(int)ControlsEnum.LABLE_TITLE].UpdateText(AppStrings.ACHIEVEMENTS);
		
		controls[(int)ControlsEnum.ACHIEV_TITLE].rectRatio.x = 38.5f;
		controls[(int)ControlsEnum.ACHIEV_TITLE].rectRatio.y = 25.5f;
		controls[(int)ControlsEnum.ACHIEV_TITLE].rectRatio.width = 40.0f;
		controls[(int)ControlsEnum.ACHIEV_TITLE].rectRatio.height= 14.0f;
		
		controls[(int)ControlsEnum.ACHIEV_DESC].rectRatio.x = 43.7f;
		controls[(int)ControlsEnum.ACHIEV_DESC].rectRatio.y = 30.6f;
		controls[(int)ControlsEnum.ACHIEV_DESC].rectRatio.width = 50.0f;
		controls[(int)ControlsEnum.ACHIEV_DESC].rectRatio.height= 14.0f;
		
		controls[(int)ControlsEnum.ACHIEV_VAL].rectRatio.x = 56.8f;
		controls[(int)ControlsEnum.ACHIEV_VAL].rectRatio.y = 23.15f;
		controls[(int)ControlsEnum.ACHIEV_VAL].rectRatio.width = 20.0f;
		controls[(int)ControlsEnum.ACHIEV_VAL].rectRatio.height= 14.0f;
		
		controls[(int)ControlsEnum.ACHIEV_MAX].rectRatio.x = 75.0f;
		controls[(int)ControlsEnum.ACHIEV_MAX].rectRatio.y = 28.5f;
		controls[(int)ControlsEnum.ACHIEV_MAX].rectRatio.width = 20.0f;
		controls[(int)ControlsEnum.ACHIEV_MAX].rectRatio.height= 14.0f;
		
		controls[(int)ControlsEnum.ACHIEV_COMPLETE_IMAGE].rectRatio.x = 69.5f;
		controls[(int)ControlsEnum.ACHIEV_COMPLETE_IMAGE].rectRatio.y = 22.0f;
		controls[(int)ControlsEnum.ACHIEV_COMPLETE_IMAGE].rectRatio.width = 9.6f;
		controls[(int)ControlsEnum.ACHIEV_COMPLETE_IMAGE].rectRatio.height= 14.4f;
		
		//back
		controls[(int)ControlsEnum.BUTTON_BACK].rectRatio.x = 18.8f;
		controls[(int)ControlsEnum.BUTTON_BACK].rectRatio.y = 11.56f;
		controls[(int)ControlsEnum.BUTTON_BACK].rectRatio.width = 7.0f;
		controls[(int)ControlsEnum.BUTTON_BACK].rectRatio.height= 9.0f;
		
		//Separator
		controls[(int)ControlsEnum.LINE_SEPARATOR].rectRatio.x = 47.0f;
		controls[(int)ControlsEnum.LINE_SEPARATOR].rectRatio.y = 28.0f;
		controls[(int)ControlsEnum.LINE_SEPARATOR].rectRatio.width = 62.0f;
		controls[(int)ControlsEnum.LINE_SEPARATOR].rectRatio.height= 4.5f;
		
		
		controls[(int) ControlsEnum.V_SLIDER_ACHIEVEMENTS].rectRatio.x = 84.33f;
		controls[(int) ControlsEnum.V_SLIDER_ACHIEVEMENTS].rectRatio.y = 53.4f;
		controls[(int) ControlsEnum.V_SLIDER_ACHIEVEMENTS].rectRatio.width = 12.8f;
		controls[(int) ControlsEnum.V_SLIDER_ACHIEVEMENTS].rectRatio.height= 77.0f;
			
				
		controls[(int)ControlsEnum.FULL_SCREEN].rectRatio.x = 96.6f;
		controls[(int)ControlsEnum.FULL_SCREEN].rectRatio.y = 95.5f;
		controls[(int)ControlsEnum.FULL_SCREEN].rectRatio.width = 7.5f;
		controls[(int)ControlsEnum.FULL_SCREEN].rectRatio.height= 10.0f;
		
		controls[(int)ControlsEnum.FULL_SCREEN_MIN].rectRatio.x = 96.6f;
		controls[(int)ControlsEnum.FULL_SCREEN_MIN].rectRatio.y = 95.5f;
		controls[(int)ControlsEnum.FULL_SCREEN_MIN].rectRatio.width = 7.5f;
		controls[(int)ControlsEnum.FULL_SCREEN_MIN].rectRatio.height= 10.0f;
		
	}
	/// <summary>
	/// Reset must run before Initialize, since Initialize calls OnReset on every slot and would
	/// throw on a null entry.
	/// </summary>
	void Awake()
	{
		Reset();
		Initialize();	
	}
	
	void Start() 
	{	
		Initialize();
		
		// Wide screens (over 1500 px) double the base sizes and subtract 12. For example, the
		// title becomes 50*2-12 = 88 instead of 50*1-0 = 50.
		if(Screen.width > 1500)
		{
			fontAmplifier = 2;
			fontoffset = 12;
		}
		else
		{
			fontAmplifier = 1;
			fontoffset = 0;
		}
		
		testBackGround.SetRatio(string.Empty , 50 , 50 , 100 , 100);
		
		// The list is cleared and refilled through the ref argument. Without an AchievementManager
		// it stays empty, and the row loop in OnGUI draws nothing.
		achieStructs.Clear();
		
		if(AchievementManager.am != null)
		{
			AchievementManager.am.GetSliderValues(ref achieStructs);
		}
		
		// When the main menu exists, its skin replaces the gSkin set in the inspector.
		if (MainMenuGUI_02.mainMenu != null) 
		{
			gSkin = MainMenuGUI_02.mainMenu.gMainSkinFeb;	
		}
		
		if (gSkin != null) 
		{
			// Styles are matched by exact name, and the background style must also match the
			// current game mode. If several styles share a name, the last one wins; slots with no
			// match keep their previous style. These are the skin's own GUIStyle objects, not
			// copies, so the font, size and alignment edits in OnGUI change them inside the skin.
			for (int i = 0; i < gSkin.customStyles.Length; i++) 
			{ 
				GUIStyle temp = gSkin.customStyles[i];
				
				if (temp.name == "UI_BG"&& ApplicationManager.appMng!= null && ApplicationManager.appMng.currGameMode == GAME_MODE.DINO_FLIGHT) 
				{
					controls[(int)ControlsEnum.BACKGROUND].style = temp;
					
				}
				else if (temp.name == "UI_BG_DC"&& ApplicationManager.appMng!= null && ApplicationManager.appMng.currGameMode == GAME_MODE.DINO_CHARGE) 
				{
					controls[(int)ControlsEnum.BACKGROUND].style = temp;
					
				}
                else if (temp.name == "UI_BG_CDR1" && ApplicationManager.appMng != null && ApplicationManager.appMng.currGameMode == GAME_MODE.DINO_ROAR)
                {
                    controls[(int)ControlsEnum.BACKGROUND].style = temp;

                }
				if (temp.name == "Achievement_Overlay") 
				{
					
					controls[(int)ControlsEnum.BACKGROUND_OVERLAY].style = temp;
					
				}
				if (temp.name == "Font_Msg_Title") 
				{
					
					controls[(int)ControlsEnum.LABLE_TITLE].style = temp;
					
				}
				if (temp.name == "Button_Back") 
				{
					
					controls[(int)ControlsEnum.BUTTON_BACK].style = temp;
					
				}
				if (temp.name == "Font_Msg_SubTitle_01") 
				{
					
					controls[(int)ControlsEnum.ACHIEV_TITLE].style = temp;
					
				}
				if (temp.name == "Font_Msg_SubTitle_02") 
				{
					
					controls[(int)ControlsEnum.ACHIEV_DESC].style = temp;
					
				}
				if (temp.name == "Font_Achie_Val") 
				{
					
					
					controls[(int)ControlsEnum.ACHIEV_VAL].style = temp;
					
				}
				if (temp.name == "Font_Achie_Max") 
				{
					
					
					controls[(int)ControlsEnum.ACHIEV_MAX].style = temp;
					
				}
				if (temp.name == "Img_Tick") 
				{
					
					controls[(int)ControlsEnum.ACHIEV_COMPLETE_IMAGE].style = temp;
					
				}
				if (temp.name == "Img_Achie_LineH") 
				{
					
					controls[(int)ControlsEnum.LINE_SEPARATOR].style = temp;
					
				}
				
				if (temp.name == "Button_FullScr_Max") 
				{
					
					controls[(int)ControlsEnum.FULL_SCREEN].style = temp;
					
				}
				if (temp.name == "Button_FullScr_Min") 
				{
					
					controls[(int)ControlsEnum.FULL_SCREEN_MIN].style = temp;
					
				}
			}
		}
		
		
		// With maxIndex at 0, the wrap logic keeps currIndex at 0. Tab takes it to 1, which is >=
		// 0, so it resets to 0; Left takes it to -1, which resets to maxIndex.
		maxIndex = 0;
		
	}
	
		
	/// <summary>
	/// Tab or Right moves focus forward and Left moves it back. Then every control is ticked: those
	/// with focusIndex above -1 receive currIndex and true, the rest get a plain Update.
	/// </summary>
	void CheckKeyboardFocusAndUpdate()
	{
		if (Input.GetKeyDown(KeyCode.Tab) || Input.GetKeyDown(KeyCode.RightArrow))
		{
			currIndex ++;
			if(currIndex >= maxIndex)
			{	
				currIndex = 0;	
			}
		}
		else if (Input.GetKeyDown(KeyCode.LeftArrow))
		{
			currIndex--;
			if(currIndex < 0)
			{
				currIndex = maxIndex;	
			}
		}
		
		if(controls != null)
		{
			for (int i = 0; i < controls.Length; i++) 
			{
				if(controls[i].focusIndex >-1)
				{
					controls[i].Update(currIndex , true);		
				}
				else
				{
					controls[i].Update();
				}
			}
		}
	}
	
	/// <summary>
	/// The Up and Down arrows move the scroll position by 0.05, clamped to 0..1, so 20 presses
	/// cover the whole range. Focus handling then runs every frame.
	/// </summary>
	void Update() 
	{
		
		if (Input.GetKeyDown(KeyCode.UpArrow)) {
			
			vSliderValue-= 0.05f;
			if(vSliderValue < 0)
			{
				vSliderValue = 0;	
			}
			
		}
		else if (Input.GetKeyDown(KeyCode.DownArrow)) {
			
			vSliderValue+= 0.05f;
			if(vSliderValue > 1)
			{
				vSliderValue = 1;	
			}
			
		}
		
		CheckKeyboardFocusAndUpdate();
		
	}
	
	public float smallestMax = 0.3f;
	public float smallMax = 0.5f;
	public float mediumMax = 0.6f;
	
	public float tmpBarVal = 50f;
	
	private List<AchievementGUIStruct> achieStructs = new List<AchievementGUIStruct>();
	
	/// <summary>
	/// Rows per page; OnGUI recomputes it from the overlay and row heights.
	/// </summary>
	public int showAmount= 5;
		
	/// <summary>
	/// Vertical pixel step between rows; OnGUI recomputes it from the screen height.
	/// </summary>
	public int slideYOffSet = 74;
	
	public float testSliderValue = 50;
	
	public float startOffSet= 10;
	
	/// <summary>
	/// Real time of the last OnEnable; the back button ignores clicks until 0.3 s after it.
	/// </summary>
	public float waitTime = 0;
	
	/// <summary>
	/// Working copies of the row controls' rects. OnGUI refills them on every call and moves them
	/// down by slideYOffSet after each row, so the controls' own rects stay unchanged.
	/// </summary>
	private Rect achieTitleRect = new Rect();
	private Rect achieDescRect = new Rect();
	private Rect achieValRect = new Rect();
	private Rect achieMaxRect = new Rect();
	private Rect achieTickRect = new Rect();
	private Rect achieLineRect = new Rect();
	private void OnGUI()
	{
		if(showGUI == false)
		{
			return;	
		}
		// Initialize runs on every GUI event, so each control's OnReset happens before the pixel
		// overrides below and before anything is drawn.
		Initialize();
		// Centres the 100 px wide title in the overlay: overlay x, plus half the overlay width,
		// minus half the title width.
		controls[(int)ControlsEnum.LABLE_TITLE].rect.x = controls[(int)ControlsEnum.BACKGROUND_OVERLAY].rect.x+ (controls[(int)ControlsEnum.BACKGROUND_OVERLAY].rect.width/2 - 50);
		
		// The title's drop below the overlay top scales with screen height against a 640 px
		// reference: 50 px at 640 and 100 px at 1280.
		float temp = (Screen.height * 50f) / 640f;
		
		controls[(int)ControlsEnum.LABLE_TITLE].rect.y = controls[(int)ControlsEnum.BACKGROUND_OVERLAY].rect.y + temp;
		controls[(int)ControlsEnum.LABLE_TITLE].rect.width = 100.0f;
		controls[(int)ControlsEnum.LABLE_TITLE].rect.height= 30.0f;
		
		// Set to MiddleCenter only for drawing the title and set back to UpperLeft right after,
		// because the style object belongs to the skin.
		controls[(int)ControlsEnum.LABLE_TITLE].style.alignment = TextAnchor.MiddleCenter;
		
		if (gSkin != null) {
			GUI.skin = gSkin;	
		}
		
		// System language values 1, 17 and 36 switch to alternate fonts and set amplified sizes.
		// For example, on a wide screen the description size is 18*2-12 = 24. Any other value only
		// swaps fonts and leaves the sizes as they are.
		if(LanguageSelection.getlanguage()==1 || LanguageSelection.getlanguage()==17)
		{
			controls[(int)ControlsEnum.LABLE_TITLE].style.font= fonttest.localised_fontlarge;
			controls[(int)ControlsEnum.ACHIEV_TITLE].style.font= fonttest.localised_fontmedium;
			controls[(int)ControlsEnum.ACHIEV_DESC].style.font=fonttest.localised_fontsmall;
			controls[(int)ControlsEnum.ACHIEV_VAL].style.font=fonttest.localised_fontmedium;
			controls[(int)ControlsEnum.ACHIEV_MAX].style.font= fonttest.localised_fontmedium;
			
			controls[(int)ControlsEnum.LABLE_TITLE].style.fontSize = (50* fontAmplifier)-fontoffset;
			controls[(int)ControlsEnum.ACHIEV_TITLE].style.fontSize = (25* fontAmplifier)-fontoffset;
			controls[(int)ControlsEnum.ACHIEV_DESC].style.fontSize = (18* fontAmplifier)-fontoffset;
			controls[(int)ControlsEnum.ACHIEV_VAL].style.fontSize = (27* fontAmplifier)-fontoffset;
			controls[(int)ControlsEnum.ACHIEV_MAX].style.fontSize = (27* fontAmplifier)-fontoffset;
			}
		else if(LanguageSelection.getlanguage()==36)//THAI
		{
			
			controls[(int)ControlsEnum.LABLE_TITLE].style.font= fonttest.Thai_Largefont;
			controls[(int)ControlsEnum.ACHIEV_TITLE].style.font= fonttest.Thai_MedFont;
			controls[(int)ControlsEnum.ACHIEV_DESC].style.font=fonttest.Thai_SmallFont;
			controls[(int)ControlsEnum.ACHIEV_VAL].style.font=fonttest.Thai_MedFont;
			controls[(int)ControlsEnum.ACHIEV_MAX].style.font= fonttest.Thai_MedFont;
			
			controls[(int)ControlsEnum.LABLE_TITLE].style.fontSize = (50* fontAmplifier)-fontoffset;
			controls[(int)ControlsEnum.ACHIEV_TITLE].style.fontSize = (25* fontAmplifier)-fontoffset;
			controls[(int)ControlsEnum.ACHIEV_DESC].style.fontSize = (18* fontAmplifier)-fontoffset;
			controls[(int)ControlsEnum.ACHIEV_VAL].style.fontSize = (27* fontAmplifier)-fontoffset;
			controls[(int)ControlsEnum.ACHIEV_MAX].style.fontSize = (27* fontAmplifier)-fontoffset;
			
		}
		else 
		{
		controls[(int)ControlsEnum.LABLE_TITLE].style.font= fonttest.fontlarge;
		controls[(int)ControlsEnum.ACHIEV_TITLE].style.font= fonttest.fontsmall;
		controls[(int)ControlsEnum.ACHIEV_DESC].style.font=fonttest.fontsmall;
		controls[(int)ControlsEnum.ACHIEV_VAL].style.font=fonttest.fontmedium;
		controls[(int)ControlsEnum.ACHIEV_MAX].style.font= fonttest.fontmedium;
		}
		testBackGround.OnReset();
		// Drawing order sets the layering: backdrop, then overlay, then title, rows and buttons on
		// top.
		GUI.Box(controls[(int)ControlsEnum.BACKGROUND].rect, string.Empty, controls[(int)ControlsEnum.BACKGROUND].style);
		
		GUI.Box(controls[(int)ControlsEnum.BACKGROUND_OVERLAY].rect, string.Empty, controls[(int)ControlsEnum.BACKGROUND_OVERLAY].style);
		
		controls[(int)ControlsEnum.LABLE_TITLE].DisplayLableStyle();
		controls[(int)ControlsEnum.LABLE_TITLE].style.alignment = TextAnchor.UpperLeft;	
		
		// Position comes from screen percentages, and size comes from the style's normal
		// background texture times ControlBase.scalefactor, so that texture must be set.
		controls[(int)ControlsEnum.BUTTON_BACK].rect.x = ControlBase.GetPrecentofXcreen(15.8f);
		controls[(int)ControlsEnum.BUTTON_BACK].rect.y = ControlBase.GetPercentYvalue(7.56f);
		controls[(int)ControlsEnum.BUTTON_BACK].rect.width =controls[(int)ControlsEnum.BUTTON_BACK].style.normal.background.width * ControlBase.scalefactor;
		controls[(int)ControlsEnum.BUTTON_BACK].rect.height =controls[(int)ControlsEnum.BUTTON_BACK].style.normal.background.height * ControlBase.scalefactor;
		
				// A click counts only after 0.3 s of real time since OnEnable, so clicks arriving
				// as the screen opens are dropped. Time.realtimeSinceStartup ignores
				// Time.timeScale.
				if(controls[(int)ControlsEnum.BUTTON_BACK].DisplayButtonStyle() && waitTime + 0.3f < Time.realtimeSinceStartup)
		{
			MainMenuGUI_02.PlayButtonClickIfPresent(MainMenuGUI_02.ButtonSoundType.ButtonSound_Click);
			// If no owner has set jobDoneDel, a back press only plays the sound.
			if (jobDoneDel != null) {
				
				jobDoneDel(this , GUI_RESULT.BACK);
			}
		}
		
		
		// The slider returns the new position, and also draws any arrow-key change that Update
		// made.
		vSliderValue = GUI.VerticalSlider(controls[(int)ControlsEnum.V_SLIDER_ACHIEVEMENTS].rect ,vSliderValue , 0 , 1);
		


// Indices 2 to 7 are ACHIEV_TITLE, ACHIEV_DESC, ACHIEV_VAL, ACHIEV_MAX, ACHIEV_COMPLETE_IMAGE and
// LINE_SEPARATOR, in enum order.
int i= 2;
		achieTitleRect.Set(controls[i].rect.x , controls[i].rect.y , controls[i].rect.width , controls[i].rect.height);
		i= 3;
		achieDescRect.Set(controls[i].rect.x , controls[i].rect.y , controls[i].rect.width , controls[i].rect.height);
		i= 4;
		achieValRect.Set(controls[i].rect.x , controls[i].rect.y , controls[i].rect.width , controls[i].rect.height);
		i= 5;
		achieMaxRect.Set(controls[i].rect.x , controls[i].rect.y , controls[i].rect.width , controls[i].rect.height);
		i=6;
		achieTickRect.Set(controls[i].rect.x , controls[i].rect.y , controls[i].rect.width , controls[i].rect.height);
		i=7;
		achieLineRect.Set(controls[i].rect.x , controls[i].rect.y , controls[i].rect.width , controls[i].rect.height);
		
		// Integer arithmetic. Example: overlay height 594, title height 30 and row height 84 give
		// (594 - 30) / 84 = 6 rows.
		showAmount = ((int)controls[(int)ControlsEnum.BACKGROUND_OVERLAY].rect.height - (int)controls[(int)ControlsEnum.LABLE_TITLE].rect.height)/(int)controls[(int)ControlsEnum.ACHIEV_TITLE].rect.height;
		
		// Row spacing scales 74 px per 640 px of height. For example, at 1080 px it is 79920 / 640
		// = 124 after truncation.
		slideYOffSet = (int)(Screen.height * 74) / (640);
		
		// Starts at startIndex and stops after showAmount rows or at the end of the list,
		// whichever comes first.
		for (int j = startIndex , k=0; k < showAmount && j < achieStructs.Count ; j++ , k++ ) 
		{
			GUI.Label(achieTitleRect, achieStructs[j].Name , controls[(int)ControlsEnum.ACHIEV_TITLE].style);
			
			GUI.Label(achieDescRect, achieStructs[j].description , controls[(int)ControlsEnum.ACHIEV_DESC].style);
			
			// Unfinished achievements show "val/max" text, while finished ones (val at or above
			// max) show only the tick image.
			if(achieStructs[j].val < achieStructs[j].max)
			{	
				GUI.Label(achieMaxRect, achieStructs[j].val.ToString()+"/"+achieStructs[j].max.ToString() , controls[(int)ControlsEnum.ACHIEV_MAX].style);
			}
			else
			{
				GUI.Label(achieTickRect, string.Empty , controls[(int)ControlsEnum.ACHIEV_COMPLETE_IMAGE].style);
			}
			
			GUI.Label(achieLineRect, string.Empty, controls[(int)ControlsEnum.LINE_SEPARATOR].style);
			
			achieTitleRect.y += slideYOffSet;
			achieDescRect.y += slideYOffSet;
			achieValRect.y += slideYOffSet;
			achieMaxRect.y += slideYOffSet;
			achieTickRect.y += slideYOffSet;
			achieLineRect.y += slideYOffSet;
		}
		
		// Example: 12 achievements with showAmount 6 give noOfElements 6 and stepValue 1/6. A
		// slider value of 0.4 then gives 0.4 / 0.1667 = 2.4, so startIndex is 2. When the whole
		// list fits, startIndex keeps its previous value.
		if (achieStructs.Count > showAmount) 
		{
			noOfElements = achieStructs.Count - showAmount;
			stepValue = 1.0f/(achieStructs.Count - showAmount);
			
			startIndex = (int)(vSliderValue/ stepValue);
			
			// At the bottom, the slider pins startIndex to the last page, even if the float
			// division lands just under noOfElements.
			if(vSliderValue==1)
			{
				startIndex = noOfElements;	
			}
		}
		// When windowed it shows the maximise button, and when full screen it shows the minimise
		// button; both toggle full screen.
		if(ApplicationManager.appMng != null && ApplicationManager.appMng.showFullScreenButton)
		{
			if(!Screen.fullScreen)
			{
			if(controls[(int)ControlsEnum.FULL_SCREEN].DisplayButtonStyle() && ApplicationManager.appMng != null)
			{
				
				ApplicationManager.appMng.ToggleFullScreen();
			}
			}
			else
			{
				if(controls[(int)ControlsEnum.FULL_SCREEN_MIN].DisplayButtonStyle()&& ApplicationManager.appMng != null)
				{
				
					ApplicationManager.appMng.ToggleFullScreen();
				}
					
			}
		}
		
		if (ApplicationManager.appMng != null) {
			
			if (ApplicationManager.appMng.blackTexture != null) {
				// Dims the whole screen with black at alpha 1 - brightness. For example, a
				// brightness of 0.7 gives a 30% black layer, and a brightness of 1 gives none.
				GUI.color = new Color (0f, 0f, 0f, 1-ApplicationManager.appMng.brightness);
				GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), ApplicationManager.appMng.blackTexture);
				
			}
			
		}
	
	}
	
	/// <summary>
	/// Public so that an owner can call it directly. It restarts the 0.3 s back-button delay and
	/// scrolls back to the top.
	/// </summary>
	public void OnEnable() 
	{
		base.enabled = true;
		
		waitTime = Time.realtimeSinceStartup;
		vSliderValue = 0;
		
	}
	
	
	
	
}
