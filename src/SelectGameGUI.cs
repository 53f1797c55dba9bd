/*
 * Draws a game-selection menu with Unity's immediate-mode GUI. The menu has a backdrop, a heading
 * taken from the player profile, three game buttons with a highlight behind the chosen one, a Play
 * button that loads the game scene, and a Quit button on non-web-player platforms. Awake sets each
 * control's layout ratios in Reset and then runs Initialize, which hands every control its enum
 * name. Start runs Initialize again and hides the loading label. OnGUI redraws everything on each
 * pass and moves the highlight when a game button is clicked.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SelectGameGUI : MonoBehaviour
{
    #region Enums

    /// <summary>
    /// Each value indexes the controls array, and Initialize passes its name to OnReset, so the
    /// entries must stay in the same order as the array. CONTROLS_COUNT sizes the array and is not
    /// a control.
    /// </summary>
    private enum ControlsEnum
    {
        BACKGROUND = 0,
        GAME_SELECT,
        PLAY,
        QUIT,
        LOADING,
        SELECTED_GAME,
        GAME_1,
        GAME_2,
        GAME_3,
        CONTROLS_COUNT
    };

    private enum GameEnum
    {
        GAME_1 = 0,
        GAME_2,
        GAME_3,
        COUNT
    };

    #endregion Enums

    #region Public-Var

    public GUISkin gSkin;
    public Texture2D backdrop;

    /// <summary>
    /// Reset and Initialize index these entries directly, so every slot must hold a ControlBase
    /// before Awake runs.
    /// </summary>
    public ControlBase[] controls = new ControlBase[(int)ControlsEnum.CONTROLS_COUNT];
    /// <summary>
    /// Keeps the Loading label drawn in OnGUI until Start sets this to false.
    /// </summary>
    public bool showAllControls = true;

    #endregion PublicVar

    #region Private Var

    public string[] GameName = new string[(int)GameEnum.COUNT];
    GUIStyle backGroundStyle = new GUIStyle();
    private Rect tempRect = new Rect();
    private Rect tempRectRation = new Rect();

    /// <summary>
    /// Set by the Play button and not cleared in this class, so the Loading label stays up once
    /// Play has been pressed.
    /// </summary>
    private bool isLoading = false;
    private GameEnum selectedGame = GameEnum.GAME_1;

    #endregion PrivateVar

    #region CoreMethod
    private void Initialize()
    {
        if (gSkin != null)
        {
            // The skin itself is applied at the start of each OnGUI pass.
        }
        else
        {
            Debug.Log("Custom skin not assigned....");
        }

        if (backdrop != null)
        {
            backGroundStyle.normal.background = backdrop;
        }
        else
        {
            Debug.Log("Background texture not assigned....");
        }

        // Visits every slot by index and converts it to ControlsEnum. Slot 0 gets "BACKGROUND",
        // slot 5 gets "SELECTED_GAME", and so on.
        for (int ctrlIndex = 0; ctrlIndex < controls.Length; ctrlIndex++)
        {
            ControlsEnum enumIndex = (ControlsEnum)ctrlIndex;
            controls[ctrlIndex].OnReset(enumIndex.ToString());
        }
    }

    #endregion CoreMethod

    #region MonoBehaviour
    /// <summary>
    /// Unity calls this when the component is reset in the editor, and Awake calls it too. The
    /// layout ratios below are therefore written again on every run, replacing any values tuned in
    /// the inspector.
    /// </summary>
    void Reset()
    {
        controls[(int)ControlsEnum.BACKGROUND].rectRatio.x = 0;
        controls[(int)ControlsEnum.BACKGROUND].rectRatio.y = 0;
        controls[(int)ControlsEnum.BACKGROUND].rectRatio.width = 0;//x
        controls[(int)ControlsEnum.BACKGROUND].rectRatio.height = 0;//y

        controls[(int)ControlsEnum.GAME_SELECT].rectRatio.x = 50;
        controls[(int)ControlsEnum.GAME_SELECT].rectRatio.y = 20;
        controls[(int)ControlsEnum.GAME_SELECT].rectRatio.width = 210;
        controls[(int)ControlsEnum.GAME_SELECT].rectRatio.height = 10;
       
        // The highlight starts at the same position as GAME_1 but 3 larger (28 against 25),
        // matching the size OnGUI gives it after a click.
        controls[(int)ControlsEnum.SELECTED_GAME].rectRatio.x = 20;
        controls[(int)ControlsEnum.SELECTED_GAME].rectRatio.y = 45;
        controls[(int)ControlsEnum.SELECTED_GAME].rectRatio.width = 28;
        controls[(int)ControlsEnum.SELECTED_GAME].rectRatio.height = 28;

        controls[(int)ControlsEnum.GAME_1].rectRatio.x = 20;
        controls[(int)ControlsEnum.GAME_1].rectRatio.y = 45;
        controls[(int)ControlsEnum.GAME_1].rectRatio.width = 25;
        controls[(int)ControlsEnum.GAME_1].rectRatio.height = 25;

        controls[(int)ControlsEnum.GAME_2].rectRatio.x = 50;
        controls[(int)ControlsEnum.GAME_2].rectRatio.y = 45;
        controls[(int)ControlsEnum.GAME_2].rectRatio.width = 25;
        controls[(int)ControlsEnum.GAME_2].rectRatio.height = 25;

        controls[(int)ControlsEnum.GAME_3].rectRatio.x = 80;
        controls[(int)ControlsEnum.GAME_3].rectRatio.y = 45;
        controls[(int)ControlsEnum.GAME_3].rectRatio.width = 25;
        controls[(int)ControlsEnum.GAME_3].rectRatio.height = 25;

        controls[(int)ControlsEnum.LOADING].rectRatio.x = 50;
        controls[(int)ControlsEnum.LOADING].rectRatio.y = 70;
        controls[(int)ControlsEnum.LOADING].rectRatio.width = 10;
        controls[(int)ControlsEnum.LOADING].rectRatio.height = 4;


        controls[(int)ControlsEnum.PLAY].rectRatio.x = 50;
        controls[(int)ControlsEnum.PLAY].rectRatio.y = 85;
        controls[(int)ControlsEnum.PLAY].rectRatio.width = 20;
        controls[(int)ControlsEnum.PLAY].rectRatio.height = 6;

        controls[(int)ControlsEnum.QUIT].rectRatio.x = 50;
        controls[(int)ControlsEnum.QUIT].rectRatio.y = 95;
        controls[(int)ControlsEnum.QUIT].rectRatio.width = 20;
        controls[(int)ControlsEnum.QUIT].rectRatio.height = 6;        
    }

    void Awake()
    {
        Reset();
        Initialize();
    }

    void Start()
    {        
        // Initialize runs again here as well as in Awake, so the background style is
        // reapplied after all components have woken.
        Initialize();
        showAllControls = false;
    }

    void OnGUI()
    {        
        if (gSkin != null)
        {
            GUI.skin = gSkin;
        }
        // Drawn first so every later control appears on top of the backdrop.
        GUI.Label(controls[(int)ControlsEnum.BACKGROUND].rect, " ", backGroundStyle);
        GUI.Label(controls[(int)ControlsEnum.GAME_SELECT].rect, PlayerProfile.profile.tmpString);

        //Draw game buttons
        ControlBase ctrl = null;
        // The highlight is drawn before the game buttons so it sits behind the selected one. Its
        // click result is ignored.
        GUI.Button(controls[(int)ControlsEnum.SELECTED_GAME].rect, " ");
        if (GUI.Button(controls[(int)ControlsEnum.GAME_1].rect, "GAME 1"))
        {
            ctrl = controls[(int)ControlsEnum.GAME_1];
            selectedGame = GameEnum.GAME_1;
        }

        if (GUI.Button(controls[(int)ControlsEnum.GAME_2].rect, "GAME 2"))
        {
            ctrl = controls[(int)ControlsEnum.GAME_2];
            selectedGame = GameEnum.GAME_2;
        }

        if (GUI.Button(controls[(int)ControlsEnum.GAME_3].rect, "GAME 3"))
        {
            ctrl = controls[(int)ControlsEnum.GAME_3];
            selectedGame = GameEnum.GAME_3;
        }
        //Update the Selected indicator with new Text
        if (ctrl != null)
        {
            // Copies the clicked button's rect and ratio, then grows the ratio by 3 each way, so a
            // 25 by 25 game button gives a 28 by 28 highlight. OnReset is called last, after the
            // ratio change, in the same order Awake uses (Reset, then Initialize).
            controls[(int)ControlsEnum.SELECTED_GAME].Set(ControlsEnum.SELECTED_GAME.ToString(), ctrl.rect, ctrl.rectRatio);
            //fill with relative val;
            controls[(int)ControlsEnum.SELECTED_GAME].rectRatio.width += 3; //x
            controls[(int)ControlsEnum.SELECTED_GAME].rectRatio.height += 3; //y
            controls[(int)ControlsEnum.SELECTED_GAME].OnReset();
        }

        if (GUI.Button(controls[(int)ControlsEnum.PLAY].rect, "Play"))
        {
            isLoading = true;
            Application.LoadLevel("TheGame");
        }

        // The Quit button is left out only on the two web-player platforms. On every other
        // platform it calls Application.Quit.
        bool isWebPlayer = (Application.platform == RuntimePlatform.OSXWebPlayer || Application.platform == RuntimePlatform.WindowsWebPlayer);
        if (isWebPlayer == false)
        {
            if (GUI.Button(controls[(int)ControlsEnum.QUIT].rect, "Quit"))
            {
                Application.Quit();
            }
        }

        // Shown after Play is pressed, or before Start has run while showAllControls is still
        // true.
        if (isLoading || showAllControls)
        {
            GUI.Label(controls[(int)ControlsEnum.LOADING].rect, "Loading...");
        }
    }

    void Update()
    {
    }
    #endregion MonoBehaviour   
}
