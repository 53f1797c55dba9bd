/*
 * Awards goon-defeat milestones in DINO_FLIGHT mode from the profile's TotalDinosKilled.
 * Thresholds come from intervals (20, 50) and then grow by fixedInterval (70, 90 and on).
 * OnRaceCompleted awards at most one per race, the first above lastTotalDinosDefeated and not
 * above the total, adding this tracker to the achievements list. That stored value is the only
 * persisted state: WriteProfile and ReadFromProfile keep it as one '#'-ended field, and
 * GetSliderValues reads it for one row per listed threshold.
 */
using UnityEngine;

public class Achievement_DINOS_DEFEATED : AchievementTracker
{
    /// <summary>
    /// Threshold already handled or the last total seen; 0 until a profile string is read, so the
    /// first race can match 20.
    /// </summary>
    public int lastTotalDinosDefeated;
    public int currAchievement;
    public int fixedInterval = 20;
    public int[] intervals = new int[]{ 20, 50 };
	
    public Achievement_DINOS_DEFEATED()
        : base(ACHIEVEMENT_TYPES.DINOS_DEFEATED)
    {
		
    }
	
    public override void OnRaceCompleted()
    {
		if(ApplicationManager.appMng.currGameMode != GAME_MODE.DINO_FLIGHT)
			return;
		base.OnRaceCompleted();
        if (PlayerProfile.profile != null)
        {
            int i = 0;
            int t = intervals[i];
            currAchievement = 0;
            // Kept as the description when the matched threshold is past 50, since only 20 and 50
            // get localized text.
            description = myType.ToString();
			
            while (t <= PlayerProfile.profile.TotalDinosKilled)
            {
                // With a stored 20 and a total of 75, t runs 20 (not above it), then 50, which is
                // awarded and breaks the loop.
                if (t > lastTotalDinosDefeated && t <= PlayerProfile.profile.TotalDinosKilled)
                {
                    currAchievement = t;
                    if (currAchievement == intervals[0])
                    {
						TextList.GetString(AppStrings.DUEL_EXPERT, ref name);
					    TextList.GetString(AppStrings.DEFEAT_GOONS_1, ref description);
                    }
                    if (currAchievement == intervals[1])
                    {
						TextList.GetString(AppStrings.DUEL_MASTER, ref name);
					    TextList.GetString(AppStrings.DEFEAT_GOONS_2, ref description);
                    }
                    PlayerProfile.profile.playerStatus.achievements.Add(this);
                    break;
                }
                i++;
                if (i < intervals.Length)
                    t = intervals[i];
                else
                {
                    t += fixedInterval;
                }
            }
			
            // Updated on every race in this mode so the next race compares against it: to the awarded
            // step, or else to the total, so a higher step crossed too is awarded next race.
            lastTotalDinosDefeated = currAchievement > 0 ? currAchievement : PlayerProfile.profile.TotalDinosKilled;
        }
    }
	
	
    public override bool WriteProfile(ref System.Text.StringBuilder sb)
    {
        sb.Append(lastTotalDinosDefeated.ToString() + '#');
        return true;
    }

    public override bool ReadFromProfile(ref string st)
    {
        string[] val = st.Split('#');
        int i = 0;
        if (i < val.Length)
        {
            // Only the first '#'-separated field is used; non-numeric text makes Convert.ToInt32
            // throw.
            lastTotalDinosDefeated = System.Convert.ToInt32(val[i++]);
        }
        return true;
    }	
	
    public override void GetSliderValues(ref System.Collections.Generic.List<AchievementGUIStruct> achList)
    {
		if(ApplicationManager.appMng.currGameMode != GAME_MODE.DINO_FLIGHT)
			return;
		for (int i = 0; i < intervals.Length; i++)
        {
            AchievementGUIStruct aS = new AchievementGUIStruct();
            if (i == 0)
            {
                aS.Name = "Duel Expert";
                aS.description = "Defeated " + intervals[i] + " goons";
	            TextList.GetString(AppStrings.DUEL_EXPERT, ref aS.Name);
			    TextList.GetString(AppStrings.DEFEAT_GOONS_1, ref aS.description);
            }
            else if (i == 1)
            {
                aS.Name = "Duel Master";
                aS.description = "Defeated " + intervals[i] + " goons";
	            TextList.GetString(AppStrings.DUEL_MASTER, ref aS.Name);
			    TextList.GetString(AppStrings.DEFEAT_GOONS_2, ref aS.description);
            }
            aS.min = 0;
            aS.max = 100;
            if (lastTotalDinosDefeated >= intervals[i])
                aS.val = 100;
            else
                aS.val = ((float)lastTotalDinosDefeated / (float)intervals[i]) * 100;
            // The row ends with val as the stored value and max as the threshold, e.g. 30 against
            // the 50 step.
            aS.val = lastTotalDinosDefeated;
            aS.max = intervals[i];
            achList.Add(aS);
        }
    }
}
