/*
 * Runs an IMGUI options screen for sound volume, brightness and full-screen mode. Each widget is a
 * ControlBase held in one array indexed by ControlsEnum. Awake and Start fill the array, take
 * styles from a GUISkin by style name and lay out rects. Update moves keyboard focus among three
 * controls and lets held Up/Down arrows change brightness or volume. OnGUI draws everything,
 * reports BACK through jobDoneDel, and finally darkens the screen according to brightness.
 * Inspector flags can reload control data from, or write it to, an XML file named after the class.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Xml;
using System.IO;




[ExecuteInEditMode()]
public class Options : childGUIBase 
{

	/// <summary>
	/// Each value is both an index into controls and the element name used in the XML file.
	/// CONTROLS_COUNT sizes the array, so new entries must go before it.
	/// </summary>
	enum ControlsEnum{
		
		BACKGROUND = 0,
		LABLE_TITLE,
		LABLE_MOTION_CONTROL,
		MOTION_CONTROL_BUTTON_1,
		MOTION_CONTROL_BUTTON_2,
		LABLE_SOUND,
		PICTURE_SOUND,
		SLIDER_SOUND,
		LABLE_RATE_GAME,
		BUTTON_STAR,
		BUTTON_CREDITS,
		LABLE_GAMMA,
		SLIDER_GAMMA,
		BUTTON_BACK,
		CHARACTER_IMAGE,
		IMAGE_BRIGHTNESS,
		IMAGE_ON,
		IMAGE_OFF,
		IMAGE_LOW,
		IMAGE_HIGH,
		FULL_SCREEN,
		FULL_SCREEN_MIN,
		BACKGROUND_OVERLAY,

		CONTROLS_COUNT,
	}
	
	public GUISkin gSkin;
	
	/// <summary>
	/// Reset replaces any null slots so that code indexing this array finds an object.
	/// </summary>
	public ControlBase[] controls = new ControlBase[(int)ControlsEnum.CONTROLS_COUNT] ;
	
	bool showGUI = true;
	
	List<ControlsEnum> controlsOdder = new List<ControlsEnum>();	
		
	public int gapBtwButtons = 15;
	
	GUIStyle buttonOn = new GUIStyle();
	GUIStyle buttonOff = new GUIStyle();
	
	GUIStyle soundOn = new GUIStyle();
	GUIStyle soundOff = new GUIStyle();

	GUIStyle starOn = new GUIStyle();
	GUIStyle starOff = new GUIStyle();
	
	/// <summary>
	/// currIndex is the focus slot picked by the keyboard. maxIndex is how many slots exist; Start
	/// sets it to 3.
	/// </summary>
	int currIndex;
	int maxIndex;

	public bool forPhone;
	
	/// <summary>
	/// Set to 2 on screens wider than 1500 px and to 1 otherwise. It multiplies the title and
	/// sound-label font sizes for some languages.
	/// </summary>
	int fontamplifier;
	
	/// <summary>
	/// These inspector flags are consumed and cleared by ReadFromXML, CheckXMLUpdate and
	/// OnInitalizeAnim.
	/// </summary>
	public bool	updateFromXML = false;
	public bool updateXML = false;
	public bool initializeAnim = false;
	
	float lastGammaValue = 1;
	/// <summary>
	/// Brightness kept between 0 and 1 by the arrow-key handling. Update copies it to the
	/// application manager every frame.
	/// </summary>
	float gammaValue;
	
	TextAnchor option;
	
	/// <summary>
	/// Holds the realtime of the last OnEnable; the back button ignores clicks for 0.3 s after it.
	/// </summary>
	public float waitTime;
	
	/// <summary>
	/// Resets every control, passing its enum name, then assigns styles by matching each skin
	/// style's name. Controls with no match keep whatever style they had. Layout runs only when a
	/// skin exists.
	/// </summary>
	void Initialize()
	{
		
		
		for( int i = 0; i < controls.Length; i++ )
		{
			ControlsEnum control = (ControlsEnum)i;
			controls[i].OnReset( control.ToString() );			
		}
		
		showGUI = true;
		
		controlsOdder.Clear();
		
		if( gSkin != null )
		{
			for( int i = 0; i < gSkin.customStyles.Length; i++ )
			{
				GUIStyle style = gSkin.customStyles[i];
				
				// Of the three background styles, only the one for the current game mode applies.
				// In any other mode the background keeps its earlier style.
				if( style.name == "UI_BG" && ApplicationManager.appMng != null && ApplicationManager.appMng.currGameMode == GAME_MODE.DINO_FLIGHT )
				{
					controls[(int)ControlsEnum.BACKGROUND].style = style;
				}
				if( style.name == "UI_BG_DC" && ApplicationManager.appMng != null && ApplicationManager.appMng.currGameMode == GAME_MODE.DINO_CATCH )
				{
					controls[(int)ControlsEnum.BACKGROUND].style = style;
				}
				if( style.name == "UI_BG_CDR1" && ApplicationManager.appMng != null && ApplicationManager.appMng.currGameMode == GAME_MODE.DINO_ROAR )
				{
					controls[(int)ControlsEnum.BACKGROUND].style = style;
				}
				if( style.name == "Options_Overlay" )
				{
					controls[(int)ControlsEnum.BACKGROUND_OVERLAY].style = style;
				}
				if( style.name == "Font_Msg_Title" )
				{
					controls[(int)ControlsEnum.LABLE_TITLE].style = style;
				}	
				if( style.name == "motionControl_txt" )
				{
					controls[(int)ControlsEnum.LABLE_MOTION_CONTROL].style = style;
				}
				if( style.name == "roundButton_on" )
				{
					this.buttonOn = style;
				}
				if( style.name == "roundButton_off" )
				{
					this.buttonOff = style;
				}
				if( style.name == "Font_Msg_01" )
				{
					controls[(int)ControlsEnum.LABLE_SOUND].style = style;
				}
				if( style.name == "soundButton_on" )
				{
					this.soundOn = style;
				}
				if( style.name == "soundButton_off" )
				{
					this.soundOff = style;
				}		
				if( style.name == "rateGame_txt" )
				{
					controls[(int)ControlsEnum.LABLE_RATE_GAME].style = style;
				}
				if( style.name == "star_on" )
				{
					this.starOn = style;
				}
				if( style.name == "star_off" )
				{
					this.starOff = style;
				}
				// "Font_Msg_01" is matched twice, so the sound and gamma labels share one style.
				if( style.name == "Font_Msg_01" )
				{
					controls[(int)ControlsEnum.LABLE_GAMMA].style = style;
				}
				if( style.name == "Credits" )
				{
					controls[(int)ControlsEnum.BUTTON_CREDITS].style = style;
				}
				if( style.name == "Button_Back" )
				{
					controls[(int)ControlsEnum.BUTTON_BACK].style = style;
				}
				if( style.name == "Higga" )
				{
					controls[(int)ControlsEnum.CHARACTER_IMAGE].style = style;
				}
				if( style.name == "Img_Brightness_small" )
				{
					controls[(int)ControlsEnum.IMAGE_BRIGHTNESS].style = style;
				}
				// "Img_Brightness_small" likewise styles both IMAGE_BRIGHTNESS and IMAGE_LOW.
				if( style.name == "Img_Brightness_small" )
				{
					controls[(int)ControlsEnum.IMAGE_LOW].style = style;
				}

				if( style.name == "Img_Brightness_Big" )
				{
					controls[(int)ControlsEnum.IMAGE_HIGH].style = style;
				}
				if( style.name == "Img_Sound_Big" )
				{
					controls[(int)ControlsEnum.IMAGE_ON].style = style;
				}
				if( style.name == "Img_Sound_small" )
				{
					controls[(int)ControlsEnum.IMAGE_OFF].style = style;
				}
				if( style.name == "Button_FullScr_Max" )
				{
					controls[(int)ControlsEnum.FULL_SCREEN].style = style;
				}
				if( style.name == "Button_FullScr_Min" )
				{
					controls[(int)ControlsEnum.FULL_SCREEN_MIN].style = style;
				}
				
				
			}
		
			SetRectValues();
		}
		
	}
	
	/// <summary>
	/// Besides being Unity's editor reset hook, this runs from Awake so that Initialize finds no
	/// null controls. It also seeds the sound slider's ratio rect.
	/// </summary>
	void Reset()
	{
		for ( int i  =0; i < controls.Length; i++)
		{
			if ( controls[i] == null)
			{
				controls[i] = new ControlBase();
			}
		}
		
		 controls[(int)ControlsEnum.SLIDER_SOUND].rectRatio.x = 51.2f;
		 controls[(int)ControlsEnum.SLIDER_SOUND].rectRatio.y = 53.8f;
		 controls[(int)ControlsEnum.SLIDER_SOUND].rectRatio.width = 21.8f;
		 controls[(int)ControlsEnum.SLIDER_SOUND].rectRatio.height = 5;
	}
	
	/// <summary>
	/// First switches every control off ratio-based layout so the rects set here are the ones used.
	/// The background then fills the whole screen, and the other controls are placed through
	/// ControlBase's scaling helpers. The title and sound labels get their text from TextList.
	/// </summary>
	void SetRectValues()
	{
		for( int j = 0; j < controls.Length; j++ )
		{
			controls[j].useRation = false;
		}
		
		controls[(int)ControlsEnum.BACKGROUND].rect.x = 0;
		controls[(int)ControlsEnum.BACKGROUND].rect.y = 0;
		controls[(int)ControlsEnum.BACKGROUND].rect.width = Screen.width;
		controls[(int)ControlsEnum.BACKGROUND].rect.height = Screen.height;
		
		ControlBase.PropotinatemScale( ref controls[(int)ControlsEnum.LABLE_TITLE], 42.3f, 35.8f, 161f, 46 );
		TextList.GetString( AppStrings.OPTIONS, ref controls[(int)ControlsEnum.LABLE_TITLE].text );
		
		ControlBase.PropotinatemScale( ref controls[(int)ControlsEnum.LABLE_SOUND], 25, 48.5f, 79f, 24 );
		TextList.GetString( AppStrings.SOUND, ref controls[(int)ControlsEnum.LABLE_SOUND].text );
	
		ControlBase.PropotinatemScale( ref controls[(int)ControlsEnum.IMAGE_OFF], 37, 50 );
		ControlBase.PropotinatemScale( ref controls[(int)ControlsEnum.IMAGE_ON], 63, 50 );	
		
		ControlBase.PropotinatemScale( ref controls[(int)ControlsEnum.BACKGROUND_OVERLAY], 16.9f, 33);
		
		ControlBase.UniformScale( ref controls[(int)ControlsEnum.BUTTON_BACK], 19.9f, 58.5f );
		
		ControlBase.PropotinatemScale( ref controls[(int)ControlsEnum.CHARACTER_IMAGE], 67.6f,  42 );
	
	}
	
	void Awake()
	{
		// If a MainMenuGUI_02 sits on the same object, its skin is borrowed. Reset must run before
		// Initialize because Initialize calls into every slot.
		MainMenuGUI_02 gui = this.GetComponent<MainMenuGUI_02>();
		
		if ( gui != null)
		{
			this.gSkin = gui.gSkin;
		}
		
		
		Reset();
		Initialize();
	}
	void Start () 
	{
		
		// The skin comes from the static main menu if one exists, otherwise from the application
		// manager. Initialize runs again so that styles come from that skin.
		if(MainMenuGUI_02.mainMenu!=null)
			 gSkin = MainMenuGUI_02.mainMenu.gMainSkinFeb;
		else if (ApplicationManager.appMng!=null)
			 gSkin = ApplicationManager.appMng.gMainSkinFeb;
		
		if(Screen.width>1500)
			fontamplifier =2;
		else 
			fontamplifier =1;
		
		// On other platforms forPhone keeps its inspector value.
		if(Application.platform==RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
			forPhone =true;
		else if(Application.platform == RuntimePlatform.OSXWebPlayer || Application.platform == RuntimePlatform.WindowsWebPlayer)
			forPhone =false;
		
		
		Initialize();
		
		// Focus order is back = 0, brightness = 1, sound = 2, which makes maxIndex 3. Controls
		// with focusIndex -1 or less get the unfocused Update in CheckKeyboardFocusAndUpdate.
		int i = 0;
		controls[(int)ControlsEnum.BUTTON_BACK].focusIndex = i++;
		controls[(int)ControlsEnum.BUTTON_BACK].scaleAnimOnFocus = true;
		controls[(int)ControlsEnum.IMAGE_BRIGHTNESS].focusIndex = i++;
		controls[(int)ControlsEnum.IMAGE_BRIGHTNESS].scaleAnimOnFocus = true;
		controls[(int)ControlsEnum.PICTURE_SOUND].focusIndex = i++;
		controls[(int)ControlsEnum.PICTURE_SOUND].scaleAnimOnFocus = true;

		// Without a manager, gammaValue keeps its default of 0.
		if( ApplicationManager.appMng!=null )
			gammaValue =  ApplicationManager.appMng.brightness;
		
		maxIndex = i;
	}
	
	/// <summary>
	/// Loads the Resources text asset named after this class and walks its elements. Elements with
	/// attributes whose name parses as a ControlsEnum value are handed to that control. Enum.Parse
	/// throws on any other name; the error is logged and the element skipped. The flag is cleared
	/// even when no file is found.
	/// </summary>
	void ReadFromXML()
	{
		string className = this.GetType().ToString();
		
		TextAsset xmlFile = (TextAsset)Resources.Load(className, typeof(TextAsset));
		
		if( xmlFile != null )
		{
			Debug.Log(" reading " + className );
		
			System.IO.StringReader xmlStream = new StringReader( xmlFile.ToString() ); 
			XmlTextReader reader = new XmlTextReader( xmlStream );  
			// A null resolver stops the reader from fetching external resources.
			reader.XmlResolver = null;
			
			while( reader.Read() )
			{
				switch( reader.NodeType )
				{
				
					case XmlNodeType.Element: // The node is an element.
                
						Debug.Log( reader.Name + "  "+ reader.Value );
						
						if ( reader.HasAttributes )
						{
							ControlsEnum currControl = ControlsEnum.BACKGROUND;
						
							try
							{
								currControl = (ControlsEnum)Enum.Parse(typeof(ControlsEnum), reader.Name );
							
								controls[(int)currControl].ReadFromXML( ref reader );
								
							}
							catch( Exception e)
							{
								Debug.Log( e.Message );
							}
						
						}
				
						break;
				}
			
			
			}
		
		
		
			Debug.Log(" finished reading " + className );
		}
		
		updateFromXML = false;

	}

	/// <summary>
	/// Writes only when the file already exists under a path relative to the working directory. It
	/// overwrites the file with a root "Control" element holding one child per control in enum
	/// order, the same names ReadFromXML parses. The flag is cleared either way.
	/// </summary>
	void CheckXMLUpdate()
	{
		if ( updateXML)
		{	
			
			string path = ".\\Assets\\Resources\\";

			string fileName = this.GetType().ToString()+ ".xml";
			
			if ( File.Exists(path+fileName) )
			{
				XmlTextWriter writer = new XmlTextWriter(path+fileName, null);
				writer.Formatting = Formatting.Indented;
			
				writer.WriteStartDocument();
				writer.WriteStartElement( "Control" );
			
				for ( int index  = 0 ; index < controls.Length; index++ )
				{
					writer.WriteStartElement( ((ControlsEnum)index).ToString() );
					controls[index].WriteToXML( ref writer );
					writer.WriteEndElement();
				}
			
				writer.WriteEndElement();
				writer.WriteEndDocument();
				writer.Close();
				
				Debug.Log( fileName + " updated" );
			}
			else
			{
				Debug.Log( fileName + " notFound" );
			}
			
			updateXML = false;
				
		}
	}
	
	void OnInitalizeAnim()
	{
		for( int i = 0; i < controls.Length; i++ )
		{
			controls[i].OnInitializeAnim();
		}
		
		initializeAnim = false;
	}
	
	void CheckKeyboardFocusAndUpdate()
	{
		// Focus wraps at both ends: with maxIndex 3, Tab from 2 goes to 0 and Left from 0 goes to
		// 2.
		if ( (Input.GetKeyDown(KeyCode.Tab) || Input.GetKeyDown(KeyCode.RightArrow) ) )
		{
			currIndex++;
			if ( currIndex >= maxIndex )
			{
				currIndex = 0;
			}
				
		}
		else if ( Input.GetKeyDown(KeyCode.LeftArrow) )
		{
			currIndex--;
			if( currIndex < 0 )
			{
				currIndex = maxIndex - 1;
			}
		}

		
		if ( controls != null)
		{
			for( int i  = 0; i < controls.Length; i++ )
			{
				if ( controls[i].focusIndex > -1 )
				{
					controls[i].Update( currIndex, true );
				
				}
				else
				{
					controls[i].Update();
					
				}
				
			}
			
		}
		
		// Runs after every control has updated for this frame.
		ControlBase.UpdateSelectedControl();
		
		if( updateFromXML)
		{
			ReadFromXML();
		}
		
		CheckXMLUpdate();
		
		
	}
	
	
	void Update()
	{
		if( base.enabled )
		{
			CheckKeyboardFocusAndUpdate();
		}
		
		if( initializeAnim )
		{
			OnInitalizeAnim();
		}
		
		// GetKey repeats while the key is held, so each frame adds or subtracts 0.005. Going from
		// 0 to 1 takes 200 frames, about 3.3 s at 60 fps. Because of the else, Up wins when both
		// keys are held.
		if ( Input.GetKey( KeyCode.UpArrow ) )
		{
			if (currIndex == controls[(int)ControlsEnum.IMAGE_BRIGHTNESS].focusIndex )
			{
				gammaValue +=0.005f;
				if(gammaValue>1)
					gammaValue = 1;
			}
			if( currIndex == controls[(int)ControlsEnum.PICTURE_SOUND].focusIndex && ApplicationManager.appMng!=null)
				{
				ApplicationManager.appMng.soundVolume += 0.005f;
					if(ApplicationManager.appMng.soundVolume>1)
						ApplicationManager.appMng.soundVolume = 1;
				}
		}
		else if ( Input.GetKey( KeyCode.DownArrow ) )
		{
			if (currIndex == controls[(int)ControlsEnum.IMAGE_BRIGHTNESS].focusIndex )
			{
				gammaValue -=0.005f;
				if(gammaValue<0)
					gammaValue = 0;
			}
			if( currIndex == controls[(int)ControlsEnum.PICTURE_SOUND].focusIndex && ApplicationManager.appMng!=null)
			{
				ApplicationManager.appMng.soundVolume -= 0.005f;
					if(ApplicationManager.appMng.soundVolume<0)
						ApplicationManager.appMng.soundVolume = 0;
				}	
		}
		
		// This overwrites the manager's brightness every frame with the local value.
		if( ApplicationManager.appMng != null)
		{
			ApplicationManager.appMng.brightness = gammaValue;
		}
	}
	
	void ButtonPressed( ControlsEnum button )
	{
		
	}
	
	/// <summary>
	/// Draw order sets layering: background, overlay, labels and images, slider, buttons, and the
	/// darkening texture last so it covers everything.
	/// </summary>
	void OnGUI()
	{
		if( !showGUI )
		{
			return;
		}
		
		if( gSkin != null)
		{
			GUI.skin = gSkin;
		}
		
		GUI.Box( controls[(int)ControlsEnum.BACKGROUND].rect, string.Empty, controls[(int)ControlsEnum.BACKGROUND].style );
		GUI.Box( controls[(int)ControlsEnum.BACKGROUND_OVERLAY].rect, string.Empty, controls[(int)ControlsEnum.BACKGROUND_OVERLAY].style );
		
		controls[(int)ControlsEnum.LABLE_TITLE].style.alignment = TextAnchor.MiddleCenter;
		controls[(int)ControlsEnum.LABLE_TITLE].style.alignment = TextAnchor.MiddleCenter;
		GUI.Label( controls[(int)ControlsEnum.LABLE_TITLE].rect, controls[(int)ControlsEnum.LABLE_TITLE].text, controls[(int)ControlsEnum.LABLE_TITLE].style );
		
		
		// Language codes 1 and 17 get the localised fonts, and 36 gets the fonts named Thai. Sizes
		// are 35 and 50 times fontamplifier, for example 70 and 100 on wide screens. The else
		// branch swaps fonts only and leaves fontSize as it was.
		if(LanguageSelection.getlanguage()==1 || LanguageSelection.getlanguage()==17)
		{	
			
			controls[(int)ControlsEnum.LABLE_SOUND].style.font = fonttest.localised_fontmedium;
			controls[(int)ControlsEnum.LABLE_SOUND].style.fontSize  =35 * fontamplifier;
			controls[(int)ControlsEnum.LABLE_TITLE].style.fontSize  = 50 *fontamplifier;	
			controls[(int)ControlsEnum.LABLE_TITLE].style.font = fonttest.localised_fontlarge;
			
		}
		else if( LanguageSelection.getlanguage() == 36 )
		{
			controls[(int)ControlsEnum.LABLE_SOUND].style.font = fonttest.Thai_MedFont;
			controls[(int)ControlsEnum.LABLE_TITLE].style.font = fonttest.Thai_Largefont;
			controls[(int)ControlsEnum.LABLE_TITLE].style.fontSize  =50 *fontamplifier;
			controls[(int)ControlsEnum.LABLE_SOUND].style.fontSize  =35 * fontamplifier;
		}
		else
		{
			controls[(int)ControlsEnum.LABLE_SOUND].style.font = fonttest.fontmedium;
			controls[(int)ControlsEnum.LABLE_TITLE].style.font = fonttest.fontlarge;	
		}
		
		GUI.Box( controls[(int)ControlsEnum.LABLE_SOUND].rect, controls[(int)ControlsEnum.LABLE_SOUND].text, controls[(int)ControlsEnum.LABLE_SOUND].style );
		
		GUI.Box( controls[(int)ControlsEnum.IMAGE_ON].rect, string.Empty, controls[(int)ControlsEnum.IMAGE_ON].style  );
		GUI.Box( controls[(int)ControlsEnum.IMAGE_OFF].rect,  string.Empty, controls[(int)ControlsEnum.IMAGE_OFF].style  );
		
		if ( ApplicationManager.appMng != null )
		{
			if( ApplicationManager.appMng.soundOn == true )
			{
				controls[(int)ControlsEnum.PICTURE_SOUND].style = soundOn;
			}
			else
			{
				controls[(int)ControlsEnum.PICTURE_SOUND].style = soundOff;
			}
			// The listener is paused whenever sound is off. The slider rewrites the volume on each
			// GUI event, and the listener's volume follows it.
			AudioListener.pause = !ApplicationManager.appMng.soundOn;
			ApplicationManager.appMng.soundVolume = GUI.HorizontalSlider( controls[(int)ControlsEnum.SLIDER_SOUND].rect, ApplicationManager.appMng.soundVolume, 0, 1.0f );
			AudioListener.volume = ApplicationManager.appMng.soundVolume;
		}
		
		// A click counts only if it comes more than 0.3 s after OnEnable. It then plays a click
		// through whichever menu exists and reports BACK to the delegate.
		if( controls[(int)ControlsEnum.BUTTON_BACK].DisplayButtonStyle() && waitTime + 0.3f < Time.realtimeSinceStartup )
		{
			if(MainMenuGUI_02.mainMenu!=null)
				MainMenuGUI_02.mainMenu.PlayButtonClick( MainMenuGUI_02.ButtonSoundType.ButtonSound_Click );
			else if ( HomePageScr.homePage !=null )
				HomePageScr.homePage.PlayButtonClick( HomePageScr.ButtonSoundType.ButtonSound_Click );
			
			if( jobDoneDel != null )
			{
				jobDoneDel( this, GUI_RESULT.BACK );
			}
		}
		
		GUI.Box( controls[(int)ControlsEnum.CHARACTER_IMAGE].rect, string.Empty,  controls[(int)ControlsEnum.CHARACTER_IMAGE].style );

		if ( ApplicationManager.appMng != null && ApplicationManager.appMng.showFullScreenButton)
		{
			// Only one button is shown at a time, chosen by the current full-screen state; both
			// call the same toggle.
			if( !Screen.fullScreen )
			{
				if ( controls[(int)ControlsEnum.FULL_SCREEN].DisplayButtonStyle() )
				{
					if ( ApplicationManager.appMng != null )
					{
						ApplicationManager.appMng.ToggleFullScreen();
					}
				}
			}
			else
			{
				if ( controls[(int)ControlsEnum.FULL_SCREEN_MIN].DisplayButtonStyle() )
				{
					if ( ApplicationManager.appMng != null )
					{
						ApplicationManager.appMng.ToggleFullScreen();
					}
				}
			}
		}
		
		if ( ApplicationManager.appMng != null && ApplicationManager.appMng.blackTexture != null )
		{
			// Alpha is 1 - brightness: brightness 0.7 draws black at alpha 0.3, and brightness 1
			// leaves the screen unchanged.
			GUI.color = new Color( 0, 0, 0, (1-ApplicationManager.appMng.brightness) );
			GUI.DrawTexture( new Rect( 0, 0, Screen.width, Screen.height ), ApplicationManager.appMng.blackTexture );
		}
		
	}
	
	
 	public void OnEnable()
	{
		this.enabled = true;
		// Marks the start of the back button's 0.3 s ignore window.
		waitTime = Time.realtimeSinceStartup;
	}
	
	
			
			
		
}
