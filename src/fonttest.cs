/*
 * Picks large, medium and small fonts for three text sets at startup and stores them in static
 * fields that TextDisplay reads when drawing. Each inspector array is read at indices 0 to 2, so
 * each needs at least three fonts. The defaults set first are overridden by screen height.
 */
using UnityEngine;

public class fonttest : MonoBehaviour {
	
	public Font[] normal_font;
	public Font[] Game_Loclisedfont;
	public Font[] Thaii_Font;
	
	
	//HD
	public Font[] normalfont_hd;	
	public Font[] Hebrew_HD;
	public Font[] Thaii_HD;
	//SEMIHD
	public Font[] normalfont_Semi_hd;	
	public Font[] Hebrew_SemiHD;
	public Font[] Thaii_SemiHD;
	
	public static Font localised_fontlarge;
	public static Font localised_fontmedium;
	public static Font localised_fontsmall;
	
	public static Font fontlarge;
	public static Font fontmedium;
	public static Font fontsmall;
	
	public static Font Thai_Largefont;
	public static Font Thai_MedFont;
	public static Font Thai_SmallFont;
	
	// Use this for initialization
	void Start () 
	{
	
		localised_fontlarge=Game_Loclisedfont[0];
		localised_fontmedium=Game_Loclisedfont[1];
		localised_fontsmall=Game_Loclisedfont[2];
		
		Thai_Largefont=Thaii_Font[0];
		Thai_MedFont=Thaii_Font[1];
		Thai_SmallFont=Thaii_Font[2];
		
		fontlarge=normal_font[0];
		fontmedium=normal_font[1];
		fontsmall=normal_font[2];
		
		// Heights above 1600 take the HD arrays. Heights of 640 or less, and exactly 1600, keep
		// the defaults.
		if(Screen.height>1600)
		{
			localised_fontlarge=Hebrew_HD[0];
			localised_fontmedium=Hebrew_HD[1];
			localised_fontsmall=Hebrew_HD[2];
			
			fontlarge=normalfont_hd[0];
			fontmedium=normalfont_hd[1];
			fontsmall=normalfont_hd[2];
			
			Thai_Largefont=Thaii_HD[0];
			Thai_MedFont=Thaii_HD[1];
			Thai_SmallFont=Thaii_HD[2];
		}
		
		// A height of 1080, for example, takes the semi-HD arrays, but 640 itself does not.
		if(Screen.height>640 && Screen.height<1600)
		{
			localised_fontlarge=Hebrew_SemiHD[0];
			localised_fontmedium=Hebrew_SemiHD[1];
			localised_fontsmall=Hebrew_SemiHD[2];
			
			fontlarge=normalfont_Semi_hd[0];
			fontmedium=normalfont_Semi_hd[1];
			fontsmall=normalfont_Semi_hd[2];
			
			Thai_Largefont=Thaii_SemiHD[0];
			Thai_MedFont=Thaii_SemiHD[1];
			Thai_SmallFont=Thaii_SemiHD[2];
		}
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
