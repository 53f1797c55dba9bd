/*
 * Shows one timed, growing text message near the middle of the screen. displayMessage copies a
 * message's sizes, duration and text and switches display on. Each OnGUI then counts the time down
 * on repaint events, grows the font by one per repaint up to endFntSize, and draws with the GO
 * control's style. Initialize runs from Awake, Start and every drawn OnGUI; it takes the skin from
 * MainMenuGUI_02, or else from ApplicationManager, and resets each control under its enum name.
 */
using System.Xml.Serialization;

using UnityEngine;

public class MessageProperties
{
	public int startFntSize;
	public int endFntSize;
	public float displayTime;
	public Rect displayRect;
	public string msg;
	
	public float startXPercet=0.45f;
	public float endXPercent=0.25f;
	
	
	public MessageProperties()
	{
		startFntSize = 1;
		endFntSize = 1;
		displayTime = 5.0f;
		displayRect.x = Screen.width / 2.0f;
		displayRect.x += 40;
		displayRect.y = Screen.height / 2.0f;
		displayRect.width = 100;
		displayRect.height = 100;
		msg = string.Empty;		
	}
}
public class TextDisplay : MonoBehaviour 
{	
	public GUISkin gSkin;
	int fontamplifier;
	// All controls that need to be displayed for Text messages.
	enum ControlsEnum
	{
		BACKGROUND,
		GO,
		LAP_2,
		Final_Lap,
		You_Win,
		Race_Completed,
		Game_Over,
		
		CONTROLS_COUNT
	};
	
	private MessageProperties currMsgProperties = new MessageProperties();
	
	// Array of controls that never get destroyed.
	public ControlBase[] controls = new ControlBase[(int)ControlsEnum.CONTROLS_COUNT];
	bool showMessage = false;
	
	int fntSize = 1;
	// Use this for initialization
	
	public void Start () 
	{
		// Widths above 2 give a multiplier of 2, which doubles the fixed 40-point size used for
		// the special-language fonts.
		if(Screen.width>2)
		{
			fontamplifier = 2;
		}
		else
		{
			fontamplifier = 1;
		}
		Initialize();
	
	}
	void Awake () 
	{
		gSkin = null;
		
		for( int i = 0; i < controls.Length; i++ )
		{
			// Every slot of controls must already hold an object here, or this line throws.
			controls[i].enable = true;
		}
		Initialize();

	}
	public bool isWorkDone()
	{
		return true;
	}
	// Load the skin styles and reset all the controls
	void Initialize()
	{
		if( MainMenuGUI_02.mainMenu != null)
			gSkin = MainMenuGUI_02.mainMenu.gMainSkinFeb;
		else if(ApplicationManager.appMng != null)
			gSkin = ApplicationManager.appMng.gMainSkinFeb;
		
		if(gSkin != null)
		{
			
			for( int i = 0 ; i < gSkin.customStyles.Length ; i++ )
			{
				GUIStyle style = gSkin.customStyles[i];
				// All five checks match the same name, so GO, LAP_2, Final_Lap, You_Win and
				// Game_Over share one style.
				if(style.name == "Font_TextDisplay" )
				{
					controls[(int)ControlsEnum.GO].style = style;
				}
				if(style.name == "Font_TextDisplay" )
				{
					controls[(int)ControlsEnum.LAP_2].style = style;
				}
				if(style.name == "Font_TextDisplay" )
				{
					controls[(int)ControlsEnum.Final_Lap].style = style;
				}
				if(style.name == "Font_TextDisplay" )
				{
					controls[(int)ControlsEnum.You_Win].style = style;
				}
				if(style.name == "Font_TextDisplay" )
				{
					controls[(int)ControlsEnum.Game_Over].style = style;
				}
			}
		}
		
		for( int i = 0; i < controls.Length; i++ )
		{
			ControlsEnum id = (ControlsEnum)i;
			controls[i].OnReset(id.ToString());
		}

	}
	
	/// <summary>
	/// displayRect is not copied, and a call while a message is showing replaces that message and
	/// restarts the growth.
	/// </summary>
	public void displayMessage(MessageProperties props)
	{
		currMsgProperties.startFntSize = props.startFntSize;
		currMsgProperties.endFntSize = props.endFntSize;
		currMsgProperties.displayTime = props.displayTime;
		currMsgProperties.msg = props.msg;
		showMessage = true;
		fntSize = currMsgProperties.startFntSize;
	}
	public void OnGUI()
	{
		// While the game is paused, neither the countdown nor the drawing runs, so the message
		// keeps its remaining time.
		if( Time.timeScale == 0 )
		{
			return;
		}
		if( showMessage == true )
		{
			if( Event.current.type == EventType.Repaint )
				currMsgProperties.displayTime -= Time.deltaTime;
			// The message is still drawn on the call where its time runs out, and stops from the
			// next one.
			if( currMsgProperties.displayTime <= 0 )
			{
				currMsgProperties.displayTime = 0;
				showMessage = false;
			}
		}
		else
		{
			return;
		}
		
		Initialize();
		GUIStyle tmp = new GUIStyle(controls[(int)ControlsEnum.GO].style);
		tmp.fontSize = fntSize;
		
		// The size is applied before this increment, so with start 10 and end 40, fntSize reaches
		// 40 after 30 repaints.
		if( Event.current.type == EventType.Repaint )
			fntSize++;
		
		if(fntSize >= currMsgProperties.endFntSize )
		{
			fntSize = currMsgProperties.endFntSize;
		}
		
		currMsgProperties.displayRect.x = (Screen.width/2.0f)  - 50;
		currMsgProperties.displayRect.y = (Screen.height/2.0f) ;
		
		
		// For language codes 1, 17 and 36, a fixed 40 × fontamplifier size replaces the growing
		// size.
		if(LanguageSelection.getlanguage()==1 || LanguageSelection.getlanguage()==17)
		{
			tmp.font=fonttest.localised_fontlarge;
			tmp.fontSize=40*fontamplifier;
		}
		else if(LanguageSelection.getlanguage()==36)
		{
			tmp.font=fonttest.Thai_Largefont;
			tmp.fontSize=40*fontamplifier;
		}
		else
		{
			tmp.font=fonttest.fontlarge;
		}
			
		GUI.Label( currMsgProperties.displayRect, currMsgProperties.msg, tmp );
	}
}
