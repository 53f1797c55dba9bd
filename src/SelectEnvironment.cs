/*
 * Runs the environment selection screen as an immediate-mode GUI component with the same layout
 * pipeline as the hero and dino screen. Awake takes the skin, applies default layout with
 * Resources XML overrides (Reset), binds skin styles and focus order (Initialize) and computes
 * pixel rects (SetRectValues). Update handles keyboard focus and any XML reload or save. OnGUI
 * draws the screen, stores a clicked level in PlayerProfile.profile.playerLevel, previews the
 * focused environment and reports BACK or SUCCESS through jobDoneDel.
 */
using UnityEngine;
using System;
using System.Xml;
using System.IO;

[ExecuteInEditMode]
public class SelectEnvironment : childGUIBase
{
    public bool showDebugLevels;
    /// <summary>
    /// Replaced in Awake by the main menu's gMainSkinFeb when a MainMenuGUI_02 shares the
    /// GameObject; every style, including the preview images, comes from it.
    /// </summary>
    public GUISkin gSkin;
    private GUIStyle backGroundStyle = new GUIStyle();
    public Texture2D backdrop;

    /// <summary>
    /// Ordinals index controls, and names are both the OnReset keys and the XML element names, so
    /// they must match the saved layout file.
    /// </summary>
    private enum ControlsEnum
    {
        BACKGROUND,
        LABLE_TITLE,
        BUTTON_OCEAN,
        BUTTON_PIRATECOVE,
        BUTTON_OOBLECZEKOUT,
        BUTTON_BACK,
        BUTTON_CONTINUE,
        ENVIRONMENT_IMAGE,
        LABEL_ENVIRONMENT_NAME,
        CONTROLS_COUNT,
    }
    /// <summary>
    /// One ControlBase per member; entries start null and Reset creates them before Initialize uses
    /// them.
    /// </summary>
    public ControlBase[] controls = new ControlBase[(int)ControlsEnum.CONTROLS_COUNT];

    bool showGUI = true;

    /// <summary>
    /// Focus indexes 0 to 2 are the three environment buttons, 3 is Back and 4 is Continue; the
    /// preview in OnGUI follows currIndex.
    /// </summary>
    int currIndex = 0, maxIndex;

    /// <summary>
    /// Inspector switches for a one-time layout reload from, or write to, the XML file; each clears
    /// itself after running.
    /// </summary>
    public bool updateFromXML = false;
    public bool updateXML = false;

    /// <summary>
    /// Binds controls to their enum names, disables ratio layout, maps skin styles by exact name,
    /// sets the focus order and computes rects. Img_Ocean becomes the initial preview style.
    /// Controls must already exist, so Reset runs first.
    /// </summary>
    void Initialize()
    {
        if (backdrop != null)
        {
            backGroundStyle.normal.background = backdrop;
        }
        // Covers every enum member below CONTROLS_COUNT, the same range as controls.Length.
        for (int i = (int)ControlsEnum.BACKGROUND; i < (int)ControlsEnum.CONTROLS_COUNT; i++)
        {
            ControlsEnum c = (ControlsEnum)i;
            controls[i].OnReset(c.ToString());
            controls[i].useRation = false;
        }


        if (gSkin != null)
        {
            for (int j = 0; j < gSkin.customStyles.Length; j++)
            {
                GUIStyle g = gSkin.customStyles[j];

                if (g.name == "UI_BG_02")
                {
                    this.controls[(int)ControlsEnum.BACKGROUND].style = g;
                }
				if (g.name == "Font_Choose_Evnt")
                {
                    this.controls[(int)ControlsEnum.LABLE_TITLE].style = g;
                }
				if (g.name == "Btn_Ocean")
				{
					controls[(int)ControlsEnum.BUTTON_OCEAN].style = g;
				}
				if (g.name == "Btn_Pirate")
				{                                                                           	
					controls[(int)ControlsEnum.BUTTON_PIRATECOVE].style = g;
				}
				if (g.name == "Btn_Ooblck")
				{
					controls[(int)ControlsEnum.BUTTON_OOBLECZEKOUT].style = g;
				}
				if (g.name == "Button_Back_03")
                {
                    this.controls[(int)ControlsEnum.BUTTON_BACK].style = g;
                }
				if (g.name == "Button_Next_03")
                {
                    this.controls[(int)ControlsEnum.BUTTON_CONTINUE].style = g;
                }
				if (g.name == "Img_Ocean")
				{
					this.controls[(int)ControlsEnum.ENVIRONMENT_IMAGE].style = g;
				}
            }
        }

        // The order is Ocean 0, Pirate Cove 1, Oobleck Out 2, Back 3 and Continue 4, so maxIndex
        // is 5 and focus starts on Ocean.
        int cI = 0;
        controls[(int)ControlsEnum.BUTTON_OCEAN].focusIndex = cI++;
        controls[(int)ControlsEnum.BUTTON_PIRATECOVE].focusIndex = cI++;
        controls[(int)ControlsEnum.BUTTON_OOBLECZEKOUT].focusIndex = cI++;
        controls[(int)ControlsEnum.BUTTON_BACK].focusIndex = cI++;
        controls[(int)ControlsEnum.BUTTON_CONTINUE].focusIndex = cI++;
        maxIndex = cI;
        currIndex = controls[(int)ControlsEnum.BUTTON_OCEAN].focusIndex;
        SetRectValues();
        showGUI = true;
    }

    /// <summary>
    /// Creates missing controls, sets default layout ratios and texts, then applies the Resources
    /// XML, which runs last so its values win.
    /// </summary>
    void Reset()
    {
        for (int i = 0; i < controls.Length; i++)
        {
            if (controls[i] == null)
            {
                controls[i] = new ControlBase();
            }
        }
        #region Control 0
        {
            controls[(int)ControlsEnum.BACKGROUND].rectRatio.x = 50f;
            controls[(int)ControlsEnum.BACKGROUND].rectRatio.y = 50f;
            controls[(int)ControlsEnum.BACKGROUND].rectRatio.width = 100f;
            controls[(int)ControlsEnum.BACKGROUND].rectRatio.height = 100f;
        }
        #endregion
        #region Control 1
        {
            controls[(int)ControlsEnum.LABLE_TITLE].rectRatio.x = 31f;
            controls[(int)ControlsEnum.LABLE_TITLE].rectRatio.y = 34f;
            controls[(int)ControlsEnum.LABLE_TITLE].rectRatio.width = 29f;
            controls[(int)ControlsEnum.LABLE_TITLE].rectRatio.height = 10f;
        }
        #endregion
        #region Control 2
        {
			controls[(int)ControlsEnum.BUTTON_OCEAN].rectRatio.x = 18f;
			controls[(int)ControlsEnum.BUTTON_OCEAN].rectRatio.y = 50.6f;
			controls[(int)ControlsEnum.BUTTON_OCEAN].rectRatio.width = 22.34f;
			controls[(int)ControlsEnum.BUTTON_OCEAN].rectRatio.height = 19f;
            controls[(int)ControlsEnum.BUTTON_OCEAN].text = "Ocean";
        }
        #endregion
        #region Control 3
        {
			controls[(int)ControlsEnum.BUTTON_PIRATECOVE].rectRatio.x = 40.57f;
			controls[(int)ControlsEnum.BUTTON_PIRATECOVE].rectRatio.y = 50.65f;
			controls[(int)ControlsEnum.BUTTON_PIRATECOVE].rectRatio.width = 22.34f;
			controls[(int)ControlsEnum.BUTTON_PIRATECOVE].rectRatio.height = 19f;
            controls[(int)ControlsEnum.BUTTON_PIRATECOVE].text = "Pirate Cove";
        }
        #endregion
        #region Control 4
        {
			controls[(int)ControlsEnum.BUTTON_OOBLECZEKOUT].rectRatio.x = 64.4f;
			controls[(int)ControlsEnum.BUTTON_OOBLECZEKOUT].rectRatio.y = 50.6f;
			controls[(int)ControlsEnum.BUTTON_OOBLECZEKOUT].rectRatio.width = 22.34f;
			controls[(int)ControlsEnum.BUTTON_OOBLECZEKOUT].rectRatio.height = 19f;
            controls[(int)ControlsEnum.BUTTON_OOBLECZEKOUT].text = "Oobleck Out";
        }
        #endregion
        #region Control 5
        {
			controls[(int)ControlsEnum.BUTTON_BACK].rectRatio.x = 24f;
			controls[(int)ControlsEnum.BUTTON_BACK].rectRatio.y = 73f;
            controls[(int)ControlsEnum.BUTTON_BACK].rectRatio.width = 22f;
            controls[(int)ControlsEnum.BUTTON_BACK].rectRatio.height = 10f;
            controls[(int)ControlsEnum.BUTTON_BACK].text = "Back";
        }
        #endregion
        #region Control 6
        {
			controls[(int)ControlsEnum.BUTTON_CONTINUE].rectRatio.x = 53.5f;
			controls[(int)ControlsEnum.BUTTON_CONTINUE].rectRatio.y = 73f;
			controls[(int)ControlsEnum.BUTTON_CONTINUE].rectRatio.width = 22f;
            controls[(int)ControlsEnum.BUTTON_CONTINUE].rectRatio.height = 10f;
            controls[(int)ControlsEnum.BUTTON_CONTINUE].text = "Continue";
        }
        #endregion
        #region Control 7
        {
            controls[(int)ControlsEnum.ENVIRONMENT_IMAGE].rectRatio.x = 64f;
            controls[(int)ControlsEnum.ENVIRONMENT_IMAGE].rectRatio.y = 12f;
            controls[(int)ControlsEnum.ENVIRONMENT_IMAGE].rectRatio.width = 26f;
            controls[(int)ControlsEnum.ENVIRONMENT_IMAGE].rectRatio.height = 22f;
        }
        #endregion
        #region Control 8
        {
            controls[(int)ControlsEnum.LABEL_ENVIRONMENT_NAME].rectRatio.x = 64f;
            controls[(int)ControlsEnum.LABEL_ENVIRONMENT_NAME].rectRatio.y = 35f;
            controls[(int)ControlsEnum.LABEL_ENVIRONMENT_NAME].rectRatio.width = 30f;
            controls[(int)ControlsEnum.LABEL_ENVIRONMENT_NAME].rectRatio.height = 10f;
        }
        #endregion

        ReadFromXML();
    }

    /// <summary>
    /// Converts the buttons and background to pixel rects for the current Screen size; the title,
    /// image and name label keep their existing rects. The continue button's text becomes Next
    /// here, replacing the Continue set in Reset.
    /// </summary>
    void SetRectValues()
    {
        #region Control 0
        {
            controls[(int)ControlsEnum.BACKGROUND].useRation = false;
            controls[(int)ControlsEnum.BACKGROUND].rect.x = 0;
            controls[(int)ControlsEnum.BACKGROUND].rect.y = 0;
            controls[(int)ControlsEnum.BACKGROUND].rect.width = Screen.width;
            controls[(int)ControlsEnum.BACKGROUND].rect.height = Screen.height;
        }
        #endregion

        #region Control 2
        {
            controls[(int)ControlsEnum.BUTTON_OCEAN].useRation = false;
            ControlBase.PropotinatemScale(ref controls[(int)ControlsEnum.BUTTON_OCEAN], 29.3f, 55.2f);
            controls[(int)ControlsEnum.BUTTON_OCEAN].text = "Ocean";
        }
        #endregion
        #region Control 3
        {
            controls[(int)ControlsEnum.BUTTON_PIRATECOVE].useRation = false;
            ControlBase.PropotinatemScale(ref controls[(int)ControlsEnum.BUTTON_PIRATECOVE], 52.6f, 54.2f);
            controls[(int)ControlsEnum.BUTTON_PIRATECOVE].text = "Pirate Cove";
        }
        #endregion
        #region Control 4
        {
            controls[(int)ControlsEnum.BUTTON_OOBLECZEKOUT].useRation = false;
            ControlBase.PropotinatemScale(ref controls[(int)ControlsEnum.BUTTON_OOBLECZEKOUT], 75.7f, 54.2f);
            controls[(int)ControlsEnum.BUTTON_OOBLECZEKOUT].text = "Oobleck Out";
        }
        #endregion
        #region Control 5
        {
            controls[(int)ControlsEnum.BUTTON_BACK].useRation = false;
            ControlBase.PropotinatemScale(ref controls[(int)ControlsEnum.BUTTON_BACK], 29.3f, 81.2f);
            controls[(int)ControlsEnum.BUTTON_BACK].text = "Back";
        }
        #endregion
        #region Control 6
        {
            controls[(int)ControlsEnum.BUTTON_CONTINUE].useRation = false;
            ControlBase.PropotinatemScale(ref controls[(int)ControlsEnum.BUTTON_CONTINUE], 62f, 81.2f);
            controls[(int)ControlsEnum.BUTTON_CONTINUE].text = "Next";
        }
        #endregion
    }


    /// <summary>
    /// Uses the main menu skin when a MainMenuGUI_02 is present, then runs Reset, Initialize and
    /// SetRectValues. Initialize already calls SetRectValues, so the last call repeats it.
    /// </summary>
    void Awake()
    {
        MainMenuGUI_02 mainMenu02 = GetComponent<MainMenuGUI_02>();

		if(mainMenu02 != null)
			gSkin = mainMenu02.gMainSkinFeb;

        Reset();
        Initialize();
        SetRectValues();
    }

    #region Update Controls

    /// <summary>
    /// Reads the TextAsset named after this type from Resources and passes each element with
    /// attributes to the matching control. Unknown names, and CONTROLS_COUNT, throw inside the try
    /// and are logged and skipped. updateFromXML is cleared afterwards.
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
            // A null XmlResolver keeps the reader from resolving external entities or DTDs.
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
    /// When updateXML is set, rewrites Assets/Resources/&lt;type name&gt;.xml, relative to the
    /// working directory, with one element per control named after its enum member. The file is
    /// rewritten only if it already exists, and updateXML is cleared either way.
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
    /// Here Tab or Down advances and Up goes back, with wrapping between 0 and maxIndex - 1: Down
    /// from Continue (4) returns to Ocean (0), and Up from Ocean goes to Continue.
    /// </summary>
    private void CheckKeyboardFocusAndUpdate()
    {
        if (Input.GetKeyDown(KeyCode.Tab) || Input.GetKeyDown(KeyCode.DownArrow))
        {
            currIndex++;
            if (currIndex >= maxIndex)
            {
                currIndex = 0;
            }
        }
        else if (Input.GetKeyDown(KeyCode.UpArrow))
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
                // Controls with a focusIndex above -1 take part in keyboard navigation and receive
                // currIndex.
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

    void Update()
    {
        CheckKeyboardFocusAndUpdate();
    }

    /// <summary>
    /// Draws and handles clicks in one pass. Unlike the dino screen, these buttons have no waitTime
    /// debounce, so a click acts on the event in which it occurs.
    /// </summary>
    private void OnGUI()
    {
        if (!showGUI)
        {
            return;
        }
        // OnGUI relies on gSkin being set, because the preview styles below are looked up on it by
        // name.
        GUI.skin = gSkin;

        GUI.Box(controls[(int)ControlsEnum.BACKGROUND].rect, string.Empty, controls[(int)ControlsEnum.BACKGROUND].style);

        controls[(int)ControlsEnum.LABLE_TITLE].style.font = fonttest.fontlarge;
        controls[(int)ControlsEnum.LABEL_ENVIRONMENT_NAME].style.font = fonttest.fontlarge;

		GUI.Label(controls[(int)ControlsEnum.LABLE_TITLE].rect, controls[(int)ControlsEnum.LABLE_TITLE].text, controls[(int)ControlsEnum.LABLE_TITLE].style);
        GUI.Label(controls[(int)ControlsEnum.LABEL_ENVIRONMENT_NAME].rect, controls[(int)ControlsEnum.LABEL_ENVIRONMENT_NAME].text, controls[(int)ControlsEnum.LABEL_ENVIRONMENT_NAME].style);

        GUI.Box(controls[(int)ControlsEnum.ENVIRONMENT_IMAGE].rect, string.Empty, controls[(int)ControlsEnum.ENVIRONMENT_IMAGE].style);

        // Selecting an environment writes its level constant to the profile and moves focus to
        // that button, which also updates the preview below.
        if (controls[(int)ControlsEnum.BUTTON_OCEAN].DisplayButtonStyle() )
		{
				PlayerProfile.profile.playerLevel = PlayerProfile.OCEAN_LEVEL;
				currIndex = controls[(int)ControlsEnum.BUTTON_OCEAN].focusIndex;
				MainMenuGUI_02.mainMenu.PlayButtonClick(MainMenuGUI_02.ButtonSoundType.ButtonSound_Select);
		}

		if (controls[(int)ControlsEnum.BUTTON_PIRATECOVE].DisplayButtonStyle() )
		{
				PlayerProfile.profile.playerLevel = PlayerProfile.PIRATE_COVE_LEVEL;
				currIndex = controls[(int)ControlsEnum.BUTTON_PIRATECOVE].focusIndex;
				MainMenuGUI_02.mainMenu.PlayButtonClick(MainMenuGUI_02.ButtonSoundType.ButtonSound_Select);
			}
		

		if (controls[(int)ControlsEnum.BUTTON_OOBLECZEKOUT].DisplayButtonStyle() )
		{
				PlayerProfile.profile.playerLevel = PlayerProfile.OOBLECK_OUT_LEVEL;
				currIndex = controls[(int)ControlsEnum.BUTTON_OOBLECZEKOUT].focusIndex;
				MainMenuGUI_02.mainMenu.PlayButtonClick(MainMenuGUI_02.ButtonSoundType.ButtonSound_Select);
			}

		// The preview follows keyboard focus rather than the stored level. Focusing a button with
		// the arrow keys changes the image and name without selecting it, and focusing Back or
		// Continue leaves the last preview in place.
		if (controls[(int)ControlsEnum.BUTTON_OCEAN].focusIndex == currIndex)
		{
				controls[(int)ControlsEnum.ENVIRONMENT_IMAGE].style = gSkin.GetStyle("Img_Ocean");
			controls[(int)ControlsEnum.LABEL_ENVIRONMENT_NAME].text="Ocean";
		}
		else if (controls[(int)ControlsEnum.BUTTON_PIRATECOVE].focusIndex == currIndex)
		{
				controls[(int)ControlsEnum.ENVIRONMENT_IMAGE].style = gSkin.GetStyle("Img_Pirate");
			controls[(int)ControlsEnum.LABEL_ENVIRONMENT_NAME].text="Pirate Cove";
		}
		else if (controls[(int)ControlsEnum.BUTTON_OOBLECZEKOUT].focusIndex == currIndex)
		{
				controls[(int)ControlsEnum.ENVIRONMENT_IMAGE].style = gSkin.GetStyle("Img_Ooblecik");
			controls[(int)ControlsEnum.LABEL_ENVIRONMENT_NAME].text="Oobleck Out";
		}



        // Back and Continue report to the parent through jobDoneDel; Continue reports SUCCESS with
        // whatever playerLevel the profile holds at that moment.
        if (controls[(int)ControlsEnum.BUTTON_BACK].DisplayButtonStyle())
        {
            currIndex = controls[(int)ControlsEnum.BUTTON_BACK].focusIndex;
            MainMenuGUI_02.mainMenu.PlayButtonClick(MainMenuGUI_02.ButtonSoundType.ButtonSound_Click);
            jobDoneDel(this, GUI_RESULT.BACK);
        }

        if (controls[(int)ControlsEnum.BUTTON_CONTINUE].DisplayButtonStyle())
        {
            currIndex = controls[(int)ControlsEnum.BUTTON_CONTINUE].focusIndex;
            MainMenuGUI_02.mainMenu.PlayButtonClick(MainMenuGUI_02.ButtonSoundType.ButtonSound_Click);
            jobDoneDel(this, GUI_RESULT.SUCCESS);
        }

        // Brightness overlay drawn last over the whole screen with alpha 1 minus brightness, so
        // brightness 0.6 gives alpha 0.4.
        if (ApplicationManager.appMng != null && ApplicationManager.appMng.blackTexture != null)
        {
            GUI.color = new Color(0, 0, 0, 1 - ApplicationManager.appMng.brightness);
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), ApplicationManager.appMng.blackTexture);
        }
    }
}
