/*
 * Base for immediate-mode GUI controls: SetData fixes a control's type, screen rect, textures and
 * text, and Draw renders it on each OnGUI call according to that type. A pressed button calls
 * ButtonPressed on the instance passed to Draw, which records the control's id in the static
 * m_CurrButtonId.
 */
using UnityEngine;

public class UIBase : MonoBehaviour
{
    #region Enums
	public enum UIControlType
	{
		BUTTON,LABEL,PROGRESSBAR,HORIZONTAL_SLIDER,VERTICAL_SLIDER
	};
	
	#endregion

    #region Varibles
	protected int m_Id;
	public Rect m_rect;
	public Texture2D m_Normal;
	public Texture2D m_CurrentTexture;
	protected Texture2D m_Hower;
	public string m_Content;
	protected UIControlType m_ControlType;
	public Texture2D m_SelectedTextures;
	public float sliderPos = 0;

    public UIBase TargetScript;

	public GUIStyle UiStyle = new GUIStyle();
	public bool isVisible = true;
	public string ASSET_DIR_PATH;
    public static float scalefactor;
	public static float xscalefactor;
	static float IDEAL_WIDTH;
	static float IDEAL_HIEGHT;
    #endregion

    #region Functions      
	public UIBase()
	{
		isVisible = true;
		IDEAL_WIDTH = 800;
		IDEAL_HIEGHT = 600;
        // The scale factors compare the screen with 800 by 600; a screen 1200 pixels tall gives a
        // scalefactor of 2.
        scalefactor = Screen.height / IDEAL_HIEGHT;
		xscalefactor = Screen.width / IDEAL_WIDTH;
	}
	public static int m_CurrButtonId = -1;
	
	public void SetData(UIControlType type,float x , float y, float width, float hiegth, Texture2D normal, Texture2D hower,Texture2D selectedTexture, string content, int Id)
	{
		m_ControlType = type;
		// Only x and y become percentages of the screen; width and height pass through as pixels.
		m_rect = new Rect(GetPrecentofXcreen(x),GetPercentYvalue(y),width,hiegth);
		m_Normal = normal;
		m_Hower = hower;	
		m_Id = Id;
		UiStyle.normal.background = m_Normal;
		UiStyle.hover.background = m_Hower;
		m_SelectedTextures = selectedTexture;
		m_CurrentTexture = m_Normal;
		m_Content = content;
		
		
	}
	
	
	public void ClearControls()
	{
		m_Normal = null;
		m_Hower = null;
		m_CurrentTexture = null;
	}
	public void Draw(UIBase temp)
	{
		
		switch (m_ControlType)
		{
		case(UIControlType.BUTTON):
		{
				
				// When isVisible is false the && skips GUI.Button, so the button is neither drawn
				// nor clickable.
				if( temp.isVisible && GUI.Button(m_rect, string.Empty, UiStyle))
				{
					// The callback goes to temp, not this, so the instance passed in receives the
					// id.
					temp.ButtonPressed(temp.m_Id);
					
				}
				
		}break;
			
		case(UIControlType.LABEL):
		{
				UiStyle.wordWrap = true;
				GUI.Label(m_rect, m_Content,UiStyle);
				
		}break;
			
		case(UIControlType.PROGRESSBAR):
		{
				GUI.DrawTexture(m_rect,m_Normal);
				
		}break;
		case (UIControlType.HORIZONTAL_SLIDER):
		{
			GUI.HorizontalSlider(m_rect,sliderPos,0,1);
		}break;
		case (UIControlType.VERTICAL_SLIDER):
		{
			GUI.VerticalSlider(m_rect,sliderPos,0,1);
		}break;

		}
		
	}

	public virtual void ButtonPressed(int id)
	{
		m_CurrButtonId = id;
		
		
	}
	
    public static float GetPrecentofXcreen(float value)
    {
        // A value of 50 on a screen 1024 pixels wide gives 512.
        return ((Screen.width * value)/100.0f);
    }
    public static float GetPercentYvalue(float value)
    {
        return ((Screen.height * value)/100.0f);
    }

	public void ChangeNormalTexture(Texture2D tex)
	{
		UiStyle.normal.background =tex;
		
	}
    #endregion


}
