/*
 * Drives a stage-selection screen drawn with Unity's immediate-mode GUI, showing up to three
 * tracks from the current player profile with their lock state, stars, best time and high score.
 * Awake and Start both run Initialize, which binds styles from the skin to an array of ControlBase
 * entries indexed by ControlsEnum and lays them out through setRectData. Start also turns each
 * track's best score into a 0–3 medal count. Each frame Update moves keyboard focus and handles
 * editor XML load and save requests, while OnGUI draws the controls, records the clicked track
 * and, on Start, stores the chosen race in the profile and reports SUCCESS through jobDoneDel.
 */
using UnityEngine;
using System.IO;
using System.Xml;
using System;

/// <summary>
/// Track selection_DF.
/// </summary>
[ExecuteInEditMode]
public class TrackSelection_DF : childGUIBase
{
	/// <summary>
	/// Each value is both an index into controls and, via ToString, the element name used by
	/// ReadFromXML and CheckXMLUpdate and the name passed to OnReset, so renaming or reordering
	/// entries changes which saved data a control gets. CONTROLS_COUNT must stay last because it
	/// sizes the array (22 controls).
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

	public GUISkin			gSkin;			//Skin containing the base settings of all the buttons and text boxes used
	/// <summary>
	/// Starts on the first track image's focus index (1) once Initialize finishes; Tab or Right
	/// steps forward and Left steps back, wrapping within 0..maxIndex-1.
	/// </summary>
	int						currIndex;		//For highlighting the selected value CurrentIndex-Used for Keyboard BUTTON_TRACK
	int						maxIndex;		//For highlighting the selected value MaxIndex-Used for Keyboard BUTTON_TRACK
	/// <summary>
	/// Left at 0 in the Inspector so Initialize fills it from the profile's track count; any
	/// non-zero value skips the profile read, which leaves gp and currTrack unset.
	/// </summary>
	public int				noOfTracks;		//#No of tracks to be displayed and hence the rows to be inserted
	
	float					offset;			//Offset used to line up the items in the menu
	int						fontamplifier;	//so that in case of marathi, font size appears to be a little larger for good visiual appearnce

	public bool 			updateFromXML;	//Game Editior MAJOR BOOLEAN VARIABLE which tells it to load as per the XML file
	public bool				updateXML;		//Game editor MAJOR BOOLEAN VARIABLE which tells it to save all data to the XML file

	/// <summary>
	/// Track the player has picked; starts from the profile's current track, changes when an
	/// unlocked track image is clicked, and is matched against gp.tracks when Start is pressed.
	/// </summary>
	private TRACK			currTrack;
	public int				startIndex;
	
	/// <summary>
	/// Game progress taken from PlayerProfile.profile.currGame; Start reads its tracks without a
	/// null check, and OnGUI reads them only when it is set.
	/// </summary>
	GameProgress			gp;
	
	/// <summary>
	/// These six rects hold the base positions of the per-track detail labels and star images,
	/// because OnGUI moves those controls right for each track and must put them back after the
	/// loop.
	/// </summary>
	Rect					temp;			//Temp Rect to handle cordinates of labels in case of changing language View Data function
	Rect					temp1;
	Rect					temp2;
	Rect					temp3;
	Rect					temp4;
	Rect					temp5;
	
	/// <summary>
	/// One entry per ControlsEnum value; Reset fills any null slot so every later loop can call
	/// members on each entry.
	/// </summary>
	public ControlBase[]	controls		= new ControlBase[(int)ControlsEnum.CONTROLS_COUNT];
	public ControlBase		testBackground	= new ControlBase();

	//Below code is for computing the nos. in ratio.. its a messy code and wud need to be formatted properly
	public float trackImgXPos		= 27.27f;
	public float trackNameXPos		= 27.27f;
	
	public	float bestTimeXPos		= 27.27f;
	public float bestTimeXPosVal	= 27.27f;
	
	public float highScoreXPos		= 27.27f;
	public float highScoreXPosVal	= 27.27f;

	public float starBG_XPos		= 30;
	public float star_XPos			= 29.7f;
	public float	starsGap		= .5f;

	private float trackImgWidth	= 19.05f;
	/// <summary>
	/// 96/16 = 6.0, so each track column sits 19.05 + 6 = 25.05 units to the right of the previous
	/// one.
	/// </summary>
	public float gapBetweenTrackImgs= 96.0f/16;
	public  float trackXStart = 20f;

	private bool	showGUI		= true;

	/// <summary>
	/// Set to the real time in OnEnable; Back, Start and locked track buttons ignore clicks until
	/// 0.3 seconds after that moment.
	/// </summary>
	public float waitTime	= 0; //this is a temporary variable to give a slight delay before changing screens

	private string minutsStr = "mins";
	private string pointsStr = "Points";

	/// <summary>
	/// Normal, selected and locked image styles per track position; they start with length 3 and
	/// Initialize replaces them with arrays of noOfTracks entries when slot 0 is still empty.
	/// </summary>
	private GUIStyle[] tracks			= new GUIStyle[3];//Used to store all track nos. in different Gui Styles
	private GUIStyle[] tracksSelected	= new GUIStyle[3];
	private GUIStyle[] tracksLocked		= new GUIStyle[3];
	public int showAmount = 3;
	public int dinoCount = 3;
	/// <summary>
	/// Initialize this GUI.
	/// </summary>
	void Initialize()
	{
	    // Only the first run with a profile reads progress data, so the second Initialize call
	    // from Start keeps the track count and currTrack set in Awake.
	    if( noOfTracks == 0 && PlayerProfile.profile != null )
		{
			gp = PlayerProfile.profile.currGame;	
			if( PlayerProfile.profile.currTrack != null )
				currTrack = PlayerProfile.profile.currTrack.track;

			noOfTracks = gp.tracks.Count;
			controls[(int)ControlsEnum.LABLE_TRACK_NAME].rectRatio.x = trackImgXPos;
			controls[(int)ControlsEnum.BUTTON_TRACK_IMAGE].rectRatio.x = trackImgXPos;
			controls[(int)ControlsEnum.LABLE_TRACK_DISCRIPTION].rectRatio.x = trackImgXPos;
		}

		// A null slot 0 means the array has never been filled; later calls find a style there and
		// keep the array, so styles bound from the skin survive re-initialization.
		if( tracks[0] == null ) //setting up the skins #New
		{
			tracks = new GUIStyle[noOfTracks];
			for ( int i = 0; i < tracks.Length; i++ )
			{
				tracks[i] = new GUIStyle();
			}

		}
		if( tracksSelected[0] == null )
		{
			tracksSelected = new GUIStyle[noOfTracks];
			for ( int i = 0; i < tracks.Length; i++ )
			{
				tracksSelected[i] = new GUIStyle();
			} 
		}		
		if( tracksLocked[0] == null )
		{
			tracksLocked = new GUIStyle[noOfTracks];
			for ( int i = 0; i < tracksLocked.Length; i++ )
			{
				tracksLocked[i] = new GUIStyle();
			} 
		}

		// Every control is reset with its enum name and has useRation cleared before styles and
		// rects are applied, so a repeated Initialize rebuilds from the same starting point.
		for ( int i = 0; i < controls.Length; i++ )//reseting Control char width heights etc
		{
			ControlsEnum cEnum = (ControlsEnum)i;
			controls[i].OnReset( cEnum.ToString() );
			controls[i].useRation = false;
		}
		
		//Setting up the Controls
		if( ( gSkin != null ) ) //	Added a GUISkin as we cn use add a custom style
		{
			// Each custom style is matched by exact name; one style can feed several controls,
			// such as Font_Track_No for all three track name labels, and image styles are stored
			// only when the array has room for that track position.
			for (int s = 0; s < gSkin.customStyles.Length; s++) //going thru all the defined GUIStyles in the skin
			{
				GUIStyle currStyle = gSkin.customStyles[s];
				if( currStyle.name == "UI_BG" )
					controls[ (int)ControlsEnum.BACKGROUND ].style = currStyle ;				
				
				if( currStyle.name == "StageSelection_Overlay" )
					controls[ (int)ControlsEnum.BACKGROUND_OVERLAY ].style = currStyle ;
				
				
				if( currStyle.name == "Font_Stage_Select" )
					controls[ (int)ControlsEnum.LABLE_TITLE ].style = currStyle ;
				
				// The same GUIStyle object is assigned to all three name labels, so a font or size
				// change made through one label in OnGUI applies to all three.
				if( currStyle.name == "Font_Track_No" )//font for Track No
					controls[ (int)ControlsEnum.LABLE_TRACK_NAME ].style = currStyle ;
				
				if( currStyle.name == "Font_Track_No" )//font for Track No
					controls[ (int)ControlsEnum.LABLE_TRACK_NAME_2 ].style = currStyle ;
				
				if( currStyle.name == "Font_Track_No" )
					controls[ (int)ControlsEnum.LABLE_TRACK_NAME_3 ].style = currStyle ;
				
				
				if( currStyle.name == "Img_Level01" && tracks.Length > 0  )//Track Img 1
					controls[ (int)ControlsEnum.BUTTON_TRACK_IMAGE ].style = currStyle ;
				
				if( currStyle.name == "Img_Level02" && tracks.Length > 1 )//Track Img 2
					controls[ (int)ControlsEnum.BUTTON_TRACK_IMAGE_2 ].style = currStyle ;
				
				if( currStyle.name == "Img_Level03"  && tracks.Length > 2 )//Track Img 3
					controls[ (int)ControlsEnum.BUTTON_TRACK_IMAGE_3 ].style = currStyle ;
				
				
				if (currStyle.name == "Img_Level01" && tracks.Length > 0  ) //Level wise  Img's
					tracks[0] = currStyle;
				
				if (currStyle.name == "Img_Level02" && tracks.Length > 1  )
					tracks[1] = currStyle;
				
				if (currStyle.name == "Img_Level03" && tracks.Length > 2  ) 
					tracks[2] = currStyle;
				
				
				if (currStyle.name == "Img_Level01_Select" && tracksSelected.Length > 0  )
					tracksSelected[0] = currStyle;
				
				if (currStyle.name == "Img_Level02_Select" && tracksSelected.Length > 1 )
					tracksSelected[1] = currStyle;
				
				if (currStyle.name == "Img_Level03_Select"  && tracksSelected.Length > 2)
					tracksSelected[2] = currStyle;
				
				
				if (currStyle.name == "Img_Level01_Locked" && tracksLocked.Length > 0  )
					tracksLocked[0] = currStyle;
				
				if (currStyle.name == "Img_Level02_Locked" && tracksLocked.Length > 1 )
					tracksLocked[1] = currStyle;
				
				if (currStyle.name == "Img_Level03_Locked"  && tracksLocked.Length > 2)
					tracksLocked[2] = currStyle;
				
				
				
				// Description and high-score labels share Font_ScoreTitle, and the two value
				// labels share Font_ScoreVal, so the alignment set on one in setRectData also
				// holds for its partner.
				if( currStyle.name == "Font_ScoreTitle" )//Label Track Detail
					controls[ (int)ControlsEnum.LABLE_TRACK_DISCRIPTION ].style = currStyle ;
				
				if( currStyle.name == "Font_ScoreTitle" )//Label Track Detail - High Score
					controls[ (int)ControlsEnum.LABLE_TRACK_HI_SCORE ].style = currStyle ;


				if (currStyle.name == "Font_ScoreVal" )//Label Track Detail
					controls[ (int)ControlsEnum.LABLE_BEST_TIME_VAL ].style = currStyle ;
				
				if (currStyle.name == "Font_ScoreVal" )//Label Track Detail - High Score
					controls[ (int)ControlsEnum.LABLE_HI_SCORE_VAL ].style = currStyle ;
				

				if( currStyle.name == "Button_Back" )//Back
					controls[ (int)ControlsEnum.BUTTON_BACK ].style = currStyle ;
				if( currStyle.name == "Button_Done" )//Done
					controls[ (int)ControlsEnum.BUTTON_START ].style = currStyle ;
				
				
				if( currStyle.name == "Button_FullScr_Max" )
					controls[ (int)ControlsEnum.FULL_SCREEN ].style = currStyle ;
				if( currStyle.name == "Button_FullScr_Min" )
					controls[ (int)ControlsEnum.FULL_SCREEN_MIN ].style = currStyle ;

				if( currStyle.name == "Img_Stage_Star_PlaceHolder_DF" )
					controls[ (int)ControlsEnum.IMAGE_STARS_BG ].style = currStyle ;

				if( currStyle.name == "Img_Stage_Star" )
					controls[ (int)ControlsEnum.IMAGE_STAR ].style = currStyle ;
			}		
			
			//Setting Data to the controls taken from the skains
			setRectData();
		}	
		
			// Focus order is Back (0), the three track images (1–3), then Start (4); c ends at 5,
			// which becomes maxIndex. Controls not listed here keep whatever focusIndex OnReset
			// gave them.
			int c = 0;
			controls[ (int)ControlsEnum.BUTTON_BACK		   ].focusIndex = c++;
			controls[ (int)ControlsEnum.BUTTON_TRACK_IMAGE ].focusIndex = c++;
			controls[ (int)ControlsEnum.BUTTON_TRACK_IMAGE_2 ].focusIndex = c++;
			controls[ (int)ControlsEnum.BUTTON_TRACK_IMAGE_3 ].focusIndex = c++;
			controls[ (int)ControlsEnum.BUTTON_START       ].focusIndex = c++;

		controls[ (int)ControlsEnum.BUTTON_BACK		   ].scaleAnimOnFocus = true;

			maxIndex = c;
			// Focus starts on the first track image (index 1), not on Back.
			currIndex = controls[ (int)ControlsEnum.BUTTON_TRACK_IMAGE ].focusIndex;
			showGUI = true;
	}


	/// <summary>
	/// Reset this instance.
	/// </summary>
	void Reset()
	{
		// Fills empty slots so Initialize, layout and drawing can index any control; called first
		// in Awake and also invoked by Unity when the component is reset in the editor.
		for ( int i = 0; i < controls.Length; i++ )
		{
			if( controls[i] == null )
				controls[i] = new ControlBase();
		}
	}	

	/// <summary>
	/// Setting up the Rect data using the skin data values
	/// </summary>
	void setRectData()
	{
		//Background
		controls[ (int)ControlsEnum.BACKGROUND ].rect.x			= 0;
		// The background is sized in pixels to the whole screen at the time of the call, unlike
		// the other controls, which go through the ControlBase scaling helpers.
		controls[ (int)ControlsEnum.BACKGROUND ].rect.y			= 0;
		controls[ (int)ControlsEnum.BACKGROUND ].rect.width		= Screen.width;
		controls[ (int)ControlsEnum.BACKGROUND ].rect.height	= Screen.height;
		
		ControlBase.PropotinatemScale(ref( controls[ (int)ControlsEnum.BACKGROUND_OVERLAY	] ) , 10.6f,11.8f );

		ControlBase.PropotinatemScale(ref( controls[ (int)ControlsEnum.LABLE_TITLE		] )		 , 35.6f,17.3f, 320,38.5f);
		ControlBase.PropotinatemScale(ref( controls[ (int)ControlsEnum.LABLE_TRACK_NAME	] )		 , 22.4f,23.2f, 7.5f,25.0f );
		ControlBase.PropotinatemScale(ref( controls[ (int)ControlsEnum.LABLE_TRACK_NAME_2	] )	 , 43.4f,23.3f, 7.5f,25.0f );
		ControlBase.PropotinatemScale(ref( controls[ (int)ControlsEnum.LABLE_TRACK_NAME_3	] )	 , 66.6f,23.3f, 7.5f,25.0f );
		
		
		// Localized text is written straight into each control's text field; because this runs on
		// every Initialize with a skin, a later call picks up the current language's strings.
		TextList.GetString(AppStrings.STAGE_SELECTION	, ref controls[ (int)ControlsEnum.LABLE_TITLE	 ].text );
		TextList.GetString(AppStrings.STAGE1			, ref controls[ (int)ControlsEnum.LABLE_TRACK_NAME	 ].text );
		TextList.GetString(AppStrings.STAGE2			, ref controls[ (int)ControlsEnum.LABLE_TRACK_NAME_2 ].text );
		TextList.GetString(AppStrings.STAGE3			, ref controls[ (int)ControlsEnum.LABLE_TRACK_NAME_3 ].text );

		ControlBase.UniformScale( ref( controls[ (int)ControlsEnum.BUTTON_BACK ] ) , 15.8f, 78.4f );
		ControlBase.UniformScale( ref( controls[ (int)ControlsEnum.BUTTON_START ] ), 78.0f, 78.6f );
		
		ControlBase.UniformScale( ref( controls[ (int)ControlsEnum.BUTTON_TRACK_IMAGE ] ) , 18.2f	, 29.2f );
		ControlBase.UniformScale( ref( controls[ (int)ControlsEnum.BUTTON_TRACK_IMAGE_2 ] ) , 41.1f, 29.2f );
		ControlBase.UniformScale( ref( controls[ (int)ControlsEnum.BUTTON_TRACK_IMAGE_3 ] ), 63.7f, 29.2f );
				
		
		ControlBase.PropotinatemScale(ref( controls[ (int)ControlsEnum.LABLE_TRACK_DISCRIPTION	] ), 23.0f,64.0f,82,17 );
		TextList.GetString(AppStrings.TOTAL_TIME_GAINED	, ref controls[ (int)ControlsEnum.LABLE_TRACK_DISCRIPTION ].text );
		// Alignment is set on the style object itself, so it also affects every other control
		// sharing that skin style.
		controls[ (int)ControlsEnum.LABLE_TRACK_DISCRIPTION ].style.alignment = TextAnchor.MiddleCenter;

		ControlBase.PropotinatemScale(ref( controls[ (int)ControlsEnum.LABLE_BEST_TIME_VAL	] ),
		                              22.0f, 67.75f ,105,21 );
		// The value label's text is only the unit word; OnGUI prepends the formatted time to it,
		// giving for example "02:05 mins".
		TextList.GetString(AppStrings.MINUTES	, ref controls[ (int)ControlsEnum.LABLE_BEST_TIME_VAL ].text );
		controls[ (int)ControlsEnum.LABLE_BEST_TIME_VAL ].style.alignment = TextAnchor.MiddleCenter;
		
		ControlBase.PropotinatemScale(ref( controls[ (int)ControlsEnum.LABLE_TRACK_HI_SCORE	] ), 23.0f,72.5f,85,17 );
		TextList.GetString(AppStrings.HIGH_SCORE	, ref controls[ (int)ControlsEnum.LABLE_TRACK_HI_SCORE ].text );
		controls[ (int)ControlsEnum.LABLE_TRACK_HI_SCORE ].style.alignment = TextAnchor.MiddleCenter;

		ControlBase.PropotinatemScale(ref( controls[ (int)ControlsEnum.LABLE_HI_SCORE_VAL	] ),
		                              21.5f, 75.7f ,113,27 );
		// As with the time label, OnGUI puts the score in front of this unit text.
		TextList.GetString(AppStrings.POINTS	, ref controls[ (int)ControlsEnum.LABLE_HI_SCORE_VAL ].text );
		controls[ (int)ControlsEnum.LABLE_HI_SCORE_VAL ].style.alignment = TextAnchor.MiddleCenter;
		
		ControlBase.UniformScale( ref( controls[ (int)ControlsEnum.IMAGE_STARS_BG ] ) , 22.5f, 57.7f );
		// Stars and their placeholders are placed at the same point so earned stars draw over the
		// empty slots; OnGUI steps both right by 3% of screen width per star.
		ControlBase.UniformScale( ref( controls[ (int)ControlsEnum.IMAGE_STAR ] ) , 22.5f, 57.7f );
	}

	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake()
	{
		// Reset must come first so Initialize never meets a null control; Start runs Initialize
		// again once the shared skin is known.
		Reset();
		Initialize();
	}

	/// <summary>
	/// Reads the control data from the XML resource named after this class
	/// </summary>
	void ReadFromXML()
	{

		// The type name is both the Resources asset name here and the file name CheckXMLUpdate
		// writes, so the two stay paired.
		string scriptName		= this.GetType().ToString();
		UnityEngine.TextAsset t = (UnityEngine.TextAsset)UnityEngine.Resources.Load( scriptName, typeof( UnityEngine.TextAsset ) );

		if( t != null )
		{
			Debug.Log(" reading " + scriptName);
			StringReader rd	= new StringReader( t.ToString() );
			XmlTextReader uPDataObj = new XmlTextReader( rd );
			
			while ( uPDataObj.Read() ) 
			{
				switch ( uPDataObj.NodeType ) 
				{
				case XmlNodeType.Element:
					Debug.Log(  uPDataObj.Name + "  " + uPDataObj.Value );
					// Only elements with attributes are treated as control data; the element name
					// must parse to a ControlsEnum value, and names that fail to parse throw
					// inside the try, are logged and skipped without stopping the read.
					if ( uPDataObj.HasAttributes) 
					{
						ControlsEnum cEnum = ControlsEnum.BACKGROUND;
						try
						{
							cEnum = (ControlsEnum)System.Enum.Parse(typeof(ControlsEnum), uPDataObj.Name);
							// The reader is passed by ref to the control, which reads that
							// element's attributes before the loop moves to the next node.
							controls[ (int) cEnum ].ReadFromXML( ref uPDataObj );
						}
						catch( Exception e)
						{
							Debug.Log( e.Message );
						}
					}
					break;
				}
			} 
			Debug.Log(" finished reading " + scriptName);
		}	
		// Cleared whether or not the asset was found, so each Inspector request triggers exactly
		// one read.
		updateFromXML = false;
	}

	//saves the control data to the XML file named after this class
	void CheckXMLUpdate()
	{
		if( updateXML )
		{
			string filePath			= ".\\Assets\\Resources\\";
			string fileName			= this.GetType().ToString() + ".xml";
			
			// The file is written only when it already exists at that relative path, and it is
			// then overwritten completely; otherwise just a message is logged.
			if( File.Exists( filePath+fileName ) )
			{
				
				XmlTextWriter	uPDataObj	= new XmlTextWriter(filePath + fileName, null);
				uPDataObj.Formatting	= Formatting.Indented;
				uPDataObj.WriteStartDocument (); 
				uPDataObj.WriteStartElement("Control");
				
				// One element per control in enum order, named by its enum value, all under a
				// single Control root; ReadFromXML matches controls by these names, not by
				// position.
				for( int i = 0 ; i < controls.Length ; i++ )
				{
					uPDataObj.WriteStartElement( ((ControlsEnum)i).ToString() );
					controls[ i ].WriteToXML( ref uPDataObj );
					uPDataObj.WriteEndElement ();
				}
				
				uPDataObj.WriteEndElement ();//Control
				uPDataObj.WriteEndDocument ();
				uPDataObj.Close();
				Debug.Log( fileName + " updated" );
			}
			else
			{
				Debug.Log( fileName + " notFound" );
			}
			// Cleared even when the file was missing, so a failed save is not retried every frame.
			updateXML = false;
		}
	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start() //Called by Unity After Awake() is called
	{
		// The main menu's skin is preferred over the application manager's; if neither exists,
		// gSkin keeps its Inspector value.
		if( MainMenuGUI_02.mainMenu != null )
		{
			gSkin			= MainMenuGUI_02.mainMenu.gMainSkinFeb ;
		}
		else if( ApplicationManager.appMng != null )
		{
			gSkin			= ApplicationManager.appMng.gMainSkinFeb ;
		}

		// Runs again now that gSkin may have changed, so styles and layout are rebound to the
		// shared skin.
		Initialize();
		

		// Wider than 1500 pixels doubles the explicit font sizes used in OnGUI; for example a
		// 1920-wide screen gives the title 40 × 2 = 80.
		if( Screen.width > 1500 )
		{
			fontamplifier=2;
			
			Debug.Log("fontamp"+fontamplifier);
		}
		else
		{
			fontamplifier=1;
		}

		//Star counting algo Start new
		for( int i = 0 ; i < gp.tracks.Count ; i++ )
		{
			TrackProgress tProg = gp.tracks[ i ];
			int charWt = 300;
			int levelWt = 1000;
			int winWt	= 700;
			int premiumRacersWt = 2000;
			if( tProg.track == TRACK.TRACK_1 )
				premiumRacersWt = 0;
			
			float outOf = charWt + levelWt + winWt + premiumRacersWt;
			// The cast to float comes before the division, so scores below the maximum give a
			// fraction rather than integer zero.
			float score	= (float) tProg.bestScore/ outOf * 100;
			if( score >= 70 )
			{
				tProg.bestMedals = 3;
			}
			else if( score >= 50 )
			{
				tProg.bestMedals = 2;
				
			}
			else if( score >= 30 )
			{
				tProg.bestMedals = 1;
				
			}
			else
			{
				tProg.bestMedals = 0;
				
			}
		}
	}


	/// <summary>
	/// Checks the keyboard focus and update.
	/// </summary>
	private void CheckKeyboardFocusAndUpdate()
	{		
		
		//New 
		if( Input.GetKeyDown(KeyCode.Tab) || Input.GetKeyDown(KeyCode.RightArrow) )
		{
			currIndex++;
			if(currIndex >= maxIndex)
			{
				currIndex = 0;
			}
		}
		else if( Input.GetKeyDown(KeyCode.LeftArrow) )
		{
			currIndex--;
			if(currIndex < 0)
			{
				currIndex = maxIndex - 1;
			}
		}

		if( controls != null  )
		{
			for ( int i = 0; i < controls.Length; i++ )
			{
				// Controls in the focus order receive the current index so they can show focus;
				// all others get the plain update.
				if( controls[i].focusIndex > -1)
				{
					controls[i].Update( currIndex, true);
				}
				else
				{
					controls[i].Update();	
				}
			}
		}
		
		ControlBase.UpdateSelectedControl();
		// With ExecuteInEditMode this also runs in the editor, so setting either flag in the
		// Inspector loads or saves control data on the next Update there.
		if( updateFromXML )
			ReadFromXML();
		CheckXMLUpdate();
	}	

	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update()  //Called by Unity
	{
		CheckKeyboardFocusAndUpdate();
	}

	/// <summary>
	/// Raises the OnGUI event.
	/// </summary>
	void OnGUI()
	{
		// Nothing is drawn until Initialize has run.
		if( showGUI == false )
			return;

		
		if( ( gSkin != null ) ) //	Added a GUISkin as we cn use add a custom style
			GUI.skin		= gSkin ;
		
		// Drawing order is background, overlay, title, buttons and track columns, then the
		// full-screen button and finally the dimming layer, so later items cover earlier ones.
		GUI.Box( controls[ (int) ControlsEnum.BACKGROUND ].rect , string.Empty , controls[ (int) ControlsEnum.BACKGROUND ].style ); 
		

		GUI.Box( controls[ (int) ControlsEnum.BACKGROUND_OVERLAY ].rect , string.Empty , controls[ (int) ControlsEnum.BACKGROUND_OVERLAY ].style ); 
					


		// These assignments run every frame and write to the shared skin styles. The last branch
		// changes only fonts, so sizes set by an earlier branch stay on those styles if the
		// language later changes.
		if(LanguageSelection.getlanguage() == 1 || LanguageSelection.getlanguage() == 17)
		{
			controls[ (int) ControlsEnum.LABLE_TITLE ].style.font =  fonttest.localised_fontlarge;
			controls[ (int) ControlsEnum.LABLE_TRACK_NAME ].style.font = fonttest.localised_fontlarge;
			controls[ (int) ControlsEnum.LABLE_TRACK_NAME_2 ].style.font = fonttest.localised_fontlarge;
			controls[ (int) ControlsEnum.LABLE_TRACK_NAME_3 ].style.font = fonttest.localised_fontlarge;
			controls[ (int) ControlsEnum.LABLE_TRACK_DISCRIPTION ].style.font = fonttest.localised_fontsmall;
			controls[ (int) ControlsEnum.LABLE_TRACK_HI_SCORE ].style.font = fonttest.localised_fontsmall;
			controls[ (int) ControlsEnum.LABLE_BEST_TIME_VAL ].style.font = fonttest.localised_fontmedium;
			controls[ (int) ControlsEnum.LABLE_HI_SCORE_VAL ].style.font = fonttest.localised_fontmedium;
			
			controls[ (int) ControlsEnum.LABLE_TITLE ].style.fontSize = 40 * fontamplifier;
			controls[ (int) ControlsEnum.LABLE_TRACK_NAME ].style.fontSize = 35 * fontamplifier;
			controls[ (int) ControlsEnum.LABLE_TRACK_NAME_2 ].style.fontSize = 35 * fontamplifier;
			controls[ (int) ControlsEnum.LABLE_TRACK_NAME_3 ].style.fontSize = 35 * fontamplifier;
			controls[ (int) ControlsEnum.LABLE_TRACK_DISCRIPTION ].style.fontSize = 25 * fontamplifier;
			controls[ (int) ControlsEnum.LABLE_TRACK_HI_SCORE ].style.fontSize = 25 * fontamplifier;
			controls[ (int) ControlsEnum.LABLE_BEST_TIME_VAL ].style.fontSize = 23 * fontamplifier;
			controls[ (int) ControlsEnum.LABLE_HI_SCORE_VAL ].style.fontSize = 23 * fontamplifier;
			
		}
		else if(LanguageSelection.getlanguage() == 36)
		{
			//Thai font
			controls[ (int) ControlsEnum.LABLE_TITLE ].style.font =  fonttest.Thai_Largefont;
			controls[ (int) ControlsEnum.LABLE_TRACK_NAME ].style.font = fonttest.Thai_Largefont;
			controls[ (int) ControlsEnum.LABLE_TRACK_NAME_2 ].style.font = fonttest.Thai_Largefont;
			controls[ (int) ControlsEnum.LABLE_TRACK_NAME_3 ].style.font = fonttest.Thai_Largefont;
			controls[ (int) ControlsEnum.LABLE_TRACK_DISCRIPTION ].style.font = fonttest.Thai_SmallFont;
			controls[ (int) ControlsEnum.LABLE_TRACK_HI_SCORE ].style.font = fonttest.Thai_SmallFont;
			controls[ (int) ControlsEnum.LABLE_BEST_TIME_VAL ].style.font = fonttest.Thai_MedFont;
			controls[ (int) ControlsEnum.LABLE_HI_SCORE_VAL ].style.font = fonttest.Thai_MedFont;

			controls[ (int) ControlsEnum.LABLE_TITLE ].style.fontSize = 40 * fontamplifier;
			controls[ (int) ControlsEnum.LABLE_TRACK_NAME ].style.fontSize = 32 * fontamplifier;
			controls[ (int) ControlsEnum.LABLE_TRACK_NAME_2 ].style.fontSize = 32 * fontamplifier;
			controls[ (int) ControlsEnum.LABLE_TRACK_NAME_3 ].style.fontSize = 32 * fontamplifier;
			controls[ (int) ControlsEnum.LABLE_TRACK_DISCRIPTION ].style.fontSize = 25 * fontamplifier;
			controls[ (int) ControlsEnum.LABLE_TRACK_HI_SCORE ].style.fontSize = 25 * fontamplifier;
			controls[ (int) ControlsEnum.LABLE_BEST_TIME_VAL ].style.fontSize = 23 * fontamplifier;
			controls[ (int) ControlsEnum.LABLE_HI_SCORE_VAL ].style.fontSize = 23 * fontamplifier;
		}
		else
		{
			controls[ (int) ControlsEnum.LABLE_TITLE ].style.font =  fonttest.fontlarge;
			controls[ (int) ControlsEnum.LABLE_TRACK_NAME ].style.font = fonttest.fontlarge;
			controls[ (int) ControlsEnum.LABLE_TRACK_NAME_2 ].style.font = fonttest.fontlarge;
			controls[ (int) ControlsEnum.LABLE_TRACK_NAME_3 ].style.font = fonttest.fontlarge;
			controls[ (int) ControlsEnum.LABLE_TRACK_DISCRIPTION ].style.font = fonttest.fontsmall;
			controls[ (int) ControlsEnum.LABLE_TRACK_HI_SCORE ].style.font = fonttest.fontsmall;
			controls[ (int) ControlsEnum.LABLE_BEST_TIME_VAL ].style.font = fonttest.fontmedium;
			controls[ (int) ControlsEnum.LABLE_HI_SCORE_VAL ].style.font = fonttest.fontmedium;
		}
		
		GUI.Label( controls[ (int) ControlsEnum.LABLE_TITLE ].rect, controls[ (int) ControlsEnum.LABLE_TITLE].text , controls[ (int) ControlsEnum.LABLE_TITLE ].style ); 


		// A click counts only after the 0.3 second delay from OnEnable; it moves focus to Back and
		// reports BACK to the parent through jobDoneDel if one is set.
		if( controls[ (int) ControlsEnum.BUTTON_BACK ].DisplayButtonStyle() && waitTime + .3f < Time.realtimeSinceStartup )
		{
			MainMenuGUI_02.PlayButtonClickIfPresent(MainMenuGUI_02.ButtonSoundType.ButtonSound_Click);

			currIndex = controls[ (int) ControlsEnum.BUTTON_BACK ].focusIndex;
			if( jobDoneDel != null )
			{
				jobDoneDel( this, GUI_RESULT.BACK );
			}
		}
		
		// Column positions start at the configured x values and advance by 25.05 per track, so the
		// image x values are 27.27, 52.32 and 77.37 for the three tracks.
		float imgXStart				= trackImgXPos; 
		float characterNameStart	= trackNameXPos;
		
		float bestTimeStart			= bestTimeXPos;
		float bestTimeValStart		= bestTimeXPosVal;
		
		float highScoreStart		= highScoreXPos;
		float highScoreValStart		= highScoreXPosVal;

		float starTimeStart			= starBG_XPos;
		float starValStart			= star_XPos;
		
		// Base rects are saved before the loop, which adds cumulative shifts to them, and are
		// restored after it so each frame starts from the same layout.
		temp	= controls[ (int) ControlsEnum.LABLE_TRACK_DISCRIPTION	].rect;
		temp1	= controls[ (int) ControlsEnum.LABLE_TRACK_HI_SCORE		].rect;
		temp2	= controls[ (int) ControlsEnum.LABLE_BEST_TIME_VAL		].rect;
		temp3	= controls[ (int) ControlsEnum.LABLE_HI_SCORE_VAL		].rect;
		temp4	= controls[ (int) ControlsEnum.IMAGE_STAR				].rect;
		temp5	= controls[ (int) ControlsEnum.IMAGE_STARS_BG			].rect;
		//Display All Levels after Background and Header
		for ( int i = 0 ; i < noOfTracks; i ++ )
		{			
			// Track positions 0, 1 and 2 each map to their own image control; any later position
			// falls back to the first image control.
			int currControl = (int)ControlsEnum.BUTTON_TRACK_IMAGE;
			if( i == 1 )
				currControl = (int)ControlsEnum.BUTTON_TRACK_IMAGE_2;
			if(i == 2)
				currControl = (int)ControlsEnum.BUTTON_TRACK_IMAGE_3;
			
			// rectRatio.x is set before OnReset so the reset sees this track's column position.
			controls[ currControl ].rectRatio.x = imgXStart;
			
			controls[ currControl ].OnReset();

			if( i > 0)
			{
				// The shifts add up over the loop, so the second track's details sit 22.7% of
				// screen width right of the base and the third's 45.4%; stars move 22.9% per step.
				controls[ (int) ControlsEnum.LABLE_TRACK_DISCRIPTION ].rect.x += ControlBase.GetPrecentofXcreen(22.7f);
				controls[ (int) ControlsEnum.LABLE_TRACK_HI_SCORE 	 ].rect.x += ControlBase.GetPrecentofXcreen(22.7f);
				controls[ (int) ControlsEnum.LABLE_BEST_TIME_VAL  	 ].rect.x += ControlBase.GetPrecentofXcreen(22.7f);
				controls[ (int) ControlsEnum.LABLE_HI_SCORE_VAL   	 ].rect.x += ControlBase.GetPrecentofXcreen(22.7f);

				controls[ (int) ControlsEnum.IMAGE_STAR	   	 ].rect.x += ControlBase.GetPrecentofXcreen(22.9f);
				controls[ (int) ControlsEnum.IMAGE_STARS_BG	 ].rect.x += ControlBase.GetPrecentofXcreen(22.9f);
			}
			/////////////////
			if( gp != null && i < gp.tracks.Count )
			{
				TrackProgress tProg = gp.tracks[ i ];
				// The image button is drawn only for tracks with base info, while the name, stars,
				// time and score below are drawn for every track present in gp.
				if( tProg.baseTrackInfo != null)
				{				
					if( tProg.isLocked )
					{
						// A locked track shows its locked style, and clicking it does nothing.
						controls[ currControl ].style = tracksLocked[ i ];

						if( controls[currControl].DisplayButtonStyle() && waitTime + .3f < Time.realtimeSinceStartup )
						{
						}

					}
					else 
					{
						// The track matching currTrack gets its selected style; clicking any
						// unlocked image makes it the current track and moves keyboard focus to
						// it.
						if( tProg.track == currTrack )
							controls[ currControl ].style = tracksSelected[ i ];
						else
						{
							controls[ currControl ].style = tracks[ i ];
						}
						
						if( controls[ currControl ].DisplayButtonStyle( ) )
						{	
							MainMenuGUI_02.PlayButtonClickIfPresent(MainMenuGUI_02.ButtonSoundType.ButtonSound_Select);
							currIndex = controls[ (int )currControl ].focusIndex;
							currTrack = tProg.track;
						}
					}
				}
					
					int labelControl = (int)ControlsEnum.LABLE_TRACK_NAME;
					
					if( i == 1 )
						labelControl = (int)ControlsEnum.LABLE_TRACK_NAME_2;
					if(i == 2)
						labelControl = (int)ControlsEnum.LABLE_TRACK_NAME_3;
					
					// Names sit 3 units right of the column start, for example 30.27 for the first
					// track.
					controls[ labelControl ].rectRatio.x= characterNameStart + 3;
					controls[ labelControl ].OnReset();
					GUI.Box(controls[ labelControl ].rect, controls[ labelControl ].text, controls[ labelControl ].style ); 


					// The star rect is kept in t so that the 3% steps taken while drawing can be
					// undone before the next track.
					Rect t = controls[(int)ControlsEnum.IMAGE_STAR ].rect;
					
					// Three empty placeholders are always drawn, each 3% of screen width right of
					// the last.
					for ( int j = 0; j < 3 ; j ++)
					{
						GUI.Box(controls[(int)ControlsEnum.IMAGE_STARS_BG ].rect, string.Empty, controls[(int)ControlsEnum.IMAGE_STARS_BG ].style ); 
						controls[(int)ControlsEnum.IMAGE_STARS_BG ].rect.x += ControlBase.GetPrecentofXcreen( 3f );
					}
					
					// Puts the placeholder back to the saved star rect, removing the three 3%
					// steps before the next column's shift.
					controls[(int)ControlsEnum.IMAGE_STARS_BG ].rect = t;			
					
					//bestMedals
					t =  controls[(int)ControlsEnum.IMAGE_STAR ].rect;
					// Draws one star per medal, capped at three even if bestMedals is higher.
					for ( int j = 0; j < tProg.bestMedals && j < 3; j ++)
					{
						GUI.Box(controls[(int)ControlsEnum.IMAGE_STAR ].rect, string.Empty, controls[(int)ControlsEnum.IMAGE_STAR ].style ); 
						controls[(int)ControlsEnum.IMAGE_STAR ].rect.x += ControlBase.GetPrecentofXcreen( 3f );
					}			
					controls[(int)ControlsEnum.IMAGE_STAR ].rect = t;
					
					
					GUI.Label(controls[ (int) ControlsEnum.LABLE_TRACK_DISCRIPTION	].rect, controls[ (int) ControlsEnum.LABLE_TRACK_DISCRIPTION ].text , controls[ (int) ControlsEnum.LABLE_TRACK_DISCRIPTION ].style ); 
					
					
					//Converting Best time in seconds to mins:secs
					
					float	timeInSecs 	= tProg.GetBestTime();
					
					// Times at or above the maximum game time are shown as 00:00. Otherwise, for
					// example, 125.7 seconds gives 2 whole minutes and 5 whole seconds, shown as
					// "02:05 " followed by the unit text.
					if( timeInSecs < ApplicationManager.MAX_GAME_TIME )
					{				
						float timeInMints	= (int)(timeInSecs/60.0f);
						float timeRmainder	= (int)(timeInSecs%60.0f);

						string timeStr = timeInMints.ToString("00") + ":" + timeRmainder.ToString("00")+" ";

						GUI.Label(controls[ (int) ControlsEnum.LABLE_BEST_TIME_VAL ].rect, timeStr + controls[ (int) ControlsEnum.LABLE_BEST_TIME_VAL ].text , controls[ (int) ControlsEnum.LABLE_BEST_TIME_VAL ].style ); 
					}
					else
					{
						string timeStr = "00:00"+" ";
						GUI.Label(controls[ (int) ControlsEnum.LABLE_BEST_TIME_VAL ].rect, timeStr + controls[ (int) ControlsEnum.LABLE_BEST_TIME_VAL ].text , controls[ (int) ControlsEnum.LABLE_BEST_TIME_VAL ].style ); 
					}
					GUI.Label(controls[ (int) ControlsEnum.LABLE_TRACK_HI_SCORE	 ].rect, controls[ (int) ControlsEnum.LABLE_TRACK_HI_SCORE ].text , controls[ (int) ControlsEnum.LABLE_TRACK_HI_SCORE ].style ); 


					string	pointsString		= "0"+" ";
					// A score of zero or below is shown as 0.
					if( tProg.bestScore > 0 )
						pointsString = tProg.bestScore.ToString() + " ";
					GUI.Label(controls[ (int) ControlsEnum.LABLE_HI_SCORE_VAL ].rect, pointsString + controls[ (int) ControlsEnum.LABLE_HI_SCORE_VAL ].text , controls[ (int) ControlsEnum.LABLE_HI_SCORE_VAL ].style ); 
			}
			// Adds one column width to each running x value; only the image and name values are
			// read inside the loop.
			imgXStart				+= trackImgWidth + gapBetweenTrackImgs; 
			characterNameStart		+= trackImgWidth + gapBetweenTrackImgs;
			
			bestTimeStart			+= trackImgWidth + gapBetweenTrackImgs; 
			bestTimeValStart		+= trackImgWidth + gapBetweenTrackImgs;
			
			highScoreStart			+= trackImgWidth + gapBetweenTrackImgs; 
			highScoreValStart		+= trackImgWidth + gapBetweenTrackImgs;

			starTimeStart			+= trackImgWidth + gapBetweenTrackImgs; 
			starValStart			+= trackImgWidth + gapBetweenTrackImgs;
		}
		
		// Restores the base rects saved before the loop so the next frame's shifts start from
		// column one again.
		controls[ (int) ControlsEnum.LABLE_TRACK_DISCRIPTION	].rect = temp; 
		controls[ (int) ControlsEnum.LABLE_TRACK_HI_SCORE		].rect = temp1; 
		controls[ (int) ControlsEnum.LABLE_BEST_TIME_VAL		].rect = temp2;
		controls[ (int) ControlsEnum.LABLE_HI_SCORE_VAL			].rect = temp3;
		controls[ (int) ControlsEnum.IMAGE_STAR					].rect = temp4;
		controls[ (int) ControlsEnum.IMAGE_STARS_BG				].rect = temp5;
		
		GUI.Label(controls[ (int) ControlsEnum.BOX_TRACK_DISCRIPTION ].rect, controls[ (int) ControlsEnum.BOX_TRACK_DISCRIPTION ].text, controls[ (int) ControlsEnum.BOX_TRACK_DISCRIPTION ].style ); 

		
		// After the delay, searches gp.tracks for currTrack and asks that track for its active
		// race; if one comes back, it becomes the profile's current race, SUCCESS goes to
		// jobDoneDel, and an analytics event for that track is sent.
		if( controls[ (int) ControlsEnum.BUTTON_START ].DisplayButtonStyle() && waitTime + .3f < Time.realtimeSinceStartup )
		{
			MainMenuGUI_02.PlayButtonClickIfPresent(MainMenuGUI_02.ButtonSoundType.ButtonSound_Click);

			currIndex = controls[ (int) ControlsEnum.BUTTON_START ].focusIndex;
			
			if( gp != null )
			{
			
				for( int i = 0 ; i < gp.tracks.Count ; i++ )
				{
					TrackProgress tProg = gp.tracks[ i ];
					// Each visited track is written to the profile before the comparison, so when
					// the loop breaks on a match with an active race, the profile holds that
					// track.
					PlayerProfile.profile.currTrack = tProg;
					if( tProg.track == currTrack )
					{
						//Eg Track 1 w 3 races:-- Beginner,amateur,pro
						//GameFlow will indictae which race is active( unlocked) in Var activeRaceAmateur, so whici evr race
						RaceProgress rProg = null;
						tProg.GetActiveRace( ref rProg );
						
						if( rProg != null)
						{
							PlayerProfile.profile.currRace = rProg;
							
							if( jobDoneDel != null )
							{
								jobDoneDel( this, GUI_RESULT.SUCCESS );
							}
							switch (currTrack) 
							{
							case TRACK.TRACK_1:
									ApplicationManager.AnalyticEventCalled (EVENT_ID.TRACK1_SELECT);
								break;
							case TRACK.TRACK_2:
									ApplicationManager.AnalyticEventCalled (EVENT_ID.TRACK2_SELECT);
								break;
							case TRACK.TRACK_3:
									ApplicationManager.AnalyticEventCalled (EVENT_ID.TRACK3_SELECT);
								break;
							}
							// Leaves the for loop once a race has been started, so SUCCESS is sent
							// at most once per click.
							break;	
						}
					}
				}
			}
		}
		
		//FulScreen BUTTON
		if( ApplicationManager.appMng != null && ApplicationManager.appMng.showFullScreenButton )
		{
			// The maximize button is shown while windowed and the minimize button while full
			// screen; both call the same toggle.
			if( Screen.fullScreen == false)
			{
				if( controls[ (int) ControlsEnum.FULL_SCREEN ].DisplayButtonStyle() && ApplicationManager.appMng != null)
				{
					ApplicationManager.appMng.ToggleFullScreen();
				}
			}
			else
			{	
				if( controls[ (int) ControlsEnum.FULL_SCREEN_MIN ].DisplayButtonStyle() && ApplicationManager.appMng != null)
				{
					ApplicationManager.appMng.ToggleFullScreen();
				}
			}
		}


		if( ApplicationManager.appMng != null && ApplicationManager.appMng.blackTexture != null)
		{
				// Black drawn over the whole screen with alpha 1 minus brightness, so brightness
				// 0.8 gives a 20% dark layer and 1.0 gives none; it is drawn last so it dims
				// everything above.
				GUI.color = new Color(0,0,0, 1 - ApplicationManager.appMng.brightness );
				GUI.DrawTexture( new Rect(0,0,Screen.width,Screen.height), ApplicationManager.appMng.blackTexture);
		}

	}

	public void OnEnable()
	{
		enabled = true;
		// Restarts the 0.3 second click guard each time the screen is enabled, so a click carried
		// over from the previous screen is not taken here.
		waitTime = Time.realtimeSinceStartup;
	}
}
