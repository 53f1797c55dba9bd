/*
 * Builds an immediate-mode GUI screen where the player picks one of two avatars and one of four
 * flying dinosaurs, then confirms or goes back. Awake copies skins from a sibling MainMenuGUI_02.
 * Start then runs Initialize, which creates the control slots and pulls named styles out of
 * gMainSkinFeb, and SetRectValues, which lays out every control, before seeding the profile with
 * RHAMPHORYNCHUS. Update drives keyboard focus and re-arms dino selection, while OnGUI draws
 * everything and handles clicks, writing choices into PlayerProfile.profile and reporting BACK or
 * SUCCESS through jobDoneDel. The methods share currDino, the three dot counts, currIndex,
 * getNextDino and the waitTime click debounce, and ReadFromXML and CheckXMLUpdate move control
 * layout to and from an XML file named after the class.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.IO;

/// <summary>
/// Unity also runs this component's callbacks, including OnGUI, while the editor is not in Play
/// mode.
/// </summary>
[ExecuteInEditMode]
public class SelectAvatarAndDino_DF : childGUIBase {
	/// <summary>
	/// Replaced in Awake by charAndDinoSkin whenever a MainMenuGUI_02 sits on the same GameObject.
	/// </summary>
	public GUISkin gSkin;
    /// <summary>
    /// Source of every named custom style that Initialize looks up, and set as GUI.skin at the
    /// start of each OnGUI pass. Awake overwrites the inspector value when a MainMenuGUI_02 is
    /// present, even if that component's skin is null.
    /// </summary>
    public GUISkin gMainSkinFeb;
	/// <summary>
	/// Only copied into backGroundStyle when it is non-null at Initialize time.
	/// </summary>
	public Texture2D backdrop;
	GUIStyle backGroundStyle = new GUIStyle();
	/// <summary>
	/// Focus slot that keyboard navigation has selected. It is compared against each control's
	/// focusIndex, and button clicks also move it to the clicked button's slot.
	/// </summary>
	int currIndex;
	/// <summary>
	/// Number of focus slots handed out in Initialize (five), so valid focus values run from 0 to
	/// maxIndex - 1.
	/// </summary>
	int maxIndex;

    /// <summary>
    /// Filled from the character library in Initialize, and only when ApplicationManager.appMng
    /// exists.
    /// </summary>
    public Texture2D maxImageUI, leenaImageUI;

    /// <summary>
    /// Each value indexes the controls array. CONTROLS_COUNT must stay last because it sizes that
    /// array. The names are also the XML element names that ReadFromXML parses and CheckXMLUpdate
    /// writes, so renaming or reordering entries changes which saved data maps to which control.
    /// </summary>
    enum ControlsEnum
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
        CONTROLS_COUNT
    };

    /// <summary>
    /// Set in Start and used in OnGUI as fontSize = base * fontamplifier - fontoffset.
    /// </summary>
    int fontamplifier;
    int fontoffset;

    /// <summary>
    /// One ControlBase per ControlsEnum entry, holding rect, style, text and focus data. Null slots
    /// are created in Initialize, and slots that are already set are kept.
    /// </summary>
    public ControlBase[] controls = new ControlBase[(int)ControlsEnum.CONTROLS_COUNT];

    /// <summary>
    /// OnGUI draws nothing while this is false; Initialize sets it to true.
    /// </summary>
    bool showGUI = true;

    /// <summary>
    /// ReadFromXML clears this after it runs, whether or not the resource was found.
    /// </summary>
    public bool updateFromXML = false;
    /// <summary>
    /// When set, CheckXMLUpdate writes the current layout once and then clears the flag, even if
    /// the file was missing.
    /// </summary>
    public bool updateXML = false;

    public int startIndex = 0;

    /// <summary>
    /// Must run before SetRectValues, which dereferences every controls slot that this method
    /// guarantees exists. It also gathers the styles that OnGUI indexes by dino type and defines
    /// the keyboard focus order.
    /// </summary>
    void Initialize()
	{
		if(backdrop != null)
		{	backGroundStyle.normal.background = backdrop;	}
        // Only null slots get a fresh ControlBase, so any slots already assigned (for example from
        // serialized data) keep their values.
        for (int i = 0; i < controls.Length; i++)
        {
            if (controls[i] == null)
            { controls[i] = new ControlBase(); }
        }

        // Avatar images come from the character library. If the app manager is absent, both fields
        // keep their inspector values.
        if (ApplicationManager.appMng != null)
        {
            CharacterInfo[] charinfo = ApplicationManager.appMng.characterLib.charInfo;
            for (int limbcounter = 0; limbcounter < charinfo.Length; limbcounter++)
            {
                // If several entries share a character type, the later one found before the loop
                // stops wins.
                if (charinfo[limbcounter].charType == CHARACTERS.MAX)
                {
                    maxImageUI = charinfo[limbcounter].displayImageUI;
                }
                else if (charinfo[limbcounter].charType == CHARACTERS.LEENA)
                {
                    leenaImageUI = charinfo[limbcounter].displayImageUI;
                }
                // The scan stops as soon as both images are known, so the remaining entries are
                // not visited.
                if (maxImageUI != null && leenaImageUI != null)
                { break; }
            }
        }


        // Every custom style is tested against every name below rather than in an if/else chain,
        // so one style can fill several slots. A name the skin lacks leaves its slot with the
        // value it already had.
        if (gMainSkinFeb != null)
        {
            // Scanning in skin order means that if two custom styles share a name, the later one
            // overwrites the earlier.
            for (int customstylecounter = 0; customstylecounter < gMainSkinFeb.customStyles.Length; customstylecounter++)
            {
                GUIStyle tempstyle = gMainSkinFeb.customStyles[customstylecounter];

                if (tempstyle.name == "UI_BG")
                {
                    controls[(int)ControlsEnum.BACKGROUND].style = tempstyle;
                }
                if (tempstyle.name == "UserSelection_Overlay")
                {
                    controls[(int)ControlsEnum.BACKGROUND_OVERLAY].style = tempstyle;
                }
                if (tempstyle.name == "Font_Choose_Hero")
                {
                    controls[(int)ControlsEnum.LABLE_CHARACTER_TITLE].style = tempstyle;
                }
                if (tempstyle.name == "Font_Choose_Dino")
                {
                    controls[(int)ControlsEnum.LABLE_DINO_TITLE].style = tempstyle;
                }
                if (tempstyle.name == "Img_Max")
                {
                    controls[(int)ControlsEnum.BUTTON_MAX].style = tempstyle;
                }
                if(tempstyle.name == "Img_Leena")
                {
                    controls[(int)ControlsEnum.BUTTON_LEENA].style = tempstyle;

                }
                if (tempstyle.name == "Img_MaxSelect")
                {
                    // Kept aside rather than put into a control: OnGUI swaps it onto BUTTON_MAX
                    // only while MAX is the chosen avatar.
                    VelriNor_Select_Style = tempstyle;
                }
                if (tempstyle.name == "Img_LeenaSelect")
                {
                    Leena_Select_Style = tempstyle;
                }
                // dinoBigSelected and the three arrays below are indexed by the DINOS value cast
                // to int, and each holds 15 entries, so every DINOS value used here must be below
                // 15.
                if (tempstyle.name == "Img_ORNITHOCHEIRUS_Big")
                {
                    dinoBigSelected[(int)DINOS.ORNITHOCHEIRUS] = tempstyle;
                }
                if (tempstyle.name == "Img_QUETZALCOATLUS_Big")
                {
                    dinoBigSelected[(int)DINOS.QUETZALCOATLUS] = tempstyle;
                }
                if (tempstyle.name == "Img_PTERODACTYL_Big")
                {
                    dinoBigSelected[(int)DINOS.PTERODACTYL] = tempstyle;
                }
                if (tempstyle.name == "Img_RHAMPHORYNCHUS_Big")
                {
                    dinoBigSelected[(int)DINOS.RHAMPHORYNCHUS] = tempstyle;
                }
                if (tempstyle.name == "Img_Vic_Big")
                {
                    controls[(int)ControlsEnum.PICTURE_DINO].style = tempstyle;
                }
                // Locked artwork that OnGUI shows in PICTURE_DINO when currDino.locked is true.
                if (tempstyle.name == "Img_ORNITHOCHEIRUS_Big_Locked")
                {
                    dinoBigLocked[(int)DINOS.ORNITHOCHEIRUS] = tempstyle;
                }
                if (tempstyle.name == "Img_QUETZALCOATLUS_Big_Locked")
                {
                    dinoBigLocked[(int)DINOS.QUETZALCOATLUS] = tempstyle;
                }
                if (tempstyle.name == "Img_PTERODACTYL_Big_Locked")
                {
                    dinoBigLocked[(int)DINOS.PTERODACTYL] = tempstyle;
                }
                if (tempstyle.name == "Img_RHAMPHORYNCHUS_Big_Locked")
                {
                    dinoBigLocked[(int)DINOS.RHAMPHORYNCHUS] = tempstyle;
                }
                // Unselected small icons. Start and the icon click handler in OnGUI copy these
                // into DINO_ICON_1 to DINO_ICON_4.
                if (tempstyle.name == "Img_ORNITHOCHEIRUS_Small")
                {
                    dinoIcon[(int)DINOS.ORNITHOCHEIRUS] = tempstyle;
                }
                if (tempstyle.name == "Img_QUETZALCOATLUS_Small")
                {
                    dinoIcon[(int)DINOS.QUETZALCOATLUS] = tempstyle;
                }
                if (tempstyle.name == "Img_PTERODACTYL_Small")
                {
                    dinoIcon[(int)DINOS.PTERODACTYL] = tempstyle;
                }
                if (tempstyle.name == "Img_RHAMPHORYNCHUS_Small")
                {
                    dinoIcon[(int)DINOS.RHAMPHORYNCHUS] = tempstyle;
                }
                // Highlighted small icons used for whichever icon matches currDino.
                if (tempstyle.name == "Img_ORNITHOCHEIRUS_Small_Select")
                {
                    dinoIconSelected[(int)DINOS.ORNITHOCHEIRUS] = tempstyle;
                }
                if (tempstyle.name == "Img_QUETZALCOATLUS_Small_Select")
                {
                    dinoIconSelected[(int)DINOS.QUETZALCOATLUS] = tempstyle;
                }
                if (tempstyle.name == "Img_PTERODACTYL_Small_Select")
                {
                    dinoIconSelected[(int)DINOS.PTERODACTYL] = tempstyle;
                }
                if (tempstyle.name == "Img_RHAMPHORYNCHUS_Small_Select")
                {
                    dinoIconSelected[(int)DINOS.RHAMPHORYNCHUS] = tempstyle;
                }
                // When the skin supplies Font_Ability, the speed, acceleration, agility and unlock
                // labels all receive the same GUIStyle object, so a change made through one of
                // them (such as the alignment set in SetRectValues or the fonts set in OnGUI) is
                // seen by all four.
                if (tempstyle.name == "Font_Ability")
                {
                    controls[(int)ControlsEnum.LABLE_SPEED].style = tempstyle;
                }
                if (tempstyle.name == "Font_Ability")
                {
                    controls[(int)ControlsEnum.LABLE_ACCELERATION].style = tempstyle;
                }
                if (tempstyle.name == "Font_Ability")
                {
                    controls[(int)ControlsEnum.LABLE_AGILITY].style = tempstyle;
                }
                if (tempstyle.name == "Font_Ability")
                {
                    controls[(int)ControlsEnum.LABEL_UNLOCK_INFO].style = tempstyle;
                }
                // Filled dot shown once per point in OnGUI; the number of dots drawn comes from
                // speedDots.
                if (tempstyle.name == "Dot_Pink") // Speed
                {
                    controls[(int)ControlsEnum.SLIDER_SPEED].style = tempstyle;

                }
                if (tempstyle.name == "Dot_Orange")  // acceleration
                {
                    controls[(int)ControlsEnum.SLIDER_ACCELERATION].style = tempstyle;

                }
                if (tempstyle.name == "Dot_Blue") // agility
                {
                    controls[(int)ControlsEnum.SLIDER_AGILITY].style = tempstyle;

                }
                // Background dot styles for the three empty rows that OnGUI draws behind the
                // filled dots.
                if (tempstyle.name == "Pink_bg")
                {
                    controls[(int)ControlsEnum.DOTS_BG].style = tempstyle;

                }
                if (tempstyle.name == "otange_Bg")
                {
                    controls[(int)ControlsEnum.DOTS_BG1].style = tempstyle;

                }
                if (tempstyle.name == "Yellow_Bg")
                {
                    controls[(int)ControlsEnum.DOTS_BG2].style = tempstyle;

                }

                // All four icon controls start with this same style; Start and the icon clicks in
                // OnGUI then give each icon its own dino's style.
                if (tempstyle.name == "Img_RHAMPHORYNCHUS_Small")
                {
                    controls[(int)ControlsEnum.DINO_ICON_1].style = tempstyle;

                }
                if (tempstyle.name == "Img_RHAMPHORYNCHUS_Small")
                {
                    controls[(int)ControlsEnum.DINO_ICON_2].style = tempstyle;

                }
                if (tempstyle.name == "Img_RHAMPHORYNCHUS_Small")
                {
                    controls[(int)ControlsEnum.DINO_ICON_3].style = tempstyle;

                }
                if (tempstyle.name == "Img_RHAMPHORYNCHUS_Small")
                {
                    controls[(int)ControlsEnum.DINO_ICON_4].style = tempstyle;

                }
                if (tempstyle.name == "accessoryFrame")
                {
                    controls[(int)ControlsEnum.ACCESSORY_FRAME].style = tempstyle;

                }
                // The match is case-sensitive, so accessoryFrame does not enter this branch. Any
                // style whose name contains Accessory must otherwise read Accessory_ followed by
                // an integer, because the remainder goes straight to Convert.ToInt32.
                if (tempstyle.name.Contains("Accessory"))
                {
                    string idstr = tempstyle.name.Replace("Accessory_", string.Empty);
                    int id = System.Convert.ToInt32(idstr);
                    // The list is padded with nulls so the id can be used as an index. For
                    // example, the first match Accessory_3 grows an empty list to four entries and
                    // stores the style at index 3, leaving indices 0 to 2 null until their own
                    // styles turn up.
                    while (accessories.Count <= id)
                    {
                        accessories.Add(null);
                    }
                    accessories[id] = tempstyle;
                    
                }
                if (tempstyle.name == "Button_Back")
                {
                    controls[(int)ControlsEnum.BUTTON_BACK].style = tempstyle;

                }
                if (tempstyle.name == "Button_Next")
                {
                    controls[(int)ControlsEnum.BUTTON_NEXT].style = tempstyle;

                }
				// Only one of the two full-screen buttons is drawn at a time, chosen in OnGUI by
				// Screen.fullScreen.
				if(tempstyle.name == "Button_FullScr_Max")
				{
					{	controls[(int)ControlsEnum.FULL_SCREEN].style = tempstyle;	}
				}
				if(tempstyle.name == "Button_FullScr_Min")
				{
					{	controls[(int)ControlsEnum.FULL_SCREEN_MIN].style = tempstyle;	}
				}
            }
        }


		// index
        int tempindex = 0;
		// Keyboard order: BUTTON_BACK 0, BUTTON_MAX 1, BUTTON_LEENA 2, BUTTON_NEXT_DINO 3,
		// BUTTON_NEXT 4. Other controls keep whatever focusIndex they already had.
		controls[(int)ControlsEnum.BUTTON_BACK].focusIndex = tempindex++;
  		controls[(int)ControlsEnum.BUTTON_MAX].focusIndex = tempindex++;
		controls[(int)ControlsEnum.BUTTON_LEENA].focusIndex = tempindex++;
        controls[(int)ControlsEnum.BUTTON_NEXT_DINO].focusIndex = tempindex++;
        controls[(int)ControlsEnum.BUTTON_NEXT].focusIndex = tempindex++;
        // Five slots are assigned, so maxIndex becomes 5 and keyboard focus wraps between 0 and 4.
        maxIndex = tempindex;

        // Focus opens on the MAX avatar button, slot 1.
        currIndex = controls[(int)ControlsEnum.BUTTON_MAX].focusIndex;

        showGUI = true;
		
    
	}

	/// <summary>
	/// Besides the call from Start, Unity invokes Reset when the component is added or reset in the
	/// editor.
	/// </summary>
	void Reset()
	{
		SetRectValues();
		
	}

    /// <summary>
    /// Positions, sizes and texts are computed once through the ControlBase scaling helpers and
    /// TextList. Nothing shown here calls this again, so the layout reflects the screen size at the
    /// moment it runs.
    /// </summary>
    void SetRectValues()
	{

        // BACKGROUND is sized in raw pixels to the full screen rather than through a helper.
        controls[(int)ControlsEnum.BACKGROUND].useRation = false;
        controls[(int)ControlsEnum.BACKGROUND].rect.x = 0;
        controls[(int)ControlsEnum.BACKGROUND].rect.y = 0;
        controls[(int)ControlsEnum.BACKGROUND].rect.width = Screen.width;
        controls[(int)ControlsEnum.BACKGROUND].rect.height = Screen.height;

        controls[(int)ControlsEnum.LABLE_CHARACTER_TITLE].useRation = false;
        ControlBase.PropotinatemScale(ref controls[(int)ControlsEnum.LABLE_CHARACTER_TITLE], 21, 10.5f, 190, 85);
        // TextList.GetString writes the localized text into the control through the ref argument.
        TextList.GetString(AppStrings.CHOOSE_HERO, ref controls[(int)ControlsEnum.LABLE_CHARACTER_TITLE].text);

        controls[(int)ControlsEnum.BUTTON_MAX].useRation = false;
        // The two avatar buttons share an x value of 20 and differ only in y (23 and 52), so they
        // sit one above the other.
        ControlBase.UniformScale(ref controls[(int)ControlsEnum.BUTTON_MAX], 20, 23);
        controls[(int)ControlsEnum.BUTTON_MAX].text = "MAX";

        controls[(int)ControlsEnum.BUTTON_LEENA].useRation = false;
        ControlBase.UniformScale(ref controls[(int)ControlsEnum.BUTTON_LEENA], 20, 52);
        controls[(int)ControlsEnum.BUTTON_LEENA].text = "LEENA";



      

        controls[(int)ControlsEnum.LABLE_DINO_TITLE].useRation = false;
        ControlBase.PropotinatemScale(ref controls[(int)ControlsEnum.LABLE_DINO_TITLE], 55.2f, 10.5f, 190, 85);
        TextList.GetString(AppStrings.CHOOSE_DINO, ref controls[(int)ControlsEnum.LABLE_DINO_TITLE].text);



        controls[(int)ControlsEnum.PICTURE_DINO].useRation = false;
        ControlBase.PropotinatemScale(ref controls[(int)ControlsEnum.PICTURE_DINO], 44.5f, 15.5f);
        controls[(int)ControlsEnum.PICTURE_DINO].text = "Image not found";

        controls[(int)ControlsEnum.LABLE_SPEED].useRation = false;
        ControlBase.PropotinatemScale(ref controls[(int)ControlsEnum.LABLE_SPEED], 46.1f, 53.5f, 53, 20.5f);
        TextList.GetString(AppStrings.SPEED, ref controls[(int)ControlsEnum.LABLE_SPEED].text);

        controls[(int)ControlsEnum.LABLE_ACCELERATION].useRation = false;
        ControlBase.PropotinatemScale(ref controls[(int)ControlsEnum.LABLE_ACCELERATION], 46.1f, 62.1f, 53, 20.5f);
        TextList.GetString(AppStrings.BOOST, ref controls[(int)ControlsEnum.LABLE_ACCELERATION].text);

        controls[(int)ControlsEnum.LABLE_AGILITY].useRation = false;
        ControlBase.PropotinatemScale(ref controls[(int)ControlsEnum.LABLE_AGILITY], 46.1f, 58f, 53, 20.5f);
        // Setting the alignment changes the style object itself, so every control sharing that
        // style picks up LowerLeft too.
        controls[(int)ControlsEnum.LABLE_AGILITY].style.alignment = TextAnchor.LowerLeft;
        TextList.GetString(AppStrings.AGILITY, ref controls[(int)ControlsEnum.LABLE_AGILITY].text);


        controls[(int)ControlsEnum.SLIDER_DOT_GAP].useRation = false;
        ControlBase.PropotinatemScale(ref controls[(int)ControlsEnum.SLIDER_DOT_GAP], 49.1f, 61.6f, 5.5f, 41f);


        controls[(int)ControlsEnum.BUTTON_BACK].useRation = false;
        // Back and Next share a y value of 82.5 and sit at opposite x values (17.1 and 78).
        ControlBase.UniformScale(ref controls[(int)ControlsEnum.BUTTON_BACK], 17.1f, 82.5f);
        controls[(int)ControlsEnum.BUTTON_BACK].text = "Back";




        controls[(int)ControlsEnum.BUTTON_NEXT].useRation = false;
        ControlBase.UniformScale(ref controls[(int)ControlsEnum.BUTTON_NEXT], 78.0f, 82.5f);
        TextList.GetString(AppStrings.NEXT, ref controls[(int)ControlsEnum.BUTTON_NEXT].text);

        // Each background row is placed here, but OnGUI draws the background dots at
        // SLIDER_SPEED's rect and steps it down, so in practice only these styles are taken from
        // the DOTS_BG controls.
        controls[(int)ControlsEnum.DOTS_BG].useRation = false;
        ControlBase.PropotinatemScale(ref controls[(int)ControlsEnum.DOTS_BG], 57f, 53.5f);

        // OnGUI uses this rect as the moving cursor for the background dot rows and always puts it
        // back afterwards.
        controls[(int)ControlsEnum.SLIDER_SPEED].useRation = false;
        ControlBase.UniformScale(ref controls[(int)ControlsEnum.SLIDER_SPEED], 57f, 53.5f);

        controls[(int)ControlsEnum.DOTS_BG1].useRation = false;
        ControlBase.PropotinatemScale(ref controls[(int)ControlsEnum.DOTS_BG1], 57.5f, 57.5f);

        controls[(int)ControlsEnum.SLIDER_AGILITY].useRation = false;
        ControlBase.UniformScale(ref controls[(int)ControlsEnum.SLIDER_AGILITY], 57f, 57.5f);

        controls[(int)ControlsEnum.DOTS_BG2].useRation = false;
        ControlBase.PropotinatemScale(ref controls[(int)ControlsEnum.DOTS_BG2], 57.5f, 61.1f);

        controls[(int)ControlsEnum.SLIDER_ACCELERATION].useRation = false;
        ControlBase.UniformScale(ref controls[(int)ControlsEnum.SLIDER_ACCELERATION], 57f, 61.5f);

        controls[(int)ControlsEnum.LABEL_UNLOCK_INFO].useRation = false;
        ControlBase.PropotinatemScale(ref controls[(int)ControlsEnum.LABEL_UNLOCK_INFO], 52.1f, 20.5f, 328f, 59f);

        controls[(int)ControlsEnum.BACKGROUND_OVERLAY].useRation = false;
        ControlBase.PropotinatemScale(ref controls[(int)ControlsEnum.BACKGROUND_OVERLAY], 11.2f, 1f);

        // The four dino icons share a y value of 71.2 and step right by about 8 each, from 49.1 to
        // 73.5.
        controls[(int)ControlsEnum.DINO_ICON_1].useRation = false;
        ControlBase.UniformScale(ref controls[(int)ControlsEnum.DINO_ICON_1], 49.1f, 71.2f);

        controls[(int)ControlsEnum.DINO_ICON_2].useRation = false;
        ControlBase.UniformScale(ref controls[(int)ControlsEnum.DINO_ICON_2], 57.1f, 71.2f);

        controls[(int)ControlsEnum.DINO_ICON_3].useRation = false;
        ControlBase.UniformScale(ref controls[(int)ControlsEnum.DINO_ICON_3], 65.4f, 71.2f);

        controls[(int)ControlsEnum.DINO_ICON_4].useRation = false;
        ControlBase.UniformScale(ref controls[(int)ControlsEnum.DINO_ICON_4], 73.5f, 71.2f);
	}

	
	
	/// <summary>
	/// Awake runs before Start, so the skins copied here are already in place when Initialize looks
	/// up styles in gMainSkinFeb.
	/// </summary>
	void Awake ()
	{
		MainMenuGUI_02 mainMenuGUI = this.GetComponent<MainMenuGUI_02>();
		if(mainMenuGUI != null)
		{	gSkin = mainMenuGUI.charAndDinoSkin;	}

        if (mainMenuGUI != null)
        {
            gMainSkinFeb = mainMenuGUI.gMainSkinFeb;
        }
    }
	
	
    // Use this for initialization
    void Start()
    {
        // Initialize has to come first because SetRectValues reads the controls slots and styles
        // that it sets up.
        Initialize();
        Reset();

        // Width chooses the amplifier. For example, at 1920x1080 the amplifier is 2 and the offset
        // is 10, giving titles 36*2-10 = 62 and labels 20*2-10 = 30.
        if (Screen.width > 1500)
        {
            fontamplifier = 2;
            fontoffset = 10;
        }
        else
        {
            fontamplifier = 1;
            fontoffset = 0;
        }

        // The height test overrides the offset chosen above. For example, at 1280x720 the
        // amplifier stays 1 but the offset becomes 10, so titles are 26 and labels 10; at 1280x600
        // the offset is 0, giving 36 and 20.
        if (Screen.height > 650)
        {
            fontoffset = 10;
        }
        else
        {
            fontoffset = 0;
        }
        // Every time this screen starts, the profile's dino is reset to RHAMPHORYNCHUS and
        // currDino is loaded from it.
        PlayerProfile.profile.playerDino = DINOS.RHAMPHORYNCHUS;
        PlayerProfile.profile.GetDinoProfile(PlayerProfile.profile.playerDino, ref currDino);

        // Icon k (DINO_ICON_1 to DINO_ICON_4) stands for the DINOS value RHAMPHORYNCHUS + (k - 1),
        // and the same mapping is used for clicks in OnGUI.
        int tempint = (int)DINOS.RHAMPHORYNCHUS;
        for (int dinoIconCounter = (int)ControlsEnum.DINO_ICON_1; dinoIconCounter <= (int)ControlsEnum.DINO_ICON_4; dinoIconCounter++)
        {
            if (currDino.dinoType == (DINOS)tempint)
            {
                // If a selected or plain icon style is missing from the skin, the icon keeps the
                // style it got in Initialize.
                if (dinoIconSelected[tempint] != null)
                {
                    controls[dinoIconCounter].style = dinoIconSelected[tempint];
                }
            }
            else if (dinoIcon[tempint] != null)
            {
                controls[dinoIconCounter].style = dinoIcon[tempint];
            }
            tempint++;
        }




        // Dot counts are worked out here from the freshly loaded currDino.
        CalculateDots();

        // The library's maximum values replace the defaults (60, 10, 80) only when DinoLibrary
        // reports that it is initialized.
        if (DinoLibrary.IsInitialized())
        {
            maxSpeed = DinoLibrary.dl.maxSpeed;
            maxAcceleration = DinoLibrary.dl.maxAcceleration;
            maxAgility = DinoLibrary.dl.maxAgility;
        }
    }

    /// <summary>
    /// Loads a TextAsset from Resources under the class's type name. Each element that has
    /// attributes and whose name parses as a ControlsEnum value passes the reader to that control's
    /// own ReadFromXML. Elements without attributes, such as the Control root, are skipped.
    /// </summary>
    void ReadFromXML()
    {
        string classname = this.GetType().ToString();
        TextAsset ta = (TextAsset)Resources.Load(classname, typeof(TextAsset));
        if (ta != null)
        {
            Debug.Log(" reading " + classname);
            StringReader st = new StringReader(ta.ToString());
            XmlTextReader xmlReader = new XmlTextReader(st);
            // With a null resolver, the reader does not fetch external resources that the XML
            // refers to.
            xmlReader.XmlResolver = null;
            if (!xmlReader.EOF)
            {
                while (xmlReader.Read())
                {
                    if (xmlReader.NodeType == XmlNodeType.Element)
                    {
                        Debug.Log(xmlReader.Name + "  " + xmlReader.Value);
                        if (xmlReader.HasAttributes)
                        {
                            ControlsEnum tempControlType = ControlsEnum.BACKGROUND;
                            try
                            {
                                // Enum.Parse throws on an element name that is not a ControlsEnum
                                // value. The catch logs the message and moves on, so one unknown
                                // element does not stop the rest from loading.
                                tempControlType = (ControlsEnum)(System.Enum.Parse(typeof(ControlsEnum), xmlReader.Name));
                                controls[(int)tempControlType].ReadFromXML(ref xmlReader);
                            }
                            catch (System.Exception ex)
                            {
                                Debug.Log(ex.Message);
                                continue;
                            }

                        }

                    }
                }
            }
            Debug.Log(" finished reading " + classname);
        }
        updateFromXML = false;
    }

    /// <summary>
    /// Writes the layout only when the file already exists. The relative path is resolved against
    /// the process working directory. The output is a Control root with one child element per
    /// ControlsEnum entry (CONTROLS_COUNT excluded), each filled by that control's WriteToXML, and
    /// it overwrites the existing file.
    /// </summary>
    void CheckXMLUpdate()
    {
        if (updateXML)
        {
            string path = ".\\Assets\\Resources\\";
            string filename = this.GetType().ToString() + ".xml";

            if (File.Exists(path + filename))
            {
                XmlTextWriter xmlWriter = new XmlTextWriter(path + filename, null);
                xmlWriter.Formatting = Formatting.Indented;
                xmlWriter.WriteStartDocument();

                xmlWriter.WriteStartElement("Control");
                for (int counter = 0; counter < controls.Length; counter++)
                {
                    xmlWriter.WriteStartElement(((ControlsEnum)counter).ToString());
                    controls[counter].WriteToXML(ref xmlWriter);
                    xmlWriter.WriteEndElement();
                }
                xmlWriter.WriteEndElement();

                xmlWriter.WriteEndDocument();
                xmlWriter.Close();
                Debug.Log(filename + " updated");
            }
            else
            {
                Debug.Log(filename + " notFound");
            }
            updateXML = false;
        }
    }

    /// <summary>
    /// Tab and Right Arrow move focus forward and Left Arrow moves it back, both wrapping. For
    /// example, with maxIndex 5, pressing Tab at 4 gives 0, and pressing Left at 0 gives 4. Every
    /// control is then updated, with the focus-aware overload used for controls whose focusIndex is
    /// above -1.
    /// </summary>
    void CheckKeyboardFocusAndUpdate()
    {
        if(Input.GetKeyDown(KeyCode.Tab) || Input.GetKeyDown(KeyCode.RightArrow))
        {
            currIndex++;
            if(currIndex >= maxIndex)
            {   currIndex = 0;        }
        }
        else if(Input.GetKeyDown(KeyCode.LeftArrow))
        {
            currIndex--;
            if(currIndex < 0)
            {   currIndex = maxIndex - 1;        }
        }
        
        if(controls != null)
        {
            // This loop assumes every controls slot is non-null, which Initialize ensures.
            for (int counter = 0; counter < controls.Length; counter++)
            {
				if(controls[counter].focusIndex > -1)
                {	controls[counter].Update(currIndex,true);    }
                else
                {   controls[counter].Update(); }
            }
        }
        ControlBase.UpdateSelectedControl();
    }
    
    // Update is called once per frame
    void Update()
    {

        if (currDino == null)
        {
            PlayerProfile.profile.GetNextDinoProfile(GAME_MODE.DINO_FLIGHT, ref currDino);
            CalculateDots();
        }
       
        CheckKeyboardFocusAndUpdate();
        // Re-arming this once per frame means that, however many times OnGUI runs in between, an
        // icon click changes the dino at most once per Update.
        getNextDino = true;
    }

    /// <summary>
    /// The profile shown and edited on screen. It is refilled by GetDinoProfile or
    /// GetNextDinoProfile through ref.
    /// </summary>
    PlayerDinoProfile currDino;
    GUIStyle currAccessory;
    /// <summary>
    /// Time of the last dino icon click, or of enabling. The debounced buttons in OnGUI ignore
    /// clicks until 0.3 s of real time have passed since this value.
    /// </summary>
    public float waitTime;
    

    float maxSpeed = 60;
    float maxAcceleration = 10;
    float maxAgility = 80;

    /// <summary>
    /// Does nothing unless both currDino and DinoLibrary.dl exist. When DinopenInterfacer is
    /// integrated, the dot counts and accessory id come from the first AssetsData entry whose id
    /// equals the dino type; otherwise they come from the dino profile's star values. OnGUI later
    /// reassigns the three dot counts by dino type whenever DinoLibrary.dl is non-null.
    /// </summary>
    private void CalculateDots()
    {
        
        if (currDino != null && DinoLibrary.dl != null)
        {
            int accessoryID = -1;
            if (DinopenInterfacer.IsIntegrated)
            {
                AssetsData[] assetData = ApplicationManager.appMng.dinoPenInterface.DinoData;
                int counter = 0;
                // This is a linear search. If no entry matches, counter ends equal to Length, so
                // the dot counts keep their previous values and currAccessory stays null.
                for (counter = 0; counter < assetData.Length; counter++)
                {
                    if (assetData[counter].id == (int)currDino.dinoType)
                    {
                        break;
                    }
                }
                currAccessory = null;
                if (counter < assetData.Length)
                {
                    speedDots = assetData[counter].Speed;
                    accelerationDots = assetData[counter].Acceleration;
                    AgilityDots = assetData[counter].Agility;
                    accessoryID = assetData[counter].accesoryID;
                }
            }
            else
            {
                if (currDino != null)
                {
                    speedDots = currDino.SpeedStars;
                    accelerationDots = currDino.AccelerationStars;
                    AgilityDots = currDino.agilityStars;
                }
            }
            // An id of -1 (no entry found, or not integrated) or one beyond the list leaves
            // currAccessory unchanged from the reset above; in the non-integrated path that is its
            // previous value.
            if (accessoryID != -1 && accessoryID < accessories.Count)
            {
                currAccessory = accessories[accessoryID];
            }
        }
       
    }

public int dinoCount=3;
    GUIStyle VelriNor_Select_Style = new GUIStyle();
    GUIStyle Leena_Select_Style = new GUIStyle();
    GUIStyle QUETZALCOATLUS_Style = new GUIStyle();
    GUIStyle PTERODACTYL_Style = new GUIStyle();
    GUIStyle ORNITHOCHEIRUS_Style = new GUIStyle();
    GUIStyle RHAMPHORYNCHUS_Style = new GUIStyle();
    GUIStyle lockedDino_Style = new GUIStyle();
    GUIStyle QUETZALCOATLUS_LOCKED_Style = new GUIStyle();
    GUIStyle PTERODACTYL_LOCKED_Style = new GUIStyle();
    GUIStyle ORNITHOCHEIRUS_LOCKED_Style = new GUIStyle();
    GUIStyle RHAMPHORYNCHUS_LOCKED_Style = new GUIStyle();

    GUIStyle DINOFRAME_Style = new GUIStyle();
    /// <summary>
    /// Indexed by accessory id. Gaps between ids are null entries.
    /// </summary>
    List<GUIStyle> accessories = new List<GUIStyle>();
    GUIStyle accessoryBG = new GUIStyle();
    /// <summary>
    /// Indexed by (int)DINOS, using the full-size and locked artwork and the small icons filled in
    /// Initialize.
    /// </summary>
    GUIStyle[] dinoBigSelected = new GUIStyle[15];
    GUIStyle[] dinoBigLocked = new GUIStyle[15];
    GUIStyle[] dinoIcon = new GUIStyle[15];
    GUIStyle[] dinoIconSelected = new GUIStyle[15];

    /// <summary>
    /// Cleared by the first dino icon click handled in OnGUI and set again by Update, so repeated
    /// OnGUI events within one frame cannot reload the profile twice.
    /// </summary>
    bool getNextDino = true;

    Rect tmpLockRect = new Rect();

    /// <summary>
    /// Number of filled dots drawn per stat row. Start/CalculateDots and the per-type table in
    /// OnGUI overwrite these values.
    /// </summary>
    int speedDots = 3;
    int accelerationDots = 2;
    int AgilityDots = 3;

    float speedSliderValue = 10f;
    float accelerationSliderValue = 10f;
    float agilitySliderValue = 10f;

    /// <summary>
    /// Draw order matters: later calls paint over earlier ones, so the background comes first and
    /// the brightness overlay last. Button handling is interleaved with drawing because each
    /// DisplayButtonStyle call both draws and reports a click.
    /// </summary>
    private void OnGUI()
    {
        if (!showGUI)
        { return; }
		if(gMainSkinFeb != null)
		{	GUI.skin = gMainSkinFeb;}
        
        GUI.Box(controls[(int)ControlsEnum.BACKGROUND].rect, string.Empty, controls[(int)ControlsEnum.BACKGROUND].style);
        GUI.Box(controls[(int)ControlsEnum.BACKGROUND_OVERLAY].rect, string.Empty, controls[(int)ControlsEnum.BACKGROUND_OVERLAY].style);

        

        // Language codes 1 and 17 get the localised_ fonts and 36 gets the Thai_ fonts, all
        // resized with the scale from Start. Because the styles are shared objects, fonts and
        // sizes set here persist into later frames.
        if(LanguageSelection.getlanguage() == 1 || LanguageSelection.getlanguage() == 17) {
            controls[(int)ControlsEnum.LABLE_CHARACTER_TITLE].style.font = fonttest.localised_fontlarge;
            controls[(int)ControlsEnum.LABLE_DINO_TITLE].style.font = fonttest.localised_fontlarge;
            
            controls[(int)ControlsEnum.LABLE_SPEED].style.font = fonttest.localised_fontsmall;
        controls[(int)ControlsEnum.LABLE_ACCELERATION].style.font = fonttest.localised_fontsmall;
        controls[(int)ControlsEnum.LABLE_AGILITY].style.font = fonttest.localised_fontsmall;
        controls[(int)ControlsEnum.LABEL_UNLOCK_INFO].style.font = fonttest.localised_fontsmall;

            // For example, with amplifier 2 and offset 10 the titles become 62 and the labels 30.
            controls[(int)ControlsEnum.LABLE_CHARACTER_TITLE].style.fontSize = 36 * fontamplifier - fontoffset;
        controls[(int)ControlsEnum.LABLE_DINO_TITLE].style.fontSize = 36 * fontamplifier - fontoffset;
            controls[(int)ControlsEnum.LABLE_SPEED].style.fontSize = 20 * fontamplifier - fontoffset;
            controls[(int)ControlsEnum.LABLE_ACCELERATION].style.fontSize = 20 * fontamplifier - fontoffset;
            controls[(int)ControlsEnum.LABLE_AGILITY].style.fontSize = 20 * fontamplifier - fontoffset;
       controls[(int)ControlsEnum.LABEL_UNLOCK_INFO].style.fontSize = 20 * fontamplifier - fontoffset;
        } 
        
        else if (LanguageSelection.getlanguage() == 36) {
            controls[(int)ControlsEnum.LABLE_CHARACTER_TITLE].style.font = fonttest.Thai_Largefont;
            controls[(int)ControlsEnum.LABLE_DINO_TITLE].style.font = fonttest.Thai_Largefont;
            
            controls[(int)ControlsEnum.LABLE_SPEED].style.font = fonttest.Thai_SmallFont;
            controls[(int)ControlsEnum.LABLE_ACCELERATION].style.font = fonttest.Thai_SmallFont;
            controls[(int)ControlsEnum.LABLE_AGILITY].style.font = fonttest.Thai_SmallFont;
            controls[(int)ControlsEnum.LABEL_UNLOCK_INFO].style.font = fonttest.Thai_SmallFont;

            controls[(int)ControlsEnum.LABLE_CHARACTER_TITLE].style.fontSize = 36 * fontamplifier - fontoffset;
            controls[(int)ControlsEnum.LABLE_DINO_TITLE].style.fontSize = 36 * fontamplifier - fontoffset;
            controls[(int)ControlsEnum.LABLE_SPEED].style.fontSize = 20 * fontamplifier - fontoffset;
            controls[(int)ControlsEnum.LABLE_ACCELERATION].style.fontSize = 20 * fontamplifier - fontoffset;
            controls[(int)ControlsEnum.LABLE_AGILITY].style.fontSize = 20 * fontamplifier - fontoffset;
            controls[(int)ControlsEnum.LABEL_UNLOCK_INFO].style.fontSize = 20 * fontamplifier - fontoffset;
        }
        
        else {
            // Outside those language codes, title sizes are only recomputed when
            // ApplicationManager.isinSOCO is true. In every other case fontSize stays at whatever
            // the style last held.
            if (ApplicationManager.isinSOCO)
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

       
        // The selected look is swapped in only for this draw call and the original is restored at
        // 808, so the stored style always stays the unselected one.
        GUIStyle tempBackButtonStyle = controls[(int)ControlsEnum.BUTTON_MAX].style;
        


        if (PlayerProfile.profile.playerAvatar == CHARACTERS.MAX)
        {
            controls[(int)ControlsEnum.BUTTON_MAX].style = VelriNor_Select_Style;
        }
        // The click only counts once 0.3 s have passed since waitTime, which suppresses clicks
        // right after enabling or after a dino icon click.
        if (controls[(int)ControlsEnum.BUTTON_MAX].DisplayButtonStyle()
            && waitTime + 0.3f < Time.realtimeSinceStartup)
        {
            MainMenuGUI_02.mainMenu.PlayButtonClick(MainMenuGUI_02.ButtonSoundType.ButtonSound_Select);
            currIndex = controls[(int)ControlsEnum.BUTTON_MAX].focusIndex;
            PlayerProfile.profile.playerAvatar = CHARACTERS.MAX;
            // Records the chosen avatar's vertical position in BOX_AVATAR_SELECT, in both its
            // ratio and its pixel rect.
            controls[(int)ControlsEnum.BOX_AVATAR_SELECT].rectRatio.y = controls[(int)ControlsEnum.BUTTON_MAX].rectRatio.y;
            controls[(int)ControlsEnum.BOX_AVATAR_SELECT].rect.y = controls[(int)ControlsEnum.BUTTON_MAX].rect.y;
        }
        
        // The original style is restored even when no click happened.
        controls[(int)ControlsEnum.BUTTON_MAX].style = tempBackButtonStyle;


        GUIStyle tempLeenaButtonStyle = controls[(int)ControlsEnum.BUTTON_LEENA].style;
        
        if (PlayerProfile.profile.playerAvatar == CHARACTERS.LEENA)
        {
            controls[(int)ControlsEnum.BUTTON_LEENA].style = Leena_Select_Style;
        }
        if (controls[(int)ControlsEnum.BUTTON_LEENA].DisplayButtonStyle()
            && waitTime + 0.3f < Time.realtimeSinceStartup)
        {
            MainMenuGUI_02.mainMenu.PlayButtonClick(MainMenuGUI_02.ButtonSoundType.ButtonSound_Select);
            currIndex = controls[(int)ControlsEnum.BUTTON_LEENA].focusIndex;
            PlayerProfile.profile.playerAvatar = CHARACTERS.LEENA;
            controls[(int)ControlsEnum.BOX_AVATAR_SELECT].rectRatio.y = controls[(int)ControlsEnum.BUTTON_LEENA].rectRatio.y;
            controls[(int)ControlsEnum.BOX_AVATAR_SELECT].rect.y = controls[(int)ControlsEnum.BUTTON_LEENA].rect.y;
        }
        
        controls[(int)ControlsEnum.BUTTON_LEENA].style = tempLeenaButtonStyle;



        


        GUI.Box(controls[(int)ControlsEnum.DINOFRAME].rect, string.Empty, DINOFRAME_Style);
        
        // The picture is drawn only when the profile has base info. Locked dinos use the locked
        // artwork, indexed by their DINOS value.
        if (currDino != null && currDino.baseDinoInfo != null)
        {
            if (!currDino.locked)
            {
                GUI.Box(controls[(int)ControlsEnum.PICTURE_DINO].rect, string.Empty, dinoBigSelected[(int)currDino.dinoType]);
                
            }
            else
            {
                GUI.Box(controls[(int)ControlsEnum.PICTURE_DINO].rect, string.Empty, dinoBigLocked[(int)currDino.dinoType]);
                
            }
            // Draws three background rows of five cells each, moving SLIDER_SPEED's rect right by
            // 3 percent of the screen width per cell and down by GetPercentYvalue(4) per row. The
            // saved rect is restored at 879 so that later drawing starts from the original spot.
            Rect tempSlider = controls[(int)ControlsEnum.SLIDER_SPEED].rect;
            Rect tempbg1 = controls[(int)ControlsEnum.DOTS_BG1].rect;
            Rect tempbg2 = controls[(int)ControlsEnum.DOTS_BG2].rect;
            for (int counter = 0; counter < 5; counter++)
            {
                // Rows use the DOTS_BG, DOTS_BG2 and DOTS_BG1 styles in that order, from top to
                // bottom.
                GUI.Box(controls[(int)ControlsEnum.SLIDER_SPEED].rect, string.Empty, controls[(int)ControlsEnum.DOTS_BG].style);
                controls[(int)ControlsEnum.SLIDER_SPEED].rect.x += ControlBase.GetPrecentofXcreen(3);
            }


            
            controls[(int)ControlsEnum.SLIDER_SPEED].rect.y += ControlBase.GetPercentYvalue(4);
            controls[(int)ControlsEnum.SLIDER_SPEED].rect.x = tempSlider.x;


            for (int counter = 0; counter < 5; counter++)
            {
                GUI.Box(controls[(int)ControlsEnum.SLIDER_SPEED].rect, string.Empty, controls[(int)ControlsEnum.DOTS_BG2].style);
                controls[(int)ControlsEnum.SLIDER_SPEED].rect.x += ControlBase.GetPrecentofXcreen(3);
            }
            
            controls[(int)ControlsEnum.SLIDER_SPEED].rect.y += ControlBase.GetPercentYvalue(4);
            controls[(int)ControlsEnum.SLIDER_SPEED].rect.x = tempSlider.x;
            for (int counter = 0; counter < 5; counter++)
            {
                GUI.Box(controls[(int)ControlsEnum.SLIDER_SPEED].rect, string.Empty, controls[(int)ControlsEnum.DOTS_BG1].style);
                controls[(int)ControlsEnum.SLIDER_SPEED].rect.x += ControlBase.GetPrecentofXcreen(3);
            }
            controls[(int)ControlsEnum.SLIDER_SPEED].rect.y += ControlBase.GetPercentYvalue(4);
    
            controls[(int)ControlsEnum.DOTS_BG2].rect.x = tempSlider.x;
            controls[(int)ControlsEnum.SLIDER_SPEED].rect = tempSlider;
        }

        // When the library exists, the dot counts are fixed per dino type on every OnGUI pass,
        // replacing anything CalculateDots set. A locked dino of the three higher tiers also shows
        // its points requirement in LABEL_UNLOCK_INFO.
        if (DinoLibrary.dl != null)
        {
            switch (currDino.dinoType)
            {
                case DINOS.RHAMPHORYNCHUS:
                    {
                        speedDots = 1;
                        accelerationDots = 1;
                        AgilityDots = 1;
                        break;
                    }
                case DINOS.ORNITHOCHEIRUS:
                    {
                        speedDots = 2;
                        accelerationDots = 2;
                        AgilityDots = 1;
                        // The lock state is read from the profile's dinos array for this type, not
                        // from currDino.
                        if (PlayerProfile.profile.dinos[(int)currDino.dinoType].locked)
                        {
                            GUI.Label(controls[(int)ControlsEnum.LABEL_UNLOCK_INFO].rect, "Need 5000 Points to unlock", controls[(int)ControlsEnum.LABEL_UNLOCK_INFO].style);
                        }
                        break;
                    }
                case DINOS.PTERODACTYL:
                    {
                        speedDots = 3;
                        accelerationDots = 3;
                        AgilityDots = 2;
                        if (PlayerProfile.profile.dinos[(int)currDino.dinoType].locked)
                        {
                            GUI.Label(controls[(int)ControlsEnum.LABEL_UNLOCK_INFO].rect, "Need 15000 Points to unlock", controls[(int)ControlsEnum.LABEL_UNLOCK_INFO].style);
                        }
             
                        break;
                    }
                case DINOS.QUETZALCOATLUS:
                    {
                        speedDots = 3;
                        accelerationDots = 4;
                        AgilityDots = 4;
                        if (PlayerProfile.profile.dinos[(int)currDino.dinoType].locked)
                        {
                            GUI.Label(controls[(int)ControlsEnum.LABEL_UNLOCK_INFO].rect, "Need 30000 Points to unlock", controls[(int)ControlsEnum.LABEL_UNLOCK_INFO].style);
                        }
                        break;
                    }
            }


 
            // Despite its name, gap holds each row's starting x. Dots are drawn 3 percent of the
            // screen width apart and x is then restored. For example, with speedDots 3 the speed
            // row draws at x, x+3% and x+6%, then snaps back to x.
            float gap = controls[(int)ControlsEnum.SLIDER_SPEED].rect.x*1.0f;
            for (int counter = 0; counter < speedDots; counter++)
            {
                GUI.Box(controls[(int)ControlsEnum.SLIDER_SPEED].rect, string.Empty, controls[(int)ControlsEnum.SLIDER_SPEED].style);
                controls[(int)ControlsEnum.SLIDER_SPEED].rect.x += ControlBase.GetPrecentofXcreen(3);
            }
            controls[(int)ControlsEnum.SLIDER_SPEED].rect.x = gap;

            gap = controls[(int)ControlsEnum.SLIDER_ACCELERATION].rect.x*1.0f;
            for (int counter = 0; counter < accelerationDots; counter++)
            {
                GUI.Box(controls[(int)ControlsEnum.SLIDER_ACCELERATION].rect, string.Empty, controls[(int)ControlsEnum.SLIDER_ACCELERATION].style);
                controls[(int)ControlsEnum.SLIDER_ACCELERATION].rect.x += ControlBase.GetPrecentofXcreen(3);
            }
            controls[(int)ControlsEnum.SLIDER_ACCELERATION].rect.x = gap;

            gap = controls[(int)ControlsEnum.SLIDER_AGILITY].rect.x * 1.0f;
            for (int counter = 0; counter < AgilityDots; counter++)
            {
                GUI.Box(controls[(int)ControlsEnum.SLIDER_AGILITY].rect, string.Empty, controls[(int)ControlsEnum.SLIDER_AGILITY].style);
                controls[(int)ControlsEnum.SLIDER_AGILITY].rect.x += ControlBase.GetPrecentofXcreen(3);
            }
            controls[(int)ControlsEnum.SLIDER_AGILITY].rect.x = gap;

           
        }

        // iconDinoType advances in step with controlID, so DINO_ICON_1 selects RHAMPHORYNCHUS and
        // each later icon selects the next DINOS value, matching the styles assigned in Start.
        int iconDinoType = (int)DINOS.RHAMPHORYNCHUS;
        for (int controlID = (int)ControlsEnum.DINO_ICON_1; controlID <= (int)ControlsEnum.DINO_ICON_4; controlID++)
        {
           
            if (controls[controlID].DisplayButtonStyle()
           && waitTime + 0.3f < Time.realtimeSinceStartup)
            {
                MainMenuGUI_02.mainMenu.PlayButtonClick(MainMenuGUI_02.ButtonSoundType.ButtonSound_Scroll);
                currIndex = controls[controlID].focusIndex;
                // Only the first icon click after each Update reloads the profile. currIndex and
                // waitTime are updated on every accepted click.
                if (getNextDino)
                {
                    PlayerProfile.profile.GetDinoProfile((DINOS)iconDinoType, ref currDino);
                    CalculateDots();
                    // A locked dino can be viewed but does not become the profile's playerDino.
                    // playerDino keeps its previous value, and the Next button stays unresponsive
                    // while currDino is locked.
                    if (!currDino.locked)
                    {
                        PlayerProfile.profile.playerDino = currDino.dinoType;
                    }
                    getNextDino = false;
                    int tempint = (int)DINOS.RHAMPHORYNCHUS;
                    for (int dinoIconCounter = (int)ControlsEnum.DINO_ICON_1; dinoIconCounter <= (int)ControlsEnum.DINO_ICON_4; dinoIconCounter++)
                    {
                        if (currDino.dinoType == (DINOS)tempint)
                        {
                            // The whole icon strip is restyled, highlighting only the icon for
                            // currDino's type.
                            controls[dinoIconCounter].style = dinoIconSelected[tempint];
                        }
                        else
                        {
                            controls[dinoIconCounter].style = dinoIcon[tempint];
                        }
                        tempint++;
                    }
                }
                // Refreshing waitTime holds off every debounced button for 0.3 s, so a quick
                // double click on an icon is not repeated and does not reach another button.
                waitTime = Time.realtimeSinceStartup;
            }
            iconDinoType++;
        }
        // jobDoneDel is notified before playerDino is reset to ORNITHOCHEIRUS, so the listener
        // sees the value as it was before the reset.
        if (controls[(int)ControlsEnum.BUTTON_BACK].DisplayButtonStyle()
            && waitTime + 0.3f < Time.realtimeSinceStartup)
        {
            MainMenuGUI_02.mainMenu.PlayButtonClick(MainMenuGUI_02.ButtonSoundType.ButtonSound_Click);
            currIndex = controls[(int)ControlsEnum.BUTTON_BACK].focusIndex;
            if (jobDoneDel != null)
            { jobDoneDel(this, GUI_RESULT.BACK); }
            PlayerProfile.profile.playerDino = DINOS.ORNITHOCHEIRUS;
        }
        
        // Next responds only when currDino exists and is unlocked. After reporting SUCCESS it logs
        // one analytics event for the avatar and one for the dino stored in the profile.
        if ( currDino != null && !currDino.locked && controls[(int)ControlsEnum.BUTTON_NEXT].DisplayButtonStyle()
            && waitTime + 0.3f < Time.realtimeSinceStartup)
        {
            MainMenuGUI_02.mainMenu.PlayButtonClick(MainMenuGUI_02.ButtonSoundType.ButtonSound_Click);
            currIndex = controls[(int)ControlsEnum.BUTTON_NEXT].focusIndex;
            if (jobDoneDel != null)
            { jobDoneDel(this, GUI_RESULT.SUCCESS); }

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
                case DINOS.ORNITHOCHEIRUS:
                    ApplicationManager.AnalyticEventCalled(EVENT_ID.ORNITHOCHEIRUS_SELECT);
                    break;
                case DINOS.PTERODACTYL:
                    ApplicationManager.AnalyticEventCalled(EVENT_ID.PTERODACTYL_SELECT);
                    break;
                case DINOS.RHAMPHORYNCHUS:
                    ApplicationManager.AnalyticEventCalled(EVENT_ID.RHAMPHORYNCHUS_SELECT);
                    break;
                case DINOS.QUETZALCOATLUS:
                    ApplicationManager.AnalyticEventCalled(EVENT_ID.QUETZALCOATLUS_SELECT);
                    break;
            }
        }
		
		// The full-screen buttons are not gated by waitTime, so they respond immediately.
		if(!Screen.fullScreen)
		{
			{	
				if(controls[(int)ControlsEnum.FULL_SCREEN].DisplayButtonStyle() && ApplicationManager.appMng != null)
				{	ApplicationManager.appMng.ToggleFullScreen();	}
			}
		}
		else
		{
			{	
				if(controls[(int)ControlsEnum.FULL_SCREEN_MIN].DisplayButtonStyle() && ApplicationManager.appMng != null)
				{	ApplicationManager.appMng.ToggleFullScreen();	}
			}
		}
		
		// Dims the whole screen by drawing a black texture with alpha 1 - brightness. For example,
		// a brightness of 0.8 gives an alpha of 0.2, and a brightness of 1 makes the overlay fully
		// transparent.
		if(ApplicationManager.appMng != null && ApplicationManager.appMng.blackTexture != null)
        {
            {
                GUI.color = new Color(0, 0, 0, 1 - ApplicationManager.appMng.brightness);
                GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), ApplicationManager.appMng.blackTexture);
            }
        }
	}
	
	
	/// <summary>
	/// Resetting waitTime here means clicks on the debounced buttons are ignored for the first 0.3
	/// s after the screen becomes active again.
	/// </summary>
	public void OnEnable()
	{
		this.enabled = true;
        waitTime = Time.realtimeSinceStartup;
    }
}
