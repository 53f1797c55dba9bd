/*
 * Draws and runs a pause menu with Unity's immediate-mode GUI. The menu has a title, five buttons,
 * a yes/no confirmation dialog used by restart and exit, and a controls-help screen for each game
 * mode. Layout lives in a fixed array of ControlBase entries indexed by ControlsEnum. Awake builds
 * default rects and texts and overlays any XML layout from Resources, and Start swaps in the
 * shared skin and sets the keyboard focus order. Each Update moves the focus index with Tab and
 * the arrow keys, and OnGUI draws the help, confirmation or menu screen and routes clicks to
 * ButtonPressed. A shared waitTime stamp ignores input for 0.3 seconds after each screen change,
 * and results go back to the owner through jobDoneDel.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;

/// <summary>
/// ExecuteInEditMode lets Unity also call Update and OnGUI in the editor, so the updateFromXML and
/// updateXML inspector flags take effect without entering play mode.
/// </summary>
[ExecuteInEditMode]
public class Pause : childGUIBase
{
	/// <summary>
	/// Binds each control to its enum name, fixes the drawing order of the five menu buttons and
	/// copies styles out of gSkin by style name. Awake runs this while gSkin may still be unset,
	/// and Start runs it again after picking the shared skin. A control whose style name is absent
	/// from the skin keeps its previous style. If a name appears twice, the later entry wins.
	/// </summary>
	private void Initialize()
	{
		// Slot i takes the name of ControlsEnum value i, so slot 2 is named BUTTON_BACK_TO_RACE,
		// the same name the XML reader and writer use.
		for (int i = 0; i < this.controls.Length; i++)
		{
			Pause.ControlsEnum controlsEnum = (Pause.ControlsEnum)i;
			this.controls[i].OnReset(controlsEnum.ToString());
		}
		this.showGUI = true;
		// Cleared first because Start calls this a second time, and adding again would list every
		// button twice.
		this.controlsOdder.Clear();
		this.controlsOdder.Add(Pause.ControlsEnum.BUTTON_BACK_TO_RACE);
		this.controlsOdder.Add(Pause.ControlsEnum.BUTTON_RESTART);
		this.controlsOdder.Add(Pause.ControlsEnum.BUTTON_HELP);
		this.controlsOdder.Add(Pause.ControlsEnum.BUTTON_OPTIONS);
		this.controlsOdder.Add(Pause.ControlsEnum.BUTTON_EXIT_RACE);
		if (this.gSkin != null)
		{
			for (int j = 0; j < this.gSkin.customStyles.Length; j++)
			{
				GUIStyle gUIStyle = this.gSkin.customStyles[j];
				if (gUIStyle.name == "PauseMenu_Overlay")
				{
					this.controls[(int)ControlsEnum.BACKGROUND].style = gUIStyle;
				}
				if (gUIStyle.name == "Font_pause_Title")
				{
					this.controls[(int)ControlsEnum.LABLE_TITLE].style = gUIStyle;
				}
				// Font_NotSelect goes to all five menu buttons, to YES and NO, and to
				// nonSelectStyle, so these controls start out sharing a single style object.
				if (gUIStyle.name == "Font_NotSelect")
				{
					this.controls[(int)ControlsEnum.BUTTON_BACK_TO_RACE].style = gUIStyle;
				}
				if (gUIStyle.name == "Font_NotSelect")
				{
					this.controls[(int)ControlsEnum.BUTTON_RESTART].style = gUIStyle;
				}
				if (gUIStyle.name == "Font_NotSelect")
				{
					this.controls[(int)ControlsEnum.BUTTON_OPTIONS].style = gUIStyle;
				}
				if (gUIStyle.name == "Font_NotSelect")
				{
					this.controls[(int)ControlsEnum.BUTTON_EXIT_RACE].style = gUIStyle;
				}
				if (gUIStyle.name == "Font_NotSelect")
				{
					this.controls[(int)ControlsEnum.BUTTON_HELP].style = gUIStyle;
				}
				if (gUIStyle.name == "Font_NotSelect")
				{
					this.nonSelectStyle = gUIStyle;
				}
				// selectStyle and nonSelectStyle are what OnGUI swaps onto the focused and
				// unfocused buttons each frame. They stay as empty new GUIStyle objects if the
				// skin lacks these names.
				if (gUIStyle.name == "Font_Select")
				{
					this.selectStyle = gUIStyle;
				}
				if (gUIStyle.name == "YoungNico_img")
				{
					this.controls[(int)ControlsEnum.CHARACTER_IMAGE].style = gUIStyle;
				}
				if (gUIStyle.name == "Quit_Overlay")
				{
					this.controls[(int)ControlsEnum.WARNING_BD].style = gUIStyle;
				}
				if (gUIStyle.name == "Font_pause_Title")
				{
					this.controls[(int)ControlsEnum.IMAGE_RU_SURE].style = gUIStyle;
				}
				if (gUIStyle.name == "Font_NotSelect")
				{
					this.controls[(int)ControlsEnum.BUTTON_YES].style = gUIStyle;
				}
				if (gUIStyle.name == "Font_NotSelect")
				{
					this.controls[(int)ControlsEnum.BUTTON_NO].style = gUIStyle;
				}
				if (gUIStyle.name == "TESTBG")
				{
					this.controls[(int)ControlsEnum.BACKGROUND_TEST].style = gUIStyle;
				}
			}
		}
	}

	/// <summary>
	/// Unity calls Reset when the component is added or reset in the editor, and Awake also calls
	/// it here. It creates any null controls and writes default rects and localized texts. The
	/// closing ReadFromXML then lets a layout file override those defaults.
	/// </summary>
	private void Reset()
	{
		for (int i = 0; i < this.controls.Length; i++)
		{
			// Serialized arrays can hold null entries, and every later loop dereferences each slot
			// without checking.
			if (this.controls[i] == null)
			{
				this.controls[i] = new ControlBase();
			}
		}
		this.controls[(int)ControlsEnum.BACKGROUND].rectRatio.x = 50f;
		this.controls[(int)ControlsEnum.BACKGROUND].rectRatio.y = 50f;
		this.controls[(int)ControlsEnum.BACKGROUND].rectRatio.width = 100f;
		this.controls[(int)ControlsEnum.BACKGROUND].rectRatio.height = 80f;
		this.controls[(int)ControlsEnum.BACKGROUND_TEST].rectRatio.x = 50f;
		this.controls[(int)ControlsEnum.BACKGROUND_TEST].rectRatio.y = 50f;
		this.controls[(int)ControlsEnum.BACKGROUND_TEST].rectRatio.width = 100f;
		this.controls[(int)ControlsEnum.BACKGROUND_TEST].rectRatio.height = 100f;
		this.controls[(int)ControlsEnum.LABLE_TITLE].rectRatio.x = 49f;
		this.controls[(int)ControlsEnum.LABLE_TITLE].rectRatio.y = 23f;
		this.controls[(int)ControlsEnum.LABLE_TITLE].rectRatio.width = 42f;
		this.controls[(int)ControlsEnum.LABLE_TITLE].rectRatio.height = 14f;
		TextList.GetString(AppStrings.PAUSE, ref this.controls[(int)ControlsEnum.LABLE_TITLE].text);
		this.controls[(int)ControlsEnum.BUTTON_BACK_TO_RACE].rectRatio.x = 50f;
		this.controls[(int)ControlsEnum.BUTTON_BACK_TO_RACE].rectRatio.y = 33f;
		this.controls[(int)ControlsEnum.BUTTON_BACK_TO_RACE].rectRatio.width = 36f;
		this.controls[(int)ControlsEnum.BUTTON_BACK_TO_RACE].rectRatio.height = 12f;
		TextList.GetString(AppStrings.CONTINUE, ref this.controls[(int)ControlsEnum.BUTTON_BACK_TO_RACE].text);
		this.controls[(int)ControlsEnum.BUTTON_OPTIONS].rectRatio.x = 50f;
		this.controls[(int)ControlsEnum.BUTTON_OPTIONS].rectRatio.y = 50f;
		this.controls[(int)ControlsEnum.BUTTON_OPTIONS].rectRatio.width = 36f;
		this.controls[(int)ControlsEnum.BUTTON_OPTIONS].rectRatio.height = 12f;
		TextList.GetString(AppStrings.OPTIONS, ref this.controls[(int)ControlsEnum.BUTTON_OPTIONS].text);
		this.controls[(int)ControlsEnum.BUTTON_EXIT_RACE].rectRatio.x = 50f;
		this.controls[(int)ControlsEnum.BUTTON_EXIT_RACE].rectRatio.y = 95f;
		this.controls[(int)ControlsEnum.BUTTON_EXIT_RACE].rectRatio.width = 36f;
		this.controls[(int)ControlsEnum.BUTTON_EXIT_RACE].rectRatio.height = 12f;
		TextList.GetString(AppStrings.EXIT_RACE, ref this.controls[(int)ControlsEnum.BUTTON_EXIT_RACE].text);
		// HELP and RESTART share one rect here. OnGUI rewrites the y of all five menu buttons
		// every frame, so these y values don't decide where menu buttons appear.
		this.controls[(int)ControlsEnum.BUTTON_HELP].rectRatio.x = 83f;
		this.controls[(int)ControlsEnum.BUTTON_HELP].rectRatio.y = 25f;
		this.controls[(int)ControlsEnum.BUTTON_HELP].rectRatio.width = 8f;
		this.controls[(int)ControlsEnum.BUTTON_HELP].rectRatio.height = 10f;
		TextList.GetString(AppStrings.HELP, ref this.controls[(int)ControlsEnum.BUTTON_HELP].text);
		this.controls[(int)ControlsEnum.BUTTON_RESTART].rectRatio.x = 83f;
		this.controls[(int)ControlsEnum.BUTTON_RESTART].rectRatio.y = 25f;
		this.controls[(int)ControlsEnum.BUTTON_RESTART].rectRatio.width = 8f;
		this.controls[(int)ControlsEnum.BUTTON_RESTART].rectRatio.height = 10f;
		TextList.GetString(AppStrings.RESTART, ref this.controls[(int)ControlsEnum.BUTTON_RESTART].text);
		this.controls[(int)ControlsEnum.CHARACTER_IMAGE].rectRatio.x = 20f;
		this.controls[(int)ControlsEnum.CHARACTER_IMAGE].rectRatio.y = 50f;
		this.controls[(int)ControlsEnum.CHARACTER_IMAGE].rectRatio.width = 18f;
		this.controls[(int)ControlsEnum.CHARACTER_IMAGE].rectRatio.height = 20f;
		// The warning box, question label and yes/no buttons all get the same 20/50/18/20 rect by
		// default. Any other placement has to come from the XML file.
		this.controls[(int)ControlsEnum.WARNING_BD].rectRatio.x = 20f;
		this.controls[(int)ControlsEnum.WARNING_BD].rectRatio.y = 50f;
		this.controls[(int)ControlsEnum.WARNING_BD].rectRatio.width = 18f;
		this.controls[(int)ControlsEnum.WARNING_BD].rectRatio.height = 20f;
		this.controls[(int)ControlsEnum.IMAGE_RU_SURE].rectRatio.x = 20f;
		this.controls[(int)ControlsEnum.IMAGE_RU_SURE].rectRatio.y = 50f;
		this.controls[(int)ControlsEnum.IMAGE_RU_SURE].rectRatio.width = 18f;
		this.controls[(int)ControlsEnum.IMAGE_RU_SURE].rectRatio.height = 20f;
		TextList.GetString(AppStrings.ARE_YOU_SURE, ref this.controls[(int)ControlsEnum.IMAGE_RU_SURE].text);
		this.controls[(int)ControlsEnum.BUTTON_YES].rectRatio.x = 20f;
		this.controls[(int)ControlsEnum.BUTTON_YES].rectRatio.y = 50f;
		this.controls[(int)ControlsEnum.BUTTON_YES].rectRatio.width = 18f;
		this.controls[(int)ControlsEnum.BUTTON_YES].rectRatio.height = 20f;
		TextList.GetString(AppStrings.YES, ref this.controls[(int)ControlsEnum.BUTTON_YES].text);
		this.controls[(int)ControlsEnum.BUTTON_NO].rectRatio.x = 20f;
		this.controls[(int)ControlsEnum.BUTTON_NO].rectRatio.y = 50f;
		this.controls[(int)ControlsEnum.BUTTON_NO].rectRatio.width = 18f;
		this.controls[(int)ControlsEnum.BUTTON_NO].rectRatio.height = 20f;
		TextList.GetString(AppStrings.NO, ref this.controls[(int)ControlsEnum.BUTTON_NO].text);
		this.ReadFromXML();
	}

	/// <summary>
	/// Reset must run before Initialize, because Initialize calls OnReset on every slot and needs
	/// each one to be non-null.
	/// </summary>
	private void Awake()
	{
		this.Reset();
		this.Initialize();
	}

	private void Start()
	{
		// The main-menu skin takes precedence over the application manager's skin. If neither
		// object exists, gSkin keeps its inspector value.
		if (MainMenuGUI_02.mainMenu != null)
		{
			this.gSkin = MainMenuGUI_02.mainMenu.gMainSkinFeb;
		}
		else if (ApplicationManager.appMng != null)
		{
			this.gSkin = ApplicationManager.appMng.gMainSkinFeb;
		}
		// The scale factor doubles the font sizes set in OnGUI. For example, with a screen 1920
		// wide the title is 50 × 2 = 100 and the buttons 35 × 2 = 70. It is read only here, so a
		// later resolution change doesn't update it.
		if (Screen.width > 1500)
		{
			this.fontamplifier = 2;
		}
		else
		{
			this.fontamplifier = 1;
		}
		this.Initialize();
		// Menu focus follows drawing order: back 0, restart 1, help 2, options 3, exit 4, so
		// maxIndex ends at 5. NO and YES reuse 1 and 2 because they are only drawn while the menu
		// is hidden.
		int nextFocus = 0;
		this.controls[(int)ControlsEnum.BUTTON_BACK_TO_RACE].focusIndex = nextFocus++;
		this.controls[(int)ControlsEnum.BUTTON_RESTART].focusIndex = nextFocus++;
		this.controls[(int)ControlsEnum.BUTTON_HELP].focusIndex = nextFocus++;
		this.controls[(int)ControlsEnum.BUTTON_OPTIONS].focusIndex = nextFocus++;
		this.controls[(int)ControlsEnum.BUTTON_EXIT_RACE].focusIndex = nextFocus++;
		this.controls[(int)ControlsEnum.BUTTON_NO].focusIndex = 1;
		this.controls[(int)ControlsEnum.BUTTON_YES].focusIndex = 2;
		this.maxIndex = nextFocus;
	}

	/// <summary>
	/// Loads a TextAsset from Resources named after the runtime type name and hands each element
	/// that has attributes to the control whose enum name matches the tag. The root element
	/// normally has no attributes and is skipped.
	/// </summary>
	private void ReadFromXML()
	{
		string text = base.GetType().ToString();
		TextAsset textAsset = (TextAsset)Resources.Load(text, typeof(TextAsset));
		if (textAsset != null)
		{
			Debug.Log(" reading " + text);
			StringReader input = new StringReader(textAsset.ToString());
			XmlTextReader xmlTextReader = new XmlTextReader(input);
			// A null XmlResolver stops the reader from resolving external entities or DTDs.
			xmlTextReader.XmlResolver = null;
			while (xmlTextReader.Read())
			{
				XmlNodeType nodeType = xmlTextReader.NodeType;
				if (nodeType == XmlNodeType.Element)
				{
					Debug.Log(xmlTextReader.Name + "  " + xmlTextReader.Value);
					if (xmlTextReader.HasAttributes)
					{
						Pause.ControlsEnum controlsEnum = Pause.ControlsEnum.BACKGROUND;
						try
						{
							// An unknown tag makes Enum.Parse throw. A tag that parses but has no
							// slot, such as CONTROLS_COUNT (13, against indexes 0 to 12), throws
							// on the array index. Both cases land in the catch, so a bad element
							// only skips itself.
							controlsEnum = (Pause.ControlsEnum)((int)Enum.Parse(typeof(Pause.ControlsEnum), xmlTextReader.Name));
							this.controls[(int)controlsEnum].ReadFromXML(ref xmlTextReader);
						}
						catch (Exception ex)
						{
							Debug.Log(ex.Message);
							continue;
						}
					}
				}
			}
			Debug.Log(" finished reading " + text);
		}
		// The flag is cleared even when no file was found, so a missing asset causes only one
		// attempt.
		this.updateFromXML = false;
	}

	/// <summary>
	/// Writes every control's layout back to the project's Resources XML. It only overwrites a file
	/// that already exists and never creates one. The relative path depends on the process working
	/// directory, which is the project folder in the editor.
	/// </summary>
	private void CheckXMLUpdate()
	{
		if (this.updateXML)
		{
			string text = ".\\Assets\\Resources\\";
			string text2 = base.GetType().ToString() + ".xml";
			if (File.Exists(text + text2))
			{
				XmlTextWriter xmlTextWriter = new XmlTextWriter(text + text2, null);
				xmlTextWriter.Formatting = Formatting.Indented;
				xmlTextWriter.WriteStartDocument();
				xmlTextWriter.WriteStartElement("Control");
				// One child element per slot, named by its enum value, matching what ReadFromXML
				// looks up.
				for (int i = 0; i < this.controls.Length; i++)
				{
					Pause.ControlsEnum controlsEnum = (Pause.ControlsEnum)i;
					xmlTextWriter.WriteStartElement(controlsEnum.ToString());
					this.controls[i].WriteToXML(ref xmlTextWriter);
					xmlTextWriter.WriteEndElement();
				}
				xmlTextWriter.WriteEndElement();
				xmlTextWriter.WriteEndDocument();
				xmlTextWriter.Close();
				Debug.Log(text2 + " updated");
			}
			else
			{
				Debug.Log(text2 + " notFound");
			}
			// Cleared whether or not the file existed, so each inspector toggle writes at most
			// once.
			this.updateXML = false;
		}
	}

	/// <summary>
	/// Moves the shared focus index with the keyboard, updates every control, then services the two
	/// XML flags.
	/// </summary>
	private void CheckKeyboardFocusAndUpdate()
	{
		if (Input.GetKeyDown(KeyCode.Tab) || Input.GetKeyDown(KeyCode.RightArrow))
		{
			this.currIndex++;
			// Wraps forward: from exit (4) the index goes to 5, which is not below maxIndex, so it
			// returns to 0.
			if (this.currIndex >= this.maxIndex)
			{
				this.currIndex = 0;
			}
		}
		else if (Input.GetKeyDown(KeyCode.LeftArrow))
		{
			this.currIndex--;
			if (this.currIndex < 0)
			{
				// Wraps backward: from 0 the index goes to -1 and becomes maxIndex - 1, which is
				// 4.
				this.currIndex = this.maxIndex - 1;
			}
		}
		if (this.controls != null)
		{
			for (int i = 0; i < this.controls.Length; i++)
			{
				// Controls with a focus index of 0 or more take part in keyboard focus and get the
				// current index. All the others get the plain update.
				if (this.controls[i].focusIndex > -1)
				{
					this.controls[i].Update(this.currIndex, true);
				}
				else
				{
					this.controls[i].Update();
				}
			}
		}
		ControlBase.UpdateSelectedControl();
		if (this.updateFromXML)
		{
			this.ReadFromXML();
		}
		this.CheckXMLUpdate();
	}

	/// <summary>
	/// The check after CheckKeyboardFocusAndUpdate copies lastShowWarningScreen into
	/// showWarningScreen. OnGUI only ever clears the "last" flag, so closing the dialog takes
	/// effect here. Every OnGUI call in the current frame still sees the dialog as open.
	/// </summary>
	private void Update()
	{
		this.CheckKeyboardFocusAndUpdate();
		if (this.lastShowWarningScreen != this.showWarningScreen)
		{
			this.showWarningScreen = this.lastShowWarningScreen;
		}
	}

	/// <summary>
	/// Callback handed to Options. It hides Options, shows this menu again and restarts the
	/// 0.3-second guard so the click that closed Options can't also hit a pause button.
	/// </summary>
	public void jobDoneCallBack(MonoBehaviour obj, GUI_RESULT result)
	{
		if (obj is Options)
		{
			this.options.enabled = false;
			this.showGUI = true;
			this.waitTime = Time.realtimeSinceStartup;
		}
	}

	/// <summary>
	/// Reuses an Options component on the same GameObject, adding one only if none exists. It then
	/// hides this menu until jobDoneCallBack brings it back.
	/// </summary>
	private void OnOptions()
	{
		if (this.options == null)
		{
			this.options = base.gameObject.GetComponent<Options>();
			if (this.options == null)
			{
				this.options = base.gameObject.AddComponent<Options>();
			}
		}
		if (this.options != null)
		{
			this.options.OnEnable();
			this.options.jobDoneDel = new childGUIBase.OnJobDoneDelegate(this.jobDoneCallBack);
			this.showGUI = false;
		}
	}

	/// <summary>
	/// Starts the help screen for the current game mode, but only if one isn't already running.
	/// OnGUI draws it until it reports done. Modes other than the three listed do nothing.
	/// </summary>
	private void OnHelpScreen()
	{
		if (ApplicationManager.appMng != null && ApplicationManager.appMng.currGameMode == GAME_MODE.DINO_CHALLENGE)
		{
			if (this.controlsUse_DC == null)
			{
				this.controlsUse_DC = new ControlsUseState_DC();
				if (PlayerProfile.profile != null)
				{
					PlayerProfile.profile.showControlsHelp = true;
				}
				this.controlsUse_DC.Start();
			}
		}
		else if (ApplicationManager.appMng != null && ApplicationManager.appMng.currGameMode == GAME_MODE.DINO_FLIGHT)
		{
			if (this.controlsUse_DF == null)
			{
				this.controlsUse_DF = new ControlsUseState_DF();
				if (PlayerProfile.profile != null)
				{
					PlayerProfile.profile.showControlsHelp = true;
				}
				this.controlsUse_DF.Start();
			}
		}
		else if (ApplicationManager.appMng != null && ApplicationManager.appMng.currGameMode == GAME_MODE.DINO_ROAR && this.controlsUse_DR == null)
		{
			this.controlsUse_DR = new ControlsUseState_DR();
			if (PlayerProfile.profile != null)
			{
				PlayerProfile.profile.showControlsHelp = true;
			}
			this.controlsUse_DR.Start();
		}
	}

	/// <summary>
	/// Ignores presses within 0.3 seconds of waitTime. For example, with waitTime at 10.0, a click
	/// at 10.2 is dropped and one at 10.4 is handled.
	/// </summary>
	private void ButtonPressed(Pause.ControlsEnum button)
	{
		if (this.waitTime + 0.3f > Time.realtimeSinceStartup)
		{
			return;
		}
		switch (button)
		{
		case Pause.ControlsEnum.BUTTON_BACK_TO_RACE:
			// stopGameUpdate is cleared only when an owner receives the BACK result. PauseWait is
			// set whenever a GameManager exists.
			if (this.jobDoneDel != null)
			{
				this.jobDoneDel(this, GUI_RESULT.BACK);
				GameManager.stopGameUpdate = false;
			}
			if (GameManager.gm != null)
			{
				GameManager.gm.PauseWait = 0.3f;
			}
			break;
		case Pause.ControlsEnum.BUTTON_RESTART:
			// Opens the confirmation dialog with NO focused (index 1). The isRestarting flag tells
			// a later YES to request a new race as well as an exit.
			this.showWarningScreen = true;
			this.lastShowWarningScreen = true;
			this.waitTime = Time.realtimeSinceStartup;
			this.currIndex = 1;
			this.isRestarting = true;
			break;
		case Pause.ControlsEnum.BUTTON_OPTIONS:
			this.OnOptions();
			break;
		// Same dialog as restart, but isRestarting stays false, so YES only exits.
		case Pause.ControlsEnum.BUTTON_EXIT_RACE:
			this.showWarningScreen = true;
			this.lastShowWarningScreen = true;
			this.waitTime = Time.realtimeSinceStartup;
			this.currIndex = 1;
			break;
		case Pause.ControlsEnum.BUTTON_HELP:
			this.OnHelpScreen();
			break;
		}
	}

	/// <summary>
	/// Draws one screen per call, in priority order: help, then confirmation, then menu. The
	/// helpShown flag blocks the lower screens once one is drawn. A brightness overlay is drawn
	/// last, on top of everything.
	/// </summary>
	private void OnGUI()
	{
		if (!this.showGUI)
		{
			return;
		}
		// Only language codes 1, 17 and 36 get explicit font sizes. Every other language changes
		// only the font face. Styles are reference objects, and the menu buttons switch between
		// the two shared selectStyle and nonSelectStyle objects, so these writes change the font
		// on those shared styles, not just on one control.
		if (LanguageSelection.getlanguage() == 1 || LanguageSelection.getlanguage() == 17)
		{
			this.controls[(int)ControlsEnum.LABLE_TITLE].style.font = fonttest.localised_fontlarge;
			this.controls[(int)ControlsEnum.BUTTON_BACK_TO_RACE].style.font = fonttest.localised_fontlarge;
			this.controls[(int)ControlsEnum.BUTTON_EXIT_RACE].style.font = fonttest.localised_fontlarge;
			this.controls[(int)ControlsEnum.BUTTON_HELP].style.font = fonttest.localised_fontlarge;
			this.controls[(int)ControlsEnum.BUTTON_NO].style.font = fonttest.localised_fontlarge;
			this.controls[(int)ControlsEnum.BUTTON_OPTIONS].style.font = fonttest.localised_fontlarge;
			this.controls[(int)ControlsEnum.BUTTON_RESTART].style.font = fonttest.localised_fontlarge;
			this.controls[(int)ControlsEnum.BUTTON_YES].style.font = fonttest.localised_fontlarge;
			this.controls[(int)ControlsEnum.LABLE_TITLE].style.fontSize = 50 * this.fontamplifier;
			this.controls[(int)ControlsEnum.BUTTON_BACK_TO_RACE].style.fontSize = 35 * this.fontamplifier;
			this.controls[(int)ControlsEnum.BUTTON_EXIT_RACE].style.fontSize = 35 * this.fontamplifier;
			this.controls[(int)ControlsEnum.BUTTON_HELP].style.fontSize = 35 * this.fontamplifier;
			this.controls[(int)ControlsEnum.BUTTON_NO].style.fontSize = 35 * this.fontamplifier;
			this.controls[(int)ControlsEnum.BUTTON_OPTIONS].style.fontSize = 35 * this.fontamplifier;
			this.controls[(int)ControlsEnum.BUTTON_RESTART].style.fontSize = 35 * this.fontamplifier;
			this.controls[(int)ControlsEnum.BUTTON_YES].style.fontSize = 35 * this.fontamplifier;
			this.controls[(int)ControlsEnum.IMAGE_RU_SURE].style.fontSize = 35 * this.fontamplifier;
		}
		else if (LanguageSelection.getlanguage() == 36)
		{
			this.controls[(int)ControlsEnum.LABLE_TITLE].style.font = fonttest.Thai_Largefont;
			this.controls[(int)ControlsEnum.BUTTON_BACK_TO_RACE].style.font = fonttest.Thai_Largefont;
			this.controls[(int)ControlsEnum.BUTTON_EXIT_RACE].style.font = fonttest.Thai_Largefont;
			this.controls[(int)ControlsEnum.BUTTON_HELP].style.font = fonttest.Thai_Largefont;
			this.controls[(int)ControlsEnum.BUTTON_NO].style.font = fonttest.Thai_Largefont;
			this.controls[(int)ControlsEnum.BUTTON_OPTIONS].style.font = fonttest.Thai_Largefont;
			this.controls[(int)ControlsEnum.BUTTON_RESTART].style.font = fonttest.Thai_Largefont;
			this.controls[(int)ControlsEnum.BUTTON_YES].style.font = fonttest.Thai_Largefont;
			this.controls[(int)ControlsEnum.LABLE_TITLE].style.fontSize = 50 * this.fontamplifier;
			this.controls[(int)ControlsEnum.BUTTON_BACK_TO_RACE].style.fontSize = 35 * this.fontamplifier;
			this.controls[(int)ControlsEnum.BUTTON_EXIT_RACE].style.fontSize = 35 * this.fontamplifier;
			this.controls[(int)ControlsEnum.BUTTON_HELP].style.fontSize = 35 * this.fontamplifier;
			this.controls[(int)ControlsEnum.BUTTON_NO].style.fontSize = 35 * this.fontamplifier;
			this.controls[(int)ControlsEnum.BUTTON_OPTIONS].style.fontSize = 35 * this.fontamplifier;
			this.controls[(int)ControlsEnum.BUTTON_RESTART].style.fontSize = 35 * this.fontamplifier;
			this.controls[(int)ControlsEnum.BUTTON_YES].style.fontSize = 35 * this.fontamplifier;
			this.controls[(int)ControlsEnum.IMAGE_RU_SURE].style.fontSize = 35 * this.fontamplifier;
		}
		else
		{
			this.controls[(int)ControlsEnum.LABLE_TITLE].style.font = fonttest.fontlarge;
			this.controls[(int)ControlsEnum.BUTTON_BACK_TO_RACE].style.font = fonttest.fontlarge;
			this.controls[(int)ControlsEnum.BUTTON_EXIT_RACE].style.font = fonttest.fontlarge;
			this.controls[(int)ControlsEnum.BUTTON_HELP].style.font = fonttest.fontlarge;
			this.controls[(int)ControlsEnum.BUTTON_NO].style.font = fonttest.fontlarge;
			this.controls[(int)ControlsEnum.BUTTON_OPTIONS].style.font = fonttest.fontlarge;
			this.controls[(int)ControlsEnum.BUTTON_RESTART].style.font = fonttest.fontlarge;
			this.controls[(int)ControlsEnum.BUTTON_YES].style.font = fonttest.fontlarge;
		}
		if (this.gSkin != null)
		{
			GUI.skin = this.gSkin;
		}
		bool helpShown = false;
		// While a help screen exists, it replaces the whole menu. When it reports done, the
		// reference is dropped and waitTime is reset, so the closing click is not read as a menu
		// press.
		if (ApplicationManager.appMng != null && ApplicationManager.appMng.currGameMode == GAME_MODE.DINO_CHALLENGE)
		{
			if (this.controlsUse_DC != null)
			{
				this.controlsUse_DC.OnGUI();
				if (this.controlsUse_DC.isWorkDone())
				{
					this.controlsUse_DC = null;
					this.waitTime = Time.realtimeSinceStartup;
				}
				helpShown = true;
			}
		}
		else if (ApplicationManager.appMng != null && ApplicationManager.appMng.currGameMode == GAME_MODE.DINO_FLIGHT)
		{
			if (this.controlsUse_DF != null)
			{
				this.controlsUse_DF.OnGUI();
				if (this.controlsUse_DF.isWorkDone())
				{
					this.controlsUse_DF = null;
					this.waitTime = Time.realtimeSinceStartup;
				}
				helpShown = true;
			}
		}
		else if (ApplicationManager.appMng != null && ApplicationManager.appMng.currGameMode == GAME_MODE.DINO_ROAR && this.controlsUse_DR != null)
		{
			this.controlsUse_DR.OnGUI();
			if (this.controlsUse_DR.isWorkDone())
			{
				this.controlsUse_DR = null;
				this.waitTime = Time.realtimeSinceStartup;
			}
			helpShown = true;
		}
		// The confirmation dialog is drawn only when no help screen is showing. Its focus uses
		// indexes 1 (NO) and 2 (YES).
		if (!helpShown && this.showWarningScreen)
		{
			GUI.Box(this.controls[(int)ControlsEnum.WARNING_BD].rect, string.Empty, this.controls[(int)ControlsEnum.WARNING_BD].style);
			GUI.Label(this.controls[(int)ControlsEnum.IMAGE_RU_SURE].rect, this.controls[(int)ControlsEnum.IMAGE_RU_SURE].text, this.controls[(int)ControlsEnum.IMAGE_RU_SURE].style);
			if (this.controls[(int)ControlsEnum.BUTTON_YES].focusIndex == this.currIndex)
			{
				this.controls[(int)ControlsEnum.BUTTON_YES].style = this.selectStyle;
			}
			else
			{
				this.controls[(int)ControlsEnum.BUTTON_YES].style = this.nonSelectStyle;
			}
			// YES acts only after the 0.3-second guard, so the click that opened the dialog can't
			// confirm it right away.
			if (this.controls[(int)ControlsEnum.BUTTON_YES].DisplayButtonStyleText() && this.waitTime + 0.3f < Time.realtimeSinceStartup)
			{
				if (PlayerProfile.profile != null)
				{
					PlayerProfile.profile.playerStatus.exitRace = true;
					// Yes always marks exitRace; raceAgain is added only when the dialog came from
					// BUTTON_RESTART, so restart is exit plus a retry helpShown.
					if (this.isRestarting)
					{
						PlayerProfile.profile.playerStatus.raceAgain = true;
					}
				}
				if (this.jobDoneDel != null)
				{
					this.jobDoneDel(this, GUI_RESULT.EXIT);
				}
				this.lastShowWarningScreen = false;
				this.isRestarting = false;
			}
			// Tab or right arrow past YES would reach 3. Only values above 2 are pulled back to 1
			// here; a left arrow from 1 reaches 0 and is not changed.
			if (this.currIndex > 2)
			{
				this.currIndex = 1;
			}
			if (this.controls[(int)ControlsEnum.BUTTON_NO].focusIndex == this.currIndex)
			{
				this.controls[(int)ControlsEnum.BUTTON_NO].style = this.selectStyle;
			}
			else
			{
				this.controls[(int)ControlsEnum.BUTTON_NO].style = this.nonSelectStyle;
			}
			// A NO click always clears isRestarting, but it closes the dialog only after the
			// 0.3-second guard has passed.
			if (this.controls[(int)ControlsEnum.BUTTON_NO].DisplayButtonStyleText())
			{
				if (this.waitTime + 0.3f < Time.realtimeSinceStartup)
				{
					this.lastShowWarningScreen = false;
				}
				this.isRestarting = false;
			}
			helpShown = true;
		}
		if (!helpShown)
		{
			GUI.Box(this.controls[(int)ControlsEnum.BACKGROUND].rect, string.Empty, this.controls[(int)ControlsEnum.BACKGROUND].style);
			GUI.Label(this.controls[(int)ControlsEnum.LABLE_TITLE].rect, this.controls[(int)ControlsEnum.LABLE_TITLE].text, this.controls[(int)ControlsEnum.LABLE_TITLE].style);
			if (this.controlsOdder.Count > 0)
			{
				// Stacks the buttons in controlsOdder order from buttonStartY, stepping by
				// gapBtwButtons. With the defaults 38 and 9, they sit at 38, 47, 56, 65 and 74,
				// replacing the y values from Reset and the XML.
				int buttonY = this.buttonStartY;
				for (int i = 0; i < this.controlsOdder.Count; i++)
				{
					this.controls[(int)this.controlsOdder[i]].rectRatio.y = buttonY;
					this.controls[(int)this.controlsOdder[i]].OnReset();
					if (this.controls[(int)this.controlsOdder[i]].focusIndex == this.currIndex)
					{
						this.controls[(int)this.controlsOdder[i]].style = this.selectStyle;
					}
					else
					{
						this.controls[(int)this.controlsOdder[i]].style = this.nonSelectStyle;
					}
					if (this.controls[(int)this.controlsOdder[i]].DisplayButtonStyleText())
					{
						// A click goes through ButtonPressed, which applies the 0.3-second guard,
						// so a pressed button can still be ignored.
						this.ButtonPressed(this.controlsOdder[i]);
					}
					buttonY += this.gapBtwButtons;
				}
			}
		}
		if (ApplicationManager.appMng != null && ApplicationManager.appMng.blackTexture != null)
		{
			// Alpha is 1 - brightness. At brightness 1 the texture is invisible, and at 0.75 it
			// darkens the whole screen by 25%.
			GUI.color = new Color(0f, 0f, 0f, 1f - ApplicationManager.appMng.brightness);
			GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), ApplicationManager.appMng.blackTexture);
		}
	}

	/// <summary>
	/// Re-arms the 0.3-second guard each time the menu is enabled, so the input that opened the
	/// pause menu can't press a button.
	/// </summary>
	public void OnEnable()
	{
		base.enabled = true;
		this.waitTime = Time.realtimeSinceStartup;
	}

	/// <summary>
	/// Skin that Initialize searches for named styles. Start replaces it from the main menu or the
	/// application manager when either exists.
	/// </summary>
	public GUISkin gSkin;

	/// <summary>
	/// False while Options is open. OnGUI then draws nothing from this component.
	/// </summary>
	private bool showGUI = true;

	/// <summary>
	/// One slot per ControlsEnum value below CONTROLS_COUNT (13). The slot index is the enum value,
	/// so reordering the enum remaps serialized data and XML tags to different controls.
	/// </summary>
	public ControlBase[] controls = new ControlBase[13];

	/// <summary>
	/// Focus index shared by the menu (0 to 4) and the dialog (1 to 2). A button is drawn with
	/// selectStyle when its focusIndex equals this value.
	/// </summary>
	private int currIndex;

	/// <summary>
	/// Number of focusable menu buttons, set in Start. It is the wrap limit for keyboard
	/// navigation.
	/// </summary>
	private int maxIndex;

	private int fontamplifier;

	/// <summary>
	/// Inspector flag that reloads the layout from the XML on the next update. ReadFromXML clears
	/// it.
	/// </summary>
	public bool updateFromXML;

	/// <summary>
	/// Inspector flag that writes the current layout to the XML on the next update. CheckXMLUpdate
	/// clears it.
	/// </summary>
	public bool updateXML;

	/// <summary>
	/// Requested dialog state. OnGUI sets it to false, and Update copies it into showWarningScreen
	/// one frame later.
	/// </summary>
	private bool lastShowWarningScreen;

	private Options options;

	private ControlsUseState_DC controlsUse_DC;

	private ControlsUseState_DF controlsUse_DF;

	private ControlsUseState_DR controlsUse_DR;

	/// <summary>
	/// Dialog state that OnGUI actually reads when choosing which screen to draw.
	/// </summary>
	private bool showWarningScreen;

	private bool isRestarting;

	/// <summary>
	/// Realtime stamp of the last screen change. Input is ignored until 0.3 seconds after it.
	/// </summary>
	public float waitTime;

	/// <summary>
	/// Drawing order of the five menu buttons, filled by Initialize. OnGUI lays them out top to
	/// bottom in this order.
	/// </summary>
	private List<Pause.ControlsEnum> controlsOdder = new List<Pause.ControlsEnum>();

	public int gapBtwButtons = 9;

	public int buttonStartY = 38;

	public bool forPhone = true;

	private GUIStyle selectStyle = new GUIStyle();

	private GUIStyle nonSelectStyle = new GUIStyle();

	/// <summary>
	/// Each value is both an index into controls and the element name used in the XML.
	/// CONTROLS_COUNT is the slot count, not a control.
	/// </summary>
	private enum ControlsEnum
	{
		BACKGROUND,
		LABLE_TITLE,
		BUTTON_BACK_TO_RACE,
		BUTTON_OPTIONS,
		BUTTON_EXIT_RACE,
		BUTTON_HELP,
		CHARACTER_IMAGE,
		WARNING_BD,
		IMAGE_RU_SURE,
		BUTTON_YES,
		BUTTON_NO,
		BUTTON_RESTART,
		BACKGROUND_TEST,
		CONTROLS_COUNT
	}
}
