/*
 * Runs a stage-selection screen drawn with Unity's immediate-mode GUI, using a skin chosen at
 * Start. Awake fills empty control slots and calls Initialize. Initialize reads the current game
 * and track from the player profile, sizes the per-track style arrays, picks styles from the skin
 * by name, lays out the controls and assigns the keyboard focus order. Start swaps in a skin from
 * the main menu or application manager, initializes again and sets each track's medal count from
 * its best score. Update moves keyboard focus and can load or save the layout as XML. OnGUI draws
 * up to three track columns, and the Back and Start buttons report their results through
 * jobDoneDel.
 */
using System;
using System.Collections;
using UnityEngine;

[ExecuteInEditMode]
public class TrackSelection_DC : childGUIBase
{
    #region Enums

    /// <summary>
    /// Each value is both an index into controls and the element name used by ReadFromXML and
    /// CheckXMLUpdate. Renaming or reordering a value changes which saved layout entry it matches.
    /// </summary>
    private enum ControlsEnum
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
        CONTROLS_COUNT
    };

    #endregion Enums

    #region Public-Var

    public GUISkin gSkin;
    
    /// <summary>
    /// Sized by CONTROLS_COUNT. Reset fills any null slot so later code can index every entry.
    /// </summary>
    public ControlBase[] controls = new ControlBase[(int)ControlsEnum.CONTROLS_COUNT];
    
    //New Added for designs change
    public float trackImgXPos = 27.27f;
    public float trackNameXPos = 27.27f;
    public float bestTimeXPos = 27.27f;
    public  float bestTimeXPosVal = 27.27f;
    public float highScoreXPos = 27.27f;
    public  float highScoreXPosVal = 27.27f;
    public float starBG_XPos = 30;
    public float star_XPos = 29.7f;
    public float starsGap = 0.5f;

    /// <summary>
    /// trackImgWidth plus gapBetweenTrackImgs is the step between track columns in OnGUI. With the
    /// defaults the step is 19.05 + 6.0 = 25.05, so the images sit at x ratios of 27.27, 52.32 and
    /// 77.37.
    /// </summary>
    private float trackImgWidth = 19.05f;
    public float gapBetweenTrackImgs = 6.0f;
    public float trackXStart = 20.0f; 
    public ControlBase testBackground = new ControlBase();
   

    #endregion PublicVar

    #region Private Var
    /// <summary>
    /// Focus position, moved by the keyboard in CheckKeyboardFocusAndUpdate and set by clicks in
    /// OnGUI. It ranges from 0 to maxIndex - 1.
    /// </summary>
    private int currIndex = 0;
    private int maxIndex = 0;

    private bool showGUI = true;
    /// <summary>
    /// Zero means Initialize has not yet read the profile. Once it is set from the current game's
    /// track count, the profile block in Initialize is skipped on later calls.
    /// </summary>
    public int noOfTracks = 0;
    private float offset;
    /// <summary>
    /// 1 normally and 2 when the screen is wider than 1500 pixels. It multiplies the font sizes set
    /// in the Cyrillic and Thai branches of OnGUI.
    /// </summary>
    private int fontamplifier;
    public bool updateFromXML;
    public bool updateXML;

    /// <summary>
    /// Per-track styles for the normal, selected and locked images, indexed by track position and
    /// filled from the skin in Initialize.
    /// </summary>
    GUIStyle[] tracks = new GUIStyle[3];
    GUIStyle[] tracksSelected = new GUIStyle[3];
    GUIStyle[] tracksLocked = new GUIStyle[3];

    /// <summary>
    /// The track shown as selected. OnGUI compares it with each TrackProgress.track, and the Start
    /// button uses it to find the race.
    /// </summary>
    private TRACK currTrack;
    GameProgress gp;
    //To make code more redable
    private string minutsStr = "mins";
    private string pointsStr = "Points";

    /// <summary>
    /// Scratch copies of the label and star rects, saved before the track loop in OnGUI shifts them
    /// and restored after it.
    /// </summary>
    private Rect temp, temp1, temp2, temp3, temp4, temp5;
    public int startIndex = 0;
    public int showAmount = 3;
    public int dinoCount = 3;
    /// <summary>
    /// Time of the last OnEnable. Back and Start ignore clicks until 0.3 seconds after it.
    /// </summary>
    public float waitTime;

    #endregion PrivateVar

    #region GeneralMethod

    private void Initialize()
    {
        // Reads the profile only while noOfTracks is zero, so this block runs again on a later
        // call if the game had no tracks.
        if (noOfTracks == 0 && PlayerProfile.profile!= null)
        { 
            gp = PlayerProfile.profile.currGame;

            if (PlayerProfile.profile.currTrack != null)
            {
                currTrack = PlayerProfile.profile.currTrack.track;   
            }
            
            noOfTracks = gp.tracks.Count;

            // The first column's name, image and description start from trackImgXPos. OnGUI later
            // rewrites the image and name ratios for each column.
            controls[(int)ControlsEnum.LABLE_TRACK_NAME].rectRatio.x = trackImgXPos;           
            controls[(int)ControlsEnum.BUTTON_TRACK_IMAGE].rectRatio.x = trackImgXPos;
            controls[(int)ControlsEnum.LABLE_TRACK_DISCRIPTION].rectRatio.x = trackImgXPos;
        }

        // The style arrays start with three null entries and are replaced by arrays sized to the
        // track count on the first call. With zero tracks the new arrays are empty and are built
        // again on a later call.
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

        // Each control gets its enum name, so slot order must match ControlsEnum.
        for (int ctrlIndex = 0; ctrlIndex < controls.Length; ctrlIndex++)
        {
            ControlsEnum enumIndex = (ControlsEnum)ctrlIndex;
            controls[ctrlIndex].OnReset(enumIndex.ToString());
            controls[ctrlIndex].useRation = false;
        }

        if (gSkin != null)
        {
            // Styles are matched by exact name, and a style missing from the skin leaves that
            // control's style as it was. Track image styles are stored only while the track arrays
            // are long enough, so with two tracks the Img_Track03 styles are ignored.
            int totalCustomStyles = gSkin.customStyles.Length;

            for (int styIndex = 0; styIndex < totalCustomStyles; styIndex++)
            {
                GUIStyle sty = gSkin.customStyles[styIndex];
                if (sty.name == "UI_BG_DC")
                {
                    controls[(int)ControlsEnum.BACKGROUND].style = sty;
                }

                if (sty.name == "StageSelection_Overlay")
                {
                    controls[(int)ControlsEnum.BACKGROUND_OVERLAY].style = sty;
                   
                }

                if (sty.name == "Font_Stage_Select")
                {
                    controls[(int)ControlsEnum.LABLE_TITLE].style = sty;
                }

                if (sty.name == "Font_Track_No")
                {                  
                    controls[(int)ControlsEnum.LABLE_TRACK_NAME].style = sty;
                }

                if (sty.name == "Font_Track_No")
                {                    
                    controls[(int)ControlsEnum.LABLE_TRACK_NAME_2].style = sty;
                }

                if (sty.name == "Font_Track_No")
                {                  
                    controls[(int)ControlsEnum.LABLE_TRACK_NAME_3].style = sty;
                }

                if (sty.name == "Img_Track01" && tracks.Length > 0)
                {
                    controls[(int)ControlsEnum.BUTTON_TRACK_IMAGE].style = sty;
                }
                if (sty.name == "Img_Track02" && tracks.Length > 1)
                {
                    controls[(int)ControlsEnum.BUTTON_TRACK_IMAGE_2].style = sty;
                }
                if (sty.name == "Img_Track03" && tracks.Length > 2)
                {
                    controls[(int)ControlsEnum.BUTTON_TRACK_IMAGE_3].style = sty;
                }

                // For unselected track images
                if (sty.name == "Img_Track01" && tracks.Length > 0)
                {
                    tracks[0] = sty;

                }
                if (sty.name == "Img_Track02" && tracks.Length > 1)
                {
                    tracks[1] = sty;

                }
                if (sty.name == "Img_Track03" && tracks.Length > 2)
                {

                    tracks[2] = sty;

                }
              

                // For selected track images
                if (sty.name == "Img_Track01_Select" && tracksSelected.Length > 0)
                {                   
                    tracksSelected[0] = sty;

                }
                if (sty.name == "Img_Track02_Select" && tracksSelected.Length > 1)
                {                  
                    tracksSelected[1] = sty;
                }
                if (sty.name == "Img_Track03_Select" && tracksSelected.Length > 2)
                {

                    tracksSelected[2] = sty;
                }


                // For locked images
                if (sty.name == "Img_Track01_Locked" && tracksLocked.Length > 0)
                {
                    tracksLocked[0] = sty;
                }
                if (sty.name == "Img_Track02_Locked" && tracksLocked.Length > 1)
                {
                    tracksLocked[1] = sty;
                }
                if (sty.name == "Img_Track03_Locked" && tracksLocked.Length > 2)
                {
                    tracksLocked[2] = sty;
                }



                if (sty.name == "Font_ScoreTitle")
                {
                    controls[(int)ControlsEnum.LABLE_TRACK_DISCRIPTION].style = sty;
                }

                if (sty.name == "Font_ScoreTitle")
                {                 
                    controls[(int)ControlsEnum.LABLE_TRACK_HI_SCORE].style = sty;
                }

                if (sty.name == "Font_ScoreVal")
                {
                    controls[(int)ControlsEnum.LABLE_BEST_TIME_VAL].style = sty;
                   
                }

                if (sty.name == "Font_ScoreVal")
                {                
                    controls[(int)ControlsEnum.LABLE_HI_SCORE_VAL].style = sty;
                }

                if (sty.name == "Button_Back")
                {
                    controls[(int)ControlsEnum.BUTTON_BACK].style = sty;
                }

                if (sty.name == "Button_Done")
                {
                    controls[(int)ControlsEnum.BUTTON_START].style = sty;
                }
                if (sty.name == "Button_FullScr_Max")
                {
                    controls[(int)ControlsEnum.FULL_SCREEN].style = sty;
                }


                if (sty.name == "Button_FullScr_Min")
                {
                    controls[(int)ControlsEnum.FULL_SCREEN_MIN].style = sty;
                }

                if(sty.name == "Img_Stage_Star_PlaceHolder")
                {
                    controls[(int)ControlsEnum.IMAGE_STARS_BG].style = sty;
                }

                if (sty.name == "Img_Stage_Star")
                {
                    controls[(int)ControlsEnum.IMAGE_STAR].style = sty;
                }

            }

            // Without a skin, setRectData is not called, so the layout and texts are applied only
            // once a skin is found. That is why Start calls Initialize again after choosing one.
            setRectData();
        }
        // Focus order is Back 0, the three track images 1 to 3, and Start 4, which gives maxIndex
        // 5. Controls given no index here keep whatever focusIndex they already hold.
        int index = 0;
        controls[(int)ControlsEnum.BUTTON_BACK].focusIndex = index++;
        controls[(int)ControlsEnum.BUTTON_BACK].scaleAnimOnFocus = true;

        controls[(int)ControlsEnum.BUTTON_TRACK_IMAGE].focusIndex = index++;
        controls[(int)ControlsEnum.BUTTON_TRACK_IMAGE_2].focusIndex = index++;
        controls[(int)ControlsEnum.BUTTON_TRACK_IMAGE_3].focusIndex = index++;
        controls[(int)ControlsEnum.BUTTON_START].focusIndex = index++;
        

        maxIndex = index;

        // Keyboard focus starts on the first track image, index 1.
        currIndex = controls[(int)ControlsEnum.BUTTON_TRACK_IMAGE].focusIndex;
        showGUI = true;
    }

   

    /// <summary>
    /// Creates a ControlBase for each null slot so that Initialize and every later index into
    /// controls find an object. Existing entries are kept.
    /// </summary>
    private void Reset()
    {
        for (int ctrlItr = 0; ctrlItr < controls.Length; ctrlItr++)
        {
            if (controls[ctrlItr] == null)
            {
                controls[ctrlItr] = new ControlBase();
            }

        }
    }

    /// <summary>
    /// Lays out every control and loads its localised text. The background takes Screen.width and
    /// Screen.height at the time of the call.
    /// </summary>
    private void setRectData()
    {
        controls[(int)ControlsEnum.BACKGROUND].rect.x = 0;
        controls[(int)ControlsEnum.BACKGROUND].rect.y = 0;
        controls[(int)ControlsEnum.BACKGROUND].rect.width = Screen.width;//x
        controls[(int)ControlsEnum.BACKGROUND].rect.height = Screen.height;//y

        ControlBase.PropotinatemScale(ref controls[(int)ControlsEnum.BACKGROUND_OVERLAY], 10.6f, 11.8f);

        ControlBase.PropotinatemScale(ref controls[(int)ControlsEnum.LABLE_TITLE], 35.6f, 17.3f, 320, 38.5f);

        ControlBase.PropotinatemScale(ref controls[(int)ControlsEnum.LABLE_TRACK_NAME], 22.4f, 23.2f, 7.5f, 25);
        ControlBase.PropotinatemScale(ref controls[(int)ControlsEnum.LABLE_TRACK_NAME_2], 44.5f, 23.3f, 7.5f, 25);
        ControlBase.PropotinatemScale(ref controls[(int)ControlsEnum.LABLE_TRACK_NAME_3], 66.4f, 23.3f, 7.5f, 25);


        // TextList.GetString writes the localised string straight into each control's text through
        // ref.
        TextList.GetString(AppStrings.STAGE_SELECTION, ref controls[(int)ControlsEnum.LABLE_TITLE].text);
        TextList.GetString(AppStrings.STAGE1, ref controls[(int)ControlsEnum.LABLE_TRACK_NAME].text);
        TextList.GetString(AppStrings.STAGE2, ref controls[(int)ControlsEnum.LABLE_TRACK_NAME_2].text);
        TextList.GetString(AppStrings.STAGE3, ref controls[(int)ControlsEnum.LABLE_TRACK_NAME_3].text);

        ControlBase.UniformScale(ref controls[(int)ControlsEnum.BUTTON_BACK], 14.8f, 78.5f);
        ControlBase.UniformScale(ref controls[(int)ControlsEnum.BUTTON_START], 78.6f, 78.5f);

        ControlBase.UniformScale(ref controls[(int)ControlsEnum.BUTTON_TRACK_IMAGE], 18, 29.2f);
        ControlBase.UniformScale(ref controls[(int)ControlsEnum.BUTTON_TRACK_IMAGE_2], 40.9f, 29.2f);
        ControlBase.UniformScale(ref controls[(int)ControlsEnum.BUTTON_TRACK_IMAGE_3], 63.7f, 29.2f);

        // The description, best-time, high-score and points labels are placed for the first column
        // only. OnGUI shifts them right for each further column.
        ControlBase.PropotinatemScale(ref controls[(int)ControlsEnum.LABLE_TRACK_DISCRIPTION], 21.2f, 64f, 112, 20);
        TextList.GetString(AppStrings.BEST_TIME, ref controls[(int)ControlsEnum.LABLE_TRACK_DISCRIPTION].text);
        controls[(int)ControlsEnum.LABLE_TRACK_DISCRIPTION].style.alignment = TextAnchor.MiddleCenter;

        ///////////////New Added for designs change /////////////////
        ControlBase.PropotinatemScale(ref controls[(int)ControlsEnum.LABLE_BEST_TIME_VAL], 21.2f, 67.75f, 105, 21);

        controls[(int)ControlsEnum.LABLE_BEST_TIME_VAL].style.alignment = TextAnchor.MiddleCenter;


        ControlBase.PropotinatemScale(ref controls[(int)ControlsEnum.LABLE_TRACK_HI_SCORE], 22.5f, 72.5f, 85f, 17);
        TextList.GetString(AppStrings.HIGH_SCORE, ref controls[(int)ControlsEnum.LABLE_TRACK_HI_SCORE].text);
        controls[(int)ControlsEnum.LABLE_TRACK_HI_SCORE].style.alignment = TextAnchor.MiddleCenter;



        ControlBase.PropotinatemScale(ref controls[(int)ControlsEnum.LABLE_HI_SCORE_VAL], 21.6f, 75.7f, 113f, 27);

        controls[(int)ControlsEnum.LABLE_HI_SCORE_VAL].style.alignment = TextAnchor.MiddleCenter;
        // The points suffix lives in the control's text, and OnGUI puts the score in front of it.
        TextList.GetString(AppStrings.POINTS, ref controls[(int)ControlsEnum.LABLE_HI_SCORE_VAL].text);

        // The placeholders and the filled stars share a start position and OnGUI steps both by the
        // same amount, so the filled stars land over the placeholders.
        ControlBase.UniformScale(ref controls[(int)ControlsEnum.IMAGE_STARS_BG], 22.8f, 57.7f);
        ControlBase.UniformScale(ref controls[(int)ControlsEnum.IMAGE_STAR], 22.8f, 57.7f);
    }
    #endregion GeneralMethod


    #region MonoBehaviour
    /// <summary>
    /// Reset must run first so that Initialize finds an object in every slot.
    /// </summary>
    void Awake()
    {
        Reset();
        Initialize();

    }

    /// <summary>
    /// Loads a TextAsset named after this type from Resources and lets each matching control read
    /// its own settings. Element names that are not ControlsEnum values make Enum.Parse throw,
    /// which is logged and skipped. updateFromXML is cleared even when no asset is found, so each
    /// request makes one attempt.
    /// </summary>
    void ReadFromXML()
    {
        // The type is in the global namespace, so the resource name is just the class name, with
        // no extension, as Resources.Load takes it.
        string xmlFile = this.GetType().ToString();
        TextAsset myTextAsset = Resources.Load(xmlFile, typeof(TextAsset)) as TextAsset; ;
        if (myTextAsset != null)
        {
            Debug.Log(" reading " + xmlFile);
            System.IO.StringReader stringReader = new System.IO.StringReader(myTextAsset.ToString());
            System.Xml.XmlTextReader myreader = new System.Xml.XmlTextReader(stringReader);
            // With no resolver, external references in the text are not fetched while parsing.
            myreader.XmlResolver = null;

            while (myreader.Read())
            {
                switch (myreader.NodeType)
                {
                    case System.Xml.XmlNodeType.Element: // The node is an element
                        Debug.Log(myreader.Name + "  " + myreader.Value);
                        if (myreader.HasAttributes)
                        {
                            ControlsEnum tempControlEnum = ControlsEnum.BACKGROUND;
                            try
                            {
                                tempControlEnum = (ControlsEnum)Enum.Parse(typeof(ControlsEnum), myreader.Name);
                                controls[(int)tempControlEnum].ReadFromXML(ref myreader);
                            }
                            catch (Exception ex)
                            {
                                Debug.Log(ex.Message);
                                // continue goes on to the next node of the while loop and skips
                                // the break below.
                                continue;
                            }
                        }
                        break;
                }
            }
            Debug.Log(" finished reading " + xmlFile);
        }
        updateFromXML = false;
    }

    /// <summary>
    /// When updateXML is set, rewrites this type's layout file under Assets/Resources with one
    /// element per control, in enum order, inside a Control root. A missing file is only logged,
    /// not created. The flag is cleared in both cases, so the write happens once per request.
    /// </summary>
    void CheckXMLUpdate()
    {

        if (updateXML)
        {
            // The path is relative to the process working directory.
            string path = ".\\Assets\\Resources\\";
            string fileName = this.GetType().ToString() + ".xml";

            if (System.IO.File.Exists(path + fileName))
            {
                // Opening the writer on the existing path replaces its previous contents.
                System.Xml.XmlTextWriter textWriter = new System.Xml.XmlTextWriter(path + fileName, null);
                textWriter.Formatting = System.Xml.Formatting.Indented;
                // writes the xml declaration
                textWriter.WriteStartDocument();
                textWriter.WriteStartElement("Control");


                for (int i = 0; i < controls.Length; i++)
                {
                    textWriter.WriteStartElement(((ControlsEnum)i).ToString());
                    controls[i].WriteToXML(ref textWriter);
                    textWriter.WriteEndElement();
                }


                textWriter.WriteEndElement();

                textWriter.WriteEndDocument();
                textWriter.Close();
                Debug.Log(fileName + " updated");

            }
            else
            {
                Debug.Log(fileName + " notFound");
            }

            updateXML = false;
        }
    }

    void Start()
    {
        // The main menu's skin comes first, and the application manager's is used only when no
        // main menu instance exists. With neither, the inspector value stays.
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
        }
        else
            fontamplifier = 1;

        // Medals come from the best score as a share of 2000 points (300 + 1000 + 700): 70% or
        // more gives 3, 50% gives 2 and 30% gives 1. For example, a best score of 1200 is 60% and
        // earns 2 medals, while 500 is 25% and earns none.
        for (int gpIndex = 0; gpIndex < gp.tracks.Count; gpIndex++)
        {
            TrackProgress tp = gp.tracks[gpIndex];
            int fishScore = 300;
            int bumbleBeeScore = 1000;
            int bugScore = 700;
            float totalScore = fishScore + bumbleBeeScore + bugScore;
            float overallResult = (tp.bestScore / totalScore) * 100.0f;

            if (overallResult >= 70.0f)
            {
                tp.bestMedals = 3;
            }
            else if (overallResult >= 50.0f)
            {
                tp.bestMedals = 2;
            }
            else if (overallResult >= 30.0f)
            {
                tp.bestMedals = 1;
            }
            else
            {
                tp.bestMedals = 0;
            }

        }
    }
    

    /// <summary>
    /// Tab and Right move focus forward and Left moves it back, wrapping at both ends. With
    /// maxIndex 5, Right from 4 goes to 0 and Left from 0 goes to 4.
    /// </summary>
    void CheckKeyboardFocusAndUpdate()
    {
        if (Input.GetKeyDown(KeyCode.Tab) || Input.GetKeyDown(KeyCode.RightArrow))
        {
            currIndex++;
            if (currIndex >= maxIndex)
                currIndex = 0;
        }
        else if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            currIndex--;
            if (currIndex < 0)
                currIndex = maxIndex - 1;
        }

        if (controls != null)
        {
            // Update all controls
            for (int i = 0; i < controls.Length; i++)
            {
                // Focusable controls receive the current focus index, and the rest update without
                // it.
                if (controls[i].focusIndex > -1) // -1 for not considered to have depth
                    controls[i].Update(currIndex, true);
                else
                    controls[i].Update();
            }
        }

        ControlBase.UpdateSelectedControl();


        // The XML flags are public switches checked every frame, and each is cleared after one
        // load or save.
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
    void OnGUI()
    {
        // While showGUI is false nothing is drawn, including the brightness overlay.
        if (showGUI == false)
        {
            return;
        }

        if (gSkin != null)
        { 
            GUI.skin = gSkin;            
        }

        

        GUI.Box(controls[(int)ControlsEnum.BACKGROUND].rect, string.Empty, controls[(int)ControlsEnum.BACKGROUND].style);
        GUI.Box(controls[(int)ControlsEnum.BACKGROUND_OVERLAY].rect, string.Empty, controls[(int)ControlsEnum.BACKGROUND_OVERLAY].style);

        #region Localised_Fonts
        // Fonts are reapplied on every GUI pass from the current language. Only the Cyrillic and
        // Thai branches set sizes, scaled by fontamplifier, so the title becomes 80 on screens
        // wider than 1500 pixels.
        if (LanguageSelection.getlanguage() == (int)languageenum.Russian || LanguageSelection.getlanguage() == (int)languageenum.SerbianCyrillic)
        {
            controls[(int)ControlsEnum.LABLE_TITLE].style.font = fonttest.localised_fontlarge;

            controls[(int)ControlsEnum.LABLE_TRACK_NAME].style.font = fonttest.localised_fontlarge;
            controls[(int)ControlsEnum.LABLE_TRACK_NAME_2].style.font = fonttest.localised_fontlarge;
            controls[(int)ControlsEnum.LABLE_TRACK_NAME_3].style.font = fonttest.localised_fontlarge;
			
			
			
         	controls[(int)ControlsEnum.LABLE_TRACK_DISCRIPTION].style.font = fonttest.localised_fontsmall;
            controls[(int)ControlsEnum.LABLE_TRACK_HI_SCORE].style.font = fonttest.localised_fontsmall;
			
			
			
            controls[(int)ControlsEnum.LABLE_BEST_TIME_VAL].style.font = fonttest.localised_fontmedium;
            controls[(int)ControlsEnum.LABLE_HI_SCORE_VAL].style.font = fonttest.localised_fontmedium;
			
			
			
			/// font size changes///
			controls[(int)ControlsEnum.LABLE_TITLE].style.fontSize = 40 * fontamplifier;
			
			controls[(int)ControlsEnum.LABLE_TRACK_NAME].style.fontSize = 35 * fontamplifier;
        	controls[(int)ControlsEnum.LABLE_TRACK_NAME_2].style.fontSize = 35 * fontamplifier;
        	controls[(int)ControlsEnum.LABLE_TRACK_NAME_3].style.fontSize = 35 * fontamplifier;
						
			controls[(int)ControlsEnum.LABLE_TRACK_DISCRIPTION].style.fontSize = 25 * fontamplifier;
            controls[(int)ControlsEnum.LABLE_TRACK_HI_SCORE].style.fontSize = 25 * fontamplifier;
						
			controls[(int)ControlsEnum.LABLE_BEST_TIME_VAL].style.fontSize = 23 * fontamplifier;
        	controls[(int)ControlsEnum.LABLE_HI_SCORE_VAL].style.fontSize = 23 * fontamplifier;

        }
        else if (LanguageSelection.getlanguage() == (int)languageenum.Thai)
        {
            controls[(int)ControlsEnum.LABLE_TITLE].style.font = fonttest.Thai_Largefont;

            controls[(int)ControlsEnum.LABLE_TRACK_NAME].style.font = fonttest.Thai_Largefont;
            controls[(int)ControlsEnum.LABLE_TRACK_NAME_2].style.font = fonttest.Thai_Largefont;
            controls[(int)ControlsEnum.LABLE_TRACK_NAME_3].style.font = fonttest.Thai_Largefont;



            controls[(int)ControlsEnum.LABLE_TRACK_DISCRIPTION].style.font = fonttest.Thai_SmallFont;
            controls[(int)ControlsEnum.LABLE_TRACK_HI_SCORE].style.font = fonttest.Thai_SmallFont;



            controls[(int)ControlsEnum.LABLE_BEST_TIME_VAL].style.font = fonttest.Thai_MedFont;
            controls[(int)ControlsEnum.LABLE_HI_SCORE_VAL].style.font = fonttest.Thai_MedFont;



            /// font size changes///
            controls[(int)ControlsEnum.LABLE_TITLE].style.fontSize = 40 * fontamplifier;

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
            // Other languages get the default fonts only, and font sizes are not touched here.
            controls[(int)ControlsEnum.LABLE_TITLE].style.font = fonttest.fontlarge;

            controls[(int)ControlsEnum.LABLE_TRACK_NAME].style.font = fonttest.fontlarge;
            controls[(int)ControlsEnum.LABLE_TRACK_NAME_2].style.font = fonttest.fontlarge;
            controls[(int)ControlsEnum.LABLE_TRACK_NAME_3].style.font = fonttest.fontlarge;



            controls[(int)ControlsEnum.LABLE_TRACK_DISCRIPTION].style.font = fonttest.fontsmall;
            controls[(int)ControlsEnum.LABLE_TRACK_HI_SCORE].style.font = fonttest.fontsmall;



            controls[(int)ControlsEnum.LABLE_BEST_TIME_VAL].style.font = fonttest.fontmedium;
            controls[(int)ControlsEnum.LABLE_HI_SCORE_VAL].style.font = fonttest.fontmedium;
        
		}
        #endregion Localised_Fonts
		


        GUI.Label(controls[(int)ControlsEnum.LABLE_TITLE].rect, controls[(int)ControlsEnum.LABLE_TITLE].text, controls[(int)ControlsEnum.LABLE_TITLE].style);


        // DisplayButtonStyle runs before the time check, so the button is still drawn during the
        // 0.3-second lockout after OnEnable and only the click is ignored. If the screen was
        // enabled at 10.0 s, a click at 10.2 s does nothing.
        if (controls[(int)ControlsEnum.BUTTON_BACK].DisplayButtonStyle() && waitTime + 0.3f < Time.realtimeSinceStartup)
        {
            MainMenuGUI_02.PlayButtonClickIfPresent(MainMenuGUI_02.ButtonSoundType.ButtonSound_Click);
            
            currIndex = controls[(int)ControlsEnum.BUTTON_BACK].focusIndex;

            if (jobDoneDel != null)
            {
                jobDoneDel(this, GUI_RESULT.BACK);

            }
        }

        // Column positions start from the public values and grow by one column step per track.
        float trackXPosition = trackImgXPos;
        float trackNamesXPosition = trackNameXPos ;
        float bestTimeXPos1 = bestTimeXPos ;
        float bestTimeXPosVal1 = bestTimeXPosVal ;
        float highScoreXPos1 = highScoreXPos ;
        float highScoreXPosVal1 = highScoreXPosVal ;
        float starBG_XPos1 = starBG_XPos;
        float star_XPos1 = star_XPos;


        // stages selections images
        temp = controls[(int)ControlsEnum.LABLE_BEST_TIME_VAL].rect;
        // These rects are shifted right for each column inside the loop. The copies let them be
        // restored afterwards, so the next pass starts from the first column again.
        temp1 = controls[(int)ControlsEnum.LABLE_HI_SCORE_VAL].rect;

        temp2 = controls[(int)ControlsEnum.LABLE_TRACK_DISCRIPTION].rect;
        temp3 = controls[(int)ControlsEnum.LABLE_TRACK_HI_SCORE].rect;

        temp4 = controls[(int)ControlsEnum.IMAGE_STAR].rect;
        temp5 = controls[(int)ControlsEnum.IMAGE_STARS_BG].rect;

        // Draws one column per track. Only three image and name controls exist, so any track past
        // the third reuses the first column's controls.
        for (int tracksIndex = 0; tracksIndex < noOfTracks; tracksIndex++)
        {
            // track images
            int tempIndex = (int)ControlsEnum.BUTTON_TRACK_IMAGE;
            if (tracksIndex == 1)
            {
                tempIndex = (int)ControlsEnum.BUTTON_TRACK_IMAGE_2;
            }
            else if (tracksIndex == 2)
            {
                tempIndex = (int)ControlsEnum.BUTTON_TRACK_IMAGE_3;
            }

            // With default settings the images get x ratios of 27.27, 52.32 and 77.37 for tracks
            // 0, 1 and 2.
            controls[tempIndex].rectRatio.x = trackXPosition;
            controls[tempIndex].OnReset();

            // The first column uses the rects from setRectData, and each later column moves the
            // value labels and star rows a fixed share further right. Column 3 is therefore two
            // shifts from the start.
            if (tracksIndex > 0)
            {
                controls[(int)ControlsEnum.LABLE_BEST_TIME_VAL].rect.x += ControlBase.GetPrecentofXcreen(23.3f);
                controls[(int)ControlsEnum.LABLE_HI_SCORE_VAL].rect.x += ControlBase.GetPrecentofXcreen(23.2f);

                controls[(int)ControlsEnum.LABLE_TRACK_DISCRIPTION].rect.x += ControlBase.GetPrecentofXcreen(23.1f);

                controls[(int)ControlsEnum.LABLE_TRACK_HI_SCORE].rect.x += ControlBase.GetPrecentofXcreen(23.2f);

                controls[(int)ControlsEnum.IMAGE_STAR].rect.x += ControlBase.GetPrecentofXcreen(22.9f);
                controls[(int)ControlsEnum.IMAGE_STARS_BG].rect.x += ControlBase.GetPrecentofXcreen(22.9f);
            }

			
            // When gp is null, only the image position is set and nothing else in the column is
            // drawn.
            if (gp != null && tracksIndex < gp.tracks.Count)
            {
                TrackProgress tp = gp.tracks[tracksIndex];
                if (tp != null)
                {
                    // Locked tracks show the locked image, and clicking one changes neither the
                    // selection nor the focus.
                    if (tp.isLocked == true)
                    {
                        controls[tempIndex].style = tracksLocked[tracksIndex];
                        if (controls[tempIndex].DisplayButtonStyle() && waitTime + 0.3f < Time.realtimeSinceStartup)
                        {

                        }

                    }
                    else
                    {
                        // The image is highlighted when this is the selected track. A click makes
                        // this track current, moves focus to it and plays the select sound.
                        if (tp.track == currTrack)
                        {
                            controls[tempIndex].style = tracksSelected[tracksIndex];
                        }
                        else
                        {
                            controls[tempIndex].style = tracks[tracksIndex];
                        }


                        if (controls[tempIndex].DisplayButtonStyle())
                        {	
                            MainMenuGUI_02.PlayButtonClickIfPresent(MainMenuGUI_02.ButtonSoundType.ButtonSound_Select);
                            currIndex = controls[tempIndex].focusIndex;

                            currTrack = tp.track;
                        }
                    }


                }


                tempIndex = (int)ControlsEnum.LABLE_TRACK_NAME;
                if (tracksIndex == 1)
                {
                    tempIndex = (int)ControlsEnum.LABLE_TRACK_NAME_2;
                }
                else if (tracksIndex == 2)
                {
                    tempIndex = (int)ControlsEnum.LABLE_TRACK_NAME_3;
                }
                // Names sit 3 ratio units right of their column position, for example 30.27 for
                // the first track with the defaults.
                controls[tempIndex].rectRatio.x = trackNamesXPosition + 3;
                controls[tempIndex].OnReset();



                #region new_added_for_designs_change
                GUI.Box(controls[tempIndex].rect, controls[tempIndex].text, controls[tempIndex].style);

                // Three placeholders are drawn, each stepped by GetPrecentofXcreen(3.0f). The rect
                // is then restored so the next column's shift starts from the unstepped position.
                Rect tempRect = controls[(int)ControlsEnum.IMAGE_STARS_BG].rect;
                for (int starBGIndex = 0; starBGIndex < 3; starBGIndex++)
                {
                    GUI.Box(controls[(int)ControlsEnum.IMAGE_STARS_BG].rect, string.Empty, controls[(int)ControlsEnum.IMAGE_STARS_BG].style);
                    controls[(int)ControlsEnum.IMAGE_STARS_BG].rect.x += ControlBase.GetPrecentofXcreen(3.0f);
                }
                controls[(int)ControlsEnum.IMAGE_STARS_BG].rect = tempRect;


                tempRect = controls[(int)ControlsEnum.IMAGE_STAR].rect;
                // Filled stars are capped at three even if bestMedals is larger.
                for (int starIndex = 0; starIndex < tp.bestMedals && starIndex < 3; starIndex++)
                {
                    GUI.Box(controls[(int)ControlsEnum.IMAGE_STAR].rect, string.Empty, controls[(int)ControlsEnum.IMAGE_STAR].style);
                    controls[(int)ControlsEnum.IMAGE_STAR].rect.x += ControlBase.GetPrecentofXcreen(3.0f);
                }
                controls[(int)ControlsEnum.IMAGE_STAR].rect = tempRect;

                #endregion new_added_for_designs_change

                GUI.Label(controls[(int)ControlsEnum.LABLE_TRACK_DISCRIPTION].rect, controls[(int)ControlsEnum.LABLE_TRACK_DISCRIPTION].text, controls[(int)ControlsEnum.LABLE_TRACK_DISCRIPTION].style);
                float bestTimeVal = tp.GetBestTime();
                // Times at or above MAX_GAME_TIME show as 00:00. Otherwise whole minutes and
                // seconds are printed with two digits each, so 125.7 seconds gives 2 and 5 and
                // shows as 02:05 before the label's text.
                if (bestTimeVal < ApplicationManager.MAX_GAME_TIME)
                {
                    float minutes = (int)(bestTimeVal / 60.0f);
                    float seconds = (int)(bestTimeVal % 60.0f);


                    string str = minutes.ToString("00") + ":" + seconds.ToString("00") + " ";
                    GUI.Label(controls[(int)ControlsEnum.LABLE_BEST_TIME_VAL].rect, str + controls[(int)ControlsEnum.LABLE_BEST_TIME_VAL].text,
                               controls[(int)ControlsEnum.LABLE_BEST_TIME_VAL].style);
                }
                else
                {
                    string str = "00:00 ";
                    GUI.Label(controls[(int)ControlsEnum.LABLE_BEST_TIME_VAL].rect, str + controls[(int)ControlsEnum.LABLE_BEST_TIME_VAL].text,
                               controls[(int)ControlsEnum.LABLE_BEST_TIME_VAL].style);
                }


                GUI.Label(controls[(int)ControlsEnum.LABLE_TRACK_HI_SCORE].rect, controls[(int)ControlsEnum.LABLE_TRACK_HI_SCORE].text, controls[(int)ControlsEnum.LABLE_TRACK_HI_SCORE].style);
                string pointsGainedStr = "0 ";
                // Scores of zero or below show as 0.
                if (tp.bestScore > 0)
                    pointsGainedStr = tp.bestScore.ToString() + " ";
                GUI.Label(controls[(int)ControlsEnum.LABLE_HI_SCORE_VAL].rect, pointsGainedStr + controls[(int)ControlsEnum.LABLE_HI_SCORE_VAL].text,
                           controls[(int)ControlsEnum.LABLE_HI_SCORE_VAL].style);
            }
			
				

            // Advances one column step, trackImgWidth + gapBetweenTrackImgs, which is 25.05 with
            // the defaults.
            trackXPosition += trackImgWidth + gapBetweenTrackImgs;
            trackNamesXPosition += trackImgWidth + gapBetweenTrackImgs;

            bestTimeXPos1 += trackImgWidth + gapBetweenTrackImgs;
            bestTimeXPosVal1 += trackImgWidth + gapBetweenTrackImgs;
            highScoreXPos1 += trackImgWidth + gapBetweenTrackImgs;
            highScoreXPosVal1 += trackImgWidth + gapBetweenTrackImgs;
            starBG_XPos1 += trackImgWidth + gapBetweenTrackImgs;
            star_XPos1 += trackImgWidth + gapBetweenTrackImgs;

        }


        #region new_added_for_designs_change
        // Restores the first-column rects so the shifts made in the loop do not build up across
        // GUI passes.
        controls[(int)ControlsEnum.LABLE_BEST_TIME_VAL].rect = temp;
        controls[(int)ControlsEnum.LABLE_HI_SCORE_VAL].rect = temp1;
        controls[(int)ControlsEnum.LABLE_TRACK_DISCRIPTION].rect = temp2;
        controls[(int)ControlsEnum.LABLE_TRACK_HI_SCORE].rect = temp3;
        controls[(int)ControlsEnum.IMAGE_STAR].rect = temp4;
        controls[(int)ControlsEnum.IMAGE_STARS_BG].rect = temp5;
        #endregion new_added_for_designs_change

        GUI.Label(controls[(int)ControlsEnum.BOX_TRACK_DISCRIPTION].rect, controls[(int)ControlsEnum.BOX_TRACK_DISCRIPTION].text, controls[(int)ControlsEnum.BOX_TRACK_DISCRIPTION].style);


        // Same lockout as Back: the button is always drawn, and a click only counts 0.3 seconds
        // after OnEnable.
        if (controls[(int)ControlsEnum.BUTTON_START].DisplayButtonStyle() && waitTime + 0.3f < Time.realtimeSinceStartup)
        {
            MainMenuGUI_02.PlayButtonClickIfPresent(MainMenuGUI_02.ButtonSoundType.ButtonSound_Click);
            
            currIndex = controls[(int)ControlsEnum.BUTTON_START].focusIndex;

            if (gp != null)
            { 
                // The profile's current track is overwritten with every track visited. When the
                // selected track has an active race, the loop breaks and the profile keeps that
                // track; otherwise it ends on the last track in the list. SUCCESS is reported only
                // when a race is found.
                IEnumerator trackItr = gp.tracks.GetEnumerator();

                while (trackItr.MoveNext())
                {
                    TrackProgress t = (TrackProgress)trackItr.Current;

                    PlayerProfile.profile.currTrack = t; // storing it for next GUI reference
                    if (t.track == currTrack)
                    {
                        RaceProgress r = null;
                        t.GetActiveRace(ref r);
                        if (r != null)
                        { 
                            PlayerProfile.profile.currRace = r; //To get Race Selected by User

                            if (jobDoneDel != null)
                            {
                                jobDoneDel(this, GUI_RESULT.SUCCESS);
                            }

                            // Sends one analytics event for each of the three tracks, and none for
                            // any other TRACK value.
                            if (currTrack == TRACK.TRACK_1)
                            {
                                ApplicationManager.AnalyticEventCalled(EVENT_ID.TRACK1_SELECT);
                            }
                            else if (currTrack == TRACK.TRACK_2)
                            {
                                ApplicationManager.AnalyticEventCalled(EVENT_ID.TRACK2_SELECT);
                            }
                            else if (currTrack == TRACK.TRACK_3)
                            {
                                ApplicationManager.AnalyticEventCalled(EVENT_ID.TRACK3_SELECT);
                            }
                            break;
                        }
                    }
                }


            }
        }

        // In windowed mode the maximise button is shown, and in full screen the minimise one. Both
        // call the same toggle.
        if (ApplicationManager.appMng!= null && ApplicationManager.appMng.showFullScreenButton == true)
        {
            if (Screen.fullScreen != true)
            { 
                if (controls[(int)ControlsEnum.FULL_SCREEN].DisplayButtonStyle())
                {
                   
                    if(ApplicationManager.appMng != null)
                        ApplicationManager.appMng.ToggleFullScreen();
                }
            }
            else
            {
                // full sceen minimize
                if (controls[(int)ControlsEnum.FULL_SCREEN_MIN].DisplayButtonStyle())
                {
                    
                    if (ApplicationManager.appMng != null)
                        ApplicationManager.appMng.ToggleFullScreen();
                }
            }
        }


        // Drawn last, it darkens the whole screen with the black texture at alpha 1 - brightness.
        // Brightness 0.8 gives a 0.2 overlay, and 1.0 gives none.
        if ((ApplicationManager.appMng != null) && (ApplicationManager.appMng.blackTexture != null))
        {
            GUI.color = new Color(0, 0, 0, (1.0f - ApplicationManager.appMng.brightness));
            GUI.DrawTexture(new Rect(0, 0, (Screen.width), (Screen.height)), ApplicationManager.appMng.blackTexture);
        }
    }

    /// <summary>
    /// Restarts the click lockout for Back and Start each time the screen is enabled.
    /// </summary>
    public void OnEnable()
    {
        enabled = true;
        waitTime = Time.realtimeSinceStartup;
    }


    #endregion MonoBehaviour
}
