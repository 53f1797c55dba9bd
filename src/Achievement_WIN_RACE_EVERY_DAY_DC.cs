/*
 * Holds a stored last date and race count for the win-every-day milestone in DINO_CHARGE mode and
 * shows them as one progress row. Nothing here updates raceCount or lastDate: OnRaceCompleted only
 * forwards to the base in this mode, and the profile methods read or write the two fields only in
 * DINO_CHARGE.
 */
using UnityEngine;

public class Achievement_WIN_RACE_EVERY_DAY_DC : AchievementTracker{
	int raceCount;
	System.DateTime lastDate;
	public Achievement_WIN_RACE_EVERY_DAY_DC()
		:base(ACHIEVEMENT_TYPES.WIN_RACE_EVERY_DAY_DC)
	{	
	}
	
	public override void OnRaceCompleted ()
	{
		if(ApplicationManager.appMng.currGameMode != GAME_MODE.DINO_CHARGE)
			return;
		base.OnRaceCompleted ();
	}
	
	public override bool WriteProfile (ref System.Text.StringBuilder sb)
	{
		if(ApplicationManager.appMng.currGameMode != GAME_MODE.DINO_CHARGE)
			return false;
		// The date uses the current culture's format, the same one Convert.ToDateTime parses back
		// in ReadFromProfile.
		sb.Append(lastDate.ToString()+'#');
		sb.Append(raceCount.ToString()+'#');

		return true;
	}

	public override bool ReadFromProfile (ref string st)
	{
		if(ApplicationManager.appMng.currGameMode != GAME_MODE.DINO_CHARGE)
			return false;
		string[] val = st.Split('#');
		int i=0;
		if (i < val.Length) {
			// Fields are read in written order, date then count; a missing count field leaves
			// raceCount unchanged.
			lastDate = System.Convert.ToDateTime(val[i++]);
		}
		if (i < val.Length) {
			raceCount = System.Convert.ToInt32(val[i++]);
		}

		return true;
	}	
	
	public override void GetSliderValues (ref System.Collections.Generic.List<AchievementGUIStruct> achList)
	{
		if(ApplicationManager.appMng.currGameMode != GAME_MODE.DINO_CHARGE)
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
		// Row ends with max 7 and val raceCount, e.g. 3 of 7.
		aS.max=7;
		aS.val = raceCount;
		achList.Add(aS);
		
	}
}
