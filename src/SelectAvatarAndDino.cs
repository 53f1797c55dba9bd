/*
 * Runs the combined hero and dinosaur selection screen as an immediate-mode GUI component. Awake
 * fills the controls array with default layout (Reset, which a Resources XML file can override),
 * pulls named styles from the main skin (Initialize) and turns them into pixel rects
 * (SetRectValues). Start then loads the baby T-rex profile and styles the four dino icons. Each
 * frame, Update moves keyboard focus and re-arms dino switching. OnGUI draws everything, handles
 * clicks behind a 0.3 second debounce on waitTime, and reports BACK or SUCCESS through jobDoneDel.
 * The chosen hero and dino are written straight into PlayerProfile.profile.
 */
using UnityEngine;
using System;
using System.Xml;
using System.Collections.Generic;
using System.Text;
using System.IO;


[ExecuteInEditMode]
public class SelectAvatarAndDino : childGUIBase
{
    /// <summary>
    /// gMainSkinFeb supplies every style that Initialize assigns and becomes GUI.skin in OnGUI.
    /// Awake replaces both skins with those of a MainMenuGUI_02 on the same GameObject when one is
    /// present.
    /// </summary>
    public GUISkin gSkin = null, gMainSkinFeb;
    /// <summary>
    /// When set, Initialize makes this texture the normal background of backGroundStyle.
    /// </summary>
    public Texture2D backdrop;

    /// <summary>
    /// Each member's ordinal indexes controls. Its name is also the key passed to OnReset and the
    /// XML element name that ReadFromXML and CheckXMLUpdate use, so renaming or reordering members
    /// changes which saved layout entry a control picks up.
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
        /// <summary>
        /// Kept last so its value equals the number of real controls and sizes the controls array;
        /// it is not a control itself.
        /// </summary>
        CONTROLS_COUNT,
    }
    /// <summary>
    /// One ControlBase per ControlsEnum member. Entries start null and are created in Reset, which
    /// must run before Initialize dereferences them.
    /// </summary>
    public ControlBase[] controls = new ControlBase[(int)ControlsEnum.CONTROLS_COUNT];
   
    /// <summary>
    /// Gate for the whole of OnGUI; Initialize sets it true.
    /// </summary>
    bool showGUI = true;


    /// <summary>
    /// currIndex is the focus index of the control that has keyboard focus. maxIndex is the number
    /// of focusable slots assigned in Initialize (five), and navigation wraps within 0 to maxIndex
    /// - 1.
    /// </summary>
    int currIndex = 0, maxIndex;

    //MAX
    public Texture2D maxImageUI;
    public Texture2D leenaImageUI;

    private GUIStyle backGroundStyle = new GUIStyle();

    /// <summary>
    /// Inspector switches. updateFromXML makes the next Update reload layout from the Resources
    /// XML, and updateXML makes it write the current layout back to disk; both clear themselves
    /// after one run.
    /// </summary>
    public bool updateFromXML = false;
    public bool updateXML = false;
    public int startIndex = 0;

    /// <summary>
    /// Profile of the dino shown in the picture, the stat dots and the icon highlight. It is filled
    /// in Start, by Update while still null, and by an accepted icon click in OnGUI.
    /// </summary>
    PlayerDinoProfile currDino;

    /// <summary>
    /// Styles swapped in for a hero button while that hero is the current avatar; OnGUI restores
    /// the normal style right after drawing.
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


    /// <summary>
    /// Accessory styles indexed by the number after Accessory_ in their skin name. Gaps are padded
    /// with null, so any entry may be null.
    /// </summary>
    List<GUIStyle> accessories = new List<GUIStyle>();

    /// <summary>
    /// Accessory picked at random by CalculateDots; it keeps its previous value when the random
    /// index falls outside the list.
    /// </summary>
    GUIStyle currAccessory;

    /// <summary>
    /// Time.realtimeSinceStartup of the last enable or accepted dino icon click. Buttons act only
    /// once 0.3 seconds have passed since it.
    /// </summary>
    public float waitTime;

    GUIStyle accessoryBG = new GUIStyle();
    /// <summary>
    /// Indexed by (int)DINOS. Initialize fills only the four named dinos, so every other slot stays
    /// null.
    /// </summary>
    GUIStyle[] dinoBigSelected = new GUIStyle[15];
    GUIStyle[] dinoBigLocked = new GUIStyle[15];

    GUIStyle[] dinoIcon = new GUIStyle[15];
    GUIStyle[] dinoIconSelected = new GUIStyle[15];

    /// <summary>
    /// Allows one dino switch per frame. Update sets it true and the first accepted icon click in
    /// OnGUI clears it, so the several OnGUI calls Unity makes in a frame cannot switch twice.
    /// </summary>
    bool getNextDino = true;

    /// <summary>
    /// Default stat ceilings, replaced in Start by the DinoLibrary values once that library is
    /// initialized.
    /// </summary>
    private float maxSpeed = 60f, maxAcceleration = 10f, maxAgility = 80f;
    /// <summary>
    /// Number of filled dots per stat row. CalculateDots sets them from the profile's star counts,
    /// and OnGUI then overwrites them from a fixed table keyed by dino type before drawing.
    /// </summary>
    int speedDots = 3, accelerationDots = 2, AgilityDots = 3;
    float speedSliderValue = 10f, accelerationSliderValue = 10f, agilitySliderValue = 10f;
    public int dinoCount = 3;

    /// <summary>
    /// Binds each control to its enum name and turns off ratio layout. It fetches the hero display
    /// images, maps named skin styles onto controls and per-dino arrays, sets the keyboard focus
    /// order and computes pixel rects. It dereferences every entry of controls, so Reset must have
    /// filled the array first; both Awake and Start call it.
    /// </summary>
    void Initialize()
    {
        if (backdrop != null)
        {
            backGroundStyle.normal.background = backdrop;
        }
        for (int i = 0; i < controls.Length; i++)
        {
            ControlsEnum c = (ControlsEnum)i;
            controls[i].OnReset(c.ToString());
            controls[i].useRation = false;
        }

        // Scans the character library for the two hero display images and stops as soon as both
        // are set; if either is missing, the loop runs to the end.
        if (ApplicationManager.appMng != null)
        {
            CharacterInfo[] charInfoArr = ApplicationManager.appMng.characterLib.charInfo;
            for (int i = 0; i < charInfoArr.Length; i++)
            {
                if (charInfoArr[i].charType == CHARACTERS.MAX)
                {
                    this.maxImageUI = charInfoArr[i].displayImageUI;
                }
                else if (charInfoArr[i].charType == CHARACTERS.LEENA)
                {
                    leenaImageUI = charInfoArr[i].displayImageUI;
                }
                if (this.maxImageUI != null && this.leenaImageUI != null)
                {
                    break;
                }
            }
        }

        // Each custom style is compared against every name below, not just the first match, so one
        // style such as Img_Vic_Small or Font_Ability can be assigned to several controls in one
        // pass.
        if (gMainSkinFeb != null)
        {
            for (int j = 0; j < gMainSkinFeb.customStyles.Length; j++)
            {
                GUIStyle g = gMainSkinFeb.customStyles[j];

                #region Backgrounds

                // Styles are matched by exact, case-sensitive name; a name missing from the skin
                // leaves that control's style unchanged.
                if (g.name == "UI_BG")
                {
                    this.controls[(int)ControlsEnum.BACKGROUND].style = g;
                }
                if (g.name == "UserSelection_Overlay")
                {
                    this.controls[(int)ControlsEnum.BACKGROUND_OVERLAY].style = g;
                }

                #endregion
                #region Lables

                if (g.name == "Font_Choose_Hero")
                {
                    this.controls[(int)ControlsEnum.LABLE_CHARACTER_TITLE].style = g;
                }
                if (g.name == "Font_Choose_Dino")
                {
                    this.controls[(int)ControlsEnum.LABLE_DINO_TITLE].style = g;
                }
                #endregion

                #region Heroes

                if (g.name == "Img_Max")
                {
                    controls[(int)ControlsEnum.BUTTON_MAX].style = g;
                }
                if (g.name == "Img_Leena")
                {
                    controls[(int)ControlsEnum.BUTTON_LEENA].style = g;
                }

                if (g.name == "Img_MaxSelect")
                {
                    this.VelriNor_Select_Style = g;
                }
                if (g.name == "Img_LeenaSelect")
                {
                    this.Leena_Select_Style = g;
                }
                #endregion

                #region Dinos

                // Big dino images go into arrays indexed by (int)DINOS so OnGUI can pick one by
                // currDino.dinoType. PICTURE_DINO's own style is set too, but OnGUI draws the
                // picture from these arrays.
                if (g.name == "Img_BTRex_Big")
                {
                    this.dinoBigSelected[(int)DINOS.BABY_TREX] = g;
                }
                if (g.name == "Img_Galli_Big")
                {
                    this.dinoBigSelected[(int)DINOS.GALLIMIMUS] = g;
                }
                if (g.name == "Img_Stg_Big")
                {
                    this.dinoBigSelected[(int)DINOS.STEGOSAURUS] = g;
                }
                if (g.name == "Img_Vic_Big")
                {
                    this.dinoBigSelected[(int)DINOS.VELECIRAPTOR] = g;
                }
                if (g.name == "Img_Vic_Big")
                {
                    this.controls[(int)ControlsEnum.PICTURE_DINO].style = g;
                }

                if (g.name == "Img_BTrex_Big_Locked")
                {
                    this.dinoBigLocked[(int)DINOS.BABY_TREX] = g;
                }
                if (g.name == "Img_Galli_Big_Locked")
                {
                    this.dinoBigLocked[(int)DINOS.GALLIMIMUS] = g;
                }
                if (g.name == "Img_Stg_Big_Locked")
                {
                    this.dinoBigLocked[(int)DINOS.STEGOSAURUS] = g;
                }
                if (g.name == "Img_Vic_Big_Locked")
                {
                    this.dinoBigLocked[(int)DINOS.VELECIRAPTOR] = g;
                }
                #endregion
                #region Icons

                if (g.name == "Img_BTrex_Small")
                {
                    this.dinoIcon[(int)DINOS.BABY_TREX] = g;
                }
                if (g.name == "Img_Galli_Small")
                {
                    this.dinoIcon[(int)DINOS.GALLIMIMUS] = g;
                }
                if (g.name == "Img_Stg_Small")
                {
                    this.dinoIcon[(int)DINOS.STEGOSAURUS] = g;
                }
                if (g.name == "Img_Vic_Small")
                {
                    this.dinoIcon[(int)DINOS.VELECIRAPTOR] = g;
                }
                // All four icon controls start with the same Img_Vic_Small style; Start and icon
                // clicks replace them with the per-dino icon styles.
                if (g.name == "Img_Vic_Small")
                {
                    this.controls[(int)ControlsEnum.DINO_ICON_1].style = g;
                }
                if (g.name == "Img_Vic_Small")
                {
                    this.controls[(int)ControlsEnum.DINO_ICON_2].style = g;
                }
                if (g.name == "Img_Vic_Small")
                {
                    this.controls[(int)ControlsEnum.DINO_ICON_3].style = g;
                }
                if (g.name == "Img_Vic_Small")
                {
                    this.controls[(int)ControlsEnum.DINO_ICON_4].style = g;
                }
                if (g.name == "Img_BTrex_Small_Select")
                {
                    this.dinoIconSelected[(int)DINOS.BABY_TREX] = g;
                }
                if (g.name == "Img_Galli_Small_Select")
                {
                    this.dinoIconSelected[(int)DINOS.GALLIMIMUS] = g;
                }
                if (g.name == "Img_Stg_Small_Select")
                {
                    this.dinoIconSelected[(int)DINOS.STEGOSAURUS] = g;
                }
                if (g.name == "Img_Vic_Small_Select")
                {
                    this.dinoIconSelected[(int)DINOS.VELECIRAPTOR] = g;
                }

                if (g.name == "Font_Ability")
                {
                    this.controls[(int)ControlsEnum.LABLE_SPEED].style = g;
                }
                if (g.name == "Font_Ability")
                {
                    this.controls[(int)ControlsEnum.LABLE_ACCELERATION].style = g;
                }
                if (g.name == "Font_Ability")
                {
                    this.controls[(int)ControlsEnum.LABLE_AGILITY].style = g;
                }
                if (g.name == "Font_Ability")
                {
                    this.controls[(int)ControlsEnum.LABEL_UNLOCK_INFO].style = g;
                }
                #endregion
                #region Stats

                // Filled-dot styles per stat. OnGUI draws the SLIDER_* styles as filled dots and
                // the DOTS_BG* styles as empty dot backgrounds.
                if (g.name == "Dot_Pink")
                {
                    this.controls[(int)ControlsEnum.SLIDER_SPEED].style = g;
                }
                if (g.name == "Dot_Orange")
                {
                    this.controls[(int)ControlsEnum.SLIDER_ACCELERATION].style = g;
                }
                if (g.name == "Dot_Blue")
                {
                    this.controls[(int)ControlsEnum.SLIDER_AGILITY].style = g;
                }

                if (g.name == "Pink_bg")
                {
                    this.controls[(int)ControlsEnum.DOTS_BG].style = g;
                }
                if (g.name == "otange_Bg")
                {
                    this.controls[(int)ControlsEnum.DOTS_BG1].style = g;
                }
                if (g.name == "Yellow_Bg")
                {
                    this.controls[(int)ControlsEnum.DOTS_BG2].style = g;
                }

                if (g.name == "accessoryFrame")
                {
                    this.controls[(int)ControlsEnum.ACCESSORY_FRAME].style = g;
                }

                // A name such as Accessory_7 is parsed by stripping the prefix, giving 7. The list
                // is then padded with nulls until Count is 8, and the style is stored at index 7.
                // The match is case-sensitive, so accessoryFrame does not enter here. Any other
                // name containing Accessory must end in an integer after the prefix is removed, or
                // Convert.ToInt32 throws.
                if (g.name.Contains("Accessory"))
                {
                    string accessoryString = g.name.Replace("Accessory_", string.Empty);

                    int accessorNumber = Convert.ToInt32(accessoryString);

                    while (accessories.Count <= accessorNumber)
                    {
                        accessories.Add(null);
                    }
                    accessories[accessorNumber] = g;
                }
                #endregion
                #region Buttons

                if (g.name == "Button_Back")
                {
                    this.controls[(int)ControlsEnum.BUTTON_BACK].style = g;
                }
                if (g.name == "Button_Next")
                {
                    this.controls[(int)ControlsEnum.BUTTON_NEXT].style = g;
                }
                if (g.name == "Button_FullScr_Max")
                {
                    this.controls[(int)ControlsEnum.FULL_SCREEN].style = g;
                }
                if (g.name == "Button_FullScr_Min")
                {
                    this.controls[(int)ControlsEnum.FULL_SCREEN_MIN].style = g;
                }
                #endregion
            }
        }

        // Keyboard focus order is Back 0, Max 1, Leena 2, next-dino 3 and Next 4, which gives
        // maxIndex 5; focus starts on the Max button.
        int cI = 0;
        controls[(int)ControlsEnum.BUTTON_BACK].focusIndex = cI++;
        controls[(int)ControlsEnum.BUTTON_MAX].focusIndex = cI++;
        controls[(int)ControlsEnum.BUTTON_LEENA].focusIndex = cI++;
        controls[(int)ControlsEnum.BUTTON_NEXT_DINO].focusIndex = cI++;
        controls[(int)ControlsEnum.BUTTON_NEXT].focusIndex = cI++;
        maxIndex = cI;
        currIndex = controls[(int)ControlsEnum.BUTTON_MAX].focusIndex;
        SetRectValues();
        showGUI = true;
    }

    /// <summary>
    /// Creates any missing controls, gives them default layout ratios and text, then lets the
    /// Resources XML override those values. Awake calls it explicitly, and as a Unity message it
    /// also runs when the component is reset in the editor.
    /// </summary>
    void Reset()
    {
        // Only null slots are replaced; existing controls keep their object and only have the
        // fields below overwritten.
        for (int i = 0; i < controls.Length; i++)
        {
            if (controls[i] == null)
            {
                controls[i] = new ControlBase();
            }
        }

        #region Control 0
        {
            // Default rectRatio values; the background's 100 by 100 matches the full-screen pixel
            // rect that SetRectValues later gives it.
            controls[(int)ControlsEnum.BACKGROUND].rectRatio.x = 50f;
            controls[(int)ControlsEnum.BACKGROUND].rectRatio.y = 50f;
            controls[(int)ControlsEnum.BACKGROUND].rectRatio.width = 100f;
            controls[(int)ControlsEnum.BACKGROUND].rectRatio.height = 100f;
        }
        #endregion
        #region Control 1
        {
            controls[(int)ControlsEnum.LABLE_TITLE].rectRatio.x = 20f;
            controls[(int)ControlsEnum.LABLE_TITLE].rectRatio.y = 10f;
            controls[(int)ControlsEnum.LABLE_TITLE].rectRatio.width = 40f;
            controls[(int)ControlsEnum.LABLE_TITLE].rectRatio.height = 5f;
            // The label text is filled by reference through TextList.GetString from an AppStrings
            // key rather than from a literal.
            TextList.GetString(AppStrings.CHARACTER_SELECTION, ref controls[(int)ControlsEnum.LABLE_TITLE].text);
        }
        #endregion
        #region Control 2
        {
            controls[(int)ControlsEnum.LABLE_CHARACTER_TITLE].rectRatio.x = 17f;
            controls[(int)ControlsEnum.LABLE_CHARACTER_TITLE].rectRatio.y = 17f;
            controls[(int)ControlsEnum.LABLE_CHARACTER_TITLE].rectRatio.width = 20f;
            controls[(int)ControlsEnum.LABLE_CHARACTER_TITLE].rectRatio.height = 5f;
            TextList.GetString(AppStrings.CHOOSE_HERO, ref controls[(int)ControlsEnum.LABLE_CHARACTER_TITLE].text);
        }
        #endregion
        #region Control 3
        {
            controls[(int)ControlsEnum.BUTTON_MAX].rectRatio.x = 25.35f;
            controls[(int)ControlsEnum.BUTTON_MAX].rectRatio.y = 37.96f;
            controls[(int)ControlsEnum.BUTTON_MAX].rectRatio.width = 19.33f;
            controls[(int)ControlsEnum.BUTTON_MAX].rectRatio.height = 20.2f;
            // Hero buttons carry literal text, which SetRectValues sets again.
            controls[(int)ControlsEnum.BUTTON_MAX].text = "MAX";
        }
        #endregion
        #region Control 4
        {
            controls[(int)ControlsEnum.BUTTON_LEENA].rectRatio.x = 25.35f;
            controls[(int)ControlsEnum.BUTTON_LEENA].rectRatio.y = 63.95f;
            controls[(int)ControlsEnum.BUTTON_LEENA].rectRatio.width = 19.33f;
            controls[(int)ControlsEnum.BUTTON_LEENA].rectRatio.height = 20.2f;
            controls[(int)ControlsEnum.BUTTON_LEENA].text = "LEENA";
        }
        #endregion
        #region Control 5
        {
            controls[(int)ControlsEnum.BOX_AVATAR_SELECT].rectRatio.x = 25f;
            controls[(int)ControlsEnum.BOX_AVATAR_SELECT].rectRatio.y = 35f;
            controls[(int)ControlsEnum.BOX_AVATAR_SELECT].rectRatio.width = 18f;
            controls[(int)ControlsEnum.BOX_AVATAR_SELECT].rectRatio.height = 25f;
        }
        #endregion
        #region Control 6
        {
            controls[(int)ControlsEnum.LABLE_DINO_TITLE].rectRatio.x = 48f;
            controls[(int)ControlsEnum.LABLE_DINO_TITLE].rectRatio.y = 17f;
            controls[(int)ControlsEnum.LABLE_DINO_TITLE].rectRatio.width = 25f;
            controls[(int)ControlsEnum.LABLE_DINO_TITLE].rectRatio.height = 5f;
            TextList.GetString(AppStrings.CHOOSE_DINO, ref controls[(int)ControlsEnum.LABLE_DINO_TITLE].text);
        }
        #endregion
        #region Control 7
        {
            controls[(int)ControlsEnum.LABLE_DINO_NAME].rectRatio.x = 70.24f;
            controls[(int)ControlsEnum.LABLE_DINO_NAME].rectRatio.y = 27.5f;
            controls[(int)ControlsEnum.LABLE_DINO_NAME].rectRatio.width = 25f;
            controls[(int)ControlsEnum.LABLE_DINO_NAME].rectRatio.height = 5f;
            controls[(int)ControlsEnum.LABLE_DINO_NAME].text = "Dino Name";
        }
        #endregion
        #region Control 8
        {
            controls[(int)ControlsEnum.PICTURE_DINO].rectRatio.x = 63.9f;
            controls[(int)ControlsEnum.PICTURE_DINO].rectRatio.y = 44f;
            controls[(int)ControlsEnum.PICTURE_DINO].rectRatio.width = 26f;
            controls[(int)ControlsEnum.PICTURE_DINO].rectRatio.height = 22.39f;
            controls[(int)ControlsEnum.PICTURE_DINO].text = "Image not found";
        }
        #endregion
        #region Control 9
        {
            controls[(int)ControlsEnum.LABLE_SPEED].rectRatio.x = 49f;
            controls[(int)ControlsEnum.LABLE_SPEED].rectRatio.y = 54f;
            controls[(int)ControlsEnum.LABLE_SPEED].rectRatio.width = 25f;
            controls[(int)ControlsEnum.LABLE_SPEED].rectRatio.height = 5f;
            TextList.GetString(AppStrings.SPEED, ref controls[(int)ControlsEnum.LABLE_SPEED].text);
        }
        #endregion
        #region Control 10
        {
            controls[(int)ControlsEnum.LABLE_ACCELERATION].rectRatio.x = 49f;
            controls[(int)ControlsEnum.LABLE_ACCELERATION].rectRatio.y = 62f;
            controls[(int)ControlsEnum.LABLE_ACCELERATION].rectRatio.width = 25f;
            controls[(int)ControlsEnum.LABLE_ACCELERATION].rectRatio.height = 5f;
            TextList.GetString(AppStrings.ACCELERATION, ref controls[(int)ControlsEnum.LABLE_ACCELERATION].text);
        }
        #endregion
        #region Control 11
        {
            controls[(int)ControlsEnum.LABLE_AGILITY].rectRatio.x = 49f;
            controls[(int)ControlsEnum.LABLE_AGILITY].rectRatio.y = 70f;
            controls[(int)ControlsEnum.LABLE_AGILITY].rectRatio.width = 25f;
            controls[(int)ControlsEnum.LABLE_AGILITY].rectRatio.height = 5f;
            TextList.GetString(AppStrings.AGILITY, ref controls[(int)ControlsEnum.LABLE_AGILITY].text);
        }
        #endregion
        #region Control 12
        {
            controls[(int)ControlsEnum.LABLE_ACCESORY].rectRatio.x = 73f;
            controls[(int)ControlsEnum.LABLE_ACCESORY].rectRatio.y = 54f;
            controls[(int)ControlsEnum.LABLE_ACCESORY].rectRatio.width = 25f;
            controls[(int)ControlsEnum.LABLE_ACCESORY].rectRatio.height = 5f;
            controls[(int)ControlsEnum.LABLE_ACCESORY].text = "Accesory";
        }
        #endregion
        #region Control 13
        {
            controls[(int)ControlsEnum.SLIDER_SPEED].rectRatio.x = 46.23f;
            controls[(int)ControlsEnum.SLIDER_SPEED].rectRatio.y = 61.8f;
            controls[(int)ControlsEnum.SLIDER_SPEED].rectRatio.width = 3f;
            controls[(int)ControlsEnum.SLIDER_SPEED].rectRatio.height = 3.7f;
        }
        #endregion
        #region Control 14
        {
            controls[(int)ControlsEnum.SLIDER_ACCELERATION].rectRatio.x = 46.27f;
            controls[(int)ControlsEnum.SLIDER_ACCELERATION].rectRatio.y = 67.01f;
            controls[(int)ControlsEnum.SLIDER_ACCELERATION].rectRatio.width = 3f;
            controls[(int)ControlsEnum.SLIDER_ACCELERATION].rectRatio.height = 3.7f;
        }
        #endregion
        #region Control 15
        {
            controls[(int)ControlsEnum.SLIDER_AGILITY].rectRatio.x = 46.11f;
            controls[(int)ControlsEnum.SLIDER_AGILITY].rectRatio.y = 72.1f;
            controls[(int)ControlsEnum.SLIDER_AGILITY].rectRatio.width = 3f;
            controls[(int)ControlsEnum.SLIDER_AGILITY].rectRatio.height = 3.7f;
        }
        #endregion
        #region Control 16
        {
            controls[(int)ControlsEnum.SLIDER_DOT_GAP].rectRatio.x = 47f;
            controls[(int)ControlsEnum.SLIDER_DOT_GAP].rectRatio.y = 75f;
            controls[(int)ControlsEnum.SLIDER_DOT_GAP].rectRatio.width = 2.7f;
            controls[(int)ControlsEnum.SLIDER_DOT_GAP].rectRatio.height = 5f;
        }
        #endregion
        #region Control 17
        {
            controls[(int)ControlsEnum.PICTURE_ACCESORY].rectRatio.x = 70f;
            controls[(int)ControlsEnum.PICTURE_ACCESORY].rectRatio.y = 66f;
            controls[(int)ControlsEnum.PICTURE_ACCESORY].rectRatio.width = 20f;
            controls[(int)ControlsEnum.PICTURE_ACCESORY].rectRatio.height = 20f;
        }
        #endregion
        #region Control 18
        {
            controls[(int)ControlsEnum.BUTTON_PREV_DINO].rectRatio.x = 45.5f;
            controls[(int)ControlsEnum.BUTTON_PREV_DINO].rectRatio.y = 43f;
            controls[(int)ControlsEnum.BUTTON_PREV_DINO].rectRatio.width = 9f;
            controls[(int)ControlsEnum.BUTTON_PREV_DINO].rectRatio.height = 12f;
        }
        #endregion
        #region Control 19
        {
            controls[(int)ControlsEnum.BUTTON_NEXT_DINO].rectRatio.x = 79.5f;
            controls[(int)ControlsEnum.BUTTON_NEXT_DINO].rectRatio.y = 43f;
            controls[(int)ControlsEnum.BUTTON_NEXT_DINO].rectRatio.width = 9f;
            controls[(int)ControlsEnum.BUTTON_NEXT_DINO].rectRatio.height = 12f;
        }
        #endregion
        #region Control 20
        {
            controls[(int)ControlsEnum.BUTTON_BACK].rectRatio.x = 25.36f;
            controls[(int)ControlsEnum.BUTTON_BACK].rectRatio.y = 81.9f;
            controls[(int)ControlsEnum.BUTTON_BACK].rectRatio.width = 16f;
            controls[(int)ControlsEnum.BUTTON_BACK].rectRatio.height = 8f;
            controls[(int)ControlsEnum.BUTTON_BACK].text = "Back";
        }
        #endregion
        #region Control 21
        {
            controls[(int)ControlsEnum.BUTTON_NEXT].rectRatio.x = 63f;
            controls[(int)ControlsEnum.BUTTON_NEXT].rectRatio.y = 81.76f;
            controls[(int)ControlsEnum.BUTTON_NEXT].rectRatio.width = 16f;
            controls[(int)ControlsEnum.BUTTON_NEXT].rectRatio.height = 6f;
            TextList.GetString(AppStrings.NEXT, ref controls[(int)ControlsEnum.BUTTON_NEXT].text);
        }
        #endregion
        #region Control 22
        {
            controls[(int)ControlsEnum.ACCESSORY_IMAGE].rectRatio.x = 63f;
            controls[(int)ControlsEnum.ACCESSORY_IMAGE].rectRatio.y = 81.76f;
            controls[(int)ControlsEnum.ACCESSORY_IMAGE].rectRatio.width = 16f;
            controls[(int)ControlsEnum.ACCESSORY_IMAGE].rectRatio.height = 6f;
        }
        #endregion
        #region Control 23
        {
            controls[(int)ControlsEnum.ACCESSORY_BG].rectRatio.x = 63f;
            controls[(int)ControlsEnum.ACCESSORY_BG].rectRatio.y = 81.76f;
            controls[(int)ControlsEnum.ACCESSORY_BG].rectRatio.width = 16f;
            controls[(int)ControlsEnum.ACCESSORY_BG].rectRatio.height = 6f;
        }
        #endregion
        #region Control 24
        {
            controls[(int)ControlsEnum.DINOFRAME].rectRatio.x = 63.9f;
            controls[(int)ControlsEnum.DINOFRAME].rectRatio.y = 44f;
            controls[(int)ControlsEnum.DINOFRAME].rectRatio.width = 30f;
            controls[(int)ControlsEnum.DINOFRAME].rectRatio.height = 30f;
            controls[(int)ControlsEnum.DINOFRAME].text = "Image not found";
        }
        #endregion
        #region Control 25
        {
            controls[(int)ControlsEnum.STEP_CIRCLE1].rectRatio.x = 63.9f;
            controls[(int)ControlsEnum.STEP_CIRCLE1].rectRatio.y = 44f;
            controls[(int)ControlsEnum.STEP_CIRCLE1].rectRatio.width = 30f;
            controls[(int)ControlsEnum.STEP_CIRCLE1].rectRatio.height = 30f;
        }
        #endregion
        #region Control 26
        {
            controls[(int)ControlsEnum.STEP_CIRCLE2].rectRatio.x = 63.9f;
            controls[(int)ControlsEnum.STEP_CIRCLE2].rectRatio.y = 44f;
            controls[(int)ControlsEnum.STEP_CIRCLE2].rectRatio.width = 30f;
            controls[(int)ControlsEnum.STEP_CIRCLE2].rectRatio.height = 30f;
        }
        #endregion
        #region Control 27
        {
            controls[(int)ControlsEnum.DOTS_BG].rectRatio.x = 63.9f;
            controls[(int)ControlsEnum.DOTS_BG].rectRatio.y = 44f;
            controls[(int)ControlsEnum.DOTS_BG].rectRatio.width = 30f;
            controls[(int)ControlsEnum.DOTS_BG].rectRatio.height = 30f;
            // DOTS_BG is switched to absolute layout already here; Initialize later does the same
            // for every control.
            controls[(int)ControlsEnum.DOTS_BG].useRation = false;
        }
        #endregion
        #region Control 30
        {
            controls[(int)ControlsEnum.ACCESSORY_FRAME].rectRatio.x = 63.9f;
            controls[(int)ControlsEnum.ACCESSORY_FRAME].rectRatio.y = 44f;
            controls[(int)ControlsEnum.ACCESSORY_FRAME].rectRatio.width = 30f;
            controls[(int)ControlsEnum.ACCESSORY_FRAME].rectRatio.height = 30f;
        }
        #endregion
        #region Control 38
        {
            controls[(int)ControlsEnum.LABEL_UNLOCK_INFO].rectRatio.x = 59.1f;
            controls[(int)ControlsEnum.LABEL_UNLOCK_INFO].rectRatio.y = 26f;
            controls[(int)ControlsEnum.LABEL_UNLOCK_INFO].rectRatio.width = 38.8f;
            controls[(int)ControlsEnum.LABEL_UNLOCK_INFO].rectRatio.height = 10f;
        }
        #endregion

        #region Control 31
        {
            controls[(int)ControlsEnum.FULL_SCREEN].rectRatio.x = 98f;
            controls[(int)ControlsEnum.FULL_SCREEN].rectRatio.y = 98f;
            controls[(int)ControlsEnum.FULL_SCREEN].rectRatio.width = 4f;
            controls[(int)ControlsEnum.FULL_SCREEN].rectRatio.height = 4f;
        }
        #endregion
        #region Control 32
        {
            controls[(int)ControlsEnum.FULL_SCREEN_MIN].rectRatio.x = 98f;
            controls[(int)ControlsEnum.FULL_SCREEN_MIN].rectRatio.y = 98f;
            controls[(int)ControlsEnum.FULL_SCREEN_MIN].rectRatio.width = 4f;
            controls[(int)ControlsEnum.FULL_SCREEN_MIN].rectRatio.height = 4f;
        }
        #endregion

        // Runs last so values from the XML file replace the defaults set above.
        ReadFromXML();
    }

    /// <summary>
    /// Computes absolute pixel rects from the current Screen size through ControlBase.UniformScale
    /// and PropotinatemScale, and re-applies some texts. Controls not listed here keep whatever
    /// rect they already had. It must run after skin styles are assigned, because it writes into
    /// the style of LABLE_AGILITY.
    /// </summary>
    void SetRectValues()
    {
        #region Control 0
        {
            // The background is given the full screen in pixels directly, without the scaling
            // helpers.
            controls[(int)ControlsEnum.BACKGROUND].useRation = false;
            controls[(int)ControlsEnum.BACKGROUND].rect.x = 0;
            controls[(int)ControlsEnum.BACKGROUND].rect.y = 0;
            controls[(int)ControlsEnum.BACKGROUND].rect.width = Screen.width;
            controls[(int)ControlsEnum.BACKGROUND].rect.height = Screen.height;
        }
        #endregion

        #region Control 2
        {
            controls[(int)ControlsEnum.LABLE_CHARACTER_TITLE].useRation = false;
            ControlBase.PropotinatemScale(ref controls[(int)ControlsEnum.LABLE_CHARACTER_TITLE], 21, 10.5f, 190, 85);
            TextList.GetString(AppStrings.CHOOSE_HERO, ref controls[(int)ControlsEnum.LABLE_CHARACTER_TITLE].text);
        }
        #endregion

        #region Control 3
        {
            controls[(int)ControlsEnum.BUTTON_MAX].useRation = false;
            ControlBase.UniformScale(ref controls[(int)ControlsEnum.BUTTON_MAX], 20, 23);
            controls[(int)ControlsEnum.BUTTON_MAX].text = "MAX";
        }
        #endregion

        #region Control 4
        {
            controls[(int)ControlsEnum.BUTTON_LEENA].useRation = false;
            ControlBase.UniformScale(ref controls[(int)ControlsEnum.BUTTON_LEENA], 20, 52);
            controls[(int)ControlsEnum.BUTTON_LEENA].text = "LEENA";
        }
        #endregion
        #region Control 6
        {
            controls[(int)ControlsEnum.LABLE_DINO_TITLE].useRation = false;
            ControlBase.PropotinatemScale(ref controls[(int)ControlsEnum.LABLE_DINO_TITLE], 55.2f, 10.5f, 190, 85);
            TextList.GetString(AppStrings.CHOOSE_DINO, ref controls[(int)ControlsEnum.LABLE_DINO_TITLE].text);
        }
        #endregion 
        #region Control 8
        {
            controls[(int)ControlsEnum.PICTURE_DINO].useRation = false;
            ControlBase.PropotinatemScale(ref controls[(int)ControlsEnum.PICTURE_DINO], 44.5f, 15.5f);
            controls[(int)ControlsEnum.PICTURE_DINO].text = "Image not found";
        }
        #endregion
        #region Control 9
        {
            controls[(int)ControlsEnum.LABLE_SPEED].useRation = false;
            ControlBase.PropotinatemScale(ref controls[(int)ControlsEnum.LABLE_SPEED], 46.1f, 53.5f, 53, 20.5f);
            TextList.GetString(AppStrings.SPEED, ref controls[(int)ControlsEnum.LABLE_SPEED].text);
        }
        #endregion
        #region Control 10
        {
            controls[(int)ControlsEnum.LABLE_ACCELERATION].useRation = false;
            ControlBase.PropotinatemScale(ref controls[(int)ControlsEnum.LABLE_ACCELERATION], 46.1f, 57.5f, 53, 20.5f);
            TextList.GetString(AppStrings.ACCELERATION, ref controls[(int)ControlsEnum.LABLE_ACCELERATION].text);
        }
        #endregion
        #region Control 11
        {
            controls[(int)ControlsEnum.LABLE_AGILITY].useRation = false;
            ControlBase.PropotinatemScale(ref controls[(int)ControlsEnum.LABLE_AGILITY], 46.1f, 61.5f, 53, 20.5f);
            // This changes the shared style object itself. Initialize gives the same Font_Ability
            // style to the speed, acceleration, agility and unlock labels, so all of them get this
            // lower-left alignment.
            controls[(int)ControlsEnum.LABLE_AGILITY].style.alignment = TextAnchor.LowerLeft;
            TextList.GetString(AppStrings.AGILITY, ref controls[(int)ControlsEnum.LABLE_AGILITY].text);

        }
        #endregion

        #region Control 13
        {
            controls[(int)ControlsEnum.SLIDER_SPEED].useRation = false;
            // The three stat rows share an x and step down the screen; OnGUI draws their dots
            // rightwards from these rects.
            ControlBase.UniformScale(ref controls[(int)ControlsEnum.SLIDER_SPEED], 56f, 53.5f);
        }
        #endregion
        #region Control 14
        {
            controls[(int)ControlsEnum.SLIDER_ACCELERATION].useRation = false;
            ControlBase.UniformScale(ref controls[(int)ControlsEnum.SLIDER_ACCELERATION], 56f, 57.5f);
        }
        #endregion
        #region Control 15
        {
            controls[(int)ControlsEnum.SLIDER_AGILITY].useRation = false;
            ControlBase.UniformScale(ref controls[(int)ControlsEnum.SLIDER_AGILITY], 56f, 61.1f);
        }
        #endregion
        #region Control 16
        {
            controls[(int)ControlsEnum.SLIDER_DOT_GAP].useRation = false;
            ControlBase.PropotinatemScale(ref controls[(int)ControlsEnum.SLIDER_DOT_GAP], 49.1f, 61.6f, 5.5f, 41);
        }
        #endregion
        #region Control 20
        {
            controls[(int)ControlsEnum.BUTTON_BACK].useRation = false;
            ControlBase.UniformScale(ref controls[(int)ControlsEnum.BUTTON_BACK], 17.1f, 83.2f);
            controls[(int)ControlsEnum.BUTTON_BACK].text = "Back";
        }
        #endregion
        #region Control 21
        {
            controls[(int)ControlsEnum.BUTTON_NEXT].useRation = false;
            ControlBase.UniformScale(ref controls[(int)ControlsEnum.BUTTON_NEXT], 78f, 83.2f);
            TextList.GetString(AppStrings.NEXT, ref controls[(int)ControlsEnum.BUTTON_NEXT].text);
        }
        #endregion
        #region Control 27
        {
            controls[(int)ControlsEnum.DOTS_BG].useRation = false;
            ControlBase.PropotinatemScale(ref controls[(int)ControlsEnum.DOTS_BG], 56f, 53.5f);
        }
        #endregion
        #region Control 28
        {
            controls[(int)ControlsEnum.DOTS_BG1].useRation = false;
            ControlBase.PropotinatemScale(ref controls[(int)ControlsEnum.DOTS_BG1], 56.5f, 57.5f);
        }
        #endregion
        #region Control 29
        {
            controls[(int)ControlsEnum.DOTS_BG2].useRation = false;
            ControlBase.PropotinatemScale(ref controls[(int)ControlsEnum.DOTS_BG2], 56.5f, 61.1f);
        }
        #endregion
        #region Control 38
        {
            controls[(int)ControlsEnum.LABEL_UNLOCK_INFO].useRation = false;
            ControlBase.PropotinatemScale(ref controls[(int)ControlsEnum.LABEL_UNLOCK_INFO], 60f, 20.5f, 328, 59);
        }
        #endregion
        #region Control 33
        {
            ControlBase.PropotinatemScale(ref controls[(int)ControlsEnum.BACKGROUND_OVERLAY], 11.2f, 1f);
        }
        #endregion
        #region Control 34
        {
            controls[(int)ControlsEnum.DINO_ICON_1].useRation = false;
            // The four dino icons share a y and are spaced about 8 percent apart in x. Their
            // left-to-right order matches the DINOS values 0 to 3 that OnGUI and Start map them
            // to.
            ControlBase.UniformScale(ref controls[(int)ControlsEnum.DINO_ICON_1], 49.1f, 71.2f);
        }
        #endregion
        #region Control 35
        {
            controls[(int)ControlsEnum.DINO_ICON_2].useRation = false;
            ControlBase.UniformScale(ref controls[(int)ControlsEnum.DINO_ICON_2], 57.1f, 71.2f);
        }
        #endregion 
        #region Control 36
        {
            controls[(int)ControlsEnum.DINO_ICON_3].useRation = false;
            ControlBase.UniformScale(ref controls[(int)ControlsEnum.DINO_ICON_3], 65.4f, 71.2f);
        }
        #endregion
        #region Control 37
        {
            controls[(int)ControlsEnum.DINO_ICON_4].useRation = false;
            ControlBase.UniformScale(ref controls[(int)ControlsEnum.DINO_ICON_4], 73.5f, 71.2f);
        }
        #endregion
    }


    /// <summary>
    /// Takes the skins from a MainMenuGUI_02 on the same GameObject when present, then runs Reset,
    /// Initialize and SetRectValues in that order. Reset must come first because Initialize needs
    /// non-null controls. Initialize already calls SetRectValues, so the last call repeats it.
    /// </summary>
    void Awake()
    {
        MainMenuGUI_02 mainMenu02 = GetComponent<MainMenuGUI_02>();
        if (mainMenu02 != null)
			gSkin = mainMenu02.charAndDinoSkin;
		if (mainMenu02 != null)
			gMainSkinFeb = mainMenu02.gMainSkinFeb;
        Reset();
        Initialize();
        SetRectValues();
    }

    /// <summary>
    /// Re-runs Initialize, sets the player's dino, loads its profile into currDino and highlights
    /// its icon. It then fills the stat dots and takes the stat ceilings from DinoLibrary when that
    /// library is available.
    /// </summary>
    void Start()
    {
        Initialize();
        // Each time this component starts, the player's dino is reset to the baby T-rex before its
        // profile is loaded.
        PlayerProfile.profile.playerDino = DINOS.BABY_TREX;
        PlayerProfile.profile.GetDinoProfile(PlayerProfile.profile.playerDino, ref currDino);

        int i = 0;
        
        // Icon slots 0 to 3 correspond to DINOS values 0 to 3. Slot i gets the selected style when
        // currDino is that type and the plain style otherwise; a missing style leaves the one from
        // Initialize in place.
        for (int id = (int)ControlsEnum.DINO_ICON_1; id <= (int)ControlsEnum.DINO_ICON_4; id++)
        {
            if (currDino.dinoType == (DINOS)i)
            {
                if (dinoIconSelected[i] != null)
                {
                    controls[id].style = dinoIconSelected[i];
                }
            }
            else
            {
                if (dinoIcon[i] != null)
                {
                    controls[id].style = dinoIcon[i];
                }
            }
            i++;
        }
        CalculateDots();
        if (DinoLibrary.IsInitialized())
        {
            maxSpeed = DinoLibrary.dl.maxSpeed;
            maxAcceleration = DinoLibrary.dl.maxAcceleration;
            maxAgility = DinoLibrary.dl.maxAgility;
        }
    }

    #region Update Controls

    /// <summary>
    /// Loads the TextAsset named after this type from Resources. Each element with attributes whose
    /// name matches a ControlsEnum member has the reader handed to that control's ReadFromXML. A
    /// missing asset leaves controls unchanged, and in either case updateFromXML is cleared so a
    /// requested reload runs once.
    /// </summary>
    private void ReadFromXML()
    {
        string resourceName = this.GetType().ToString();

        TextAsset xmlConfigData = (TextAsset)Resources.Load(resourceName, typeof(TextAsset));
        if (xmlConfigData != null)
        {
            Debug.Log(" reading " + resourceName);

            System.IO.StringReader stringReader = new System.IO.StringReader(xmlConfigData.ToString());
            XmlTextReader xmlReader = new XmlTextReader(stringReader);
            // A null XmlResolver stops the reader from resolving external entities or DTDs.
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
                            ControlsEnum controlsEnumType = ControlsEnum.BACKGROUND;

                            try
                            {
                                // An unknown element name makes Enum.Parse throw, and
                                // CONTROLS_COUNT parses but indexes past the array. Both
                                // exceptions are logged and the element is skipped, so one bad
                                // entry does not abort the rest.
                                controlsEnumType = (ControlsEnum)Enum.Parse(typeof(ControlsEnum), xmlReader.Name);
                                controls[((int)controlsEnumType)].ReadFromXML(ref xmlReader);
                            }
                            catch (Exception ex)
                            {
                                Debug.Log(ex.Message);
                                continue;
                            }
                        }
                    }
                }
            }
            Debug.Log(" finished reading " + resourceName);
        }
        updateFromXML = false;
    }

    /// <summary>
    /// When updateXML is set, rewrites Assets/Resources/&lt;type name&gt;.xml with one element per
    /// control under a Control root. The path is resolved relative to the working directory with
    /// backslash separators. The file is rewritten only if it already exists; otherwise a notFound
    /// message is logged. The flag is cleared in both cases.
    /// </summary>
    private void CheckXMLUpdate()
    {
        if (updateXML == true)
        {
            string drive = ".\\Assets\\Resources\\";

            string fileName = this.GetType().ToString() + ".xml";

            if (File.Exists(drive + fileName))
            {
                XmlTextWriter xmlWriter = new XmlTextWriter(drive + fileName, null);

                xmlWriter.Formatting = Formatting.Indented;

                xmlWriter.WriteStartDocument();

                xmlWriter.WriteStartElement("Control");

                for (int i = 0; i < controls.Length; i++)
                {
                    // Element names are the enum names, which is what ReadFromXML parses back.
                    xmlWriter.WriteStartElement(((ControlsEnum)(i)).ToString());
                    controls[i].WriteToXML(ref xmlWriter);
                    xmlWriter.WriteEndElement();
                }
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndDocument();
                xmlWriter.Close();
                Debug.Log(fileName + " updated");
            }
            else
            {
                Debug.Log(fileName + " notFound");
            }
            updateXML = false;
        }
    }

    /// <summary>
    /// Tab or Right arrow advances focus and Left arrow moves back, with wrapping: for maxIndex 5,
    /// Right from 4 goes to 0 and Left from 0 goes to 4. Every control then updates, focusable ones
    /// with currIndex, followed by ControlBase's selection update and any pending XML reload or
    /// write.
    /// </summary>
    private void CheckKeyboardFocusAndUpdate()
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
                // A focusIndex above -1 marks a control as part of keyboard navigation.
                if (controls[i].focusIndex > -1)
                {
                    controls[i].Update(currIndex, true);
                }
                else
                {
                    controls[i].Update();
                }
            }
        }
        ControlBase.UpdateSelectedControl();
        if (updateFromXML)
        {
            ReadFromXML();
        }
        
        CheckXMLUpdate();

    }
    #endregion

    /// <summary>
    /// Fetches a profile if currDino is still null and runs the keyboard focus and XML checks. It
    /// then re-arms getNextDino for the OnGUI calls that follow in this frame.
    /// </summary>
    void Update()
    {
        if (this.currDino == null)
        {
            // Used while no profile is loaded: takes the next dino profile for DINO_CHARGE mode
            // and refreshes the dots.
            PlayerProfile.profile.GetNextDinoProfile(GAME_MODE.DINO_CHARGE, ref currDino);
            CalculateDots();
        }
        CheckKeyboardFocusAndUpdate();
        getNextDino = true;
    }

    /// <summary>
    /// Copies the current dino's star counts into the dot fields and picks a random accessory. It
    /// needs both currDino and DinoLibrary.dl; if either is null, nothing changes.
    /// </summary>
    void CalculateDots()
    {
        if (currDino != null && DinoLibrary.dl != null)
        {

            int index = -1;

            speedDots = currDino.SpeedStars;
            accelerationDots = currDino.AccelerationStars;
            AgilityDots = currDino.agilityStars;

            // Unity's integer Random.Range excludes the upper bound, so the index is 13 to 29. It
            // is used only when the accessories list is long enough; otherwise currAccessory keeps
            // its old value.
            index = UnityEngine.Random.Range(13, 30);
            if (index != -1 && index < this.accessories.Count)
            {
                currAccessory = accessories[index];
            }
        }
    }

    /// <summary>
    /// Draws the screen and processes clicks in the same pass, where each button call returns true
    /// on the event that clicks it. Hero, dino icon, Back and Next clicks are ignored until 0.3
    /// seconds after waitTime. Later boxes paint over earlier ones, ending with the brightness
    /// overlay.
    /// </summary>
    private void OnGUI()
    {
        if (!showGUI)
        {
            return;
        }
        if (gMainSkinFeb != null)
        {
            GUI.skin = gMainSkinFeb;
        }
        GUI.Box(controls[(int)ControlsEnum.BACKGROUND].rect, string.Empty, controls[(int)ControlsEnum.BACKGROUND].style);

        GUI.Box(controls[(int)ControlsEnum.BACKGROUND_OVERLAY].rect, string.Empty, controls[(int)ControlsEnum.BACKGROUND_OVERLAY].style);

        #region Control 2
        // Fonts come from fonttest on every call, overriding whatever font the skin styles carry.
        controls[(int)ControlsEnum.LABLE_CHARACTER_TITLE].style.font = fonttest.fontlarge;
        controls[(int)ControlsEnum.LABLE_DINO_TITLE].style.font = fonttest.fontlarge;
        controls[(int)ControlsEnum.LABLE_SPEED].style.font = fonttest.fontsmall;
        controls[(int)ControlsEnum.LABLE_ACCELERATION].style.font = fonttest.fontsmall;
        controls[(int)ControlsEnum.LABLE_AGILITY].style.font = fonttest.fontsmall;
        controls[(int)ControlsEnum.LABEL_UNLOCK_INFO].style.font = fonttest.fontsmall;
        GUI.Label(controls[(int)ControlsEnum.LABLE_CHARACTER_TITLE].rect, controls[(int)ControlsEnum.LABLE_CHARACTER_TITLE].text, controls[(int)ControlsEnum.LABLE_CHARACTER_TITLE].style);
        GUI.Label(controls[(int)ControlsEnum.LABLE_DINO_TITLE].rect, controls[(int)ControlsEnum.LABLE_DINO_TITLE].text, controls[(int)ControlsEnum.LABLE_DINO_TITLE].style);
        GUI.Label(controls[(int)ControlsEnum.LABLE_SPEED].rect, controls[(int)ControlsEnum.LABLE_SPEED].text, controls[(int)ControlsEnum.LABLE_SPEED].style);
        GUI.Label(controls[(int)ControlsEnum.LABLE_ACCELERATION].rect, controls[(int)ControlsEnum.LABLE_ACCELERATION].text, controls[(int)ControlsEnum.LABLE_ACCELERATION].style);
        GUI.Label(controls[(int)ControlsEnum.LABLE_AGILITY].rect, controls[(int)ControlsEnum.LABLE_AGILITY].text, controls[(int)ControlsEnum.LABLE_AGILITY].style);

        #endregion
        #region Control 3
        {
            // The normal style is saved and restored after drawing, so the select style replaces
            // it only for this draw and the stored control style stays the unselected image.
            GUIStyle tempStyle = controls[(int)ControlsEnum.BUTTON_MAX].style;

            if ((int)PlayerProfile.profile.playerAvatar == (int)CHARACTERS.MAX)
            {
                controls[(int)ControlsEnum.BUTTON_MAX].style = VelriNor_Select_Style;
            }
            // Clicking a hero sets the avatar, moves keyboard focus to the button and moves the
            // selection box to that button's y, in both ratio and pixel form. These clicks do not
            // update waitTime.
            if (controls[(int)ControlsEnum.BUTTON_MAX].DisplayButtonStyle())
            {
                if (waitTime + 0.3f < Time.realtimeSinceStartup)
                {
                    MainMenuGUI_02.mainMenu.PlayButtonClick(MainMenuGUI_02.ButtonSoundType.ButtonSound_Select);
                    currIndex = controls[(int)ControlsEnum.BUTTON_MAX].focusIndex;
                    PlayerProfile.profile.playerAvatar = CHARACTERS.MAX;
                    controls[(int)ControlsEnum.BOX_AVATAR_SELECT].rectRatio.y = controls[(int)ControlsEnum.BUTTON_MAX].rectRatio.y;
                    controls[(int)ControlsEnum.BOX_AVATAR_SELECT].rect.y = controls[(int)ControlsEnum.BUTTON_MAX].rect.y;
                }
            }
            controls[(int)ControlsEnum.BUTTON_MAX].style = tempStyle;

            tempStyle = controls[(int)ControlsEnum.BUTTON_LEENA].style;

            if (PlayerProfile.profile.playerAvatar == CHARACTERS.LEENA)
            {
                controls[(int)ControlsEnum.BUTTON_LEENA].style = Leena_Select_Style;
            }
            if (controls[(int)ControlsEnum.BUTTON_LEENA].DisplayButtonStyle())
            {
                if (waitTime + 0.3f < Time.realtimeSinceStartup)
                {
                    MainMenuGUI_02.mainMenu.PlayButtonClick(MainMenuGUI_02.ButtonSoundType.ButtonSound_Select);
                    currIndex = controls[(int)ControlsEnum.BUTTON_LEENA].focusIndex;
                    PlayerProfile.profile.playerAvatar = CHARACTERS.LEENA;
                    controls[(int)ControlsEnum.BOX_AVATAR_SELECT].rectRatio.y = controls[(int)ControlsEnum.BUTTON_LEENA].rectRatio.y;
                    controls[(int)ControlsEnum.BOX_AVATAR_SELECT].rect.y = controls[(int)ControlsEnum.BUTTON_LEENA].rect.y;
                }
            }
            controls[(int)ControlsEnum.BUTTON_LEENA].style = tempStyle;
        }
        #endregion
        #region Control 24 + 25 + 26 + 27 + 8


        GUI.Box(controls[(int)ControlsEnum.DINOFRAME].rect, string.Empty, DINOFRAME_Style);
        // Everything from the dino picture to the icon row is drawn only when a profile with base
        // info is loaded.
        if (currDino != null && currDino.baseDinoInfo != null)
        {
            // The picture style comes from the selected or locked array, indexed by
            // (int)currDino.dinoType.
            if (!currDino.locked)
            {
                GUI.Box(controls[(int)ControlsEnum.PICTURE_DINO].rect, string.Empty, dinoBigSelected[(int)currDino.dinoType]);
            }
            else
            {
                GUI.Box(controls[(int)ControlsEnum.PICTURE_DINO].rect, string.Empty, dinoBigLocked[(int)currDino.dinoType]);
            }

            // Draws three rows of five empty dot backgrounds from the speed slider's rect. Each
            // dot steps right by ControlBase.GetPrecentofXcreen(3f) and each row steps down by
            // GetPercentYvalue(4f); the rows use the DOTS_BG, DOTS_BG2 and DOTS_BG1 styles in that
            // order. The speed rect serves as a cursor and is restored to savedPosition, so the
            // filled dots below start from the same place.
            Rect savedPosition = controls[(int)ControlsEnum.SLIDER_SPEED].rect;
            Rect savedPosition1 = controls[(int)ControlsEnum.DOTS_BG1].rect;
            Rect savedPosition2 = controls[(int)ControlsEnum.DOTS_BG2].rect;
            for (int i = 0; i < 5; i++)
            {
                GUI.Box(controls[(int)ControlsEnum.SLIDER_SPEED].rect, string.Empty, controls[(int)ControlsEnum.DOTS_BG].style);
                controls[(int)ControlsEnum.SLIDER_SPEED].rect.x += ControlBase.GetPrecentofXcreen(3f);
            }
            controls[(int)ControlsEnum.SLIDER_SPEED].rect.y += ControlBase.GetPercentYvalue(4f);
            controls[(int)ControlsEnum.SLIDER_SPEED].rect.x = savedPosition.x;
            for (int i = 0; i < 5; i++)
            {
                GUI.Box(controls[(int)ControlsEnum.SLIDER_SPEED].rect, string.Empty, controls[(int)ControlsEnum.DOTS_BG2].style);
                controls[(int)ControlsEnum.SLIDER_SPEED].rect.x += ControlBase.GetPrecentofXcreen(3f);
            }
            controls[(int)ControlsEnum.SLIDER_SPEED].rect.y += ControlBase.GetPercentYvalue(4f);
            controls[(int)ControlsEnum.SLIDER_SPEED].rect.x = savedPosition.x;
            for (int i = 0; i < 5; i++)
            {
                GUI.Box(controls[(int)ControlsEnum.SLIDER_SPEED].rect, string.Empty, controls[(int)ControlsEnum.DOTS_BG1].style);
                controls[(int)ControlsEnum.SLIDER_SPEED].rect.x += ControlBase.GetPrecentofXcreen(3f);
            }
            controls[(int)ControlsEnum.SLIDER_SPEED].rect.y += ControlBase.GetPercentYvalue(4f);
            controls[(int)ControlsEnum.DOTS_BG2].rect.x = savedPosition.x;
            controls[(int)ControlsEnum.SLIDER_SPEED].rect = savedPosition;

            if (DinoLibrary.dl != null)
            {
                // This per-type table replaces the counts CalculateDots took from the profile, so
                // the drawn dots depend only on the dino type. Locked dinos other than the baby
                // T-rex also show their unlock text, with the locked flag read from
                // PlayerProfile.profile.dinos by type.
                switch (currDino.dinoType)
                {
                    case DINOS.BABY_TREX:
                        speedDots = 1;
                        accelerationDots = 1;
                        AgilityDots = 1;
                        break;
                    case DINOS.STEGOSAURUS:
                        speedDots = 2;
                        accelerationDots = 1;
                        AgilityDots = 2;
                        if (PlayerProfile.profile.dinos[(int)DINOS.STEGOSAURUS].locked)
                        {
                            GUI.Label(controls[(int)ControlsEnum.LABEL_UNLOCK_INFO].rect, "5000 Points", controls[(int)ControlsEnum.LABEL_UNLOCK_INFO].style);
                        }
                        break;
                    case DINOS.GALLIMIMUS:
                        speedDots = 3;
                        accelerationDots = 2;
                        AgilityDots = 3;
                        if (PlayerProfile.profile.dinos[(int)DINOS.GALLIMIMUS].locked)
                        {
                            GUI.Label(controls[(int)ControlsEnum.LABEL_UNLOCK_INFO].rect, "15000 Points", controls[(int)ControlsEnum.LABEL_UNLOCK_INFO].style);
                        }
                        break;
                    case DINOS.VELECIRAPTOR:
                        speedDots = 3;
                        accelerationDots = 4;
                        AgilityDots = 4;
                        if (PlayerProfile.profile.dinos[(int)DINOS.VELECIRAPTOR].locked)
                        {
                            GUI.Label(controls[(int)ControlsEnum.LABEL_UNLOCK_INFO].rect, "30000 Points", controls[(int)ControlsEnum.LABEL_UNLOCK_INFO].style);
                        }
                        break;
                }
                // Each row draws its count of filled dots from its slider rect, stepping right by
                // the same offset as the backgrounds so the two overlay. For a velociraptor that
                // is 3 speed, 4 acceleration and 4 agility dots; x is restored after each row.
                float tempVal = controls[(int)ControlsEnum.SLIDER_SPEED].rect.x;
                for (int i = 0; i < speedDots; i++)
                {
                    GUI.Box(controls[(int)ControlsEnum.SLIDER_SPEED].rect, string.Empty, controls[(int)ControlsEnum.SLIDER_SPEED].style);
                    controls[(int)ControlsEnum.SLIDER_SPEED].rect.x += ControlBase.GetPrecentofXcreen(3f);
                }
                controls[(int)ControlsEnum.SLIDER_SPEED].rect.x = tempVal;

                tempVal = controls[(int)ControlsEnum.SLIDER_ACCELERATION].rect.x;


                for (int i = 0; i < accelerationDots; i++)
                {
                    GUI.Box(controls[(int)ControlsEnum.SLIDER_ACCELERATION].rect, string.Empty, controls[(int)ControlsEnum.SLIDER_ACCELERATION].style);
                    controls[(int)ControlsEnum.SLIDER_ACCELERATION].rect.x += ControlBase.GetPrecentofXcreen(3f);
                }

                controls[(int)ControlsEnum.SLIDER_ACCELERATION].rect.x = tempVal;

                tempVal = controls[(int)ControlsEnum.SLIDER_AGILITY].rect.x;
                for (int i = 0; i < AgilityDots; i++)
                {
                    GUI.Box(controls[(int)ControlsEnum.SLIDER_AGILITY].rect, string.Empty, controls[(int)ControlsEnum.SLIDER_AGILITY].style);
                    controls[(int)ControlsEnum.SLIDER_AGILITY].rect.x += ControlBase.GetPrecentofXcreen(3f);
                }

                controls[(int)ControlsEnum.SLIDER_AGILITY].rect.x = tempVal;
            }
            // t is the icon's position, 0 to 3, and is cast to DINOS as the dino to load, matching
            // the highlight mapping used in Start.
            int t = 0;
            for (int id = (int)ControlsEnum.DINO_ICON_1; id <= (int)ControlsEnum.DINO_ICON_4; id++)
            {

                // DisplayButtonStyle is evaluated before the debounce check, so the icon is still
                // drawn while clicks are being ignored.
                if (controls[id].DisplayButtonStyle() && waitTime + 0.3f < Time.realtimeSinceStartup)
                {
                    MainMenuGUI_02.mainMenu.PlayButtonClick(MainMenuGUI_02.ButtonSoundType.ButtonSound_Scroll);
                    currIndex = controls[id].focusIndex;
                    // Only the first accepted click per Update switches dino. A locked dino is
                    // shown and its icon highlighted, but playerDino keeps the last unlocked
                    // choice and the Next button stays hidden while it is on show.
                    if (getNextDino)
                    {
                        PlayerProfile.profile.GetDinoProfile((DINOS)(t), ref currDino);
                        CalculateDots();

                        if (!currDino.locked)
                        {
                            PlayerProfile.profile.playerDino = currDino.dinoType;
                        }
                        getNextDino = false;

                        // Re-highlights the icons: the slot matching the new dino gets the
                        // selected style and the rest get the plain style.
                        int i = 0;
                        for (int id1 = (int)ControlsEnum.DINO_ICON_1; id1 <= (int)ControlsEnum.DINO_ICON_4; id1++)
                        {
                            if (currDino.dinoType == (DINOS)i)
                            {
                                controls[id1].style = dinoIconSelected[i];
                            }
                            else
                            {
                                controls[id1].style = dinoIcon[i];
                            }
                            i++;
                        }
                    }
                    // waitTime is reset on every accepted icon click, so the hero, Back and Next
                    // buttons also wait 0.3 seconds after an icon click.
                    waitTime = Time.realtimeSinceStartup;
                }
                t++;
            }
        }
        #endregion
        #region Control 20
        // Back reports GUI_RESULT.BACK to the parent and resets the stored dino to the baby T-rex;
        // the avatar choice is kept.
        if (controls[(int)ControlsEnum.BUTTON_BACK].DisplayButtonStyle())
        {
            if (waitTime + 0.3f < Time.realtimeSinceStartup)
            {
                MainMenuGUI_02.mainMenu.PlayButtonClick(MainMenuGUI_02.ButtonSoundType.ButtonSound_Click);
                currIndex = controls[(int)ControlsEnum.BUTTON_BACK].focusIndex;
                if (jobDoneDel != null)
                    jobDoneDel(this, GUI_RESULT.BACK);
                PlayerProfile.profile.playerDino = DINOS.BABY_TREX;
            }
        }
        #endregion
        #region Control 21
        // Next is drawn only for an unlocked dino, so SUCCESS is reported only while an unlocked
        // dino is on show.
        if (currDino != null && !currDino.locked)
        {
            if (controls[(int)ControlsEnum.BUTTON_NEXT].DisplayButtonStyle())
            {
                if (waitTime + 0.3f < Time.realtimeSinceStartup)
                {
                    MainMenuGUI_02.mainMenu.PlayButtonClick(MainMenuGUI_02.ButtonSoundType.ButtonSound_Click);
                    currIndex = controls[(int)ControlsEnum.BUTTON_NEXT].focusIndex;
                    if (jobDoneDel != null)
                        jobDoneDel(this, GUI_RESULT.SUCCESS);
                    
                    // Analytics events are sent after jobDoneDel, using whatever avatar and dino
                    // the profile holds at that point; values outside the listed cases send
                    // nothing.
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
                        case DINOS.BABY_TREX:
                            ApplicationManager.AnalyticEventCalled(EVENT_ID.BABYTREX_SELECT);
                            break;
                        case DINOS.STEGOSAURUS:
                            ApplicationManager.AnalyticEventCalled(EVENT_ID.STEGOSAURUS_SELECT);
                            break;
                        case DINOS.VELECIRAPTOR:
                            ApplicationManager.AnalyticEventCalled(EVENT_ID.VELOCIRAPTOR_SELECT);
                            break;
                        case DINOS.GALLIMIMUS:
                            ApplicationManager.AnalyticEventCalled(EVENT_ID.GALLIMIMUS_SELECT);
                            break;
                    }
                }
			}
        }
        #endregion

        #region Control 31
        // The fullscreen control shows the maximize style while windowed and the minimize style in
        // fullscreen; either one toggles the mode through ApplicationManager.
        if (ApplicationManager.appMng != null && ApplicationManager.appMng.showFullScreenButton)
        {
            if (!Screen.fullScreen)
            {
                if (controls[(int)ControlsEnum.FULL_SCREEN].DisplayButtonStyle())
                {
                    if (ApplicationManager.appMng != null)
                        ApplicationManager.appMng.ToggleFullScreen();
                }
            }
            else
            {
                if (controls[(int)ControlsEnum.FULL_SCREEN_MIN].DisplayButtonStyle())
                {
                    if (ApplicationManager.appMng != null)
                        ApplicationManager.appMng.ToggleFullScreen();
                }
            }
        }
        #endregion

        if (ApplicationManager.appMng != null && ApplicationManager.appMng.blackTexture != null)
        {
            // Dims the screen by drawing a black texture over everything with alpha 1 minus
            // brightness: brightness 1 gives a transparent overlay and 0.75 gives alpha 0.25.
            GUI.color = new Color(0, 0, 0, 1 - ApplicationManager.appMng.brightness);
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), ApplicationManager.appMng.blackTexture);
        }

    }

    /// <summary>
    /// Restarts the debounce each time the component is enabled, so a click within 0.3 seconds of
    /// enabling is ignored.
    /// </summary>
    public void OnEnable()
    {
        this.enabled = true;
        waitTime = Time.realtimeSinceStartup;
    }
}
