/*
 * Awards snowball-avoidance milestones in DINO_FLIGHT mode and reports progress toward them. After
 * each race, OnRaceCompleted walks thresholds taken from intervals and then spaced by
 * fixedInterval, comparing them with the profile's running total and the stored
 * lastTotalSnowballsAvoided. A matched threshold gets localized text and adds this tracker to the
 * player's achievement list. WriteProfile and ReadFromProfile keep that stored value as one
 * '#'-ended field, and GetSliderValues builds one progress row per listed threshold from it.
 */
using UnityEngine;

public class Achievement_AVOIDED_SNOWBALLS : AchievementTracker
{
	/// <summary>
	/// Highest threshold already handled, or the last total seen; only thresholds above it can be
	/// awarded.
	/// </summary>
	public int lastTotalSnowballsAvoided;
	public int currAchievement;
	/// <summary>
	/// Step between thresholds once intervals is used up, so after 300 come 500, 700 and so on.
	/// </summary>
	public int fixedInterval = 200;
	public int[] intervals = new int[]{25, 100, 300};
		
	public Achievement_AVOIDED_SNOWBALLS():base(ACHIEVEMENT_TYPES.AVOIDED_SNOWBALLS)
	{
	}
	
	public override void OnRaceCompleted ()
	{
		if(ApplicationManager.appMng.currGameMode != GAME_MODE.DINO_FLIGHT)
			return;
		base.OnRaceCompleted ();
		if (PlayerProfile.profile != null) 
		{
			int i = 0;
			// Thresholds are tried in ascending order; with a total of 120 and a stored 25, t runs
			// 25 (already handled), then 100, which is awarded.
			int t = intervals[i];
			currAchievement = 0;
		    // Stays as the description when the matched threshold is past 300, since only the
		    // three listed ones set localized text.
		    description = myType.ToString();
			
			while(t<=PlayerProfile.profile.TotalSnowBallsAvoided)
			{
				if(t>lastTotalSnowballsAvoided && t <= PlayerProfile.profile.TotalSnowBallsAvoided)
				{
					currAchievement = t;
					if(currAchievement == intervals[0])
					{
					    TextList.GetString(AppStrings.BRONZE_FIGHTER, ref name);
					    TextList.GetString(AppStrings.AVOIDED_SNOWBALLS_1, ref description);
					}
					if(currAchievement == intervals[1])
					{
						TextList.GetString(AppStrings.SILVER_FIGHTER, ref name);
					    TextList.GetString(AppStrings.AVOIDED_SNOWBALLS_2, ref description);
					}
					if(currAchievement == intervals[2])
					{
						TextList.GetString(AppStrings.GOLD_FIGHTER, ref name);
					    TextList.GetString(AppStrings.AVOIDED_SNOWBALLS_3, ref description);
					}
					PlayerProfile.profile.playerStatus.achievements.Add(this);
					// At most one milestone is awarded per race; if a race crosses two thresholds,
					// the lower one is added now and the higher one after a later race.
					break;
				}
				i++;
				if(i<intervals.Length)
					t = intervals[i];
				else
				{
					// Past the list, thresholds keep growing by fixedInterval until one exceeds
					// the total, which ends the loop.
					t += fixedInterval; 
				}
				
				
			}
			
			// Recorded even when nothing was awarded, so the same threshold is never awarded
			// twice. After an award only the awarded threshold is recorded.
			lastTotalSnowballsAvoided = currAchievement > 0 ? currAchievement : PlayerProfile.profile.TotalSnowBallsAvoided; 	
		}
	}
	
	
	public override bool WriteProfile (ref System.Text.StringBuilder sb)
	{
		sb.Append(lastTotalSnowballsAvoided.ToString()+'#');
		return true;
	}

	public override bool ReadFromProfile (ref string st)
	{
		// Only the first field is read; text that is not a whole number makes Convert.ToInt32
		// throw.
		string[] val = st.Split('#');
		int i=0;
		if (i < val.Length) {
			lastTotalSnowballsAvoided = System.Convert.ToInt32(val[i++]);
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
		    if(i==0)
		    {
				aS.Name = "Bronze Fighter";
		   	    aS.description = "Avoided "+intervals[i]+" Snowballs";
				TextList.GetString(AppStrings.BRONZE_FIGHTER, ref aS.Name);
			    TextList.GetString(AppStrings.AVOIDED_SNOWBALLS_1, ref aS.description);
		    }
		    else if(i==1)
		    {
				aS.Name = "Silver Fighter";
				aS.description = "Avoided "+intervals[i]+" Snowballs";
				TextList.GetString(AppStrings.SILVER_FIGHTER, ref aS.Name);
			    TextList.GetString(AppStrings.AVOIDED_SNOWBALLS_2, ref aS.description);
		    }
			else if(i==2)
			{
				aS.Name = "Gold Fighter";
				aS.description = "Avoided"+intervals[i]+" Snowballs";
				TextList.GetString(AppStrings.GOLD_FIGHTER, ref aS.Name);
			    TextList.GetString(AppStrings.AVOIDED_SNOWBALLS_3, ref aS.description);
			}
			aS.min = 0;
			aS.max = 100;
			if(lastTotalSnowballsAvoided>=intervals[i])
			  aS.val = 100;
			else
			  aS.val = ((float)lastTotalSnowballsAvoided/(float)intervals[i])*100;
			// The row ends with val as the stored value and max as the threshold, e.g. 10 of 25.
			aS.val = lastTotalSnowballsAvoided;
			aS.max = intervals[i];
			achList.Add(aS);
		}
	}
}
