/*
 * Draws a login screen with Unity's immediate-mode GUI and reports the outcome through the base
 * class's jobDoneDel delegate. Awake fills every empty slot of the controls array, indexed by
 * ControlsEnum, before Initialize dereferences each one. Initialize takes styles from a GUISkin by
 * style name, picks the background for the app's game mode, and lays the controls out from screen
 * size. OnGUI redraws every frame, keeps the typed name and password in static fields, and starts
 * a web query when Start is pressed. A small static class also wraps three native entry points.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Login : childGUIBase
{
    public GUISkin gSkin;

    /// <summary>
    /// Each value doubles as an index into controls, and CONTROLS_COUNT sizes that array, so a new
    /// control must go before it; Initialize passes each value's name to OnReset.
    /// </summary>
    private enum ControlsEnum
    {
        BACKGROUND = 0,
        LABLE_TITLE = 1,
        LABLE_USERNAME = 2,
        USERNAME_FIELD = 3,
        LABLE_MSG = 4,
        LABLE_PASSWORD = 5,
        PASSWORD_FIELD = 6,
        BUTTON_BACK = 7,
        BUTTON_START=8,
        BACKGROUND_OVERLAY=9,
        CONTROLS_COUNT

    }

    private List<ControlsEnum> controlsOdder = new List<ControlsEnum>();

    /// <summary>
    /// Slots may come in null, so Reset must run before any code touches them.
    /// </summary>
    public ControlBase[] controls = new ControlBase[(int)ControlsEnum.CONTROLS_COUNT];

    private float xScaleFactor, yScaleFactor;

    /// <summary>
    /// A one-shot trigger: when true, the next Update calls OnInitializeAnim on every control and
    /// sets it back to false.
    /// </summary>
    public bool initializeAnim;
    /// <summary>
    /// 2 when the screen is wider than 1500 px, otherwise 1; for the localised languages in OnGUI
    /// it multiplies font sizes, so a 1920 px screen draws the title at 40 * 2 = 80.
    /// </summary>
    private int fontAmplifier;

    private TextAnchor option;

    /// <summary>
    /// The game mode seen at the last Initialize; OnGUI compares it with the app's mode to detect a
    /// switch.
    /// </summary>
    private GAME_MODE currgameMode = GAME_MODE.DINO_FLIGHT;
    /// <summary>
    /// Integer division in Start. With a 1920 px wide screen this is 960, which makes
    /// xScaleFactor 2 in Start.
    /// </summary>
    float IDEAL_WIDTH;
    /// <summary>
    /// Also integer division, so an odd height like 1081 gives 540 and a yScaleFactor of about
    /// 2.0018.
    /// </summary>
    float IDEAL_HIEGHT;

    /// <summary>
    /// Resets every control with its enum name, then falls back to the main menu's skin and then
    /// the app manager's. Without a skin, styles and rects stay untouched.
    /// </summary>
    void Initialize()
    {
        for (int i = 0; i < controls.Length; i++)
        {

            ControlsEnum enm = (ControlsEnum)i;

            controls[i].OnReset(enm.ToString());
        }

        if (gSkin == null)
        {

            if (MainMenuGUI_02.mainMenu != null)
            {
                gSkin = MainMenuGUI_02.mainMenu.gMainSkinFeb;
            }
            else if (ApplicationManager.appMng != null)
            {
                gSkin = ApplicationManager.appMng.gMainSkinFeb;
            }
        }

        showGUI = true;

        controlsOdder.Clear();

        if (gSkin != null)
        {
            for (int i = 0; i < gSkin.customStyles.Length; i++)
            {
                GUIStyle style = gSkin.customStyles[i];

                // At most one of these three background checks matches the current mode; with no
                // app manager, BACKGROUND keeps the style OnReset left.
                if (style.name == "UI_BG" && ApplicationManager.appMng != null && ApplicationManager.appMng.currGameMode == GAME_MODE.DINO_FLIGHT)
                {
                    controls[(int)ControlsEnum.BACKGROUND].style = style;
                }
                if (style.name == "UI_BG_DC" && ApplicationManager.appMng != null && ApplicationManager.appMng.currGameMode == GAME_MODE.DINO_CARETAKER)
                {
                    controls[(int)ControlsEnum.BACKGROUND].style = style;
                }
                if (style.name == "UI_BG_CDR1" && ApplicationManager.appMng != null && ApplicationManager.appMng.currGameMode == GAME_MODE.DINO_ROAR)
                {
                    controls[(int)ControlsEnum.BACKGROUND].style = style;
                }

                if (style.name == "Options_Overlay")
                {
                    controls[(int)ControlsEnum.BACKGROUND_OVERLAY].style = style;
                }
                if (style.name == "Font_Msg_Title")
                {
                    controls[(int)ControlsEnum.LABLE_TITLE].style = style;
                }
                // The username, password and message labels all get the same GUIStyle object here,
                // so a font or size set through one label's style is seen by the other two.
                if (style.name == "Font_Msg_01")
                {
                    controls[(int)ControlsEnum.LABLE_USERNAME].style = style;
                }
                if (style.name == "Font_Msg_01")
                {
                    controls[(int)ControlsEnum.LABLE_PASSWORD].style = style;
                }

                if (style.name == "Font_Msg_01")
                {
                    controls[(int)ControlsEnum.LABLE_MSG].style = style;
                }
                if (style.name == "Button_Back")
                {
                    controls[(int)ControlsEnum.BUTTON_BACK].style = style;
                }
                if (style.name == "Button_Done")
                {
                    controls[(int)ControlsEnum.BUTTON_START].style = style;
                }
            }

            // Layout and label text are only set when a skin was found.
            SetRectValues();

        }
        if (ApplicationManager.appMng != null)
        {
            currgameMode = ApplicationManager.appMng.currGameMode;
        }
    }

    void Reset()
    {
        for (int i = 0; i < controls.Length; i++)
        {
            if (controls[i] == null)
            {
                controls[i] = new ControlBase();
            }
        }
    }

    /// <summary>
    /// Turns off useRation on every control, then places each one with the ControlBase helpers and
    /// loads each label's text from TextList by reference.
    /// </summary>
    void SetRectValues()
    {
        for(int i=0;i<controls.Length;i++)
        {
            controls[i].useRation = false;
        
        }


        controls[(int)ControlsEnum.BACKGROUND].rect.x = 0;
        controls[(int)ControlsEnum.BACKGROUND].rect.y = 0;
        controls[(int)ControlsEnum.BACKGROUND].rect.width = Screen.width;
        controls[(int)ControlsEnum.BACKGROUND].rect.height = Screen.height;

        ControlBase.PropotinatemScale(ref controls[(int)ControlsEnum.LABLE_TITLE],  43.5f,  34.8f, 161f, 46f);
        TextList.GetString(AppStrings.LOGIN, ref controls[(int)ControlsEnum.LABLE_TITLE].text);

        ControlBase.PropotinatemScale(ref controls[(int)ControlsEnum.LABLE_PASSWORD],  28.5f,  54f, 79f, 24f);
        TextList.GetString(AppStrings.PASSWORD, ref controls[(int)ControlsEnum.LABLE_PASSWORD].text);
        
        ControlBase.PropotinatemScale(ref controls[(int)ControlsEnum.LABLE_USERNAME], 28.5f, 49f, 79f, 24f);
        TextList.GetString(AppStrings.USERNAME, ref controls[(int)ControlsEnum.LABLE_USERNAME].text);

        ControlBase.PropotinatemScale(ref controls[(int)ControlsEnum.BACKGROUND_OVERLAY],16.9f,32f);


        ControlBase.UniformScale(ref controls[(int)ControlsEnum.BUTTON_BACK],20, 59.5f);
        ControlBase.UniformScale(ref controls[(int)ControlsEnum.BUTTON_START],78.2f, 59.7f);

        ControlBase.PropotinatemScale(ref controls[(int)ControlsEnum.LABLE_MSG], 35.8f, 63.1f, 670f, 20f);
        TextList.GetString(AppStrings.ERROR_DINO_PARK, ref controls[(int)ControlsEnum.LABLE_MSG].text);

        // Both input fields are a quarter of the screen wide and a 24th as tall with integer
        // division; on 1920x1080 that is 480 x 45 px.
        controls[(int)ControlsEnum.USERNAME_FIELD].rect.x = ControlBase.GetPrecentofXcreen(50);
        controls[(int)ControlsEnum.USERNAME_FIELD].rect.y = ControlBase.GetPercentYvalue(49.5f);
        controls[(int)ControlsEnum.USERNAME_FIELD].rect.width=(Screen.width/4);
        controls[(int)ControlsEnum.USERNAME_FIELD].rect.height =(Screen.height/24);


        controls[(int)ControlsEnum.PASSWORD_FIELD].rect.x = ControlBase.GetPrecentofXcreen(50);
        controls[(int)ControlsEnum.PASSWORD_FIELD].rect.y = ControlBase.GetPercentYvalue(55);
        controls[(int)ControlsEnum.PASSWORD_FIELD].rect.width = (Screen.width / 4);
        controls[(int)ControlsEnum.PASSWORD_FIELD].rect.height = (Screen.height / 24);
    }

    /// <summary>
    /// Prefers the skin of a MainMenuGUI_02 on the same object, then fills empty control slots
    /// before Initialize needs them.
    /// </summary>
    public void Awake()
    {

        MainMenuGUI_02 mn = GetComponent<MainMenuGUI_02>();

        if (mn != null)
        {
            gSkin = mn.gSkin;
        }

        Reset();

        Initialize();

    }

    /// <summary>
    /// Static, so the typed values are shared by every Login instance; both are cleared by Back and
    /// by a failed query.
    /// </summary>
    public static string username = string.Empty;
    public static string logpassword = string.Empty;

    /// <summary>
    /// Set after a failed query and cleared only in Start; while it is set and both fields are
    /// empty, the error message shows.
    /// </summary>
    bool logged = false;

    /// <summary>
    /// Picks the skin again, but styles already copied into controls during Awake are not re-read
    /// here. DontDestroyOnLoad keeps this object across scene loads.
    /// </summary>
    public void Start()
    {
        

        logged = false;

        if (Screen.width > 1500)
            fontAmplifier = 2;
        else
            fontAmplifier = 1;

        if (MainMenuGUI_02.mainMenu != null)
        {
            gSkin = MainMenuGUI_02.mainMenu.gMainSkinFeb;
        }
        else if (ApplicationManager.appMng != null)
        {
            gSkin = ApplicationManager.appMng.gMainSkinFeb;
        }


        // For example, 1920 / 2 = 960 and 1920 / 960 = 2, so with even sizes both factors come out
        // as 2.
        IDEAL_WIDTH = Screen.width/2;
        IDEAL_HIEGHT= Screen.height/2;

        xScaleFactor = Screen.width / IDEAL_WIDTH;
        yScaleFactor = Screen.height / IDEAL_HIEGHT;

        DontDestroyOnLoad(gameObject);
    }

    void OnInitalizeAnim()
    {
      

        for (int i = 0; i < controls.Length; i++)
        {

          
            controls[i].OnInitializeAnim();
        }

       
        initializeAnim = false;
    }

    public void Update()
    {
       

        if (initializeAnim)
        {
            OnInitalizeAnim();
        }
    }

    private bool showGUI = true;

    /// <summary>
    /// Empty means not fetched yet; if the Java locale reports no country, it is queried again on
    /// every OnGUI call.
    /// </summary>
    private string countryCode = string.Empty;

    /// <summary>
    /// Calls run in paint order: the background and overlay are drawn first, then the labels,
    /// fields and buttons on top.
    /// </summary>
    public void OnGUI()
    {

        
        if (countryCode.Length == 0)
        {
            // Reads the device country through Java's Locale.getDefault().getCountry() over the
            // Android bridge.
            using (AndroidJavaClass cls_Locale = new AndroidJavaClass("java.util.Locale"))
            {
                using (AndroidJavaObject obj_Locale = cls_Locale.CallStatic<AndroidJavaObject>("getDefault"))
                {

                    countryCode = obj_Locale.Call<string>("getCountry");
                }
            }
        }
        if (!showGUI)
        {
            return;
        }

        // Clearing gSkin makes Initialize fetch the skin again and pick the background for the new
        // mode.
        if (ApplicationManager.appMng != null && currgameMode != ApplicationManager.appMng.currGameMode)
        {
           gSkin = null;
           Initialize();
        }

        // Fonts are set every frame: languages 1 and 17 get the localised fonts, 36 the Thai ones,
        // both with scaled sizes, and every other language keeps its existing sizes.
        if (LanguageSelection.getlanguage() == 1 || LanguageSelection.getlanguage() == 17)
        {
            controls[(int)ControlsEnum.LABLE_USERNAME].style.font = fonttest.localised_fontmedium;
            controls[(int)ControlsEnum.LABLE_PASSWORD].style.font = fonttest.localised_fontmedium;
            controls[(int)ControlsEnum.LABLE_TITLE].style.font = fonttest.localised_fontlarge;
            controls[(int)ControlsEnum.LABLE_MSG].style.font = fonttest.localised_fontsmall;

            controls[(int)ControlsEnum.LABLE_TITLE].style.fontSize = 40*fontAmplifier;
            controls[(int)ControlsEnum.LABLE_PASSWORD].style.fontSize = 35*fontAmplifier;
            controls[(int)ControlsEnum.LABLE_USERNAME].style.fontSize = 25 * fontAmplifier;
            controls[(int)ControlsEnum.LABLE_MSG].style.fontSize = 25 * fontAmplifier;
           
        }
        else if (LanguageSelection.getlanguage() == 36)
        {
            controls[(int)ControlsEnum.LABLE_USERNAME].style.font = fonttest.Thai_MedFont;
            controls[(int)ControlsEnum.LABLE_PASSWORD].style.font = fonttest.Thai_MedFont;
            controls[(int)ControlsEnum.LABLE_TITLE].style.font = fonttest.Thai_Largefont;
            controls[(int)ControlsEnum.LABLE_MSG].style.font = fonttest.Thai_SmallFont;

            controls[(int)ControlsEnum.LABLE_TITLE].style.fontSize = 40 * fontAmplifier;
            controls[(int)ControlsEnum.LABLE_PASSWORD].style.fontSize = 35 * fontAmplifier;
            controls[(int)ControlsEnum.LABLE_USERNAME].style.fontSize = 25 * fontAmplifier;
            controls[(int)ControlsEnum.LABLE_MSG].style.fontSize = 25 * fontAmplifier;
        }
        else
        {
            controls[(int)ControlsEnum.LABLE_PASSWORD].style.font = fonttest.fontmedium;
            controls[(int)ControlsEnum.LABLE_USERNAME].style.font = fonttest.fontmedium;
            controls[(int)ControlsEnum.LABLE_MSG].style.font = fonttest.fontsmall;
            controls[(int)ControlsEnum.LABLE_TITLE].style.font = fonttest.fontlarge;
        }
        GUI.Box(controls[(int)ControlsEnum.BACKGROUND].rect, string.Empty, controls[(int)ControlsEnum.BACKGROUND].style);
        GUI.Box(controls[(int)ControlsEnum.BACKGROUND_OVERLAY].rect, string.Empty, controls[(int)ControlsEnum.BACKGROUND_OVERLAY].style);

        controls[(int)ControlsEnum.LABLE_TITLE].style.alignment =  TextAnchor.MiddleCenter;
        GUI.Label(controls[(int)ControlsEnum.LABLE_TITLE].rect, controls[(int)ControlsEnum.LABLE_TITLE].text, controls[(int)ControlsEnum.LABLE_TITLE].style);

        GUI.Box(controls[(int)ControlsEnum.LABLE_PASSWORD].rect, controls[(int)ControlsEnum.LABLE_PASSWORD].text, controls[(int)ControlsEnum.LABLE_PASSWORD].style);
        GUI.Box(controls[(int)ControlsEnum.LABLE_USERNAME].rect, controls[(int)ControlsEnum.LABLE_USERNAME].text, controls[(int)ControlsEnum.LABLE_USERNAME].style);

        // After a failed login, typing into either field hides the message again.
        if (username == string.Empty && logpassword == string.Empty && logged == true)
        {
            GUI.Box(controls[(int)ControlsEnum.LABLE_MSG].rect, controls[(int)ControlsEnum.LABLE_MSG].text, controls[(int)ControlsEnum.LABLE_MSG].style);
        }

		// Each call returns the edited text, capped at 25 characters; the password field masks
		// with the char taken from the string "*".
		username = GUI.TextField(controls[(int)ControlsEnum.USERNAME_FIELD].rect, username,25);
		logpassword = GUI.PasswordField(controls[(int)ControlsEnum.PASSWORD_FIELD].rect, logpassword, "*"[0], 25);

        

        // Clicks within 0.3 s of OnEnable play no sound and send no result but still clear both
        // fields; enabled at 10.0 s, a click at 10.2 s is ignored.
        if (controls[(int)ControlsEnum.BUTTON_BACK].DisplayButtonStyle())
        {
            if (waitTime + 0.3f < Time.realtimeSinceStartup)
            {
                if (MainMenuGUI_02.mainMenu != null)
                {
                    MainMenuGUI_02.mainMenu.PlayButtonClick(MainMenuGUI_02.ButtonSoundType.ButtonSound_Click);
                }
                else if (HomePageScr.homePage != null)
                {
                    HomePageScr.homePage.PlayButtonClick(HomePageScr.ButtonSoundType.ButtonSound_Click);
                }

                if (jobDoneDel != null)
                {
                    jobDoneDel(this, GUI_RESULT.BACK);
                }

            }
            username = string.Empty;
            logpassword = string.Empty;
        }


        // The query uses the static fields' values at the moment of the click.
        if (controls[(int)ControlsEnum.BUTTON_START].DisplayButtonStyle())
        {

            // The player ID is checked only after the query coroutine has finished.
            StartCoroutine(QueryAndCheckPlayerId());
        }
    }

    /// <summary>
    /// Waits for the nested QueryPlayerId coroutine. A player ID of -1 counts as failure: both
    /// fields are cleared and logged is set so the error message appears.
    /// </summary>
    private IEnumerator QueryAndCheckPlayerId()
    {
        yield return StartCoroutine(GameWebSerivces.GetInstance().QueryPlayerId(username, logpassword));

        Debug.Log("PlayerID" + GameWebSerivces.LoginDetails);
        if (GameWebSerivces.GetInstance().GetPlayerID() != -1)
        {
            //Call Action handler ...
            if (jobDoneDel != null)
            {
                jobDoneDel(this, GUI_RESULT.SUCCESS);
            }

        }
        else
        {
            username = string.Empty;
            logpassword = string.Empty;
            logged = true;
        }

        Debug.Log("PlayerID" + GameWebSerivces.LoginDetails);
    }

    public void OnEnable()
    {
        enabled = true;
        // Every enable restarts the 0.3 s window that guards the Back button.
        waitTime = Time.realtimeSinceStartup;
    }

    public float waitTime;
}

/// <summary>
/// Static wrappers over native functions bound with DllImport("__Internal"); GetLogoId turns the
/// native integer into a string.
/// </summary>
public class CountryInformationUtility
{

    [System.Runtime.InteropServices.DllImport("__Internal", EntryPoint = "_GetEpisodeURL")]
    private static extern String _GetEpisodeURL();

    [System.Runtime.InteropServices.DllImport("__Internal", EntryPoint = "_GetSubmitScoreURL")]
    private static extern String _GetSubmitScoreURL();

    [System.Runtime.InteropServices.DllImport("__Internal", EntryPoint = "_GetLogoId")]
    private static extern int _GetLogoId();

   
    public static string GetSubmitScoreURL()
    {
        return _GetSubmitScoreURL();
    }

    public static string GetEpisodeURL()
    {
        return _GetEpisodeURL();
    }

    public static string GetLogoId()
    {
        return _GetLogoId().ToString();
    }

}
