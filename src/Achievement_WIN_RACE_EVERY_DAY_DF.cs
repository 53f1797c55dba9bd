/*
 * Keeps a stored last date and race count for the win-every-day milestone in DINO_FLIGHT mode and
 * reports them as one progress row. Neither field is changed here: OnRaceCompleted only calls the
 * base in this mode, and the profile methods save and load the pair only in DINO_FLIGHT.
 */
using UnityEngine;

public class Achievement_WIN_RACE_EVERY_DAY_DF : AchievementTracker{
	int raceCount;
	System.DateTime lastDate;
	public Achievement_WIN_RACE_EVERY_DAY_DF()
		:base(ACHIEVEMENT_TYPES.WIN_RACE_EVERY_DAY_DF)
	{	
	}
	
	public override void OnRaceCompleted ()
	{
		if(ApplicationManager.appMng.currGameMode != GAME_MODE.DINO_FLIGHT)
			return;
		base.OnRaceCompleted ();
	}
	
	public override bool WriteProfile (ref System.Text.StringBuilder sb)
	{
		if(ApplicationManager.appMng.currGameMode != GAME_MODE.DINO_FLIGHT)
			return false;
		// Written with the current culture's date format, which Convert.ToDateTime reads back
		// under the same culture.
		sb.Append(lastDate.ToString()+'#');
		sb.Append(raceCount.ToString()+'#');

		return true;
	}

	public override bool ReadFromProfile (ref string st)
	{
		if(ApplicationManager.appMng.currGameMode != GAME_MODE.DINO_FLIGHT)
			return false;
		string[] val = st.Split('#');
		int i=0;
		if (i < val.Length) {
			// Date comes first and count second; if the count field is absent, raceCount keeps its
			// value.
			lastDate = System.Convert.ToDateTime(val[i++]);
		}
		if (i < val.Length) {
			raceCount = System.Convert.ToInt32(val[i++]);
		}

		return true;
	}	
	
	public override void GetSliderValues (ref System.Collections.Generic.List<AchievementGUIStruct> achList)
	{
		if(ApplicationManager.appMng.currGameMode != GAME_MODE.DINO_FLIGHT)
			return;
		AchievementGUIStruct aS = new AchievementGUIStruct();
		aS.Name = "Returning Champ";
		aS.description = "Win race every day";
		aS.min = 0;
		aS.max = 100;
		if(raceCount<7)
			aS.val=((float)raceCount/7.0f)*100.0f;
		else
			aS.val=100;
		TextList.GetString(AppStrings.RETURNING_CHAMP, ref aS.Name);
		TextList.GetString(AppStrings.WIN_RACE_EVERY_DAY, ref aS.description);
		// Final row shows raceCount out of 7, e.g. 5 of 7.
		aS.max=7;
		aS.val = raceCount;
		achList.Add(aS);
		
	}
}
