/*
 * Shows the home screen: a full-screen background, three game-mode buttons, settings and episodes
 * buttons, and a logo, all drawn as ControlBase objects in OnGUI. Start passes gMainSkinFeb to
 * ApplicationManager and then runs Initialize, which builds the controls, binds skin styles by
 * name, finds the SoundManager and lays the controls out. A click plays a sound and then does one
 * of three things. It sets ApplicationManager's game mode and flagHomePageDone, opens the episodes
 * URL, or attaches an Options component and hides this GUI until Options reports back through
 * jobDoneCallBack.
 */
using UnityEngine;

[ExecuteInEditMode]
public class HomePageScr : MonoBehaviour
{	
	/// <summary>
	/// Static reference to the instance, set in both Awake and Start.
	/// </summary>
	public static HomePageScr homePage = null;
	
	public GUISkin gSkin= null;
	
	public GUISkin gMainSkinFeb = null;
	
	/// <summary>
	/// Enum order is also drawing order in OnGUI, so the background comes first and the logo is
	/// drawn last, on top.
	/// </summary>
	public enum ControlsEnum
	{
		BACKGROUND = 0,
		BUTTON_DINO_CHARGE,
		BUTTON_DINO_FLIGHT,
		BUTTON_DINO_ROAR,
		BUTTON_SETTINGS,
		BUTTON_EPISODES,
		IMAGE_LOGO,
		CONTROLS_COUNT
	}
	
	private int currIndex =-1;
	private int maxIndex = -1;
	
	bool[] showControls = new bool[]{true, true, true,
		false,true, true, true,false, false ,false,true};
	public ControlBase[] controls= new ControlBase[(int)ControlsEnum.CONTROLS_COUNT];
	private Options options= null;

	private bool showGUI= true;
	public SoundManager soundMgr = null;
	
	public  enum ButtonSoundType
	{
		ButtonSound_Click,
		ButtonSound_Select,
		ButtonSound_Scroll
	}
	
	/// <summary>
	/// Only indices 0 to 4 (BACKGROUND to BUTTON_SETTINGS) get fresh ControlBase instances.
	/// BUTTON_EPISODES and IMAGE_LOGO keep whatever instances the array already holds, and those
	/// must be non-null for the OnReset loop.
	/// </summary>
	private void Initialize()
	{
		for (int i = 0; i < (int)ControlsEnum.CONTROLS_COUNT-2; i++) 
		{
			controls[i] = new ControlBase();	
		}
		
		for (int i = 0; i < controls.Length; i++) 
		{
			ControlsEnum index = (ControlsEnum)i;
			controls[i].OnReset(index.ToString());
			controls[i].useRation = false;
		}
		
		// Styles are matched by exact name, and a later style with the same name overwrites an
		// earlier one. The logo takes its background from logolocalised.currlogo instead of the
		// skin.
		if (gSkin != null) 
		{
			for (int i = 0; i < gSkin.customStyles.Length; i++) 
			{
				GUIStyle temp = gSkin.customStyles[i];
				
				if (temp.name == "HomePageBG") {
					
					controls[(int)ControlsEnum.BACKGROUND].style = temp;
					
				}
				if (temp.name == "Button_DC") {
					
					controls[(int)ControlsEnum.BUTTON_DINO_CHARGE].style = temp;
					
				}
				if (temp.name == "Button_DF") {
					
					controls[(int)ControlsEnum.BUTTON_DINO_FLIGHT].style = temp;
					
				}
				if (temp.name == "Button_DR") {
					
					controls[(int)ControlsEnum.BUTTON_DINO_ROAR].style = temp;
					
				}
				if (temp.name == "Button_Settings") {
					
					controls[(int)ControlsEnum.BUTTON_SETTINGS].style = temp;
					
				}
				if (temp.name == "Button_Episodes") {
					
					controls[(int)ControlsEnum.BUTTON_EPISODES].style = temp;
					
				}
	
			}
		}	
		
        controls[(int)ControlsEnum.IMAGE_LOGO].style.normal.background = logolocalised.currlogo;
		
		showGUI = true;

		// Needs a scene object named "SoundManager"; GameObject.Find returns null when no such
		// object exists.
		GameObject temps = GameObject.Find("SoundManager");
		soundMgr = (SoundManager)temps.GetComponent<SoundManager>();
		
		if(soundMgr == null)
		{
			Debug.LogError("soundMgr manager is NULL");
		}
		
		
		SetRectValues();
		

	}
	
	/// <summary>
	/// The background is sized in pixels to the full screen. The other controls are placed with
	/// ControlBase scaling helpers at percentage positions.
	/// </summary>
	void SetRectValues()
	{
		controls[(int)ControlsEnum.BACKGROUND].useRation = false;
		controls[(int)ControlsEnum.BACKGROUND].rect.x = 0;
		controls[(int)ControlsEnum.BACKGROUND].rect.y =  0;
		controls[(int)ControlsEnum.BACKGROUND].rect.width = Screen.width;
		controls[(int)ControlsEnum.BACKGROUND].rect.height =  Screen.height;
		
		controls[(int)ControlsEnum.BACKGROUND].SetControlType(ControlBase.CONTROLTYPE.LABEL);
		controls[(int)ControlsEnum.BUTTON_SETTINGS].SetControlType(ControlBase.CONTROLTYPE.BUTTON);
		controls[(int)ControlsEnum.BUTTON_EPISODES].SetControlType(ControlBase.CONTROLTYPE.BUTTON);
		
		controls[(int)ControlsEnum.BUTTON_DINO_CHARGE].SetControlType(ControlBase.CONTROLTYPE.BUTTON);
		controls[(int)ControlsEnum.BUTTON_DINO_FLIGHT].SetControlType(ControlBase.CONTROLTYPE.BUTTON);
		controls[(int)ControlsEnum.BUTTON_DINO_ROAR].SetControlType(ControlBase.CONTROLTYPE.BUTTON);
		
		// The logo is set up as a button, so clicking it reaches ButtonPressed, which only plays
		// the click sound for it.
		controls[(int)ControlsEnum.IMAGE_LOGO].SetControlType(ControlBase.CONTROLTYPE.BUTTON);
		
		
		ControlBase.UniformScale(ref controls[(int)ControlsEnum.BUTTON_SETTINGS] , 76.2f , 86.5f);
		
		ControlBase.UniformScale(ref controls[(int)ControlsEnum.BUTTON_EPISODES] , 84.2f , 86.5f);
		
		ControlBase.PropotinatemScale(ref controls[(int)ControlsEnum.BUTTON_DINO_CHARGE] , 14f , 47.5f,350,350);
		ControlBase.PropotinatemScale(ref controls[(int)ControlsEnum.BUTTON_DINO_FLIGHT] , 40.7f , 7.5f, 350  , 350);
		ControlBase.PropotinatemScale(ref controls[(int)ControlsEnum.BUTTON_DINO_ROAR] , 65.5f , 40.5f , 350 , 350);
	
		ControlBase.UniformScale(ref controls[(int)ControlsEnum.IMAGE_LOGO] , 0f , 0f);
		
	}
	
	void Awake()
	{
		
		homePage = this;
	}
	
	 
	void Start()
	{
		homePage = this;
	
		if(ApplicationManager.appMng != null)
		{
			if(gMainSkinFeb != null)
			{
				ApplicationManager.appMng.gMainSkinFeb = gMainSkinFeb;
			}
			
		}
		Initialize();
	}
	
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape)) {
		
			Application.Quit();
		}
	}
	
	
	
	/// <summary>
	/// When Options finishes, it is disabled and the home screen is drawn again; the result value
	/// is not used.
	/// </summary>
	public void jobDoneCallBack(MonoBehaviour obj , GUI_RESULT result)
	{
		if (obj is Options) {
				
			options.enabled = false;
			showGUI = true;
		}
	}
	
	/// <summary>
	/// Reuses an existing Options component or adds one, and asks a reused instance to replay its
	/// opening animation. It then enables Options explicitly, routes its completion to
	/// jobDoneCallBack, and hides this GUI.
	/// </summary>
	void OnSettings()
	{
		if (options == null)
		{
			options = gameObject.GetComponent<Options>();
			if(options == null)
			{
				options = gameObject.AddComponent<Options>();
			}
				
		}
		else
		{
			options.initializeAnim = true;	
		}
			
		if (options != null) 
		{
			options.OnEnable();
			options.jobDoneDel = new childGUIBase.OnJobDoneDelegate(jobDoneCallBack);
			showGUI= false;
		}
		
	
	}
	/// <summary>
	/// Each game-mode handler only sets flags on ApplicationManager and does nothing when it is
	/// absent.
	/// </summary>
	void OnDinoCharge()
	{
		if(ApplicationManager.appMng != null)
		{
			Debug.Log("BUTTON PRSSED");
			ApplicationManager.appMng.flagHomePageDone = true;
			ApplicationManager.appMng.currGameMode= GAME_MODE.DINO_CHARGE;
			
		}
	}
	
	void OnDinoFlight()
	{
		if(ApplicationManager.appMng != null)
		{
			Debug.Log("BUTTON PRSSED");
			ApplicationManager.appMng.flagHomePageDone = true;
			ApplicationManager.appMng.currGameMode= GAME_MODE.DINO_FLIGHT;
			
		}
	}
	
	void OnDinoRoar()
	{
		if(ApplicationManager.appMng != null)
		{
			Debug.Log("BUTTON PRSSED");
			ApplicationManager.appMng.flagHomePageDone = true;
			ApplicationManager.appMng.currGameMode= GAME_MODE.DINO_ROAR;
			
		}
	}
	
	/// <summary>
	/// The click sound plays before dispatch. Values without a case (BACKGROUND, IMAGE_LOGO) only
	/// produce the sound.
	/// </summary>
	void ButtonPressed(ControlsEnum button)
	{
		PlayButtonClick(ButtonSoundType.ButtonSound_Click);
		switch (button) {
		case ControlsEnum.BUTTON_SETTINGS:	OnSettings();	break;
		case ControlsEnum.BUTTON_EPISODES:	OpenEpisodesURl();	break;
		
		case ControlsEnum.BUTTON_DINO_CHARGE: OnDinoCharge();                      break;
		case ControlsEnum.BUTTON_DINO_FLIGHT: OnDinoFlight();                      break;
		case ControlsEnum.BUTTON_DINO_ROAR: OnDinoRoar();                          break;

		}
	}
	
	/// <summary>
	/// Plays through this GameObject's audio component. No sound plays when soundMgr is null.
	/// </summary>
	public void PlayButtonClick(ButtonSoundType type)
	{
		if (soundMgr !=null) {
			
			switch (type) {
			case  ButtonSoundType.ButtonSound_Click: 	audio.clip = soundMgr.ButtonClick;	break;
			case  ButtonSoundType.ButtonSound_Scroll: 	audio.clip = soundMgr.ButtonNext;	break;
			case  ButtonSoundType.ButtonSound_Select: 	audio.clip = soundMgr.ButtonSelect;	break;
										
			}
			audio.Play();
			
		}	
	}
	
	
	void OnInitalizeAnim()
	{
		for (int i = 0; i < controls.Length; i++) {
			
			controls[i].OnInitializeAnim();
		}
	}
	
	/// <summary>
	/// Each control draws itself, and a true result from Draw is treated as a click on that enum
	/// value.
	/// </summary>
	void OnGUI()
	{
		if(showGUI)
		{
			for (int i = 0; i < (int)ControlsEnum.CONTROLS_COUNT; i++) 
			{
				if (controls[i].Draw()) {
					ButtonPressed((ControlsEnum)i);	
				}
				
			}
		}

	}
	
	
	
	/// <summary>
	/// Opens in the system browser the URL returned by AndroidPlugin._GetEpisodeURL.
	/// </summary>
	void OpenEpisodesURl()
	{
		string episodeurl = null;
		if(episodeurl == null)
		{
			episodeurl  =(AndroidPlugin._GetEpisodeURL());
		
			Application.OpenURL(episodeurl);
		
		}
	
	}
	
	
	
}
