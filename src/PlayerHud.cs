/*
 * Draws the in-game HUD as eight controls. Each control is a PlayerHud instance set up from
 * parallel arrays indexed by the controls enum, with textures loaded from Resources. The roar
 * bar's width grows each Update by a pending static amount and is clamped to 198 pixels.
 * ComputeRoarPercentage sets that amount and restarts a timer, and after 3 idle seconds the bar
 * gains 1% by itself. The health bar width follows the player's health, and the roar indicator
 * switches to its selected texture when the meter is full.
 */
using UnityEngine;
public class PlayerHud : UIBase {
	
	static bool m_PauseButtonPressed;
	static bool stop;
	
	
	public enum controls :int
	{
		HUD_BG = 0,

		ROAR_METER_BG = 1,
		HEALTH_METER_BG =2,
		ROAR_METER = 3,
		HEALTH_METER = 4, 
		GEM = 5,
		GEM_COUNT = 6,
		ROAR_INDICATOR = 7,
		COUNT_MAX =8
	}
	
	#region Varibles for Huds data
	Texture2D m_tex ;
	Texture2D m_howertex ;
	Texture2D m_selectedTexture;
	/// <summary>
	/// Each per-control array here must keep COUNT_MAX entries in controls order, since AssignData
	/// reads them all by the same index.
	/// </summary>
	UIControlType[] CtrlType = {	UIControlType.PROGRESSBAR,
	                            	UIControlType.PROGRESSBAR,
		                            UIControlType.PROGRESSBAR,
		                            UIControlType.BUTTON,
		                            UIControlType.BUTTON,
	                                UIControlType.PROGRESSBAR,
	                                UIControlType.LABEL,
		                            UIControlType.BUTTON

	                            };
	string[] NormalTextnames =                {   "Hud_bg",                          
		                                    "R_barSinglestrips_h",
		                                        "barSinglestrips_n",
		                                    "R_Singlestrips_h",
		                                    "Singlestrips_h",
	                                            "p_si",
	                                            "null",
	                                    "Raor_Button_n"};
	string[] HowerTextures =          	{    
		                                     "null",
		                                     "null",
		                                    "null",
		                                    "null",
		                                    "null",
		                                    "null",
		                                    "null",
		                                    "null)"};
	string[] selectedTextures =       {    
		                                     "null",
		                                     "null",
		                                     "null",
		                                     "null",
		                                     "null",
		                                     "null",
		                                     "null",
		                                     "Raor_Button_h"};
	
	
	
	string[] m_content =              { 	"null",
		                                    "null",
		                                     "null",
		                                     "null",
		                                     "null",
		                                     "null",
		                                    "null",
		                                    "Raor_Button_h"};
	
	/// <summary>
	/// x and y are percentages of screen size, converted in SetData, while width and height stay in
	/// pixels; ROAR_METER starts at width 0, an empty bar.
	/// </summary>
	Rect[] M_rectValues = {
		
		new Rect(0,0,800,133),
		new Rect(38.7f,93.2f,198,33),
		new Rect(9.2f,2.8f,265,57),
		new Rect(39.3f,93.8f,0,33),
		new Rect(9.9f,3.9f,234,32),
		new Rect(45.7f, 2.4f, 63, 57), 
		new Rect(54, 3.3f, 26, 28), // Gem Count
		new Rect(38.2f,69,231	,223)
		
		
		
		
	};
	/// <summary>
	/// Equals the ROAR_METER_BG width, so a full bar covers its background.
	/// </summary>
	static int Max_Roar_Length = 198;
    float HealthBarWidth = 234.0f;
	UIBase[] m_Controls = new PlayerHud[(int)controls.COUNT_MAX];
	/// <summary>
	/// Pending bar growth in pixels, added by the next Update and then cleared.
	/// </summary>
	static float RoarValue = 0.0F;
	static int CurrWidth = 0;
	/// <summary>
	/// Seconds since the last ComputeRoarPercentage call.
	/// </summary>
	static float m_StartTime;
	static bool ShowGUI = true;
    #endregion

    #region  Unity Functions
    void Start()
	{
		// These fields are static, so each new HUD resets them here.
		m_PauseButtonPressed = false;
        stop = false;
		ShowGUI =true;
		ASSET_DIR_PATH = "DINO_ROAR_UI/InGameHUD/";
		for(int i =0; i< (int)controls.COUNT_MAX;i++)
		{
			m_Controls[i] = new PlayerHud();			
		}
		// A second pass is needed because AssignData writes into m_Controls slots that must
		// already exist.
		for(int i =0; i< (int)controls.COUNT_MAX;i++)
		{
			AssignData(i);			
		}
		m_Controls[(int)controls.GEM_COUNT].UiStyle.normal.textColor = Color.white;
		m_Controls[(int)controls.GEM_COUNT].UiStyle.fontSize =20;
		m_Controls[(int)controls.GEM_COUNT].m_Content = "20";
	
	}
	void Update()
	{
		// After 3 seconds this adds 1% (1.98 pixels) and resets the timer, so the idle gain
		// repeats every 3 seconds.
		if(m_StartTime >= 3.0F)
		{
			ComputeRoarPercentage(1);
		}

		m_StartTime+= Time.deltaTime;
		m_Controls[(int)controls.ROAR_METER].m_rect.width += RoarValue;
		m_Controls[(int)controls.ROAR_METER].m_rect.width = Mathf.Clamp(m_Controls[(int)controls.ROAR_METER].m_rect.width,0,Max_Roar_Length );
		// GetRoarMeterValue reads this truncated width.
		CurrWidth=(int)(m_Controls[(int)controls.ROAR_METER].m_rect.width);
		RoarValue =0F;
        m_Controls[(int)controls.HEALTH_METER].m_rect.width = GetPlayerHealthBarValue(DinoRoreController.GetPlayerHealth());
		// Integer division reaches 100 only at the full 198 pixels; 197 gives 99.
		if(GetRoarMeterValue()==100)
		{
			if(m_Controls[(int)controls.ROAR_INDICATOR].UiStyle.normal.background != m_Controls[(int)controls.ROAR_INDICATOR].m_SelectedTextures)
			{
				m_Controls[(int)controls.ROAR_INDICATOR].UiStyle.normal.background = m_Controls[(int)controls.ROAR_INDICATOR].m_SelectedTextures;
			}
		}
		else
		{
			if(m_Controls[(int)controls.ROAR_INDICATOR].UiStyle.normal.background != m_Controls[(int)controls.ROAR_INDICATOR].m_Normal)
			{
				m_Controls[(int)controls.ROAR_INDICATOR].UiStyle.normal.background = m_Controls[(int)controls.ROAR_INDICATOR].m_Normal;
			}

		}
	
		
    }

	void OnGUI()
	{
		// Nothing is drawn while EnablePlayerHud has hidden the HUD or when no game is in
		// progress.
		if (ShowGUI && PlayerProfile.profile.profileState == PlayerProfileState.GAME_IN_PROGRESS)
		{
			
			for (int i = 0; i < (int)controls.COUNT_MAX; i++)
			{
				m_Controls[i].Draw(m_Controls[i]);
			}
		}
	}
	#endregion

    #region Hud Functions
	public override void ButtonPressed(int id)
	{
		base.ButtonPressed(id);
		
		int temp = m_CurrButtonId;
	}


	public static void ComputeRoarPercentage( int evalue)
	{
		m_StartTime = 0;
		// An evalue of 5 gives 198*5/100 = 9.9 pixels; a second call before the next Update
		// replaces this amount rather than adding to it.
		RoarValue =  (Max_Roar_Length*evalue/100f);
	}
	/// <summary>
	/// Full width returns 198*100/198 = 100, and width 0 returns 0.
	/// </summary>
	public static int GetRoarMeterValue()
	{
		if(CurrWidth != 0)
		{
		return (CurrWidth*100)/Max_Roar_Length;
		}
		return 0;
	}
	#endregion

    #region Private Functions
    void AssignData(int id)
	{
		Debug.Log(ASSET_DIR_PATH + NormalTextnames[id]);
        // A missing asset, or one that is not a Texture2D, yields null through the as cast.
        m_tex =  Resources.Load(ASSET_DIR_PATH + NormalTextnames[id]) as Texture2D;
        m_howertex = Resources.Load(ASSET_DIR_PATH + HowerTextures[id]) as Texture2D;
        m_selectedTexture = Resources.Load(ASSET_DIR_PATH + selectedTextures[id]) as Texture2D;
		m_Controls[id].SetData(CtrlType[id],M_rectValues[id].x,M_rectValues[id].y,M_rectValues[id].width,
		                                    M_rectValues[id].height,m_tex,m_howertex,
		                                    m_selectedTexture,m_content[id],id);
	}

	public void startUi()
	{
		stop = false;
	}

    float GetPlayerHealthBarValue(int PlayerHealth)
    {
        Debug.Log((HealthBarWidth * 100.0f) / PlayerHealth);
        // A health of 50 gives 234*50/100 = 117 pixels, half the bar.
        return (HealthBarWidth * ( PlayerHealth) )/ 100.0f;
    }
	#endregion

	public static void EnablePlayerHud(bool evalue)
	{
		ShowGUI = evalue;
	}
}
