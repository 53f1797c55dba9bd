/*
 * Runs a selection screen where the player picks one of two avatars and one of four dinosaurs,
 * then reports the result to its owner. Awake fills the `controls` array through Reset, binds
 * named skin styles through Initialize and lays out rects through SetRectValues. Start loads the
 * current dinosaur profile and picks the icon styles. Update moves keyboard focus, ticks every
 * control and handles the XML layout flags. OnGUI draws everything, writes the choices into
 * PlayerProfile.profile and reports BACK or SUCCESS through jobDoneDel. All of these methods share
 * the enum-indexed `controls` array, `currDino`, `currIndex` and the `waitTime` click delay, and
 * Reset must run before Initialize because Initialize dereferences every entry.
 */
using UnityEngine;
using System;
using System.IO;
using System.Xml;
using System.Text;
using System.Collections.Generic;

/// <summary>
/// With this attribute Unity also runs the component's callbacks in the editor, so the inspector
/// flags updateFromXML and updateXML can take effect outside play mode.
/// </summary>
[ExecuteInEditMode]
public class SelectAvatarAndDino_DC : childGUIBase {
    /// <summary>
    /// Replaced in Awake by the sibling MainMenuGUI_02's charAndDinoSkin when that component is
    /// present.
    /// </summary>
    public GUISkin gSkin;
    /// <summary>
    /// Every named style lookup in Initialize reads from this skin, and OnGUI sets it as GUI.skin.
    /// If it is null, each control keeps whatever style OnReset gave it.
    /// </summary>
    public GUISkin gMainSkinFeb;
    private GUIStyle backGroundStyle = new GUIStyle();

    public Texture2D backdrop;
    /// <summary>
    /// currIndex is the focus index currently highlighted. maxIndex is one past the last focus
    /// index that Initialize hands out, so keyboard navigation wraps within 0..maxIndex-1.
    /// </summary>
    int currIndex = 0;
    int maxIndex = 0;

    public Texture2D maxImageUI;
    public Texture2D leenaImageUI;

    /// <summary>
    /// Font sizes in OnGUI are computed as base * fontamplifier - fontoffset. Start sets both
    /// values from the screen size.
    /// </summary>
    int fontamplifier = 2;
    int fontoffset = 0;

    /// <summary>
    /// Each value is an index into `controls`, and its name is used both as the control's name in
    /// OnReset and as the XML element name. Renaming a value breaks matching against existing XML,
    /// and CONTROLS_COUNT must stay last because it sizes the array.
    /// </summary>
    private enum ControlsEnum
    {
        BACKGROUND = 0,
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

        /// <summary>
        /// These four values must stay contiguous and in this order. Several loops walk
        /// DINO_ICON_1..DINO_ICON_4 and pair icon k with the DINOS value k-1.
        /// </summary>
        DINO_ICON_1,
        DINO_ICON_2,
        DINO_ICON_3,
        DINO_ICON_4,


        LABEL_UNLOCK_INFO,

        CONTROLS_COUNT,
    };

    /// <summary>
    /// The array is public so Unity serializes it. Its slots can be null until Reset fills them.
    /// </summary>
    public ControlBase[] controls = new ControlBase[(int)ControlsEnum.CONTROLS_COUNT];

    bool showGUI = true;
    /// <summary>
    /// These are default maxima, replaced in Start by the DinoLibrary values when the library is
    /// initialized.
    /// </summary>
    private float maxSpeed = 60.0f;
    private float maxAcceleration = 10.0f;
    private float maxAgility = 80.0f;

    /// <summary>
    /// Swapped in temporarily while OnGUI draws the avatar button that matches
    /// PlayerProfile.profile.playerAvatar.
    /// </summary>
    GUIStyle VelriNor_Select_Style = new GUIStyle();
    GUIStyle Leena_Select_Style = new GUIStyle();

    GUIStyle GALLIMIMUS_Style = new GUIStyle();
    GUIStyle STEGOSAURUS_Style = new GUIStyle();
    GUIStyle BABY_TREX_Style = new GUIStyle();
    GUIStyle VELECIRAPTOR_Style = new GUIStyle();

    GUIStyle lockedDino_Style = new GUIStyle();

    GUIStyle GALLIMIMUS_LOCKED_Style = new GUIStyle();
    GUIStyle STEGOSAURUS_LOCKED_Style = new GUIStyle();
    GUIStyle BABY_TREX_LOCKED_Style = new GUIStyle();
    GUIStyle VELECIRAPTOR_LOCKED_Style = new GUIStyle();

    GUIStyle DINOFRAME_Style = new GUIStyle();

    List<GUIStyle> accessories = new List<GUIStyle>();
    GUIStyle accessoryBG = new GUIStyle();

    /// <summary>
    /// These arrays are indexed by (int)DINOS. Initialize fills only the four slots named in the
    /// skin, and every other slot stays null.
    /// </summary>
    GUIStyle[] dinoBigSelected = new GUIStyle[15];
    GUIStyle[] dinoBigLocked = new GUIStyle[15];
    GUIStyle[] dinoIcon = new GUIStyle[15];
    GUIStyle[] dinoIconSelected = new GUIStyle[15];


    /// <summary>
    /// OnGUI clears this after handling one icon click and Update sets it back, so at most one
    /// dinosaur switch happens per frame even though OnGUI runs several times per frame.
    /// </summary>
    private bool getNextDino = true;
    /// <summary>
    /// The profile shown on screen. It is null until Start or Update fetches one.
    /// </summary>
    private PlayerDinoProfile currDino;

    /// <summary>
    /// CalculateDots fills these from the profile's star counts, but OnGUI reassigns them from
    /// dinoType before drawing the filled dots.
    /// </summary>
    private int speedDots = 3;
    private int accelerationDots = 2;
    private int AgilityDots = 3;

    private float speedSliderValue = 10.0f;
    private float accelerationSliderValue = 10.0f;
    private float agilitySliderValue = 10.0f;
    private GUIStyle currAccessory;

    /// <summary>
    /// A click is accepted only when more than 0.3 seconds have passed since this time. It is reset
    /// in OnEnable and after each icon click.
    /// </summary>
    public float waitTime;

    public bool updateFromXML = false;
    public bool updateXML = false;
    public int startIndex = 0;
    public int dinoCount = 3;

    /// <summary>
    /// Initialize runs from both Awake and Start. A repeat call reassigns the same styles and
    /// overwrites the same accessory slots, so running it again does not pile up entries.
    /// </summary>
    void Initialize()
    {
        if (backdrop != null)
        {
            backGroundStyle.normal.background = backdrop;
        }

        // Each slot must already be non-null, which Reset guarantees. Each control is reset under
        // its enum name, and useRation is switched off.
        for (int i = 0; i < controls.Length; i++)
        {
            ControlsEnum ctrl = (ControlsEnum)i;
            controls[i].OnReset(ctrl.ToString());
            controls[i].useRation = false;
        }

        // Scans the character library for the MAX and LEENA display images and stops as soon as
        // both have been found.
        if (ApplicationManager.appMng != null)
        {
            CharacterInfo[] charInfo = ApplicationManager.appMng.characterLib.charInfo;

            for (int i = 0; i < charInfo.Length; i++)
            {
                if (charInfo[i].charType == CHARACTERS.MAX)
                    maxImageUI = charInfo[i].displayImageUI;
                else if (charInfo[i].charType == CHARACTERS.LEENA)
                    leenaImageUI = charInfo[i].displayImageUI;


                if (maxImageUI != null && leenaImageUI != null)
                    break;
            }
        }

        // The tests are separate ifs rather than else-ifs, so one style can feed several targets.
        // For example, Img_Vic_Big fills both the big unlocked picture and PICTURE_DINO. A name
        // missing from the skin leaves its target unchanged.
        if (gMainSkinFeb != null)
        {
            for (int i = 0; i < gMainSkinFeb.customStyles.Length; i++)
            {
                GUIStyle style = gMainSkinFeb.customStyles[i];

                if (style.name == "UI_BG_DC")
                    controls[(int)ControlsEnum.BACKGROUND].style = style;

                if (style.name == "UserSelection_Overlay")
                    controls[(int)ControlsEnum.BACKGROUND_OVERLAY].style = style;

                if (style.name == "Font_Choose_Hero")
                    controls[(int)ControlsEnum.LABLE_CHARACTER_TITLE].style = style;

                if (style.name == "Font_Choose_Dino")
                    controls[(int)ControlsEnum.LABLE_DINO_TITLE].style = style;

                if (style.name == "Img_Max")
                    controls[(int)ControlsEnum.BUTTON_MAX].style = style;

                if (style.name == "Img_Leena")
                    controls[(int)ControlsEnum.BUTTON_LEENA].style = style;

                if (style.name == "Img_MaxSelect")
                    VelriNor_Select_Style = style;

                if (style.name == "Img_LeenaSelect")
                    Leena_Select_Style = style;


                // Big pictures are stored by dinosaur type so that OnGUI can index them with
                // (int)currDino.dinoType.
                if (style.name == "Img_BTRex_Big")
                    dinoBigSelected[(int)DINOS.BABY_TREX] = style;

                if (style.name == "Img_Galli_Big")
                    dinoBigSelected[(int)DINOS.GALLIMIMUS] = style;

                if (style.name == "Img_Stg_Big")
                    dinoBigSelected[(int)DINOS.STEGOSAURUS] = style;
                if (style.name == "Img_Vic_Big")
                {
                    dinoBigSelected[(int)DINOS.VELECIRAPTOR] = style;
                    controls[(int)ControlsEnum.PICTURE_DINO].style = style;
                }


                if (style.name == "Img_BTrex_Big_Locked")
                    dinoBigLocked[(int)DINOS.BABY_TREX] = style;

                if (style.name == "Img_Galli_Big_Locked")
                    dinoBigLocked[(int)DINOS.GALLIMIMUS] = style;

                if (style.name == "Img_Stg_Big_Locked")
                    dinoBigLocked[(int)DINOS.STEGOSAURUS] = style;

                if (style.name == "Img_Vic_Big_Locked")
                    dinoBigLocked[(int)DINOS.VELECIRAPTOR] = style;



                if (style.name == "Img_BTrex_Small")
                    dinoIcon[(int)DINOS.BABY_TREX] = style;

                if (style.name == "Img_Galli_Small")
                    dinoIcon[(int)DINOS.GALLIMIMUS] = style;

                if (style.name == "Img_Stg_Small")
                    dinoIcon[(int)DINOS.STEGOSAURUS] = style;
                if (style.name == "Img_Vic_Small")
                    dinoIcon[(int)DINOS.VELECIRAPTOR] = style;


                // All four icon controls start with the same small image. Start and the icon click
                // handler then replace each one with its own per-type style.
                if (style.name == "Img_Vic_Small")
                    controls[(int)ControlsEnum.DINO_ICON_1].style = style;
                if (style.name == "Img_Vic_Small")
                    controls[(int)ControlsEnum.DINO_ICON_2].style = style;
                if (style.name == "Img_Vic_Small")
                    controls[(int)ControlsEnum.DINO_ICON_3].style = style;
                if (style.name == "Img_Vic_Small")
                    controls[(int)ControlsEnum.DINO_ICON_4].style = style;


                if (style.name == "Img_BTrex_Small_Select")
                    dinoIconSelected[(int)DINOS.BABY_TREX] = style;

                if (style.name == "Img_Galli_Small_Select")
                    dinoIconSelected[(int)DINOS.GALLIMIMUS] = style;

                if (style.name == "Img_Stg_Small_Select")
                    dinoIconSelected[(int)DINOS.STEGOSAURUS] = style;

                if (style.name == "Img_Vic_Small_Select")
                    dinoIconSelected[(int)DINOS.VELECIRAPTOR] = style;

                // These four labels receive the same GUIStyle instance, which is a reference. A
                // change made through one of them, such as the LowerLeft alignment in
                // SetRectValues or the font changes in OnGUI, therefore shows on all four.
                if (style.name == "Font_Ability")
                    controls[(int)ControlsEnum.LABLE_SPEED].style = style;
                if (style.name == "Font_Ability")
                    controls[(int)ControlsEnum.LABLE_ACCELERATION].style = style;
                if (style.name == "Font_Ability")
                    controls[(int)ControlsEnum.LABLE_AGILITY].style = style;

                if (style.name == "Font_Ability")
                    controls[(int)ControlsEnum.LABEL_UNLOCK_INFO].style = style;

                if (style.name == "Dot_Pink")
                    controls[(int)ControlsEnum.SLIDER_SPEED].style = style;

                if (style.name == "Dot_Orange")
                    controls[(int)ControlsEnum.SLIDER_ACCELERATION].style = style;

                if (style.name == "Dot_Blue")
                    controls[(int)ControlsEnum.SLIDER_AGILITY].style = style;

                if (style.name == "Pink_bg")
                    controls[(int)ControlsEnum.DOTS_BG].style = style;

                if (style.name == "otange_Bg")
                    controls[(int)ControlsEnum.DOTS_BG1].style = style;

                if (style.name == "Yellow_Bg")
                    controls[(int)ControlsEnum.DOTS_BG2].style = style;

                if (style.name == "accessoryFrame")
                    controls[(int)ControlsEnum.ACCESSORY_FRAME].style = style;

                // Contains is case-sensitive, so "accessoryFrame" does not match here. For
                // "Accessory_17" the remaining "17" is parsed, the list is padded with nulls up to
                // index 17, and the style is stored there. If the remainder is not numeric,
                // Convert.ToInt32 throws, and nothing in Initialize catches it.
                if (style.name.Contains("Accessory"))
                {
                    string intString = style.name.Replace("Accessory_", string.Empty);
                    int accIndex = Convert.ToInt32(intString);
                    while (accessories.Count <= accIndex)
                        accessories.Add(null);

                    accessories[accIndex] = style;
                }

                if (style.name == "Button_Back")
                    controls[(int)ControlsEnum.BUTTON_BACK].style = style;

                if (style.name == "Button_Next")
                    controls[(int)ControlsEnum.BUTTON_NEXT].style = style;

                if (style.name == "Button_FullScr_Max")
                    controls[(int)ControlsEnum.FULL_SCREEN].style = style;

                if (style.name == "Button_FullScr_Min")
                    controls[(int)ControlsEnum.FULL_SCREEN_MIN].style = style;

            }
        }

        // The focus order is Back 0, MAX 1, LEENA 2, next dino 3 and Next 4. That leaves maxIndex
        // at 5, and focus starts on the MAX button.
        int focusIndex = 0;
        controls[(int)ControlsEnum.BUTTON_BACK].focusIndex = focusIndex++;
        controls[(int)ControlsEnum.BUTTON_MAX].focusIndex = focusIndex++;
        controls[(int)ControlsEnum.BUTTON_LEENA].focusIndex = focusIndex++;
        controls[(int)ControlsEnum.BUTTON_NEXT_DINO].focusIndex = focusIndex++;
        controls[(int)ControlsEnum.BUTTON_NEXT].focusIndex = focusIndex++;
        maxIndex = focusIndex;

        currIndex = controls[(int)ControlsEnum.BUTTON_MAX].focusIndex;

        SetRectValues();

        showGUI = true;
    }

    /// <summary>
    /// Only empty slots are filled, so controls that were already serialized keep their settings.
    /// Awake calls this first, and Unity also calls it when the component is reset in the editor.
    /// </summary>
    void Reset()
    {
        for (int i = 0; i < controls.Length; i++)
        {
            if (controls[i] == null)
                controls[i] = new ControlBase();
        }
    }

    /// <summary>
    /// Screen.width and Screen.height are read only when this runs, in Awake and Initialize. A
    /// resolution change afterwards is not picked up until it runs again.
    /// </summary>
    void SetRectValues()
    {
        controls[(int)ControlsEnum.BACKGROUND].useRation = false;
        controls[(int)ControlsEnum.BACKGROUND].rect.x = 0;
        controls[(int)ControlsEnum.BACKGROUND].rect.y = 0;
        // The background is set in raw pixels to cover the whole screen, while the other controls
        // are placed through ControlBase's scaling helpers.
        controls[(int)ControlsEnum.BACKGROUND].rect.width = Screen.width;
        controls[(int)ControlsEnum.BACKGROUND].rect.height = Screen.height;

        controls[(int)ControlsEnum.LABLE_CHARACTER_TITLE].useRation = false;
        ControlBase.PropotinatemScale(ref controls[(int)ControlsEnum.LABLE_CHARACTER_TITLE], 21.0f, 10.5f, 190.0f, 85.0f);
        TextList.GetString(AppStrings.CHOOSE_HERO, ref controls[(int)ControlsEnum.LABLE_CHARACTER_TITLE].text);

        controls[(int)ControlsEnum.BUTTON_MAX].useRation = false;
        ControlBase.UniformScale(ref controls[(int)ControlsEnum.BUTTON_MAX], 20.0f, 23.0f);
        controls[(int)ControlsEnum.BUTTON_MAX].text = "MAX";

        controls[(int)ControlsEnum.BUTTON_LEENA].useRation = false;
        ControlBase.UniformScale(ref controls[(int)ControlsEnum.BUTTON_LEENA], 20.0f, 52.0f);
        controls[(int)ControlsEnum.BUTTON_LEENA].text = "LEENA";

        controls[(int)ControlsEnum.LABLE_DINO_TITLE].useRation = false;
        ControlBase.PropotinatemScale(ref controls[(int)ControlsEnum.LABLE_DINO_TITLE], 55.2f, 10.5f, 190.0f, 85.0f);
        TextList.GetString(AppStrings.CHOOSE_DINO, ref controls[(int)ControlsEnum.LABLE_DINO_TITLE].text);

        controls[(int)ControlsEnum.PICTURE_DINO].useRation = false;
        ControlBase.PropotinatemScale(ref controls[(int)ControlsEnum.PICTURE_DINO], 44.5f, 15.5f);
        controls[(int)ControlsEnum.PICTURE_DINO].text = "Image not found";

        controls[(int)ControlsEnum.LABLE_SPEED].useRation = false;
        ControlBase.PropotinatemScale(ref controls[(int)ControlsEnum.LABLE_SPEED], 46.1f, 53.5f, 53f, 20.5f);
        TextList.GetString(AppStrings.SPEED, ref controls[(int)ControlsEnum.LABLE_SPEED].text);

        controls[(int)ControlsEnum.LABLE_AGILITY].useRation = false;
        ControlBase.PropotinatemScale(ref controls[(int)ControlsEnum.LABLE_AGILITY], 46.1f, 57.5f, 53f, 20.5f);
        controls[(int)ControlsEnum.LABLE_AGILITY].style.alignment = TextAnchor.LowerLeft;
        TextList.GetString(AppStrings.AGILITY, ref controls[(int)ControlsEnum.LABLE_AGILITY].text);

        controls[(int)ControlsEnum.LABLE_ACCELERATION].useRation = false;
        ControlBase.PropotinatemScale(ref controls[(int)ControlsEnum.LABLE_ACCELERATION], 46.1f, 61.5f, 53f, 20.5f);
        TextList.GetString(AppStrings.ACCELERATION, ref controls[(int)ControlsEnum.LABLE_ACCELERATION].text);

        // Each slider control holds the position of the first dot in its row. OnGUI steps the rect
        // sideways to draw the remaining dots and then restores it.
        controls[(int)ControlsEnum.SLIDER_SPEED].useRation = false;
        ControlBase.UniformScale(ref controls[(int)ControlsEnum.SLIDER_SPEED], 60.0f, 53.5f);

        controls[(int)ControlsEnum.SLIDER_AGILITY].useRation = false;
        ControlBase.UniformScale(ref controls[(int)ControlsEnum.SLIDER_AGILITY], 60.0f, 57.5f);

        controls[(int)ControlsEnum.SLIDER_ACCELERATION].useRation = false;
        ControlBase.UniformScale(ref controls[(int)ControlsEnum.SLIDER_ACCELERATION], 60.0f, 61.1f);

        controls[(int)ControlsEnum.SLIDER_DOT_GAP].useRation = false;
        ControlBase.PropotinatemScale(ref controls[(int)ControlsEnum.SLIDER_DOT_GAP], 49.1f, 61.6f, 5.5f, 41.0f);

        controls[(int)ControlsEnum.BUTTON_BACK].useRation = false;
        ControlBase.UniformScale(ref controls[(int)ControlsEnum.BUTTON_BACK], 17.1f, 82.2f);
        controls[(int)ControlsEnum.BUTTON_BACK].text = "Back";

        controls[(int)ControlsEnum.BUTTON_NEXT].useRation = false;
        ControlBase.UniformScale(ref controls[(int)ControlsEnum.BUTTON_NEXT], 77.6f, 82.2f);
        TextList.GetString(AppStrings.NEXT, ref controls[(int)ControlsEnum.BUTTON_NEXT].text);

        controls[(int)ControlsEnum.DOTS_BG].useRation = false;
        ControlBase.PropotinatemScale(ref controls[(int)ControlsEnum.DOTS_BG], 60.0f, 53.5f);

        controls[(int)ControlsEnum.DOTS_BG1].useRation = false;
        ControlBase.PropotinatemScale(ref controls[(int)ControlsEnum.DOTS_BG1], 60.5f, 57.5f);

        controls[(int)ControlsEnum.DOTS_BG2].useRation = false;
        ControlBase.PropotinatemScale(ref controls[(int)ControlsEnum.DOTS_BG2], 60.5f, 61.1f);

        controls[(int)ControlsEnum.LABEL_UNLOCK_INFO].useRation = false;
        ControlBase.PropotinatemScale(ref controls[(int)ControlsEnum.LABEL_UNLOCK_INFO], 52.1f, 20.5f,328, 59f);

        // Unlike its neighbours, this control does not have useRation switched off again here.
        ControlBase.PropotinatemScale(ref controls[(int)ControlsEnum.BACKGROUND_OVERLAY], 11.2f, 1.0f);
        controls[(int)ControlsEnum.DINO_ICON_1].useRation = false;
        ControlBase.UniformScale(ref controls[(int)ControlsEnum.DINO_ICON_1], 49.1f, 71.2f);

        controls[(int)ControlsEnum.DINO_ICON_2].useRation = false;
        ControlBase.UniformScale(ref controls[(int)ControlsEnum.DINO_ICON_2], 57.1f, 71.2f);

        controls[(int)ControlsEnum.DINO_ICON_3].useRation = false;
        ControlBase.UniformScale(ref controls[(int)ControlsEnum.DINO_ICON_3], 65.4f, 71.2f);

        controls[(int)ControlsEnum.DINO_ICON_4].useRation = false;
        ControlBase.UniformScale(ref controls[(int)ControlsEnum.DINO_ICON_4], 73.5f, 71.2f);
    }

    //----------------------------------------------------
    void Awake()
    {
        // The order matters: Reset makes every slot non-null before Initialize dereferences them.
        // SetRectValues runs a second time after Initialize has already called it.
        MainMenuGUI_02 mainMenu = GetComponent<MainMenuGUI_02>();
        if (mainMenu != null)
            gSkin = mainMenu.charAndDinoSkin;

        if (mainMenu != null)
            gMainSkinFeb = mainMenu.gMainSkinFeb;

        Reset();
        Initialize();
        SetRectValues();
    }
    //----------------------------------------------------
    void Start()
    {
        Initialize();

        // For a 1920x1080 screen, amplifier 2 and offset 10 give title sizes of 36*2-10 = 62 and
        // label sizes of 20*2-10 = 30.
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
        // This height test overrides the offset chosen above. For 1280x720, amplifier 1 and offset
        // 10 give titles of 26, and for 1600x600, amplifier 2 and offset 0 give titles of 72.
        if (Screen.height > 650)
        {
            fontoffset = 10;
        }
        else
        {
            fontoffset = 0;
        }

        // Each time the component starts, BABY_TREX is forced as the player's dinosaur and its
        // profile is loaded into currDino.
        PlayerProfile.profile.playerDino = DINOS.BABY_TREX;
        PlayerProfile.profile.GetDinoProfile(PlayerProfile.profile.playerDino, ref currDino);

        // Walks the four icon controls alongside dinoType 0..3. The current dinosaur's icon gets
        // its selected style and the others get their normal style, and a null style leaves that
        // icon unchanged.
        int dinoType = 0;
        for (int i = (int)ControlsEnum.DINO_ICON_1; i <= (int)ControlsEnum.DINO_ICON_4; i++)
        {
            if ((int)currDino.dinoType == dinoType)
            {
                if (dinoIconSelected[dinoType] != null)
                    controls[i].style = dinoIconSelected[dinoType];
            }
            else
            {
                if (dinoIcon[dinoType] != null)
                    controls[i].style = dinoIcon[dinoType];
            }

            dinoType++;
        }

        // CalculateDots does nothing unless both currDino and DinoLibrary.dl are set.
        CalculateDots();

        if (DinoLibrary.IsInitialized())
        {
            maxSpeed = DinoLibrary.dl.maxSpeed;
            maxAcceleration = DinoLibrary.dl.maxAcceleration;
            maxAgility = DinoLibrary.dl.maxAgility;
        }
    }
    //----------------------------------------------------
    private void ReadFromXML()
    {
        string name = GetType().ToString();
        TextAsset doc;
        doc = (TextAsset)Resources.Load(name, typeof(TextAsset));
        if (doc != null)
        {
            Debug.Log(" reading " + name);

            StringReader stringReader = new StringReader(doc.ToString());
            XmlTextReader xmlReader = new XmlTextReader(stringReader);
            // With no resolver, the reader does not fetch external DTDs or entities that the
            // document references.
            xmlReader.XmlResolver = null;

            if (!xmlReader.EOF)
            {
                while (xmlReader.Read())
                {
                    switch (xmlReader.NodeType)
                    {
                        case XmlNodeType.Element:
                            {
                                Debug.Log(xmlReader.Name + "  " + xmlReader.Value);

                                if (xmlReader.HasAttributes)
                                {
                                    ControlsEnum curControl = ControlsEnum.BACKGROUND;
                                    try
                                    {
                                        // Enum.Parse throws for a name that is not a ControlsEnum
                                        // value. The message is logged and that element is
                                        // skipped, so one bad element does not stop the rest from
                                        // loading.
                                        curControl = (ControlsEnum)Enum.Parse(typeof(ControlsEnum), xmlReader.Name);
                                        controls[(int)curControl].ReadFromXML(ref xmlReader);
                                    }
                                    catch (Exception e)
                                    {
                                        Debug.Log(e.Message);
                                    }
                                }
                                break;
                            }
                    }
                }
            }
            Debug.Log(" finished reading " + name);
        }

        updateFromXML = false;
    }
    //----------------------------------------------------
    void CheckXMLUpdate()
    {
        if (updateXML)
        {
            string fileName = ".\\Assets\\Resources\\";

            string name = GetType().ToString();

            name += ".xml";
            if (File.Exists(fileName + name))
            {

                XmlTextWriter textWritter = new XmlTextWriter(fileName + name, null);

                textWritter.Formatting = Formatting.Indented;

                textWritter.WriteStartDocument();

                textWritter.WriteStartElement("Control");

                // The loop stops at controls.Length, which equals CONTROLS_COUNT, so no element is
                // written for CONTROLS_COUNT itself.
                for (int i = 0; i < controls.Length; i++)
                {
                    textWritter.WriteStartElement(((ControlsEnum)i).ToString());

                    controls[i].WriteToXML(ref textWritter);

                    textWritter.WriteEndElement();
                }

                textWritter.WriteEndElement();

                textWritter.WriteEndDocument();

                // Close flushes the buffered output, so the file is complete only after this call.
                textWritter.Close();

                Debug.Log(name + " updated");
            }
            else
            {
                Debug.Log(name + " notFound");
            }

            updateXML = false;
        }
    }
    //----------------------------------------------------
    void CheckKeyboardFocusAndUpdate()
    {
        if (Input.GetKeyDown(KeyCode.Tab) || Input.GetKeyDown(KeyCode.RightArrow))
        {
            if (++currIndex >= maxIndex)
            {
                currIndex = 0;
            }
        }
        else if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            if (--currIndex < 0)
            {
                currIndex = maxIndex > 0 ? maxIndex - 1 : 0;
            }
        }

        if (controls != null)
        {
            for (int i = 0; i < controls.Length; i++)
            {
                // Controls with a focus index of 0 or more are told the current focus so they can
                // show the highlight. The rest are updated without focus.
                if (controls[i].focusIndex > -1)
                    controls[i].Update(currIndex, true);
                else
                    controls[i].Update();
            }
        }

        ControlBase.UpdateSelectedControl();

        if (updateFromXML)
            ReadFromXML();

        CheckXMLUpdate();
    }
    //----------------------------------------------------
    void Update()
    {
        if (currDino == null)
        {
            PlayerProfile.profile.GetNextDinoProfile(GAME_MODE.DINO_CHARGE, ref currDino);
            CalculateDots();
        }

        CheckKeyboardFocusAndUpdate();

        getNextDino = true;
    }

    //-------------------------------------------------------------
    private void CalculateDots()
    {
        if (currDino != null && DinoLibrary.dl != null)
        {
            int accIndex = -1;

            speedDots = currDino.SpeedStars;

            accelerationDots = currDino.AccelerationStars;

            AgilityDots = currDino.agilityStars;

            accIndex = UnityEngine.Random.Range(13, 30);
            if (accIndex != -1 && accIndex < accessories.Count)
                currAccessory = accessories[accIndex];
        }
    }

    //-------------------------------------------------------------
    void OnGUI()
    {
        if (!showGUI)
            return;

        if (gMainSkinFeb != null)
            GUI.skin = gMainSkinFeb;


        GUI.Box(controls[(int)ControlsEnum.BACKGROUND].rect, string.Empty, controls[(int)ControlsEnum.BACKGROUND].style);

        GUI.Box(controls[(int)ControlsEnum.BACKGROUND_OVERLAY].rect, string.Empty, controls[(int)ControlsEnum.BACKGROUND_OVERLAY].style);


        // The language code picks the font set, and sizes are recomputed on every call. Codes 1
        // and 17 use the localised fonts, 36 uses the Thai fonts, and any other code uses the
        // default fonts.
        if (LanguageSelection.getlanguage() == 1 || LanguageSelection.getlanguage() == 17)
        {
            controls[(int)ControlsEnum.LABLE_CHARACTER_TITLE].style.font = fonttest.localised_fontlarge;
            controls[(int)ControlsEnum.LABLE_DINO_TITLE].style.font = fonttest.localised_fontlarge;
            controls[(int)ControlsEnum.LABLE_SPEED].style.font = fonttest.localised_fontsmall;
            controls[(int)ControlsEnum.LABLE_ACCELERATION].style.font = fonttest.localised_fontsmall;
            controls[(int)ControlsEnum.LABLE_AGILITY].style.font = fonttest.localised_fontsmall;
            controls[(int)ControlsEnum.LABEL_UNLOCK_INFO].style.font = fonttest.localised_fontsmall;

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
        else
        {
            // Outside these two branches only the isinSOCO path resizes the titles. The ability
            // labels keep the size set in their style.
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


        // The selected style is swapped in only for this draw and restored afterwards, so the
        // stored style stays the normal image for the next call.
        GUIStyle tempStyle = controls[(int)ControlsEnum.BUTTON_MAX].style;

        if (PlayerProfile.profile.playerAvatar == CHARACTERS.MAX)
            controls[(int)ControlsEnum.BUTTON_MAX].style = VelriNor_Select_Style;

        // A click counts only after the 0.3-second delay. If waitTime is 10.0, a click is ignored
        // until realtimeSinceStartup passes 10.3.
        if (controls[(int)ControlsEnum.BUTTON_MAX].DisplayButtonStyle() && waitTime + 0.3f < Time.realtimeSinceStartup)
        {
            MainMenuGUI_02.mainMenu.PlayButtonClick(MainMenuGUI_02.ButtonSoundType.ButtonSound_Select);
            currIndex = controls[(int)ControlsEnum.BUTTON_MAX].focusIndex;
            PlayerProfile.profile.playerAvatar = CHARACTERS.MAX;

            // Moves the selection box to the clicked button's row.
            controls[(int)ControlsEnum.BOX_AVATAR_SELECT].rectRatio.y = controls[(int)ControlsEnum.BUTTON_MAX].rectRatio.y;
            controls[(int)ControlsEnum.BOX_AVATAR_SELECT].rect.y = controls[(int)ControlsEnum.BUTTON_MAX].rect.y;
        }
        controls[(int)ControlsEnum.BUTTON_MAX].style = tempStyle;

        tempStyle = controls[(int)ControlsEnum.BUTTON_LEENA].style;

        if (PlayerProfile.profile.playerAvatar == CHARACTERS.LEENA)
            controls[(int)ControlsEnum.BUTTON_LEENA].style = Leena_Select_Style;

        if (controls[(int)ControlsEnum.BUTTON_LEENA].DisplayButtonStyle()&& waitTime + 0.3f < Time.realtimeSinceStartup)
        {
            MainMenuGUI_02.mainMenu.PlayButtonClick(MainMenuGUI_02.ButtonSoundType.ButtonSound_Select);
            currIndex = controls[(int)ControlsEnum.BUTTON_LEENA].focusIndex;
            PlayerProfile.profile.playerAvatar = CHARACTERS.LEENA;

            controls[(int)ControlsEnum.BOX_AVATAR_SELECT].rectRatio.y = controls[(int)ControlsEnum.BUTTON_LEENA].rectRatio.y;
            controls[(int)ControlsEnum.BOX_AVATAR_SELECT].rect.y = controls[(int)ControlsEnum.BUTTON_LEENA].rect.y;
        }
        controls[(int)ControlsEnum.BUTTON_LEENA].style = tempStyle;

        GUI.Box(controls[(int)ControlsEnum.DINOFRAME].rect, string.Empty, DINOFRAME_Style);

        if (currDino != null)
        {
            if (currDino.baseDinoInfo != null)
            {
                // Chooses the locked or unlocked big picture by dinosaur type, from the same
                // 15-slot arrays that Initialize filled.
                if (currDino.locked == false)
                    GUI.Box(controls[(int)ControlsEnum.PICTURE_DINO].rect, string.Empty, dinoBigSelected[(int)currDino.dinoType]);
                else
                    GUI.Box(controls[(int)ControlsEnum.PICTURE_DINO].rect, string.Empty, dinoBigLocked[(int)currDino.dinoType]);

                // Draws three rows of five background dots by shifting the speed slider rect 3% of
                // screen width per dot and 4% of screen height per row. The rows use DOTS_BG,
                // DOTS_BG2 and DOTS_BG1 in that order. The saved rect is put back afterwards so
                // the filled dots start at the first row.
                Rect sliderRect = controls[(int)ControlsEnum.SLIDER_SPEED].rect;

                for (int i = 0; i < 5; i++)
                {
                    GUI.Box(controls[(int)ControlsEnum.SLIDER_SPEED].rect, string.Empty, controls[(int)ControlsEnum.DOTS_BG].style);
                    controls[(int)ControlsEnum.SLIDER_SPEED].rect.x += ControlBase.GetPrecentofXcreen(3.0f);
                }

                controls[(int)ControlsEnum.SLIDER_SPEED].rect.y += ControlBase.GetPercentYvalue(4.0f);
                controls[(int)ControlsEnum.SLIDER_SPEED].rect.x = sliderRect.x;

                for (int i = 0; i < 5; i++)
                {
                    GUI.Box(controls[(int)ControlsEnum.SLIDER_SPEED].rect, string.Empty, controls[(int)ControlsEnum.DOTS_BG2].style);
                    controls[(int)ControlsEnum.SLIDER_SPEED].rect.x += ControlBase.GetPrecentofXcreen(3.0f);
                }

                controls[(int)ControlsEnum.SLIDER_SPEED].rect.y += ControlBase.GetPercentYvalue(4.0f);
                controls[(int)ControlsEnum.SLIDER_SPEED].rect.x = sliderRect.x;

                for (int i = 0; i < 5; i++)
                {
                    GUI.Box(controls[(int)ControlsEnum.SLIDER_SPEED].rect, string.Empty, controls[(int)ControlsEnum.DOTS_BG1].style);
                    controls[(int)ControlsEnum.SLIDER_SPEED].rect.x += ControlBase.GetPrecentofXcreen(3.0f);
                }
                controls[(int)ControlsEnum.SLIDER_SPEED].rect.y += ControlBase.GetPercentYvalue(4.0f);
                controls[(int)ControlsEnum.DOTS_BG2].rect.x = sliderRect.x;
                controls[(int)ControlsEnum.SLIDER_SPEED].rect = sliderRect;

                if (DinoLibrary.dl != null)
                {
                   
                        // The dot counts drawn are fixed per type; for example, type 2 draws 3
                        // speed, 2 agility and 3 acceleration dots. For types 1 to 3, a locked
                        // dinosaur also shows the points needed to unlock it, and those strings
                        // are literals rather than TextList entries.
                        switch ((int)currDino.dinoType)
                        {
                            case 0:
                                speedDots = 1; AgilityDots = 1; accelerationDots = 1;
                               
                                break;
                            case 1:
                                speedDots = 2; AgilityDots = 1; accelerationDots = 2;
                                if (PlayerProfile.profile.dinos[(int)(int)currDino.dinoType].locked==true)
                                    GUI.Label(controls[(int)ControlsEnum.LABEL_UNLOCK_INFO].rect,"Need 5000 Points to unlock" , controls[(int)ControlsEnum.LABEL_UNLOCK_INFO].style);
                                break;
                            case 2:
                                speedDots = 3; AgilityDots = 2; accelerationDots = 3;
                                if (PlayerProfile.profile.dinos[(int)(int)currDino.dinoType].locked == true)
                                    GUI.Label(controls[(int)ControlsEnum.LABEL_UNLOCK_INFO].rect,"Need 15000 Points to unlock", controls[(int)ControlsEnum.LABEL_UNLOCK_INFO].style);
                                break;
                            case 3:
                                speedDots = 3; AgilityDots = 4; accelerationDots = 4;
                                if (PlayerProfile.profile.dinos[(int)(int)currDino.dinoType].locked == true)
                                    GUI.Label(controls[(int)ControlsEnum.LABEL_UNLOCK_INFO].rect,"Need 30000 Points to unlocks", controls[(int)ControlsEnum.LABEL_UNLOCK_INFO].style);
                                break;
                        }

                    // Filled dots are drawn over the background rows. Each row's x is saved and
                    // restored so that the next frame starts from the same column.
                    float x = controls[(int)ControlsEnum.SLIDER_SPEED].rect.x;
                    for (int i = 0; i < speedDots; i++)
                    {
                        GUI.Box(controls[(int)ControlsEnum.SLIDER_SPEED].rect, string.Empty, controls[(int)ControlsEnum.SLIDER_SPEED].style);
                        controls[(int)ControlsEnum.SLIDER_SPEED].rect.x += ControlBase.GetPrecentofXcreen(3.0f);
                    }

                    controls[(int)ControlsEnum.SLIDER_SPEED].rect.x = x;

                    x = controls[(int)ControlsEnum.SLIDER_ACCELERATION].rect.x;
                    for (int i = 0; i < accelerationDots; i++)
                    {
                        GUI.Box(controls[(int)ControlsEnum.SLIDER_ACCELERATION].rect, string.Empty, controls[(int)ControlsEnum.SLIDER_ACCELERATION].style);
                        controls[(int)ControlsEnum.SLIDER_ACCELERATION].rect.x += ControlBase.GetPrecentofXcreen(3.0f);
                    }
                    controls[(int)ControlsEnum.SLIDER_ACCELERATION].rect.x = x;


                    x = controls[(int)ControlsEnum.SLIDER_AGILITY].rect.x;
                    for (int i = 0; i < AgilityDots; i++)
                    {
                        GUI.Box(controls[(int)ControlsEnum.SLIDER_AGILITY].rect, string.Empty, controls[(int)ControlsEnum.SLIDER_AGILITY].style);
                        controls[(int)ControlsEnum.SLIDER_AGILITY].rect.x += ControlBase.GetPrecentofXcreen(3.0f);
                    }
                    controls[(int)ControlsEnum.SLIDER_AGILITY].rect.x = x;
                }

                // A click on icon k loads the profile for DINOS value k-1. Only an unlocked
                // dinosaur becomes playerDino, while a locked one is just previewed. waitTime is
                // refreshed on every accepted click, even when getNextDino has already blocked a
                // switch this frame.
                int dinoType = 0;
                for (int i = (int)ControlsEnum.DINO_ICON_1; i <= (int)ControlsEnum.DINO_ICON_4; i++)
                {
                    if (controls[i].DisplayButtonStyle() && waitTime + 0.3f < Time.realtimeSinceStartup)
                    {
                        MainMenuGUI_02.mainMenu.PlayButtonClick(MainMenuGUI_02.ButtonSoundType.ButtonSound_Scroll);
                        currIndex = controls[i].focusIndex;

                        if (getNextDino)
                        {
                            PlayerProfile.profile.GetDinoProfile((DINOS)dinoType, ref currDino);
                            CalculateDots();

                            if (currDino.locked == false)
                            {
                                PlayerProfile.profile.playerDino = currDino.dinoType;
                            }

                            getNextDino = false;

                            int dType = 0;
                            for (int y = (int)ControlsEnum.DINO_ICON_1; y <= (int)ControlsEnum.DINO_ICON_4; y++)
                            {
                                if ((int)currDino.dinoType == dType)
                                    controls[y].style = dinoIconSelected[dType];
                                else
                                    controls[y].style = dinoIcon[dType];

                                dType++;
                            }
                        }
                        waitTime = Time.realtimeSinceStartup;
                    }

                    dinoType++;
                }
            }
        }

        // Back reports BACK to the owner first and then resets playerDino to BABY_TREX.
        if (controls[(int)ControlsEnum.BUTTON_BACK].DisplayButtonStyle() && waitTime + 0.3f < Time.realtimeSinceStartup)
        {
            MainMenuGUI_02.mainMenu.PlayButtonClick(MainMenuGUI_02.ButtonSoundType.ButtonSound_Click);
            currIndex =controls[(int)ControlsEnum.BUTTON_BACK].focusIndex;
            if (jobDoneDel != null)
                jobDoneDel(this, GUI_RESULT.BACK);

            PlayerProfile.profile.playerDino = DINOS.BABY_TREX;
        }

        // Next is drawn and handled only while the shown dinosaur is unlocked. It reports SUCCESS
        // and then sends one analytics event for the chosen avatar and one for the chosen
        // dinosaur.
        if (currDino != null
            && currDino.locked == false
            && controls[(int)ControlsEnum.BUTTON_NEXT].DisplayButtonStyle()
            && waitTime + 0.3f < Time.realtimeSinceStartup)
        {
            MainMenuGUI_02.mainMenu.PlayButtonClick(MainMenuGUI_02.ButtonSoundType.ButtonSound_Click);
			currIndex =controls[(int)ControlsEnum.BUTTON_NEXT].focusIndex;
			if (jobDoneDel != null)
			{
			    jobDoneDel (this, GUI_RESULT.SUCCESS);
			}

			switch (PlayerProfile.profile.playerAvatar)
			{
			case CHARACTERS.MAX:
				ApplicationManager.AnalyticEventCalled (EVENT_ID.VELRINOR_SELECT);
				break;
			case CHARACTERS.LEENA:
				ApplicationManager.AnalyticEventCalled (EVENT_ID.LEENA_SELECT);
				break;
				
			} 
			switch (PlayerProfile.profile.playerDino)
			{
			case DINOS.BABY_TREX:
				ApplicationManager.AnalyticEventCalled (EVENT_ID.BABYTREX_SELECT);
				break;
			case DINOS.STEGOSAURUS:
				ApplicationManager.AnalyticEventCalled (EVENT_ID.STEGOSAURUS_SELECT);
				break;
			case DINOS.VELECIRAPTOR:
				ApplicationManager.AnalyticEventCalled (EVENT_ID.VELOCIRAPTOR_SELECT);
				break;
			case DINOS.GALLIMIMUS:
				ApplicationManager.AnalyticEventCalled (EVENT_ID.GALLIMIMUS_SELECT);
				break;

			}
			
		}

		// Shows the enlarge button when windowed and the shrink button when full screen. Either
		// one toggles the mode.
		if (ApplicationManager.appMng != null && ApplicationManager.appMng.showFullScreenButton)
		{
            if (!Screen.fullScreen)
            {
                if (controls[(int)ControlsEnum.FULL_SCREEN].DisplayButtonStyle() && ApplicationManager.appMng != null)
                {
                    ApplicationManager.appMng.ToggleFullScreen();
                }
            }
			else if (controls[(int)ControlsEnum.FULL_SCREEN_MIN].DisplayButtonStyle() && ApplicationManager.appMng != null)
			{
                ApplicationManager.appMng.ToggleFullScreen();
			}
		}

		if (ApplicationManager.appMng != null &&
			ApplicationManager.appMng.blackTexture != null)
		{
			// Draws a black veil whose alpha is 1 - brightness, so a brightness of 0.8 darkens the
			// screen at alpha 0.2 and a brightness of 1 draws it fully transparent.
			GUI.color = new Color(0.0f,0.0f,0.0f,1-ApplicationManager.appMng.brightness);
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),ApplicationManager.appMng.blackTexture);
		}
	}

	/// <summary>
	/// Resetting waitTime means clicks in the first 0.3 seconds after the screen is enabled are
	/// ignored.
	/// </summary>
	public void OnEnable()
	{	
		enabled=true;
		waitTime = Time.realtimeSinceStartup;
	}
}
