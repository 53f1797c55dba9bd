/*
 * Tracks how often the player beat their own record in DINO_CHARGE mode and awards the 20-time
 * milestone. OnRaceCompleted compares the profile's beatOwnRecordCount with the stored
 * lastBeatOwnRecordCount, walking thresholds 20, 45, 70 and on. Only a match at 20 adds this
 * tracker to the achievements list with localized text. Every override but the constructor does
 * nothing outside DINO_CHARGE, and there the profile read and write return false.
 */
using UnityEngine;

public class Achievement_BEAT_OWN_RECORD_DC : AchievementTracker
{
	public int lastBeatOwnRecordCount;
	public int currAchievement;
	public int fixedInterval = 25;
	public int[] intervals = new int[]{20};
		
	public Achievement_BEAT_OWN_RECORD_DC():base(ACHIEVEMENT_TYPES.BEAT_OWN_RECORD_DC)
	{
	}
	
	public override void OnRaceCompleted ()
	{		
		if(ApplicationManager.appMng.currGameMode != GAME_MODE.DINO_CHARGE)
			return;
		base.OnRaceCompleted ();
		if (PlayerProfile.profile != null) 
		{
			int i = 0;
			int t = intervals[i];
			currAchievement = 0;
		    description = myType.ToString();
			
			// Stops at the first threshold above the last count and not above the current one, or
			// once thresholds pass the count; e.g. last 15 and count 21 match 20.
			while(t<=PlayerProfile.profile.beatOwnRecordCount)
			{
		        if(t>lastBeatOwnRecordCount && t <= PlayerProfile.profile.beatOwnRecordCount)
		        {
			        currAchievement = t;
		        	if(t==20)
		        	{
						PlayerProfile.profile.playerStatus.achievements.Add(this);
		                name = "Never Satisfied";
						description = "Beaten your own Record  "+ currAchievement +" times";
						
						TextList.GetString(AppStrings.NEVER_SATISFIED, ref name);
					    TextList.GetString(AppStrings.BEAT_OWN_RECORD_20, ref description);
		        	}
		        	
					break;
				}
				i++;
				if (i < intervals.Length)
					t = intervals [i];
				else {
					t += fixedInterval; 
				}
			}
			
			// Stored as the full count, whether or not anything matched, so later races only match
			// thresholds above it.
			lastBeatOwnRecordCount = PlayerProfile.profile.beatOwnRecordCount; 	
		}
	}
    
	public override bool WriteProfile (ref System.Text.StringBuilder sb)
	{
		if(ApplicationManager.appMng.currGameMode != GAME_MODE.DINO_CHARGE)
			return false;
		sb.Append(lastBeatOwnRecordCount.ToString()+'#');
		return true;
	}

	public override bool ReadFromProfile (ref string st)
	{
		if(ApplicationManager.appMng.currGameMode != GAME_MODE.DINO_CHARGE)
			return false;
		// Only the first '#'-separated field is used; non-numeric text makes Convert.ToInt32
		// throw.
		string[] val = st.Split('#');
		int i=0;
		if (i < val.Length) {
			lastBeatOwnRecordCount = System.Convert.ToInt32(val[i++]);
		}
		return true;
	}	
	
	public override void GetSliderValues (ref System.Collections.Generic.List<AchievementGUIStruct> achList)
	{
		if(ApplicationManager.appMng.currGameMode != GAME_MODE.DINO_CHARGE)
			return;
		for(int i=0; i<intervals.Length; i++)
		{
		    AchievementGUIStruct aS = new AchievementGUIStruct();
			aS.Name = "Never Satisfied";
		   	aS.description = "Beat your own Record "+intervals[i].ToString()+" Times";
			aS.min = 0;
			aS.max = 100;
			if(lastBeatOwnRecordCount>=intervals[i])
			  aS.val = 100;
			else
			  aS.val = ((float)lastBeatOwnRecordCount/(float)intervals[i])*100;
		    TextList.GetString(AppStrings.NEVER_SATISFIED, ref aS.Name);
		    TextList.GetString(AppStrings.BEAT_OWN_RECORD_20, ref aS.description);
			// The row ends with max as the threshold and val as the stored count, e.g. 12 of 20.
			aS.max =intervals[i];
			aS.val = lastBeatOwnRecordCount;
			achList.Add(aS);
		}
	}
}
