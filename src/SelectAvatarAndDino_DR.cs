/*
 * Drives a hero-and-dino selection screen drawn with Unity's immediate-mode GUI. Awake copies two
 * skins from a MainMenuGUI_02 on the same object; Start then runs Initialize, which fills the
 * controls array and picks styles from gMainSkinFeb by name, and Reset, which lays out their
 * rects, and loads the first dino profile. Each frame Update cycles keyboard focus and can read or
 * write the layout as XML, while OnGUI draws the screen and handles clicks on the avatar buttons,
 * dino icons, Back, Next and the full-screen toggle. Results go out through jobDoneDel. currDino,
 * the dot counts, currIndex and the waitTime click delay are shared between these methods.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Xml;
[ExecuteInEditMode]
public class SelectAvatarAndDino_DR :childGUIBase
{
	public GUISkin gSkin;
	public GUISkin gMainSkinFeb;
	public Texture2D backdrop;
	/// <summary>
	/// Set in Start: 2 when the screen is wider than 1500 pixels, otherwise 1; it multiplies the
	/// base font sizes in OnGUI.
	/// </summary>
	private int fontamplifier;
	/// <summary>
	/// Start sets this from the width and then overwrites it from the height, so its final value is
	/// 10 when the height exceeds 650 and 0 otherwise.
	/// </summary>
	private int fontoffset;
	private GUIStyle backGroundStyle = new GUIStyle();
	/// <summary>
	/// Indexed by (int)ControlsEnum and sized by CONTROLS_COUNT; Initialize replaces every null
	/// slot with a new ControlBase.
	/// </summary>
	public ControlBase[] controls = new ControlBase[(int)ControlsEnum.CONTROLS_COUNT];
	/// <summary>
	/// Keyboard focus position, which cycles through 0..maxIndex-1 in CheckKeyboardFocusAndUpdate
	/// and is also moved to a button's focusIndex when that button is clicked.
	/// </summary>
	private int currIndex = 0;
	private int maxIndex = 0;
	private bool showGUI = true;
	private float maxSpeed = 60f;
	private float maxAcceleration = 10f;
	private float maxAgility = 80f;
	/// <summary>
	/// Swapped onto the MAX button only while it is drawn as the selected avatar; see OnGUI.
	/// </summary>
	private GUIStyle VelriNor_Select_Style = new GUIStyle();
	private GUIStyle Leena_Select_Style = new GUIStyle();
	private GUIStyle BACKTHORN_Style = new GUIStyle();
	private GUIStyle CERATOSAURUSI_Style = new GUIStyle();
	private GUIStyle MEGARAPTOR_Style = new GUIStyle();
	private GUIStyle PARASAUROLOPHUS_Style = new GUIStyle();
	private GUIStyle lockedDino_Style = new GUIStyle();
	private GUIStyle BACKTHORN_LOCKED_Style = new GUIStyle();
	private GUIStyle CERATOSAURUSI_LOCKED_Style = new GUIStyle();
	private GUIStyle MEGARAPTOR_LOCKED_Style = new GUIStyle();
	private GUIStyle PARASAUROLOPHUS_LOCKED_Style = new GUIStyle();
	private GUIStyle DINOFRAME_Style = new GUIStyle();
	/// <summary>
	/// Indexed by the number after "Accessory_" in a skin style name; unused indices are padded
	/// with null.
	/// </summary>
	private List<GUIStyle> accessories = new List<GUIStyle>();
	private GUIStyle accessoryBG = new GUIStyle();
	/// <summary>
	/// These four arrays are indexed by (int)DINOS, so every DINOS value used here must be below
	/// 15.
	/// </summary>
	private GUIStyle[] dinoBigSelected = new GUIStyle[15];
	private GUIStyle[] dinoBigLocked = new GUIStyle[15];
	private GUIStyle[] dinoIcon = new GUIStyle[15];
	private GUIStyle[] dinoIconSelected = new GUIStyle[15];
	public Texture2D maxImageUI;
	public Texture2D leenaImageUI;
	/// <summary>
	/// Lets OnGUI switch dinos at most once between two Update calls; OnGUI clears it after a
	/// switch and Update sets it again.
	/// </summary>
	private bool getNextDino = true;
	/// <summary>
	/// Inspector toggles checked every Update; each is cleared after its XML read or write runs
	/// once.
	/// </summary>
	public bool updateFromXML = false;
	public bool updateXML = false;
	public int startIndex = 0;
	/// <summary>
	/// Counts of filled dots drawn in each stat row. CalculateDots sets them, and OnGUI then
	/// overwrites them per dino type.
	/// </summary>
	private int speedDots = 3;
	private int accelerationDots = 2;
	private int AgilityDots = 3;
	private float speedSliderValue = 10.0f;
	private float accelerationSliderValue = 10.0f;
	private float agilitySliderValue = 10.0f;
	/// <summary>
	/// Profile of the dino on show. Start sets it to MEGARAPTOR, and Update fetches one through
	/// GetNextDinoProfile whenever it is null.
	/// </summary>
	private PlayerDinoProfile currDino = null;
	/// <summary>
	/// Real-time stamp; every debounced button reacts only once Time.realtimeSinceStartup is more
	/// than 0.3 s past it.
	/// </summary>
	public float waitTime = 0.0f;
	private GUIStyle currAccessory = null;
	private Rect tmpLockRect=new Rect();
	public int dinoCount=3;
    /// <summary>
    /// Each member is an index into controls and also the element name used in the XML layout file.
    /// CONTROLS_COUNT must stay last because it sizes the array. DINO_ICON_1..DINO_ICON_4 must stay
    /// consecutive because loops walk from the first to the last.
    /// </summary>
    private enum ControlsEnum
    {
		BACKGROUND,
		LABLE_TITLE,
		LABLE_CHARACTER_TITLE,
		BUTTON_MAX,
		BUTTON_LEENA,
		BOX_AVATAR_SELECT,
		LABLE_DINO_TITLE,
		LABLE_DINO_NAME,
		PICTURE_DINO,
		LABLE_SPEED,
		LABLE_ACCELERATION,
		LABLE_AGILITY,
		LABLE_ACCESORY,
		SLIDER_SPEED,
		SLIDER_ACCELERATION,
		SLIDER_AGILITY,
		SLIDER_DOT_GAP,
		PICTURE_ACCESORY,
		BUTTON_PREV_DINO,
		BUTTON_NEXT_DINO,		
		BUTTON_BACK,
		BUTTON_NEXT,
		ACCESSORY_IMAGE,
		ACCESSORY_BG,
		DINOFRAME,
		STEP_CIRCLE1,
		STEP_CIRCLE2,
		DOTS_BG,
		DOTS_BG1,
		DOTS_BG2,
		ACCESSORY_FRAME,
		FULL_SCREEN,
		FULL_SCREEN_MIN,
		BACKGROUND_OVERLAY,
		DINO_ICON_1,
		DINO_ICON_2,
		DINO_ICON_3,
		DINO_ICON_4,
		LABEL_UNLOCK_INFO,
		CONTROLS_COUNT,	
    }
	/// <summary>
	/// Prepares the controls before layout: it fills the array, finds the hero images, assigns skin
	/// styles by exact name match and sets the keyboard focus order. Start calls it before Reset,
	/// because SetRectValues dereferences every slot it touches.
	/// </summary>
	private void Initialize()
	{
    	if (backdrop!=null)
		{
			backGroundStyle.normal.background = backdrop;
			
		}
		// Slots set through the inspector are kept; only empty ones get a fresh ControlBase.
		for (int i = 0; i < controls.Length; i++)
		{
			if (controls[i] == null)
			{
				controls[i] = new ControlBase();
			}
		}
		// Scans the character library for the MAX and LEENA display images and stops early once
		// both are found.
		if (ApplicationManager.appMng != null)
		{
			CharacterInfo[] cInfo=ApplicationManager.appMng.characterLib.charInfo;
			for (int i = 0; i < cInfo.Length; i++)
			{
				if (cInfo[i].charType == CHARACTERS.MAX)
				{
					maxImageUI = cInfo[i].displayImageUI;
				}
				else if (cInfo[i].charType == CHARACTERS.LEENA)
				{
					leenaImageUI = cInfo[i].displayImageUI;
				}
				if (maxImageUI!=null && leenaImageUI!=null)
					break;
			}
			
		}
		// Every custom style is tested against every name, and several names feed more than one
		// slot. Img_Galli_Big_Locked becomes the locked picture for all four dinos, and
		// Font_Ability becomes the style of four labels. Img_MEGARAPTOR_Small starts in all four
		// icon slots until Start restyles them.
		if (gMainSkinFeb!=null)
		{
			for (int i = 0; i < gMainSkinFeb.customStyles.Length; i++)
			{
				GUIStyle s = gMainSkinFeb.customStyles[i];
				if (s.name == "UI_BG_CDR1")
				{
					controls[(int)ControlsEnum.BACKGROUND].style = s;
				}
				if (s.name == "UserSelection_Overlay")
				{
					controls[(int)ControlsEnum.BACKGROUND_OVERLAY].style = s;
				}
				if(s.name == "Font_Choose_Hero")
				{
					controls[(int)ControlsEnum.LABLE_CHARACTER_TITLE].style= s;
				}
				if(s.name == "Font_Choose_Dino")
				{
					controls[(int)ControlsEnum.LABLE_DINO_TITLE].style = s;
				}			
				if(s.name == "Img_Max" )
				{
					controls[(int)ControlsEnum.BUTTON_MAX].style  = s;
				}
				if(s.name == "Img_Leena" )
				{
					controls[(int)ControlsEnum.BUTTON_LEENA].style  = s;
				}
				if(s.name == "Img_MaxSelect" )
				{
					VelriNor_Select_Style=s;
				}
				if(s.name == "Img_LeenaSelect")
				{
					Leena_Select_Style=s;
				}
				// Img_MEGARAPTOR_Big is checked twice: once for the dino's selected picture and
				// again at PICTURE_DINO.
				if (s.name == "Img_MEGARAPTOR_Big")
				{
					dinoBigSelected[(int)DINOS.MEGARAPTOR] = s;
				}
				if (s.name == "Img_BACKTHORN_Big")
				{
					dinoBigSelected[(int)DINOS.BACKTHORN] = s;
				}
				if (s.name == "Img_CERATOSAURUSI_Big")
				{
					dinoBigSelected[(int)DINOS.CERATOSAURUSI] = s;
				}
				if (s.name == "Img_PARASAUROLOPHUS_Big")
				{
					dinoBigSelected[(int)DINOS.PARASAUROLOPHUS] = s;
				}
				if (s.name == "Img_Galli_Big_Locked")
				{
					dinoBigLocked[(int)DINOS.MEGARAPTOR] = s;
				}
				if (s.name == "Img_Galli_Big_Locked")
				{
					dinoBigLocked[(int)DINOS.BACKTHORN] = s;
				}
				if (s.name == "Img_Galli_Big_Locked")
				{
					dinoBigLocked[(int)DINOS.CERATOSAURUSI] = s;
				}
				if (s.name == "Img_Galli_Big_Locked")
				{
					dinoBigLocked[(int)DINOS.PARASAUROLOPHUS] = s;
				}
				if (s.name == "Img_MEGARAPTOR_Big")
				{
					controls[(int)ControlsEnum.PICTURE_DINO].style = s;
				}
				if (s.name == "Img_MEGARAPTOR_Small")
				{
					dinoIcon[(int)DINOS.MEGARAPTOR] = s;
				}
				if (s.name == "Img_BACKTHORN_Small")
				{
					dinoIcon[(int)DINOS.BACKTHORN] = s;
				}
				if (s.name == "Img_CERATOSAURUSI_Small")
				{
					dinoIcon[(int)DINOS.CERATOSAURUSI] = s;
				}
				if (s.name == "Img_PARASAUROLOPHUS_Small")
				{
					dinoIcon[(int)DINOS.PARASAUROLOPHUS] = s;
				}

				if (s.name == "Img_MEGARAPTOR_Small_Select")
				{
					dinoIconSelected[(int)DINOS.MEGARAPTOR] = s;
				}
				if (s.name == "Img_BACKTHORN_Small_Select")
				{
					dinoIconSelected[(int)DINOS.BACKTHORN] = s;
				}
				if (s.name == "Img_CERATOSAURUSI_Small_Select")
				{
					dinoIconSelected[(int)DINOS.CERATOSAURUSI] = s;
				}
				if (s.name == "Img_PARASAUROLOPHUS_Small_Select")
				{
					dinoIconSelected[(int)DINOS.PARASAUROLOPHUS] = s;
				}
				if (s.name == "Font_Ability")
				{
					controls[(int)ControlsEnum.LABLE_SPEED].style = s;
				}
				if (s.name == "Font_Ability")
				{
					controls[(int)ControlsEnum.LABLE_ACCELERATION].style = s;
				}
				if (s.name == "Font_Ability")
				{
					controls[(int)ControlsEnum.LABLE_AGILITY].style = s;
				}
				// Because GUIStyle is a reference type, these four labels share one style object,
				// so a font, size or alignment change on one of them applies to all four.
				if (s.name == "Font_Ability")
				{
					controls[(int)ControlsEnum.LABEL_UNLOCK_INFO].style = s;
				}
				if (s.name == "Dot_Pink")
				{
					controls[(int)ControlsEnum.SLIDER_SPEED].style = s;
				}
				if (s.name == "Dot_Orange")
				{
					controls[(int)ControlsEnum.SLIDER_AGILITY].style = s;
				}
				if (s.name == "Dot_Blue")
				{
					controls[(int)ControlsEnum.SLIDER_ACCELERATION].style = s;
				}
				if (s.name == "Pink_bg")
				{
					controls[(int)ControlsEnum.DOTS_BG].style = s;
				}
				if (s.name == "otange_Bg")
				{
					controls[(int)ControlsEnum.DOTS_BG1].style = s;
				}
				if (s.name == "Yellow_Bg")
				{
					controls[(int)ControlsEnum.DOTS_BG2].style = s;
				}
				if (s.name == "Img_MEGARAPTOR_Small")
				{
					controls[(int)ControlsEnum.DINO_ICON_1].style = s;
				}
				if (s.name == "Img_MEGARAPTOR_Small")
				{
					controls[(int)ControlsEnum.DINO_ICON_2].style = s;
				}
				if (s.name == "Img_MEGARAPTOR_Small")
				{
					controls[(int)ControlsEnum.DINO_ICON_3].style = s;
				}
				if (s.name == "Img_MEGARAPTOR_Small")
				{
					controls[(int)ControlsEnum.DINO_ICON_4].style = s;
				}
				
				if (s.name == "accessoryFrame")
				{
					controls[(int)ControlsEnum.ACCESSORY_FRAME].style = s;
				}
				// The match is case-sensitive, so "accessoryFrame" does not enter here. For
				// "Accessory_7" the suffix "7" gives index 7 and the list is padded to 8 entries.
				// Any other name containing "Accessory" must reduce to an integer, otherwise
				// Convert.ToInt32 throws.
				if (s.name.Contains("Accessory"))
				{
					string acName = s.name.Replace("Accessory_", string.Empty);
					int accID = System.Convert.ToInt32(acName);
					while (accessories.Count<=accID)
					{
						accessories.Add(null);
					}
					accessories[accID] = s;
				}
				if (s.name == "Button_Back")
				{
					controls[(int)ControlsEnum.BUTTON_BACK].style = s;
				}
				if (s.name == "Button_Next")
				{
					controls[(int)ControlsEnum.BUTTON_NEXT].style = s;
				}
				if (s.name == "Button_FullScr_Max")
				{
					controls[(int)ControlsEnum.FULL_SCREEN].style = s;
				}
				if (s.name == "Button_FullScr_Min")
				{
					controls[(int)ControlsEnum.FULL_SCREEN_MIN].style = s;
				}
			}
			
		}
		// Focus order: Back 0, Max 1, Leena 2, next-dino 3, Next 4. That makes maxIndex 5, and
		// focus starts on Max.
		int focusIndex = 0;
		controls[(int)ControlsEnum.BUTTON_BACK].focusIndex = focusIndex++;
		controls[(int)ControlsEnum.BUTTON_MAX].focusIndex = focusIndex++;
		controls[(int)ControlsEnum.BUTTON_LEENA].focusIndex = focusIndex++;
		controls[(int)ControlsEnum.BUTTON_NEXT_DINO].focusIndex = focusIndex++;
		controls[(int)ControlsEnum.BUTTON_NEXT].focusIndex = focusIndex++;

		maxIndex = focusIndex;
		currIndex = controls[(int)ControlsEnum.BUTTON_MAX].focusIndex;
		showGUI = true;
	}
	/// <summary>
	/// Unity also calls Reset in the editor when the component is added or reset; here Start calls
	/// it after Initialize to lay out the rects.
	/// </summary>
	private void Reset()
	{
		SetRectValues();
	}
	/// <summary>
	/// The background takes the full screen in pixels, and every other control is placed through
	/// ControlBase.PropotinatemScale or UniformScale with the given numbers. Each control gets
	/// useRation cleared before scaling. Most label texts come from TextList by AppStrings key,
	/// while MAX, LEENA and Back are literals.
	/// </summary>
	private void SetRectValues()
	{
		controls[(int)ControlsEnum.BACKGROUND].useRation = false;
		controls[(int)ControlsEnum.BACKGROUND].rect.x = 0;
		controls[(int)ControlsEnum.BACKGROUND].rect.y = 0;
		controls[(int)ControlsEnum.BACKGROUND].rect.width = Screen.width;
		controls[(int)ControlsEnum.BACKGROUND].rect.height = Screen.height;

		controls[(int)ControlsEnum.LABLE_CHARACTER_TITLE].useRation = false;
		ControlBase.PropotinatemScale(ref controls[(int)ControlsEnum.LABLE_CHARACTER_TITLE], 21.0f, 10.5f, 190f, 85f);
		TextList.GetString(AppStrings.CHOOSE_HERO, ref controls[(int)ControlsEnum.LABLE_CHARACTER_TITLE].text);       

		controls[(int)ControlsEnum.BUTTON_MAX].useRation = false;
		ControlBase.UniformScale(ref controls[(int)ControlsEnum.BUTTON_MAX], 20.0f, 23.0f);

		controls[(int)ControlsEnum.BUTTON_MAX].text = "MAX";

		controls[(int)ControlsEnum.BUTTON_LEENA].useRation = false;
		ControlBase.UniformScale(ref controls[(int)ControlsEnum.BUTTON_LEENA], 20.0f, 52.0f);

		controls[(int)ControlsEnum.BUTTON_LEENA].text = "LEENA";
		
		controls[(int)ControlsEnum.LABLE_DINO_TITLE].useRation = false;
		ControlBase.PropotinatemScale(ref controls[(int)ControlsEnum.LABLE_DINO_TITLE], 55.2f, 10.5f, 190f, 85f);
        TextList.GetString(AppStrings.CHOOSE_DINO, ref controls[(int)ControlsEnum.LABLE_DINO_TITLE].text);
		controls[(int)ControlsEnum.PICTURE_DINO].useRation = false;
		ControlBase.PropotinatemScale(ref controls[(int)ControlsEnum.PICTURE_DINO], 44.5f, 15.5f);
        controls[(int)ControlsEnum.PICTURE_DINO].text = "Image not found";

		controls[(int)ControlsEnum.LABLE_SPEED].useRation = false;
		ControlBase.PropotinatemScale(ref controls[(int)ControlsEnum.LABLE_SPEED], 46.1f, 53.5f, 53f, 20.5f);
		TextList.GetString(AppStrings.ROAR, ref controls[(int)ControlsEnum.LABLE_SPEED].text);

        controls[(int)ControlsEnum.LABLE_AGILITY].useRation = false;
        ControlBase.PropotinatemScale(ref controls[(int)ControlsEnum.LABLE_AGILITY], 46.1f, 58.0f, 53f, 20.5f);
        // Setting alignment here changes the style shared with the other Font_Ability labels, not
        // just the agility label.
        controls[(int)ControlsEnum.LABLE_AGILITY].style.alignment = TextAnchor.LowerLeft;
        TextList.GetString(AppStrings.JUMP, ref controls[(int)ControlsEnum.LABLE_AGILITY].text);

        controls[(int)ControlsEnum.LABLE_ACCELERATION].useRation = false;
        ControlBase.PropotinatemScale(ref controls[(int)ControlsEnum.LABLE_ACCELERATION], 46.1f, 62.1f, 53f, 20.5f);
        TextList.GetString(AppStrings.ARMOUR, ref controls[(int)ControlsEnum.LABLE_ACCELERATION].text);

		controls[(int)ControlsEnum.SLIDER_DOT_GAP].useRation = false;
		ControlBase.PropotinatemScale(ref controls[(int)ControlsEnum.SLIDER_DOT_GAP], 49.1f, 61.6f, 5.5f , 41f);

		controls[(int)ControlsEnum.BUTTON_BACK].useRation = false;
		ControlBase.UniformScale(ref controls[(int)ControlsEnum.BUTTON_BACK], 17.1f, 82.5f);
		controls[(int)ControlsEnum.BUTTON_BACK].text = "Back";

		controls[(int)ControlsEnum.BUTTON_NEXT].useRation = false;
		ControlBase.UniformScale(ref controls[(int)ControlsEnum.BUTTON_NEXT], 78.0f, 82.5f);
        TextList.GetString(AppStrings.NEXT, ref controls[(int)ControlsEnum.BUTTON_NEXT].text);

		controls[(int)ControlsEnum.DOTS_BG].useRation = false;
		ControlBase.PropotinatemScale(ref controls[(int)ControlsEnum.DOTS_BG], 56.0f, 53.5f);
		controls[(int)ControlsEnum.SLIDER_SPEED].useRation = false;
		ControlBase.UniformScale(ref controls[(int)ControlsEnum.SLIDER_SPEED], 56.0f, 53.5f);
		controls[(int)ControlsEnum.DOTS_BG1].useRation = false;
		ControlBase.PropotinatemScale(ref controls[(int)ControlsEnum.DOTS_BG1], 56.5f, 57.5f);

		controls[(int)ControlsEnum.SLIDER_AGILITY].useRation = false;
		ControlBase.UniformScale(ref controls[(int)ControlsEnum.SLIDER_AGILITY], 56.0f, 61.5f);
		controls[(int)ControlsEnum.DOTS_BG2].useRation = false;
		ControlBase.PropotinatemScale(ref controls[(int)ControlsEnum.DOTS_BG2], 56.5f, 61.1f);

		controls[(int)ControlsEnum.SLIDER_ACCELERATION].useRation = false;
		ControlBase.UniformScale(ref controls[(int)ControlsEnum.SLIDER_ACCELERATION], 56.0f, 57.5f);
		controls[(int)ControlsEnum.LABEL_UNLOCK_INFO].useRation = false;
		ControlBase.PropotinatemScale(ref controls[(int)ControlsEnum.LABEL_UNLOCK_INFO], 52.1f, 20.5f,328f,59f);

		controls[(int)ControlsEnum.BACKGROUND_OVERLAY].useRation = false;
		ControlBase.PropotinatemScale(ref controls[(int)ControlsEnum.BACKGROUND_OVERLAY], 11.2f, 1f);
		
		controls[(int)ControlsEnum.DINO_ICON_1].useRation = false;
		ControlBase.UniformScale(ref controls[(int)ControlsEnum.DINO_ICON_1], 49.1f, 71.2f);
		controls[(int)ControlsEnum.DINO_ICON_2].useRation = false;
		ControlBase.UniformScale(ref controls[(int)ControlsEnum.DINO_ICON_2], 57.1f,71.2f );
		controls[(int)ControlsEnum.DINO_ICON_3].useRation = false;
		ControlBase.UniformScale(ref controls[(int)ControlsEnum.DINO_ICON_3], 65.4f, 71.2f);
		controls[(int)ControlsEnum.DINO_ICON_4].useRation = false;
		ControlBase.UniformScale(ref controls[(int)ControlsEnum.DINO_ICON_4], 73.5f, 71.2f);
	}

	/// <summary>
	/// Runs before Start, so the skins copied here from MainMenuGUI_02 are already set when
	/// Initialize searches gMainSkinFeb.
	/// </summary>
	void Awake()
	{
		MainMenuGUI_02 mainMenu= GetComponent<MainMenuGUI_02>();
		if (mainMenu!=null)
			gSkin= mainMenu.charAndDinoSkin;
		if (mainMenu != null)
			gMainSkinFeb = mainMenu.gMainSkinFeb;
		
	}
	void Start()
	{

		Initialize();
		// Example: at 1920x1080 the amplifier is 2 and the offset 10, so OnGUI sizes titles at
		// 36*2-10 = 62 and stat labels at 20*2-10 = 30; at 1280x600 they stay at 36 and 20.
		if(Screen.width > 1500)
		{
			fontamplifier = 2;
			fontoffset = 10;
		}
		else
		{
			fontamplifier = 1;
			fontoffset = 0;
		}
		if(Screen.height > 650)
			fontoffset = 10;
		else
			fontoffset = 0;
		Reset();
		// Every start of the screen forces MEGARAPTOR as the player's dino before its profile is
		// loaded.
		PlayerProfile.profile.playerDino = DINOS.MEGARAPTOR;
        PlayerProfile.profile.GetDinoProfile(PlayerProfile.profile.playerDino , ref currDino);
		// DINO_ICON_1..4 are paired with consecutive DINOS values starting at MEGARAPTOR. The icon
		// of the current dino gets its selected style, and a missing style keeps the one
		// Initialize gave.
		int ind=(int)DINOS.MEGARAPTOR;
		for (int i = (int)ControlsEnum.DINO_ICON_1; i <= (int)ControlsEnum.DINO_ICON_4;i++ )
		{
			if (currDino.dinoType == (DINOS)ind)
			{
				if (dinoIconSelected[ind]!=null)
					controls[i].style = dinoIconSelected[ind];
			}
			else
			{
				if (dinoIcon[ind] != null)
					controls[i].style = dinoIcon[ind];
			}
			ind++;
		}
		CalculateDots();
		// The three maxima are only refreshed when the dino library reports it is initialized;
		// otherwise the field defaults stay.
		if (DinoLibrary.IsInitialized())
		{
			maxSpeed = DinoLibrary.dl.maxSpeed;
			maxAcceleration = DinoLibrary.dl.maxAcceleration;
			maxAgility = DinoLibrary.dl.maxAgility;
		}
		
	}
	/// <summary>
	/// Loads a TextAsset from Resources named after this class's type name, without an extension as
	/// Resources.Load requires. Each element that has attributes and whose name parses to a
	/// ControlsEnum member passes the reader on to that control's ReadFromXML.
	/// </summary>
	void ReadFromXML()
	{
		string xmlname = this.GetType().ToString();

		TextAsset obstacleXmlFile = (TextAsset)Resources.Load(xmlname, typeof(TextAsset));
		if (obstacleXmlFile != null)
		{
			Debug.Log(" reading " + xmlname);
			StringReader stringReader = new StringReader(obstacleXmlFile.ToString());
			XmlTextReader reader = new XmlTextReader(stringReader);
			// A null resolver stops the reader from fetching external resources referenced by the
			// document.
			reader.XmlResolver = null;
			if (!reader.EOF)
			{
				while (reader.Read())
				{

					switch (reader.NodeType)
					{


						case XmlNodeType.Element:
							Debug.Log((reader.Name + "  " + reader.Value));
							if (reader.HasAttributes)
							{
								// Enum.Parse throws for element names that are not ControlsEnum
								// members; the catch logs the message and moves to the next node.
								ControlsEnum currCtrl = ControlsEnum.BACKGROUND;
								try
								{
									currCtrl = (ControlsEnum)System.Enum.Parse(typeof(ControlsEnum), reader.Name);
									controls[(int)currCtrl].ReadFromXML(ref reader);

								}
								catch (System.Exception exp)
								{
									Debug.Log(exp.Message);
									continue;
								}



							}


							break;



					}
				}
			}
			Debug.Log(" finished reading " + xmlname);
		}
		updateFromXML = false;
	}
	/// <summary>
	/// Writes the layout only when the file already exists, using a backslash path relative to the
	/// working directory. A root "Control" element holds one child per control, named after its
	/// enum member and in enum order. That matches what ReadFromXML looks for; the root has no
	/// attributes, so the reader skips it.
	/// </summary>
	void CheckXMLUpdate()
	{
		if (updateXML)
		{
			string folderPath = ".\\Assets\\Resources\\";
			string xmlname = this.GetType().ToString() + ".xml";
			if (File.Exists(folderPath + xmlname))
			{
				XmlTextWriter xmlwriter = new XmlTextWriter(folderPath + xmlname, null);
				xmlwriter.Formatting = Formatting.Indented;
				xmlwriter.WriteStartDocument();
				xmlwriter.WriteStartElement("Control");

				for (int i = 0; i < controls.Length; i++)
				{
					xmlwriter.WriteStartElement(((ControlsEnum)i).ToString());
					controls[i].WriteToXML(ref xmlwriter);
					xmlwriter.WriteEndElement();
				}
				xmlwriter.WriteEndElement();
				xmlwriter.WriteEndDocument();
				xmlwriter.Close();
				Debug.Log(xmlname + " updated");
			}
			else
				Debug.Log(xmlname + " notFound");
			updateXML = false;
		}
	}
	/// <summary>
	/// Tab or Right arrow moves focus forward and wraps from 4 to 0; Left arrow moves back and
	/// wraps from 0 to maxIndex-1, which is 4. Controls with focusIndex above -1 are updated with
	/// the current focus, and the rest with the plain Update.
	/// </summary>
	void CheckKeyboardFocusAndUpdate()
	{
		if (Input.GetKeyDown(KeyCode.Tab) || Input.GetKeyDown(KeyCode.RightArrow))
		{
			currIndex++;
			if (currIndex >= maxIndex)
			{
				currIndex = 0;
			}

		}
		else if (Input.GetKeyDown(KeyCode.LeftArrow))
		{
			currIndex--;
			if (currIndex < 0)
			{
				currIndex = maxIndex - 1;
			}
		}

		if (controls != null)
		{
			for (int i = 0; i < controls.Length; i++)
			{
				if (controls[i].focusIndex > -1)
					controls[i].Update(currIndex, true);
				else
					controls[i].Update();

			}
		}
		ControlBase.UpdateSelectedControl();
		if (updateFromXML)
		{
			ReadFromXML();
		}

		CheckXMLUpdate();
	}
	/// <summary>
	/// A null currDino is refilled from the DINO_ROAR profile list before input is handled.
	/// Resetting getNextDino here allows one icon-driven dino switch in the following OnGUI calls.
	/// </summary>
	void Update()
	{
		if (currDino == null)
		{
			PlayerProfile.profile.GetNextDinoProfile(GAME_MODE.DINO_ROAR, ref currDino);
			CalculateDots();

		}
		CheckKeyboardFocusAndUpdate();
		getNextDino = true;


	}
	/// <summary>
	/// Does nothing unless both currDino and the dino library exist. When DinopenInterfacer is
	/// integrated, it searches DinoData linearly for an entry whose id equals the dino type. If one
	/// is found, it takes the dot counts from that entry's Jump, Roar and Armour, and the accessory
	/// from its accesoryID. If none matches, the previous dot counts stay.
	/// </summary>
	void CalculateDots()
	{
		if (currDino != null && DinoLibrary.dl != null)
		{
			int accesoryIndex=-1;
			if (DinopenInterfacer.IsIntegrated)
			{
				AssetsData[] dData=ApplicationManager.appMng.dinoPenInterface.DinoData;
				int ind = 0;
				for (ind = 0; ind < dData.Length; ind++)
				{
					if (dData[ind].id == (int)currDino.dinoType)
						break;
				}
				if (ind < dData.Length)
				{
				speedDots = dData[ind].Jump;
				accelerationDots = dData[ind].Roar;
				AgilityDots = dData[ind].Armour;
				currAccessory = null;
				accesoryIndex = dData[ind].accesoryID;
				}
			}
			else
			{
				speedDots = currDino.SpeedStars;
				accelerationDots = currDino.AccelerationStars;
				AgilityDots = currDino.agilityStars;
			}
			// The index is bounds-checked against the accessory list, but the slot it hits may
			// still be null padding.
			if (accesoryIndex != -1)
			{
				if (accesoryIndex < accessories.Count)
					currAccessory = accessories[accesoryIndex];
			}
		}
		
	}
	/// <summary>
	/// Drawing order sets the layering, from the background and overlay at the bottom up to the
	/// brightness mask at the top. Language codes 1 and 17 pick the localised fonts, 36 picks the
	/// Thai_ fonts, and any other code uses the default fonts. Font sizes are only set in the first
	/// two branches, plus for the titles when isinSOCO is set.
	/// </summary>
	void OnGUI()
	{
		if (!showGUI)
			return;
		if (gMainSkinFeb != null)
			GUI.skin = gMainSkinFeb;
		
		GUI.Box(controls[(int)ControlsEnum.BACKGROUND].rect, string.Empty, controls[(int)ControlsEnum.BACKGROUND].style);
		GUI.Box(controls[(int)ControlsEnum.BACKGROUND_OVERLAY].rect, string.Empty, controls[(int)ControlsEnum.BACKGROUND_OVERLAY].style);
		if (LanguageSelection.getlanguage() == 1 || LanguageSelection.getlanguage() == 17)
		{
			controls[(int)ControlsEnum.LABLE_CHARACTER_TITLE].style.font = fonttest.localised_fontlarge;
			controls[(int)ControlsEnum.LABLE_DINO_TITLE].style.font = fonttest.localised_fontlarge;
			
			controls[(int)ControlsEnum.LABLE_SPEED].style.font = fonttest.localised_fontmedium;
			controls[(int)ControlsEnum.LABLE_ACCELERATION].style.font = fonttest.localised_fontmedium;
			controls[(int)ControlsEnum.LABLE_AGILITY].style.font = fonttest.localised_fontmedium;
			controls[(int)ControlsEnum.LABEL_UNLOCK_INFO].style.font = fonttest.localised_fontmedium;
			
			controls[(int)ControlsEnum.LABLE_CHARACTER_TITLE].style.fontSize = 36 * fontamplifier - fontoffset;
			controls[(int)ControlsEnum.LABLE_DINO_TITLE].style.fontSize = 36 * fontamplifier - fontoffset;
			
			controls[(int)ControlsEnum.LABLE_SPEED].style.fontSize = 20 * fontamplifier - fontoffset;
			controls[(int)ControlsEnum.LABLE_ACCELERATION].style.fontSize = 20 * fontamplifier - fontoffset;
			controls[(int)ControlsEnum.LABLE_AGILITY].style.fontSize = 20 * fontamplifier - fontoffset;
			controls[(int)ControlsEnum.LABEL_UNLOCK_INFO].style.fontSize = 20 * fontamplifier - fontoffset;
		}
		else if (LanguageSelection.getlanguage() == 36)
		{
			controls[(int)ControlsEnum.LABLE_CHARACTER_TITLE].style.font = fonttest.Thai_Largefont;
			controls[(int)ControlsEnum.LABLE_DINO_TITLE].style.font = fonttest.Thai_Largefont;
			
			controls[(int)ControlsEnum.LABLE_SPEED].style.font = fonttest.Thai_MedFont;
			controls[(int)ControlsEnum.LABLE_ACCELERATION].style.font = fonttest.Thai_MedFont;
			controls[(int)ControlsEnum.LABLE_AGILITY].style.font = fonttest.Thai_MedFont;
			controls[(int)ControlsEnum.LABEL_UNLOCK_INFO].style.font = fonttest.Thai_MedFont;

			controls[(int)ControlsEnum.LABLE_CHARACTER_TITLE].style.fontSize = 36 * fontamplifier - fontoffset;
			controls[(int)ControlsEnum.LABLE_DINO_TITLE].style.fontSize = 36 * fontamplifier - fontoffset;
			
			controls[(int)ControlsEnum.LABLE_SPEED].style.fontSize = 20 * fontamplifier - fontoffset;
			controls[(int)ControlsEnum.LABLE_ACCELERATION].style.fontSize = 20 * fontamplifier - fontoffset;
			controls[(int)ControlsEnum.LABLE_AGILITY].style.fontSize = 20 * fontamplifier - fontoffset;
			controls[(int)ControlsEnum.LABEL_UNLOCK_INFO].style.fontSize = 20 * fontamplifier - fontoffset;
		
		
		}
		else
		{
			if(ApplicationManager.isinSOCO)
			{
				controls[(int)ControlsEnum.LABLE_CHARACTER_TITLE].style.font = fonttest.fontlarge;
				controls[(int)ControlsEnum.LABLE_DINO_TITLE].style.font = fonttest.fontlarge;
				controls[(int)ControlsEnum.LABLE_CHARACTER_TITLE].style.fontSize = 36 * fontamplifier - fontoffset;
				controls[(int)ControlsEnum.LABLE_DINO_TITLE].style.fontSize = 36 * fontamplifier - fontoffset;
			}
			else
			{
				controls[(int)ControlsEnum.LABLE_CHARACTER_TITLE].style.font = fonttest.fontlarge;
				controls[(int)ControlsEnum.LABLE_DINO_TITLE].style.font = fonttest.fontlarge;
			}
			
			controls[(int)ControlsEnum.LABLE_SPEED].style.font = fonttest.fontsmall;
			controls[(int)ControlsEnum.LABLE_ACCELERATION].style.font = fonttest.fontsmall;
			controls[(int)ControlsEnum.LABLE_AGILITY].style.font = fonttest.fontsmall;
			controls[(int)ControlsEnum.LABEL_UNLOCK_INFO].style.font = fonttest.fontsmall;
		}
		GUI.Label(controls[(int)ControlsEnum.LABLE_CHARACTER_TITLE].rect, controls[(int)ControlsEnum.LABLE_CHARACTER_TITLE].text, controls[(int)ControlsEnum.LABLE_CHARACTER_TITLE].style);
		GUI.Label(controls[(int)ControlsEnum.LABLE_DINO_TITLE].rect, controls[(int)ControlsEnum.LABLE_DINO_TITLE].text, controls[(int)ControlsEnum.LABLE_DINO_TITLE].style);
		GUI.Label(controls[(int)ControlsEnum.LABLE_SPEED].rect, controls[(int)ControlsEnum.LABLE_SPEED].text, controls[(int)ControlsEnum.LABLE_SPEED].style);
        GUI.Label(controls[(int)ControlsEnum.LABLE_ACCELERATION].rect, controls[(int)ControlsEnum.LABLE_ACCELERATION].text, controls[(int)ControlsEnum.LABLE_ACCELERATION].style);
        GUI.Label(controls[(int)ControlsEnum.LABLE_AGILITY].rect, controls[(int)ControlsEnum.LABLE_AGILITY].text, controls[(int)ControlsEnum.LABLE_AGILITY].style);
		// The selected avatar's style is swapped in only for this draw and restored afterwards, so
		// the stored style always stays the unselected one.
		GUIStyle bStyle;
		bStyle = controls[(int)ControlsEnum.BUTTON_MAX].style;
		if (PlayerProfile.profile.playerAvatar == CHARACTERS.MAX)
		{
			controls[(int)ControlsEnum.BUTTON_MAX].style = VelriNor_Select_Style;
			
		}
		// The debounce gates every button after the style swap: if the screen was enabled at
		// t=10.0, clicks before t=10.3 are ignored.
		if (controls[(int)ControlsEnum.BUTTON_MAX].DisplayButtonStyle() && waitTime + 0.3f < Time.realtimeSinceStartup)
		{
			MainMenuGUI_02.mainMenu.PlayButtonClick(MainMenuGUI_02.ButtonSoundType.ButtonSound_Select);
			currIndex = controls[(int)ControlsEnum.BUTTON_MAX].focusIndex;
			PlayerProfile.profile.playerAvatar = CHARACTERS.MAX;
			// Moves BOX_AVATAR_SELECT to the clicked button's height in both ratio and pixel
			// terms.
			controls[(int)ControlsEnum.BOX_AVATAR_SELECT].rectRatio.y = controls[(int)ControlsEnum.BUTTON_MAX].rectRatio.y;
			controls[(int)ControlsEnum.BOX_AVATAR_SELECT].rect.y = controls[(int)ControlsEnum.BUTTON_MAX].rect.y;

		}
		controls[(int)ControlsEnum.BUTTON_MAX].style = bStyle;
		
		bStyle = controls[(int)ControlsEnum.BUTTON_LEENA].style;
		if (PlayerProfile.profile.playerAvatar == CHARACTERS.LEENA)
		{
			controls[(int)ControlsEnum.BUTTON_LEENA].style = Leena_Select_Style;
		}
		
		if (controls[(int)ControlsEnum.BUTTON_LEENA].DisplayButtonStyle() && waitTime + 0.3f < Time.realtimeSinceStartup)
		{
			MainMenuGUI_02.mainMenu.PlayButtonClick(MainMenuGUI_02.ButtonSoundType.ButtonSound_Select);
			currIndex = controls[(int)ControlsEnum.BUTTON_LEENA].focusIndex;
			PlayerProfile.profile.playerAvatar = CHARACTERS.LEENA;
			controls[(int)ControlsEnum.BOX_AVATAR_SELECT].rectRatio.y = controls[(int)ControlsEnum.BUTTON_LEENA].rectRatio.y;
			controls[(int)ControlsEnum.BOX_AVATAR_SELECT].rect.y = controls[(int)ControlsEnum.BUTTON_LEENA].rect.y;
		}
		controls[(int)ControlsEnum.BUTTON_LEENA].style = bStyle;

		GUI.Box(controls[(int)ControlsEnum.DINOFRAME].rect, string.Empty, DINOFRAME_Style);
		// The big picture is looked up by (int)dinoType in the selected or locked array, depending
		// on whether the profile is locked.
		if (currDino != null && currDino.baseDinoInfo != null )
		{
			if (!currDino.locked)
			{
					GUI.Box(controls[(int)ControlsEnum.PICTURE_DINO].rect, string.Empty, dinoBigSelected[(int)currDino.dinoType]);
			}
			else
			{
					GUI.Box(controls[(int)ControlsEnum.PICTURE_DINO].rect, string.Empty, dinoBigLocked[(int)currDino.dinoType]);
				
			}
			// Draws three rows of five empty dots, using DOTS_BG, DOTS_BG2 and then DOTS_BG1. Each
			// step moves x by GetPrecentofXcreen(3f), and each row moves y by
			// GetPercentYvalue(4f). SLIDER_SPEED's rect is borrowed as the cursor and restored
			// from tmpRect, because the filled speed dots below start from it.
			Rect tmpRect = controls[(int)ControlsEnum.SLIDER_SPEED].rect;
			for (int i = 0; i < 5; i++)
			{
				GUI.Box(controls[(int)ControlsEnum.SLIDER_SPEED].rect, string.Empty, controls[(int)ControlsEnum.DOTS_BG].style);
				controls[(int)ControlsEnum.SLIDER_SPEED].rect.x += ControlBase.GetPrecentofXcreen(3f);
			}
			controls[(int)ControlsEnum.SLIDER_SPEED].rect.y+= ControlBase.GetPercentYvalue(4f);
			controls[(int)ControlsEnum.SLIDER_SPEED].rect.x = tmpRect.x;
			for (int i = 0; i < 5; i++)
			{
				GUI.Box(controls[(int)ControlsEnum.SLIDER_SPEED].rect, string.Empty, controls[(int)ControlsEnum.DOTS_BG2].style);
				controls[(int)ControlsEnum.SLIDER_SPEED].rect.x += ControlBase.GetPrecentofXcreen(3f);
			}
			controls[(int)ControlsEnum.SLIDER_SPEED].rect.y+= ControlBase.GetPercentYvalue(4f);
			controls[(int)ControlsEnum.SLIDER_SPEED].rect.x = tmpRect.x;
			for (int i = 0; i < 5; i++)
			{
				GUI.Box(controls[(int)ControlsEnum.SLIDER_SPEED].rect, string.Empty, controls[(int)ControlsEnum.DOTS_BG1].style);
				controls[(int)ControlsEnum.SLIDER_SPEED].rect.x += ControlBase.GetPrecentofXcreen(3f);
			}
			controls[(int)ControlsEnum.SLIDER_SPEED].rect.y+= ControlBase.GetPercentYvalue(4f);
			controls[(int)ControlsEnum.DOTS_BG2].rect.x = tmpRect.x;
			controls[(int)ControlsEnum.SLIDER_SPEED].rect = tmpRect;
		}
		
		// The switch overrides each frame the dot counts CalculateDots produced, and shows the
		// unlock note for locked dinos. For example, BACKTHORN draws 2 speed, 3 acceleration and 3
		// agility dots.
		if (DinoLibrary.dl != null )
		{
			switch(currDino.dinoType)
			{
			case DINOS.MEGARAPTOR:
				speedDots = 1;
				accelerationDots = 1;
				AgilityDots = 1;
				break;
			case DINOS.PARASAUROLOPHUS:
				speedDots = 1;
				accelerationDots = 2;
				AgilityDots = 2;
				if(PlayerProfile.profile.dinos[(int)DINOS.PARASAUROLOPHUS].locked)
				{
                    GUI.Label(controls[(int)ControlsEnum.LABEL_UNLOCK_INFO].rect, "Need 5000 Points to unlock", controls[(int)ControlsEnum.LABEL_UNLOCK_INFO].style);
				}
				break;
			case DINOS.BACKTHORN:
				speedDots = 2;
				accelerationDots = 3;
				AgilityDots = 3;
				if(PlayerProfile.profile.dinos[(int)DINOS.BACKTHORN].locked)
				{
                    GUI.Label(controls[(int)ControlsEnum.LABEL_UNLOCK_INFO].rect, "Need 15000 Points to unlock", controls[(int)ControlsEnum.LABEL_UNLOCK_INFO].style);
				}
				break;
			case DINOS.CERATOSAURUSI:
				speedDots = 4;
				accelerationDots = 3;
				AgilityDots = 4;
				if(PlayerProfile.profile.dinos[(int)DINOS.CERATOSAURUSI].locked)
				{
                    GUI.Label(controls[(int)ControlsEnum.LABEL_UNLOCK_INFO].rect, "Need 30000 Points to unlock", controls[(int)ControlsEnum.LABEL_UNLOCK_INFO].style);
				}
				break;
					
			}
			// Each filled row advances its own rect by the same 3f step per dot and then restores
			// x, so the layout does not drift from frame to frame.
			float arrangeX = controls[(int)ControlsEnum.SLIDER_SPEED].rect.x;
			for (int i = 0; i < speedDots; i++)
			{
				GUI.Box(controls[(int)ControlsEnum.SLIDER_SPEED].rect, string.Empty, controls[(int)ControlsEnum.SLIDER_SPEED].style);
				controls[(int)ControlsEnum.SLIDER_SPEED].rect.x += ControlBase.GetPrecentofXcreen(3f);
			}
			
			controls[(int)ControlsEnum.SLIDER_SPEED].rect.x = arrangeX;
			
			arrangeX = controls[(int)ControlsEnum.SLIDER_ACCELERATION].rect.x;
			for (int i = 0; i < accelerationDots; i++)
			{
				GUI.Box(controls[(int)ControlsEnum.SLIDER_ACCELERATION].rect, string.Empty, controls[(int)ControlsEnum.SLIDER_ACCELERATION].style);
				controls[(int)ControlsEnum.SLIDER_ACCELERATION].rect.x += ControlBase.GetPrecentofXcreen(3f);
			}
			controls[(int)ControlsEnum.SLIDER_ACCELERATION].rect.x = arrangeX;
			
			arrangeX = controls[(int)ControlsEnum.SLIDER_AGILITY].rect.x;
			for (int i = 0; i < AgilityDots; i++)
			{
				GUI.Box(controls[(int)ControlsEnum.SLIDER_AGILITY].rect, string.Empty, controls[(int)ControlsEnum.SLIDER_AGILITY].style);
				controls[(int)ControlsEnum.SLIDER_AGILITY].rect.x += ControlBase.GetPrecentofXcreen(3f);
			}
			controls[(int)ControlsEnum.SLIDER_AGILITY].rect.x = arrangeX;
		}
		
		// Icon i maps to DINOS value MEGARAPTOR plus its position. A locked dino can be shown but
		// does not become playerDino, and Next stays hidden while it is shown.
		int ind = (int)DINOS.MEGARAPTOR;
		for (int i = (int)ControlsEnum.DINO_ICON_1; i <= (int)ControlsEnum.DINO_ICON_4; i++)
		{
			if (controls[i].DisplayButtonStyle() && waitTime + 0.3f < Time.realtimeSinceStartup )
			{
				MainMenuGUI_02.mainMenu.PlayButtonClick(MainMenuGUI_02.ButtonSoundType.ButtonSound_Scroll);
				currIndex = controls[i].focusIndex;
				if (getNextDino)
				{
					
					
					PlayerProfile.profile.GetDinoProfile((DINOS)ind, ref currDino);
					CalculateDots();
					if (!currDino.locked)
					{
						PlayerProfile.profile.playerDino = currDino.dinoType;
					}

					getNextDino = false;

					int ind1 = (int)DINOS.MEGARAPTOR;
					for (int j = (int)ControlsEnum.DINO_ICON_1; j <= (int)ControlsEnum.DINO_ICON_4; j++)
					{
						if (currDino.dinoType == (DINOS)ind1)
						{
								controls[j].style = dinoIconSelected[ind1];
						}
						else
						{
								controls[j].style = dinoIcon[ind1];
						}
						ind1++;
					}
				}
				
				// The stamp is taken on any icon click, so the next debounced click must wait
				// another 0.3 s.
				waitTime = Time.realtimeSinceStartup;
			}
			ind++;
		}
		// After reporting BACK, the player's dino is reset to MEGARAPTOR.
		if (controls[(int)ControlsEnum.BUTTON_BACK].DisplayButtonStyle() && waitTime + 0.3f < Time.realtimeSinceStartup)
		{
			MainMenuGUI_02.mainMenu.PlayButtonClick(MainMenuGUI_02.ButtonSoundType.ButtonSound_Click);
			currIndex = controls[(int)ControlsEnum.BUTTON_BACK].focusIndex;
			if (jobDoneDel != null)
				jobDoneDel(this, GUI_RESULT.BACK);
			PlayerProfile.profile.playerDino = DINOS.MEGARAPTOR;
		}
		// Because && short-circuits, the Next button is not drawn at all while the shown dino is
		// locked or missing. When clicked, it reports SUCCESS and then sends one analytics event
		// for the avatar and one for the dino.
		if (currDino != null && !currDino.locked && controls[(int)ControlsEnum.BUTTON_NEXT].DisplayButtonStyle() && waitTime + 0.3f < Time.realtimeSinceStartup)
		{

			MainMenuGUI_02.mainMenu.PlayButtonClick(MainMenuGUI_02.ButtonSoundType.ButtonSound_Click);
			currIndex = controls[(int)ControlsEnum.BUTTON_NEXT].focusIndex;
			if (jobDoneDel != null)
				jobDoneDel(this, GUI_RESULT.SUCCESS);
			switch (PlayerProfile.profile.playerAvatar)
			{ 
				case CHARACTERS.MAX:
                    ApplicationManager.AnalyticEventCalled(EVENT_ID.VELRINOR_SELECT);
					break;
				case CHARACTERS.LEENA:
                    ApplicationManager.AnalyticEventCalled(EVENT_ID.LEENA_SELECT);
					break;
			}
			switch (PlayerProfile.profile.playerDino)
			{ 
				case DINOS.MEGARAPTOR:
                    ApplicationManager.AnalyticEventCalled(EVENT_ID.MEGARAPTOR_SELECT);
					break;
				case DINOS.CERATOSAURUSI:
                    ApplicationManager.AnalyticEventCalled(EVENT_ID.CERATOSAURUSI_SELECT);
					break;
				case DINOS.PARASAUROLOPHUS:
                    ApplicationManager.AnalyticEventCalled(EVENT_ID.PARASAUROLOPHUS_SELECT);
					break;
				case DINOS.BACKTHORN:
                    ApplicationManager.AnalyticEventCalled(EVENT_ID.BACKTHORN_SELECT);
					break;
			}
		}
		// Only one of the two toggle buttons is drawn, chosen by the current full-screen state;
		// this toggle has no click delay.
		if (!Screen.fullScreen)
		{
			if (controls[(int)ControlsEnum.FULL_SCREEN].DisplayButtonStyle())
			{
				if (ApplicationManager.appMng != null)
				ApplicationManager.appMng.ToggleFullScreen();
			}
		}
		else if (controls[(int)ControlsEnum.FULL_SCREEN_MIN].DisplayButtonStyle())
		{
			if (ApplicationManager.appMng != null)
			ApplicationManager.appMng.ToggleFullScreen();
		}
		// Darkens the whole screen on top of everything: at brightness 0.8 the black texture is
		// drawn at alpha 0.2.
		if (ApplicationManager.appMng != null  && ApplicationManager.appMng.blackTexture != null)
		{
			GUI.color = new Color(0, 0, 0, (1.0f - ApplicationManager.appMng.brightness));
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), ApplicationManager.appMng.blackTexture);
		}	
	}
	/// <summary>
	/// Stamping waitTime on enable makes the screen ignore clicks during its first 0.3 s.
	/// </summary>
	public void OnEnable()
	{
		this.enabled = true;
		waitTime = Time.realtimeSinceStartup;
	}

}
