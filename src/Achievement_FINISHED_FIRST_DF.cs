/*
 * Awards first-place-finish milestones in DINO_FLIGHT mode from the profile's
 * finishedFirstCount_DF. After each race in this mode, thresholds 20, 50, 75, 100 and on are
 * checked against the stored lastFinishedFirstCount, and the first newly reached one adds this
 * tracker to the achievements list. Localized name and description exist only for 20 and 50. The
 * stored count is saved and loaded only in DINO_FLIGHT, and GetSliderValues shows it as one row
 * per listed threshold.
 */
using UnityEngine;

public class Achievement_FINISHED_FIRST_DF : AchievementTracker
{
	public int lastFinishedFirstCount;
	public int currAchievement;
	public int fixedInterval = 25;
	public int[] intervals = new int[]{20, 50};
		
	public Achievement_FINISHED_FIRST_DF():base(ACHIEVEMENT_TYPES.FINISHED_FIRST_DF)
	{
	}
	
	public override void OnRaceCompleted ()
	{
		if(ApplicationManager.appMng.currGameMode != GAME_MODE.DINO_FLIGHT)
			return;
		base.OnRaceCompleted ();
		if(PlayerProfile.profile != null) 
		{
			int i = 0;
			int t = intervals[i];
			currAchievement = 0;
		    description = myType.ToString();
			
			// Ends at the first threshold above the stored count and not above the current one;
			// e.g. stored 45 and current 52 skip 20 and match 50.
			while(t<=PlayerProfile.profile.finishedFirstCount_DF)
			{
				if(t>lastFinishedFirstCount && t <= PlayerProfile.profile.finishedFirstCount_DF)
				{
					
					currAchievement = t;

					// Every match is added, including 75 and beyond, which keep the description
					// set to the type name.
					PlayerProfile.profile.playerStatus.achievements.Add(this);
					
					if(currAchievement == 20)
					{
						name = "Dino Rider";
					    description = "Finished 1st, "+currAchievement+" times";
						
						TextList.GetString(AppStrings.DINO_RIDER, ref name);
					    TextList.GetString(AppStrings.FIRST_20_TIMES, ref description);
					}
					else if(currAchievement == 50)
					{
						name = "Dino Jockey";
					    description = "Finished 1st, "+currAchievement+" times";
						
						TextList.GetString(AppStrings.DINO_JOCKEY, ref name);
					    TextList.GetString(AppStrings.FIRST_50_TIMES, ref description);
					}
					
					break;
					
				}
				i++;
				if(i<intervals.Length)
					t = intervals[i];
				else
				{
					t += fixedInterval; 	
				}
				
				
			}
			
			// Replaced by the current count after every race in this mode, so each threshold can
			// match only once.
			lastFinishedFirstCount = PlayerProfile.profile.finishedFirstCount_DF; 
		}
	}
	
	public override bool WriteProfile (ref System.Text.StringBuilder sb)
	{
		if(ApplicationManager.appMng.currGameMode != GAME_MODE.DINO_FLIGHT)
			return false;
		sb.Append(lastFinishedFirstCount.ToString()+'#');
		return true;
	}

	public override bool ReadFromProfile (ref string st)
	{
		if(ApplicationManager.appMng.currGameMode != GAME_MODE.DINO_FLIGHT)
			return false;
		string[] val = st.Split('#');
		int i=0;
		if (i < val.Length) {
			// A first field that is not a whole number makes Convert.ToInt32 throw.
			lastFinishedFirstCount = System.Convert.ToInt32(val[i++]);
		}
		return true;
	}
	
	
	
	public override void GetSliderValues (ref System.Collections.Generic.List<AchievementGUIStruct> achList)
	{
		if(ApplicationManager.appMng.currGameMode != GAME_MODE.DINO_FLIGHT)
			return;
		for(int i=0; i<intervals.Length; i++)
		{
		    AchievementGUIStruct aS = new AchievementGUIStruct();
		    // Labels are chosen by threshold value, not position, so changing intervals changes
		    // which rows get localized text.
		    if(intervals[i]==20)
		    {
				aS.Name = "Dino Rider";
			   	aS.description = "Finished 1st "+intervals[i].ToString()+" times";
				TextList.GetString(AppStrings.DINO_RIDER, ref aS.Name);
			    TextList.GetString(AppStrings.FIRST_20_TIMES, ref aS.description);
		    }
		    else if(intervals[i]==50)
		    {
				aS.Name = "Dino Jockey";
			   	aS.description = "Finished 1st "+intervals[i].ToString()+" times";
				TextList.GetString(AppStrings.DINO_JOCKEY, ref aS.Name);
			    TextList.GetString(AppStrings.FIRST_50_TIMES, ref aS.description);
			}
			aS.min = 0;
			aS.max = 100;
			if(lastFinishedFirstCount>=intervals[i])
			  aS.val = 100;
			else
			  aS.val = ((float)lastFinishedFirstCount/(float)intervals[i])*100;
			aS.val = lastFinishedFirstCount;
			// Row ends with val as the stored count and max as the threshold, e.g. 33 of 50.
			aS.max = intervals[i];
			achList.Add(aS);
		}
	}
}
