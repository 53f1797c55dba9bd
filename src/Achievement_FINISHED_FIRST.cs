/*
 * Awards first-place-finish milestones in DINO_CHARGE mode from the profile's
 * finishedFirstCount_DC. OnRaceCompleted walks thresholds 20, 50, 75, 100 and on and takes the
 * first one above the stored lastFinishedFirstCount and not above the count, adding this tracker
 * to the achievements list for any such match. Only 20 and 50 get their own localized name and
 * description. The stored count is read and written only while DINO_CHARGE is active, and
 * GetSliderValues turns it into one row per listed threshold.
 */
using UnityEngine;

public class Achievement_FINISHED_FIRST : AchievementTracker
{
	public int lastFinishedFirstCount;
	public int currAchievement;
	public int fixedInterval = 25;
	public int[] intervals = new int[]{20, 50};
		
	public Achievement_FINISHED_FIRST():base(ACHIEVEMENT_TYPES.FINISHED_FIRST)
	{
	}
	
	public override void OnRaceCompleted ()
	{
		if(ApplicationManager.appMng.currGameMode != GAME_MODE.DINO_CHARGE)
			return;
		base.OnRaceCompleted ();
		if(PlayerProfile.profile != null) 
		{
			int i = 0;
			int t = intervals[i];
			currAchievement = 0;
		    description = myType.ToString();
			
			// With a stored 18 and a count of 21, t = 20 matches; with a stored 21 the loop ends
			// once t passes 21, matching nothing.
			while(t<=PlayerProfile.profile.finishedFirstCount_DC)
			{
				if(t>lastFinishedFirstCount && t <= PlayerProfile.profile.finishedFirstCount_DC)
				{
					
					currAchievement = t;

					// Added before the text is chosen, so a match at 75 or above is added too,
					// with the type-name description.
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
			
			// The full count becomes the stored value, so the next race matches only thresholds
			// above it; e.g. a count of 22 leaves 50 as the next candidate.
			lastFinishedFirstCount = PlayerProfile.profile.finishedFirstCount_DC; 
		}
	}
	
	public override bool WriteProfile (ref System.Text.StringBuilder sb)
	{
		if(ApplicationManager.appMng.currGameMode != GAME_MODE.DINO_CHARGE)
			return false;
		sb.Append(lastFinishedFirstCount.ToString()+'#');
		return true;
	}

	public override bool ReadFromProfile (ref string st)
	{
		if(ApplicationManager.appMng.currGameMode != GAME_MODE.DINO_CHARGE)
			return false;
		string[] val = st.Split('#');
		int i=0;
		if (i < val.Length) {
			// Non-numeric text in the first '#'-separated field makes Convert.ToInt32 throw.
			lastFinishedFirstCount = System.Convert.ToInt32(val[i++]);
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
		    // Rows are labelled by threshold value, so a value other than 20 or 50 in intervals
		    // gets no name or description set here.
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
			// Row ends with val as the stored count and max as the threshold, e.g. 20 of 50.
			aS.max = intervals[i];
			achList.Add(aS);
		}
	}
}
