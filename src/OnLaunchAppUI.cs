/*
 * Shows a launch screen with IMGUI, drawing either a full-screen background texture or, when none
 * is assigned, a placeholder text label. Once the display time has run out and the application
 * manager reports its local XML state as ready, it sets the manager's launch-done flag.
 */
using UnityEngine;

public class OnLaunchAppUI : MonoBehaviour {

	float startTime;
	float displayDuration;
	
	public Texture2D backGroundImage;
	
	Rect tempRect = new Rect();

	bool displayLauchScreen = true;
	
	string DisplayString = "Display Logo OR Load a cut scene......";
	
	GUIStyle backgroundstyle = new GUIStyle();
	
	// Use this for initialization
	void Start () 
	{
		displayLauchScreen = true;
		
		startTime = Time.time;
		
		if( backGroundImage != null )
		{
			backgroundstyle.normal.background = backGroundImage;
		}
	}
	
	void OnGUI()
	{
		if( displayLauchScreen )
		{
			// The label rect is anchored at the screen centre, so its top-left corner sits at the
			// middle. On a 1920x1080 screen, for example, it spans x 960 to 1360 and y 540 to 640.
			tempRect.Set( (float)(Screen.width/2), (float)(Screen.height/2), 400, 100 );
			
			
			if( backGroundImage != null )
			{
				// With a texture, the same rect is widened to cover the whole screen and drawn
				// through backgroundstyle.
				tempRect.Set( 0, 0, Screen.width, Screen.height );
				GUI.Label( tempRect, string.Empty, backgroundstyle );
			}
			else
			{
				GUI.Label( tempRect, DisplayString );
			}		
		
			// Both conditions must hold, so the flag stays unset while the XML state is false,
			// however long the screen has been shown.
			if( Time.time - startTime > displayDuration && ApplicationManager.appMng.dinoPenInterface.LocalXMLState )
			{
				ApplicationManager.appMng.flagOnLaunchDisplayDone = true;
			}
			
			
		}
		
		if( ApplicationManager.appMng != null )
		{
			ApplicationManager.appMng.DisplayHelpString();
		}
		
		
	}
}
