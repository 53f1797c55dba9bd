/*
 * Draws a three-column stage-selection screen with Unity's immediate-mode GUI. Each column shows a
 * track's button, name, star medals, gem count and best score, taken from the current player's
 * GameProgress. Awake and Start both run Initialize, which reads the profile, picks styles out of
 * the GUI skin by name and lays out every ControlBase; Start also turns each track's best score
 * into a medal count from 0 to 3. Update handles keyboard focus and optional XML layout loading or
 * saving. OnGUI draws the controls each frame, keeps the chosen track in currTrack and reports
 * BACK or SUCCESS through jobDoneDel.
 */
using System;
using System.IO;
using System.Xml;


using UnityEngine;

[ExecuteInEditMode]
public class TrackSelection_DR : childGUIBase
{
    /// <summary>
    /// Holds one ControlBase per ControlsEnum value, so a control's slot is its enum value cast to
    /// int; CONTROLS_COUNT sizes the array and must stay the last enum member.
    /// </summary>
    public ControlBase[] controls = new ControlBase[(int)ControlsEnum.CONTROLS_COUNT];
    public ControlBase testBackground = new ControlBase();
    public GUISkin gSkin;
    /// <summary>
    /// Horizontal ratio that OnGUI copies into rectRatio.x of every track button before calling
    /// OnReset on it; when Initialize first reads the profile, it also writes it into the first
    /// track's name, button and gem-title controls.
    /// </summary>
    public float trackImgXPos = 27.27f;
    /// <summary>
    /// Base x ratio for the track name labels; OnGUI adds 3 to it, so the default gives 30.27.
    /// </summary>
    public float trackNameXPos = 27.27f;
    public float bestTimeXPos = 27.27f;
    public float bestTimeXPosVal = 27.27f;
    public float highScoreXPos = 27.27f;
    public float highScoreXPosVal = 27.27f;

    /// <summary>
    /// currIndex is the focus slot that keyboard input moves and that button clicks set; maxIndex
    /// is one past the last focus slot assigned in Initialize.
    /// </summary>
    private int currIndex = 0;
    private int maxIndex = 0;
    /// <summary>
    /// Multiplier for the hard-coded font sizes in OnGUI: 2 when Start sees a screen wider than
    /// 1500 pixels, otherwise 1.
    /// </summary>
    private int fontamplifier;
    /// <summary>
    /// Stays 0 until Initialize finds a profile; it sizes the style arrays and bounds the drawing
    /// loop in OnGUI, and a nonzero value stops Initialize from reading the profile again.
    /// </summary>
    public int noOfTracks = 0;

    /// <summary>
    /// Editor switches: setting updateFromXML makes the next Update load control layout from the
    /// resource XML, and setting updateXML writes the current layout back; each switch is cleared
    /// after it runs.
    /// </summary>
    public bool updateFromXML = false;
    public bool updateXML = false;

    /// <summary>
    /// The track highlighted on screen; it starts from the profile's current track and changes on
    /// clicks, but the profile itself is only updated when Start is pressed.
    /// </summary>
    private TRACK currTrack = TRACK.TRACK_1;

    public int startIndex = 0;

    private bool showGUI = true;
    private string minutsStr = "mins";
    private string pointsStr = "Points";

    public float starBG_XPos = 30;
    public float star_XPos = 29.7f;
    public float starsGap = 0.5f;

    public int showAmount = 3;
    public int dinoCount = 3;

    /// <summary>
    /// Star offsets for the second column (starsgap_1) and the third column (starsgap_2), applied
    /// to both the filled stars and their placeholders.
    /// </summary>
    public float starsgap_1 = 23.5f;
    public float starsgap_2 = 23.5f;

    /// <summary>
    /// Per-column offsets for the gem title, high-score title, gem value and high-score value
    /// labels; the _1 set shifts column two, and the _2 set is added on top of it for column three.
    /// </summary>
    public float GemPick_1 = 23.4f;
    public float Hi_Score_1 = 23.2f;
    public float Time_val_1 = 23.6f;
    public float HiScore_1 = 23.4f;

    public float GemPick_2 = 23.4f;
    public float Hi_Score_2 = 23.2f;
    public float Time_val_2 = 23.2f;
    public float HiScore_2 = 23.2f;

    /// <summary>
    /// Each name doubles as the reset name passed to ControlBase in Initialize and as the XML
    /// element name in ReadFromXML and CheckXMLUpdate, so renaming a member breaks existing layout
    /// files.
    /// </summary>
    enum ControlsEnum
    {
        BACKGROUND = 0,
        LABLE_TITLE,
        BUTTON_BACK,
        BUTTON_TRACK_IMAGE,
        LABLE_TRACK_NAME,
        BOX_TRACK_DISCRIPTION,
        LABLE_TRACK_DISCRIPTION,
        LABLE_TRACK_HI_SCORE,
        BUTTON_EXIT,
        BUTTON_START,
        BUTTON_TRACK_IMAGE_2,
        BUTTON_TRACK_IMAGE_3,
        LABLE_TRACK_NAME_2,
        LABLE_TRACK_NAME_3,
        LABLE_BEST_TIME_VAL,
        LABLE_HI_SCORE_VAL,
        FULL_SCREEN,
        FULL_SCREEN_MIN,
        IMAGE_CRYSTAL,
        BACKGROUND_OVERLAY,
        IMAGE_STAR,
        IMAGE_STARS_BG,
        CONTROLS_COUNT,
    }
    /// <summary>
    /// Normal, selected and locked button styles per track, indexed by track position; the initial
    /// three null slots make Initialize replace these arrays with ones sized to noOfTracks.
    /// </summary>
    private GUIStyle[] tracks = new GUIStyle[3];
    private GUIStyle[] tracksSelected = new GUIStyle[3];
    private GUIStyle[] tracksLocked = new GUIStyle[3];

    private float trackImgWidth = 19.05f;

    public float gapBetweenTrackImgs = 6.0f;
    public float trackXStart = 20.0f;
    private GameProgress gp = null;
    /// <summary>
    /// Copies of the per-column rects, taken at the start of the track loop in OnGUI and written
    /// back after it, so the offsets added for later columns do not pile up across frames.
    /// </summary>
    private Rect temp,temp1, temp2, temp3, temp4, temp5;

    /// <summary>
    /// Time of the last OnEnable; Back and Start presses are ignored until 0.3 seconds after it.
    /// </summary>
    public float waitTime = 0.0f;
    /// <summary>
    /// Called from both Awake and Start; it must run after Reset has filled every controls slot,
    /// since it calls OnReset on each entry.
    /// </summary>
    private void Initialize()
    {
        // Reads the profile once: after noOfTracks is set, later calls skip this block and keep gp
        // and currTrack.
        if (noOfTracks == 0 && PlayerProfile.profile != null)
        {
            gp = PlayerProfile.profile.currGame;

            if (PlayerProfile.profile.currTrack != null)
                currTrack = PlayerProfile.profile.currTrack.track;

            noOfTracks = gp.tracks.Count;

            controls[(int)ControlsEnum.LABLE_TRACK_NAME].rectRatio.x = trackImgXPos;
            controls[(int)ControlsEnum.BUTTON_TRACK_IMAGE].rectRatio.x = trackImgXPos;
            controls[(int)ControlsEnum.LABLE_TRACK_DISCRIPTION].rectRatio.x = trackImgXPos;
        }


        // Rebuilds a style array only while it is empty or its first slot is null, giving each
        // entry a blank GUIStyle until a skin style replaces it; with noOfTracks at 0 the arrays
        // come out empty, and the skin lookups below skip them.
        if (tracks.Length == 0 || tracks[0] == null)
        {
            tracks = new GUIStyle[noOfTracks];
            for (int i = 0; i < tracks.Length; i++)
            {
                tracks[i] = new GUIStyle();
            }
        }

        if (tracksSelected.Length == 0 || tracksSelected[0] == null)
        {
            tracksSelected = new GUIStyle[noOfTracks];
            for (int i = 0; i < tracks.Length; i++)
            {
                tracksSelected[i] = new GUIStyle();
            }
        }

        if (tracksLocked.Length == 0 || tracksLocked[0] == null)
        {
            tracksLocked = new GUIStyle[noOfTracks];
            for (int i = 0; i < tracksLocked.Length; i++)
            {
                tracksLocked[i] = new GUIStyle();
            }
        }


        // Resets each control under its enum name and turns off useRation before layout is
        // applied.
        for (int i = 0; i < controls.Length; i++)
        {
            ControlsEnum itemName = (ControlsEnum)i;
            controls[i].OnReset(itemName.ToString());
            controls[i].useRation = false;
        }

        // Styles are matched by exact name, and one skin style may serve several controls, such as
        // Font_Track_No for all three track labels; a control whose name is missing from the skin
        // is left untouched by this loop. The Length checks keep lookups inside arrays shorter
        // than three.
        if (gSkin != null)
        {
            for (int i = 0; i < gSkin.customStyles.Length; i++)
            {
                GUIStyle itemStyle = gSkin.customStyles[i];
                if (itemStyle.name == "UI_BG_CDR1")
                {
                    controls[(int)ControlsEnum.BACKGROUND].style = itemStyle;
                }

                if (itemStyle.name == "StageSelection_Overlay")
                {
                    controls[(int)ControlsEnum.BACKGROUND_OVERLAY].style = itemStyle;
                }
                if (itemStyle.name == "Font_Stage_Select")
                {
                    controls[(int)ControlsEnum.LABLE_TITLE].style = itemStyle;
                }

                if (itemStyle.name == "Font_Track_No")
                {
                    controls[(int)ControlsEnum.LABLE_TRACK_NAME].style = itemStyle;
                }


                if (itemStyle.name == "Font_Track_No")
                {
                    controls[(int)ControlsEnum.LABLE_TRACK_NAME_2].style = itemStyle;
                }
                if (itemStyle.name == "Font_Track_No")
                {
                    controls[(int)ControlsEnum.LABLE_TRACK_NAME_3].style = itemStyle;
                }
                if (itemStyle.name == "Img_Track01_DR" && tracks.Length > 0)
                {
                    controls[(int)ControlsEnum.BUTTON_TRACK_IMAGE].style = itemStyle;
                }

                if (itemStyle.name == "Img_Track02_DR" && tracks.Length > 1)
                {
                    controls[(int)ControlsEnum.BUTTON_TRACK_IMAGE_2].style = itemStyle;
                }

                if (itemStyle.name == "Img_Track03_DR" && tracks.Length > 2)
                {
                    controls[(int)ControlsEnum.BUTTON_TRACK_IMAGE_3].style = itemStyle;
                }

                // The same track images also fill the tracks array, which OnGUI reassigns to the
                // buttons each frame depending on lock and selection state.
                if (itemStyle.name == "Img_Track01_DR" && tracks.Length > 0)
                {
                    tracks[0] = itemStyle;
                }
                if (itemStyle.name == "Img_Track02_DR" && tracks.Length > 1)
                {
                    tracks[1] = itemStyle;
                }
                if (itemStyle.name == "Img_Track03_DR" && tracks.Length > 2)
                {
                    tracks[2] = itemStyle;
                }


                if (itemStyle.name == "Img_Track01_Select_DR" && tracksSelected.Length > 0)
                {
                    tracksSelected[0] = itemStyle;
                }
                if (itemStyle.name == "Img_Track02_Select_DR" && tracksSelected.Length > 1)
                {
                    tracksSelected[1] = itemStyle;
                }
                if (itemStyle.name == "Img_Track03_Select_DR" && tracksSelected.Length > 2)
                {
                    tracksSelected[2] = itemStyle;
                }


                if (itemStyle.name == "Img_Track01_Locked_DR" && tracksLocked.Length > 0)
                {
                    tracksLocked[0] = itemStyle;
                }
                if (itemStyle.name == "Img_Track02_Locked_DR" && tracksLocked.Length > 1)
                {
                    tracksLocked[1] = itemStyle;
                }
                if (itemStyle.name == "Img_Track03_Locked_DR" && tracksLocked.Length > 2)
                {
                    tracksLocked[2] = itemStyle;
                }


                if (itemStyle.name == "Font_ScoreTitle")
                {
                    controls[(int)ControlsEnum.LABLE_TRACK_DISCRIPTION].style = itemStyle;
                }

                if (itemStyle.name == "Font_ScoreTitle")
                {
                    controls[(int)ControlsEnum.LABLE_TRACK_HI_SCORE].style = itemStyle;
                }
                if (itemStyle.name == "Font_ScoreVal")
                {
                    controls[(int)ControlsEnum.LABLE_BEST_TIME_VAL].style = itemStyle;
                }
                if (itemStyle.name == "Font_ScoreVal")
                {
                    controls[(int)ControlsEnum.LABLE_HI_SCORE_VAL].style = itemStyle;
                }

                if (itemStyle.name == "Button_Back")
                {
                    controls[(int)ControlsEnum.BUTTON_BACK].style = itemStyle;
                }
                if (itemStyle.name == "Button_Done")
                {
                    controls[(int)ControlsEnum.BUTTON_START].style = itemStyle;
                }
                if (itemStyle.name == "Button_FullScr_Max")
                {
                    controls[(int)ControlsEnum.FULL_SCREEN].style = itemStyle;
                }
                if (itemStyle.name == "Button_FullScr_Min")
                {
                    controls[(int)ControlsEnum.FULL_SCREEN_MIN].style = itemStyle;
                }
                if (itemStyle.name == "Img_Stage_Star_PlaceHolder")
                {
                    controls[(int)ControlsEnum.IMAGE_STARS_BG].style = itemStyle;
                }
                if (itemStyle.name == "Img_Stage_Star")
                {
                    controls[(int)ControlsEnum.IMAGE_STAR].style = itemStyle;
                }
            }

            // Positions and texts are only set up when a skin was found, so with no skin the
            // controls keep their reset state.
            setRectData();

        }

        // Focus order runs Back, track 1, track 2, track 3, Start as slots 0 to 4, so maxIndex
        // becomes 5 and focus starts on the first track button.
        int index = 0;
        controls[(int)ControlsEnum.BUTTON_BACK].focusIndex = index++;
        controls[(int)ControlsEnum.BUTTON_TRACK_IMAGE].focusIndex = index++;
        controls[(int)ControlsEnum.BUTTON_TRACK_IMAGE_2].focusIndex = index++;
        controls[(int)ControlsEnum.BUTTON_TRACK_IMAGE_3].focusIndex = index++;
        controls[(int)ControlsEnum.BUTTON_START].focusIndex = index++;
        maxIndex = index;
        currIndex = controls[(int)ControlsEnum.BUTTON_TRACK_IMAGE].focusIndex;

        showGUI = true;

    }

    /// <summary>
    /// Unity calls Reset when the component is reset in the editor, and Awake calls it too; it
    /// fills null slots of controls so later loops can dereference every entry.
    /// </summary>
    private void Reset()
    {
        for (int i = 0; i < controls.Length; i++)
        {
            if (controls[i] == null) controls[i] = new ControlBase();
        }
    }
    /// <summary>
    /// Lays out every control: the background covers the full screen in pixels, while the others
    /// are placed through ControlBase.PropotinatemScale and UniformScale with position values and,
    /// for some, sizes. Texts come from TextList by AppStrings key.
    /// </summary>
    private void setRectData()
    {

        controls[(int)ControlsEnum.BACKGROUND].rect.x = 0;
        controls[(int)ControlsEnum.BACKGROUND].rect.y = 0;
        controls[(int)ControlsEnum.BACKGROUND].rect.width = Screen.width;
        controls[(int)ControlsEnum.BACKGROUND].rect.height = Screen.height;
        ControlBase.PropotinatemScale(ref controls[(int)ControlsEnum.BACKGROUND_OVERLAY], 11.19f, 11.58f);
        ControlBase.PropotinatemScale(ref controls[(int)ControlsEnum.LABLE_TITLE], 34.85f, 16.72f, 320f, 38.5f);
        ControlBase.PropotinatemScale(ref controls[(int)ControlsEnum.LABLE_TRACK_NAME], 22.43f, 23.29f, 7.5f, 25f);
        ControlBase.PropotinatemScale(ref controls[(int)ControlsEnum.LABLE_TRACK_NAME_2], 44.14f, 23.29f, 7.5f, 25f);
        ControlBase.PropotinatemScale(ref controls[(int)ControlsEnum.LABLE_TRACK_NAME_3], 66.1f, 23.29f, 7.5f, 25f);

        TextList.GetString(AppStrings.STAGE_SELECTION, ref controls[(int)ControlsEnum.LABLE_TITLE].text);
        TextList.GetString(AppStrings.STAGE1, ref controls[(int)ControlsEnum.LABLE_TRACK_NAME].text);
        TextList.GetString(AppStrings.STAGE2, ref controls[(int)ControlsEnum.LABLE_TRACK_NAME_2].text);
        TextList.GetString(AppStrings.STAGE3, ref controls[(int)ControlsEnum.LABLE_TRACK_NAME_3].text);

        ControlBase.UniformScale(ref controls[(int)ControlsEnum.BUTTON_BACK], 15.47f, 76.79f);
        ControlBase.UniformScale(ref controls[(int)ControlsEnum.BUTTON_START], 79.51f, 77.59f);


        // The three track buttons share a y of 29.19 and are spread along x; OnGUI later resets
        // their rectRatio.x from trackImgXPos.
        ControlBase.UniformScale(ref controls[(int)ControlsEnum.BUTTON_TRACK_IMAGE], 17.92f, 29.19f);
        ControlBase.UniformScale(ref controls[(int)ControlsEnum.BUTTON_TRACK_IMAGE_2], 41.38f, 29.19f);
        ControlBase.UniformScale(ref controls[(int)ControlsEnum.BUTTON_TRACK_IMAGE_3], 64.5f, 29.19f);


        // These four labels and the two star images are placed for the first column only; OnGUI
        // shifts them right for the other columns.
        ControlBase.PropotinatemScale(ref controls[(int)ControlsEnum.LABLE_TRACK_DISCRIPTION], 22.85f, 64f, 82, 17);
        TextList.GetString(AppStrings.ROAR_GEMS_GAINED, ref controls[(int)ControlsEnum.LABLE_TRACK_DISCRIPTION].text);
        // GUIStyle is a class, so this alignment change lands on the skin style object itself and
        // is seen by every control sharing it, such as LABLE_TRACK_HI_SCORE with Font_ScoreTitle.
        controls[(int)ControlsEnum.LABLE_TRACK_DISCRIPTION].style.alignment = TextAnchor.MiddleCenter;

        ControlBase.PropotinatemScale(ref controls[(int)ControlsEnum.LABLE_BEST_TIME_VAL], 21.67f, 67.75f, 105, 21);
        TextList.GetString(AppStrings.MINUTES, ref controls[(int)ControlsEnum.LABLE_BEST_TIME_VAL].text);
        controls[(int)ControlsEnum.LABLE_BEST_TIME_VAL].style.alignment = TextAnchor.MiddleCenter;

        ControlBase.PropotinatemScale(ref controls[(int)ControlsEnum.LABLE_TRACK_HI_SCORE], 23.23f, 72.22f, 85, 17);
        TextList.GetString(AppStrings.HIGH_SCORE, ref controls[(int)ControlsEnum.LABLE_TRACK_HI_SCORE].text);
        controls[(int)ControlsEnum.LABLE_TRACK_HI_SCORE].style.alignment = TextAnchor.MiddleCenter;

        ControlBase.PropotinatemScale(ref controls[(int)ControlsEnum.LABLE_HI_SCORE_VAL], 21.19f, 75.57f, 113, 27);
        TextList.GetString(AppStrings.POINTS, ref controls[(int)ControlsEnum.LABLE_HI_SCORE_VAL].text);
        controls[(int)ControlsEnum.LABLE_HI_SCORE_VAL].style.alignment = TextAnchor.MiddleCenter;

        // Both star images start at the same point, and OnGUI steps placeholders and filled stars
        // right by the same amount, so filled stars sit over their placeholders.
        ControlBase.UniformScale(ref controls[(int)ControlsEnum.IMAGE_STAR], 22.31f, 57.69f);
        ControlBase.UniformScale(ref controls[(int)ControlsEnum.IMAGE_STARS_BG], 22.31f, 57.69f);
    }

    /// <summary>
    /// Reset must come first so Initialize finds no null controls.
    /// </summary>
    void Awake()
    {
        Reset();
        Initialize();
    }

    /// <summary>
    /// Loads a TextAsset named after the class from a Resources folder and lets each matching
    /// control read its own attributes from the reader positioned on its element.
    /// </summary>
    private void ReadFromXML()
    {
        string sGamePropertyPath = GetType().ToString();
        TextAsset txtUIXMLData = (TextAsset)Resources.Load(sGamePropertyPath, typeof(TextAsset));

        if (txtUIXMLData != null)
        {
            StringReader sr = new StringReader(txtUIXMLData.ToString());
            XmlTextReader reader = new XmlTextReader(sr);
            // A null resolver keeps the reader from fetching external resources named in the XML.
            reader.XmlResolver = null;



            while (reader.Read())
            {
                switch (reader.NodeType)
                {
                    // Handle element start tag
                    case XmlNodeType.Element:

                        // Continue if there are attributes
                        if (reader.HasAttributes)
                        {
                            // Element names that are not ControlsEnum members make Enum.Parse
                            // throw, and the catch skips that element; elements without attributes
                            // are ignored.
                            ControlsEnum itemName = ControlsEnum.BACKGROUND;

                            try
                            {
                                itemName = (ControlsEnum)Enum.Parse(typeof(ControlsEnum), reader.Name);
                                controls[(int)itemName].ReadFromXML(ref reader);
                            }
                            catch (Exception)
                            {
                                continue;
                            }
                        }
                        break;
                }
            }
        }
        // Cleared even when the resource is missing, so a failed load is not retried every frame.
        updateFromXML = false;
    }

    /// <summary>
    /// Writes the layout of every control to the Resources XML file, one child element per control
    /// in enum order under a Control root, which ReadFromXML can read back; the file is only
    /// overwritten if it already exists.
    /// </summary>
    private void CheckXMLUpdate()
    {
        if (updateXML)
        {

            // Relative path, so it is resolved against the process working directory.
            string pathToResourceFolders = ".\\Assets\\Resources\\";
            string sGamePropertyPath = GetType().ToString() + ".xml";

            if (System.IO.File.Exists(pathToResourceFolders + sGamePropertyPath))
            {
                System.Text.Encoding encd = null;

                XmlTextWriter writer = new XmlTextWriter(pathToResourceFolders + sGamePropertyPath, encd);

                writer.Formatting = System.Xml.Formatting.Indented;

                // Start Document
                writer.WriteStartDocument();

                // Start Root
                writer.WriteStartElement("Control");

                for (int i = 0; i < controls.Length; i++)
                {
                    writer.WriteStartElement(((ControlsEnum)i).ToString());
                    controls[i].WriteToXML(ref writer);
                    writer.WriteEndElement();
                }

                // End Root
                writer.WriteEndElement();

                // End Document
                writer.WriteEndDocument();

                // Close
                writer.Close();

                Debug.Log(sGamePropertyPath + " updated");
            }
            else
            {
                Debug.Log(sGamePropertyPath + " notFound");
            }
            // Cleared whether or not the file was found.
            updateXML = false;
        }
    }

    // Use this for initialization
    void Start()
    {
        // Prefers the main menu's skin and falls back to the application manager's; the second
        // Initialize call then applies styles and layout with this skin.
        if (MainMenuGUI_02.mainMenu != null)
        {
            gSkin = MainMenuGUI_02.mainMenu.gMainSkinFeb;
        }
        else if (ApplicationManager.appMng != null)
        {
            gSkin = ApplicationManager.appMng.gMainSkinFeb;
        }
        Initialize();
        if (Screen.width > 1500)
        {
            fontamplifier = 2;
            Debug.Log("fontamp" + fontamplifier);
        }
        else fontamplifier = 1;

        // Recomputes every track's medal count from its best score. The full score is
        // 300+1000+700+2000 = 4000, or 2000 for TRACK_1; in DINO_ROAR mode it is 2000 for every
        // track, since that check comes last. For example, a best score of 1500 is 37.5% of 4000,
        // giving one medal, but 75% of 2000, giving three.
        for (int i = 0; i < gp.tracks.Count; i++)
        {
            TrackProgress prog = gp.tracks[i];
            float t1 = 300;
            float t2 = 1000;
            float t3 = 700;
            float maxCrystals = 2000;
            float perfectScore = t1 + t2 + t3 + maxCrystals;

            if (prog.track == TRACK.TRACK_1)
            {
                perfectScore = t1 + t2 + t3;
            }
            if (PlayerProfile.profile.currGame.gMode == GAME_MODE.DINO_ROAR)
            {
                perfectScore = maxCrystals;
            }
            float perCent = ((prog.bestScore / perfectScore) * 100.0f);
            // 70% or more gives 3 medals, 50% gives 2, 30% gives 1, and anything lower gives 0.
            if (perCent >= 70.0f) { prog.bestMedals = 3; }
            else if (perCent >= 50.0f) { prog.bestMedals = 2; }
            else if (perCent >= 30.0f) { prog.bestMedals = 1; }
            else { prog.bestMedals = 0; }
        }
    }

    /// <summary>
    /// Runs every frame from Update.
    /// </summary>
    void CheckKeyboardFocusAndUpdate()
    {
        // Tab and Right Arrow move focus forward and Left Arrow moves it backward, wrapping at
        // both ends: with five slots, forward from 4 goes to 0 and back from 0 goes to 4.
        if (Input.GetKeyDown(KeyCode.Tab) || Input.GetKeyDown(KeyCode.RightArrow))
        {
            currIndex++;
            if (currIndex >= maxIndex) { currIndex = 0; }
        }
        else
            if (Input.GetKeyDown(KeyCode.LeftArrow))
            {
                currIndex--;
                if (currIndex < 0) { currIndex = maxIndex - 1; }
            }

        if (controls != null)
        {
            // Controls with a focus slot are updated with the current focus index; the others get
            // the plain update.
            for (int i = 0; i < controls.Length; i++)
            {
                if (controls[i].focusIndex > -1)
                    controls[i].Update(currIndex, true);
                else
                    controls[i].Update();
            }
        }
        ControlBase.UpdateSelectedControl();

        // The XML switches are polled every frame, so toggling them in the inspector acts on the
        // next Update.
        if (updateFromXML)
        {
            ReadFromXML();
        }
        CheckXMLUpdate();
    }

    void Update()
    {
        CheckKeyboardFocusAndUpdate();
    }

    /// <summary>
    /// Draws in layer order: background, overlay, title and Back, then one column per track, the
    /// Start button, the full-screen toggle and finally a black brightness veil over everything.
    /// </summary>
    void OnGUI()
    {
        if (!showGUI) return;

        if (gSkin != null) { GUI.skin = gSkin; }

        GUI.Box(controls[(int)ControlsEnum.BACKGROUND].rect, string.Empty, controls[(int)ControlsEnum.BACKGROUND].style);
        GUI.Box(controls[(int)ControlsEnum.BACKGROUND_OVERLAY].rect, string.Empty, controls[(int)ControlsEnum.BACKGROUND_OVERLAY].style);
        
        
        // Language codes 1 and 17 use the localised fonts and 36 the Thai fonts, each with
        // explicit sizes scaled by fontamplifier (45 becomes 90 at factor 2); any other code swaps
        // in the default fonts and leaves font sizes as they are. Fonts are reassigned on every
        // call.
        if (LanguageSelection.getlanguage() == 1 || LanguageSelection.getlanguage() == 17)
        {
            controls[(int)ControlsEnum.LABLE_TITLE].style.font = fonttest.localised_fontlarge;
            controls[(int)ControlsEnum.LABLE_TRACK_NAME].style.font = fonttest.localised_fontlarge;
            controls[(int)ControlsEnum.LABLE_TRACK_NAME_2].style.font = fonttest.localised_fontlarge;
            controls[(int)ControlsEnum.LABLE_TRACK_NAME_3].style.font = fonttest.localised_fontlarge;
            controls[(int)ControlsEnum.LABLE_TRACK_DISCRIPTION].style.font = fonttest.localised_fontsmall;
            controls[(int)ControlsEnum.LABLE_TRACK_HI_SCORE].style.font = fonttest.localised_fontsmall;
            controls[(int)ControlsEnum.LABLE_BEST_TIME_VAL].style.font = fonttest.localised_fontmedium;
            controls[(int)ControlsEnum.LABLE_HI_SCORE_VAL].style.font = fonttest.localised_fontmedium;
            controls[(int)ControlsEnum.LABLE_TITLE].style.fontSize = 45 * fontamplifier;
            controls[(int)ControlsEnum.LABLE_TRACK_NAME].style.fontSize = 35 * fontamplifier;
            controls[(int)ControlsEnum.LABLE_TRACK_NAME_2].style.fontSize = 35 * fontamplifier;
            controls[(int)ControlsEnum.LABLE_TRACK_NAME_3].style.fontSize = 35 * fontamplifier;
            controls[(int)ControlsEnum.LABLE_TRACK_DISCRIPTION].style.fontSize = 25 * fontamplifier;
            controls[(int)ControlsEnum.LABLE_TRACK_HI_SCORE].style.fontSize = 25 * fontamplifier;
            controls[(int)ControlsEnum.LABLE_BEST_TIME_VAL].style.fontSize = 23 * fontamplifier;
            controls[(int)ControlsEnum.LABLE_HI_SCORE_VAL].style.fontSize = 23 * fontamplifier;
        }
        else if (LanguageSelection.getlanguage() == 36)
        {
            controls[(int)ControlsEnum.LABLE_TITLE].style.font = fonttest.Thai_Largefont;
            controls[(int)ControlsEnum.LABLE_TRACK_NAME].style.font = fonttest.Thai_Largefont;
            controls[(int)ControlsEnum.LABLE_TRACK_NAME_2].style.font = fonttest.Thai_Largefont;
            controls[(int)ControlsEnum.LABLE_TRACK_NAME_3].style.font = fonttest.Thai_Largefont;
            controls[(int)ControlsEnum.LABLE_TRACK_DISCRIPTION].style.font = fonttest.Thai_SmallFont;
            controls[(int)ControlsEnum.LABLE_TRACK_HI_SCORE].style.font = fonttest.Thai_SmallFont;
            controls[(int)ControlsEnum.LABLE_BEST_TIME_VAL].style.font = fonttest.Thai_MedFont;
            controls[(int)ControlsEnum.LABLE_HI_SCORE_VAL].style.font = fonttest.Thai_MedFont;
            controls[(int)ControlsEnum.LABLE_TITLE].style.fontSize = 45 * fontamplifier;
            controls[(int)ControlsEnum.LABLE_TRACK_NAME].style.fontSize = 35 * fontamplifier;
            controls[(int)ControlsEnum.LABLE_TRACK_NAME_2].style.fontSize = 35 * fontamplifier;
            controls[(int)ControlsEnum.LABLE_TRACK_NAME_3].style.fontSize = 35 * fontamplifier;
            controls[(int)ControlsEnum.LABLE_TRACK_DISCRIPTION].style.fontSize = 25 * fontamplifier;
            controls[(int)ControlsEnum.LABLE_TRACK_HI_SCORE].style.fontSize = 25 * fontamplifier;
            controls[(int)ControlsEnum.LABLE_BEST_TIME_VAL].style.fontSize = 23 * fontamplifier;
            controls[(int)ControlsEnum.LABLE_HI_SCORE_VAL].style.fontSize = 23 * fontamplifier;
        }
        else
        {
            controls[(int)ControlsEnum.LABLE_TITLE].style.font = fonttest.fontlarge;
            controls[(int)ControlsEnum.LABLE_TRACK_NAME].style.font = fonttest.fontlarge;
            controls[(int)ControlsEnum.LABLE_TRACK_NAME_2].style.font = fonttest.fontlarge;
            controls[(int)ControlsEnum.LABLE_TRACK_NAME_3].style.font = fonttest.fontlarge;
            controls[(int)ControlsEnum.LABLE_TRACK_DISCRIPTION].style.font = fonttest.fontsmall;
            controls[(int)ControlsEnum.LABLE_TRACK_HI_SCORE].style.font = fonttest.fontsmall;
            controls[(int)ControlsEnum.LABLE_BEST_TIME_VAL].style.font = fonttest.fontmedium;
            controls[(int)ControlsEnum.LABLE_HI_SCORE_VAL].style.font = fonttest.fontmedium;
        }
        GUI.Label(controls[(int)ControlsEnum.LABLE_TITLE].rect, controls[(int)ControlsEnum.LABLE_TITLE].text, controls[(int)ControlsEnum.LABLE_TITLE].style);

        // Back only reports BACK once 0.3 seconds have passed since OnEnable.
        if (controls[(int)ControlsEnum.BUTTON_BACK].DisplayButtonStyle())
        {
            if ((waitTime + 0.3f) < Time.realtimeSinceStartup)
            {
                MainMenuGUI_02.PlayButtonClickIfPresent(MainMenuGUI_02.ButtonSoundType.ButtonSound_Click);
                currIndex = controls[(int)ControlsEnum.BUTTON_BACK].focusIndex;
                if (jobDoneDel != null) { jobDoneDel(this, GUI_RESULT.BACK); }
            }
        }

        
        float TRACK_IMG_X1 = trackImgXPos;

        float TRACK_NAME_X = trackNameXPos;

        float BEST_TIME_X = bestTimeXPos;
        float BEST_TIME_X_VAL = bestTimeXPosVal;
        float HIGH_SCORE_X = highScoreXPos;
        float HIGH_SCORE_X_VAL = highScoreXPosVal;
        float STARBG_X = starBG_XPos;
        float STAR_X = star_XPos;

        // Saves the first-column rects; the loop shifts them per column, and they are restored
        // after it.
        temp = controls[(int)ControlsEnum.LABLE_TRACK_DISCRIPTION].rect;
        temp1 = controls[(int)ControlsEnum.LABLE_TRACK_HI_SCORE].rect;
        temp2 = controls[(int)ControlsEnum.LABLE_BEST_TIME_VAL].rect;
        temp3 = controls[(int)ControlsEnum.LABLE_HI_SCORE_VAL].rect;
        temp4 = controls[(int)ControlsEnum.IMAGE_STAR].rect;
        temp5 = controls[(int)ControlsEnum.IMAGE_STARS_BG].rect;
        // Columns 0, 1 and 2 map to the first, second and third button and label controls.
        for (int i = 0; i < noOfTracks; ++i)
        {
            int trackIndex = (int)ControlsEnum.BUTTON_TRACK_IMAGE;
            if (i == 1) { trackIndex = (int)ControlsEnum.BUTTON_TRACK_IMAGE_2; }
            else 

             if ( i == 2) { trackIndex = (int)ControlsEnum.BUTTON_TRACK_IMAGE_3; }

            controls[trackIndex].rectRatio.x = TRACK_IMG_X1;
            controls[trackIndex].OnReset();

            // Offsets add to the already shifted rects, so column three sits at the base plus both
            // the _1 and _2 offsets; with the defaults, the gem title gets GemPick_1 plus
            // GemPick_2, that is 23.4 + 23.4 = 46.8.
            if (i == 1)
            {
                controls[(int)ControlsEnum.LABLE_TRACK_DISCRIPTION].rect.x += ControlBase.GetPrecentofXcreen(GemPick_1);
                controls[(int)ControlsEnum.LABLE_TRACK_HI_SCORE].rect.x += ControlBase.GetPrecentofXcreen(Hi_Score_1);
                controls[(int)ControlsEnum.LABLE_BEST_TIME_VAL].rect.x += ControlBase.GetPrecentofXcreen(Time_val_1);
                controls[(int)ControlsEnum.LABLE_HI_SCORE_VAL].rect.x += ControlBase.GetPrecentofXcreen(HiScore_1);
                controls[(int)ControlsEnum.IMAGE_STAR].rect.x += ControlBase.GetPrecentofXcreen(starsgap_1);
                controls[(int)ControlsEnum.IMAGE_STARS_BG].rect.x += ControlBase.GetPrecentofXcreen(starsgap_1);
            }
            if (i == 2)
            {
                controls[(int)ControlsEnum.LABLE_TRACK_DISCRIPTION].rect.x += ControlBase.GetPrecentofXcreen(GemPick_2);
                controls[(int)ControlsEnum.LABLE_TRACK_HI_SCORE].rect.x += ControlBase.GetPrecentofXcreen(Hi_Score_2);
                controls[(int)ControlsEnum.LABLE_BEST_TIME_VAL].rect.x += ControlBase.GetPrecentofXcreen(Time_val_2);
                controls[(int)ControlsEnum.LABLE_HI_SCORE_VAL].rect.x += ControlBase.GetPrecentofXcreen(HiScore_2);
                controls[(int)ControlsEnum.IMAGE_STAR].rect.x += ControlBase.GetPrecentofXcreen(starsgap_2);
                controls[(int)ControlsEnum.IMAGE_STARS_BG].rect.x += ControlBase.GetPrecentofXcreen(starsgap_2);
            }


            // A column is only drawn for a track present in gp.
            if (gp != null && i < gp.tracks.Count)
            {
                TrackProgress track = gp.tracks[i];
                // A locked track shows its locked style, and a click on it changes neither
                // selection nor focus.
                if (track.isLocked)
                {
                    controls[trackIndex].style = tracksLocked[i];
                    if (controls[trackIndex].DisplayButtonStyle())
                    {
                        if ((waitTime + 0.3f) < Time.realtimeSinceStartup)
                        {
                           
                        }
                    }
                }
                else
                {
                    // The selected look follows currTrack, so a click below shows its highlight on
                    // the next GUI pass; it only changes the on-screen selection.
                    if (track.track == currTrack)
                    {
                        controls[trackIndex].style = tracksSelected[i];
                    }
                    else
                    {
                        controls[trackIndex].style = tracks[i];
                    }

                    if (controls[trackIndex].DisplayButtonStyle())
                    {
                        MainMenuGUI_02.PlayButtonClickIfPresent(MainMenuGUI_02.ButtonSoundType.ButtonSound_Select);
                        currIndex = controls[trackIndex].focusIndex;
                        currTrack = track.track;
                    }
                }

                int trackLabelIndex = (int)ControlsEnum.LABLE_TRACK_NAME;
                if (i == 1) { trackLabelIndex = (int)ControlsEnum.LABLE_TRACK_NAME_2; }
                else if (i == 2) { trackLabelIndex = (int)ControlsEnum.LABLE_TRACK_NAME_3; }


                // All three labels get the same ratio; with the default 27.27 it is 30.27.
                controls[trackLabelIndex].rectRatio.x = TRACK_NAME_X + 3;
                controls[trackLabelIndex].OnReset();
                GUI.Box(controls[trackLabelIndex].rect, controls[trackLabelIndex].text, controls[trackLabelIndex].style);

                //Stars Missing
                Rect starRect = controls[(int)ControlsEnum.IMAGE_STAR].rect;
                // Draws three star placeholders, each step moving right by GetPrecentofXcreen(3),
                // then filled stars over them up to bestMedals, capped at 3; the star rects are
                // reset after each row so the next column starts from its own offset.
                for (int j = 0; j < 3; j++)
                {
                    GUI.Box(controls[(int)ControlsEnum.IMAGE_STARS_BG].rect, string.Empty, controls[(int)ControlsEnum.IMAGE_STARS_BG].style);
                    controls[(int)ControlsEnum.IMAGE_STARS_BG].rect.x += ControlBase.GetPrecentofXcreen(3);
                }
                controls[(int)ControlsEnum.IMAGE_STARS_BG].rect = starRect;


                starRect = controls[(int)ControlsEnum.IMAGE_STAR].rect;
                for (int j = 0; j < track.bestMedals && j < 3; j++)
                {
                    GUI.Box(controls[(int)ControlsEnum.IMAGE_STAR].rect, string.Empty, controls[(int)ControlsEnum.IMAGE_STAR].style);
                    controls[(int)ControlsEnum.IMAGE_STAR].rect.x += ControlBase.GetPrecentofXcreen(3);
                }
                controls[(int)ControlsEnum.IMAGE_STAR].rect = starRect;


                GUI.Label(controls[(int)ControlsEnum.LABLE_TRACK_DISCRIPTION].rect, controls[(int)ControlsEnum.LABLE_TRACK_DISCRIPTION].text, controls[(int)ControlsEnum.LABLE_TRACK_DISCRIPTION].style);
                float bestTime = track.GetBestTime();
                // The gem label shows RoarGems out of 20, so 7 gems display as 7/20.
                string minSec = track.RoarGems.ToString() + "/20";
                GUI.Label(controls[(int)ControlsEnum.LABLE_BEST_TIME_VAL].rect, minSec, controls[(int)ControlsEnum.LABLE_BEST_TIME_VAL].style);

                GUI.Label(controls[(int)ControlsEnum.LABLE_TRACK_HI_SCORE].rect, controls[(int)ControlsEnum.LABLE_TRACK_HI_SCORE].text, controls[(int)ControlsEnum.LABLE_TRACK_HI_SCORE].style);
                GUI.Label(controls[(int)ControlsEnum.LABLE_HI_SCORE_VAL].rect, track.bestScore.ToString(), controls[(int)ControlsEnum.LABLE_HI_SCORE_VAL].style);
            }
        }

        // Restoring the rects means the column offsets are applied afresh on each GUI pass instead
        // of accumulating.
        controls[(int)ControlsEnum.LABLE_TRACK_DISCRIPTION].rect = temp;
        controls[(int)ControlsEnum.LABLE_TRACK_HI_SCORE].rect = temp1;
        controls[(int)ControlsEnum.LABLE_BEST_TIME_VAL].rect = temp2;
        controls[(int)ControlsEnum.LABLE_HI_SCORE_VAL].rect = temp3;
        controls[(int)ControlsEnum.IMAGE_STAR].rect = temp4;
        controls[(int)ControlsEnum.IMAGE_STARS_BG].rect = temp5;

        GUI.Label(controls[(int)ControlsEnum.BOX_TRACK_DISCRIPTION].rect, controls[(int)ControlsEnum.BOX_TRACK_DISCRIPTION].text, controls[(int)ControlsEnum.BOX_TRACK_DISCRIPTION].style);


        // Start only acts once 0.3 seconds have passed since OnEnable.
        if (controls[(int)ControlsEnum.BUTTON_START].DisplayButtonStyle())
        {
            if ((waitTime + 0.3f) < Time.realtimeSinceStartup)
            {

            MainMenuGUI_02.PlayButtonClickIfPresent(MainMenuGUI_02.ButtonSoundType.ButtonSound_Click);
            currIndex = controls[(int)ControlsEnum.BUTTON_START].focusIndex;
            if (gp != null)
            {

                // Searches for the track matching currTrack that has an active race; that track's
                // race becomes the profile's current race, SUCCESS is sent, an analytics event for
                // the track is fired, and the search stops.
                for (int i = 0; i < gp.tracks.Count; i++)
                {
                    TrackProgress track = gp.tracks[i];

                    // Assigned before the match test, so after a break it holds the chosen track,
                    // and if no track breaks the loop it holds the last one visited.
                    PlayerProfile.profile.currTrack = track;

                    if (track.track == currTrack)
                    {
                        RaceProgress rp = null;
                        track.GetActiveRace(ref rp);
                        if (rp != null)
                        {
                            PlayerProfile.profile.currRace = rp;
                            if (jobDoneDel != null) { jobDoneDel(this, GUI_RESULT.SUCCESS);}
							switch (currTrack) {
							case TRACK.TRACK_1:
								ApplicationManager.AnalyticEventCalled(EVENT_ID.TRACK1_SELECT);
								break;
							case TRACK.TRACK_2:
								ApplicationManager.AnalyticEventCalled(EVENT_ID.TRACK2_SELECT);
								break;
							case TRACK.TRACK_3:
								ApplicationManager.AnalyticEventCalled(EVENT_ID.TRACK3_SELECT);
								break;
							}
                            break;
                            
                            }
                        }
                    }
                }
            }
        }


        // Shows the maximise button while windowed and the minimise button in full screen; both
        // toggle through the application manager when it exists.
        if (!Screen.fullScreen)
        {
            if (controls[(int)ControlsEnum.FULL_SCREEN].DisplayButtonStyle())
            {
                if (ApplicationManager.appMng != null)
                {
                    ApplicationManager.appMng.ToggleFullScreen();
                }
            }
        }
        else
        {
            if (controls[(int)ControlsEnum.FULL_SCREEN_MIN].DisplayButtonStyle())
            {
                if (ApplicationManager.appMng != null)
                {
                    ApplicationManager.appMng.ToggleFullScreen();
                }
            }
        }

        if (ApplicationManager.appMng != null && ApplicationManager.appMng.blackTexture != null)
        {
            // Alpha is 1 minus brightness, so a brightness of 0.8 lays a 20% black veil over the
            // whole screen, and a brightness of 1 leaves it clear.
            GUI.color = new Color(0, 0, 0, 1 - ApplicationManager.appMng.brightness);
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), ApplicationManager.appMng.blackTexture);
        }
    }
    /// <summary>
    /// Records when the screen became enabled, which starts the 0.3-second guard on Back and Start.
    /// </summary>
    public void OnEnable()
    {
        this.enabled = true;
        waitTime = Time.realtimeSinceStartup;
    }
}
