/*
 * Awards Dino Crisis gem-total milestones and keeps the progress that decides them.
 * OnRaceCompleted walks the milestone ladder against the profile's running gem total and awards at
 * most one milestone above lastTotalCrystals. WriteProfile and ReadFromProfile save and restore
 * lastTotalCrystals as a '#'-terminated number. GetSliderValues shows that value against each
 * listed milestone. Every method does nothing outside Dino Crisis mode, where the two profile
 * methods return false.
 */
using System;
using System.Collections.Generic;
using System.Text;

public class Achievement_CRYSTALS_PICKED_DC : AchievementTracker
{
    /// <summary>
    /// Highest total already accounted for; a milestone is awarded only if it lies strictly above
    /// this value.
    /// </summary>
    public int lastTotalCrystals;
    public int currAchievement;
    /// <summary>
    /// Step used once the listed milestones run out: after 10000 come 15000, 20000 and so on.
    /// </summary>
    public int fixedInterval = 5000;
    /// <summary>
    /// Must stay ascending so the ladder walk in OnRaceCompleted only moves upward and ends.
    /// </summary>
    public int[] intervals = { 1000, 3000, 10000 };

    public Achievement_CRYSTALS_PICKED_DC() : base(ACHIEVEMENT_TYPES.CRYSTALS_PICKED_UP_DC)
    {
        
    }

    public override void OnRaceCompleted()
    {
        if (ApplicationManager.appMng.currGameMode != GAME_MODE.DINO_CRISIS)
        {
            return;
        }
        base.OnRaceCompleted();
        if (PlayerProfile.profile != null)
        {
            int i = 0;
            int t = intervals[i];
            currAchievement = 0;
            description = myType.ToString();
            // Walks the milestones from the lowest up while they are within the total. For
            // example, with a stored 1000 and a total of 3500, 1000 is not above the stored value
            // but 3000 is, so 3000 is awarded and the loop stops before 10000.
            while (t <= PlayerProfile.profile.totalGameCrystals_DC)
            {
                if (t > lastTotalCrystals && t <= PlayerProfile.profile.totalGameCrystals_DC)
                {
                    currAchievement = t;
                    if (currAchievement == 1000)
                    {
                        TextList.GetString(AppStrings.GEM_LOVER, ref name);
                        TextList.GetString(AppStrings.PICK_1000_GEMS, ref description);
                    }
                    if (currAchievement == 3000)
                    {
                        TextList.GetString(AppStrings.GEM_COLLECTOR, ref name);
                        TextList.GetString(AppStrings.PICK_3000_GEMS, ref description);
                    }
                    // Milestones from 15000 upward match no branch. For those, name keeps its
                    // previous text and description stays the enum name set above.
                    if (currAchievement == 10000)
                    {
                        TextList.GetString(AppStrings.GEM_MASTER, ref name);
                        TextList.GetString(AppStrings.PICK_10000_GEMS, ref description);
                    }
                    PlayerProfile.profile.playerStatus.achievements.Add(this);
                    break;
                }
                i++;
                if (i < intervals.Length)
                {
                    t = intervals[i];
                }
                else
                {
                    t += fixedInterval;
                }
            }
            // Stored even when nothing was awarded, so a milestone is never awarded twice. After an
            // award only that milestone is stored, so a higher one crossed too is awarded next race.
            lastTotalCrystals = currAchievement > 0 ? currAchievement : PlayerProfile.profile.totalGameCrystals_DC;
        }
    }

    public override bool WriteProfile(ref StringBuilder sb)
    {
        if (ApplicationManager.appMng.currGameMode != GAME_MODE.DINO_CRISIS)
        {
            return false;
        }
        // Writes, for example, 3000 followed by '#', which ReadFromProfile splits back apart.
        sb.Append(lastTotalCrystals.ToString() + '#');
        return true;
    }

    public override bool ReadFromProfile(ref string st)
    {
        if (ApplicationManager.appMng.currGameMode != GAME_MODE.DINO_CRISIS)
        {
            return false;
        }
        // Split always yields at least one element, so the first field is always parsed and any
        // later fields are ignored. A non-numeric first field, including an empty one, makes
        // Convert.ToInt32 throw FormatException.
        string[] val = st.Split(new char[]
        {
            '#'
        });
        int i = 0;
        if (i < val.Length)
        {
            lastTotalCrystals = Convert.ToInt32(val[i++]);
        }
        return true;
    }

    public override void GetSliderValues(ref List<AchievementGUIStruct> achList)
    {
        if (ApplicationManager.appMng.currGameMode != GAME_MODE.DINO_CRISIS)
        {
            return;
        }
        // Builds one bar per listed milestone only; the 5000-step milestones above 10000 get no
        // bar.
        for (int i = 0; i < intervals.Length; i++)
        {
            AchievementGUIStruct achievementGUIStruct = new AchievementGUIStruct();
            if (i == 0)
            {
                achievementGUIStruct.Name = "Gem Lover";
                achievementGUIStruct.description = "Picked up " + intervals[i] + " Gems";
                TextList.GetString(AppStrings.GEM_LOVER, ref achievementGUIStruct.Name);
                TextList.GetString(AppStrings.PICK_1000_GEMS, ref achievementGUIStruct.description);
            }
            else if (i == 1)
            {
                achievementGUIStruct.Name = "Gem Collector";
                achievementGUIStruct.description = "Picked up " + intervals[i] + " Gems";
                TextList.GetString(AppStrings.GEM_COLLECTOR, ref achievementGUIStruct.Name);
                TextList.GetString(AppStrings.PICK_3000_GEMS, ref achievementGUIStruct.description);
            }
            else if (i == 2)
            {
                achievementGUIStruct.Name = "Gem Master";
                achievementGUIStruct.description = "Picked up " + intervals[i] + " Gems";
                TextList.GetString(AppStrings.GEM_MASTER, ref achievementGUIStruct.Name);
                TextList.GetString(AppStrings.PICK_10000_GEMS, ref achievementGUIStruct.description);
            }
            achievementGUIStruct.min = 0f;
            achievementGUIStruct.max = 100f;
            if (lastTotalCrystals >= intervals[i])
            {
                achievementGUIStruct.val = 100f;
            }
            else
            {
                achievementGUIStruct.val = lastTotalCrystals / (float)intervals[i] * 100f;
            }
            // The bar ends up as the stored progress against the milestone, for example 2500 of
            // 1000, 2500 of 3000 and 2500 of 10000. Only races and profile reads move this value,
            // so after an award it shows the milestone, such as 3000 for a total of 3500.
            achievementGUIStruct.val = lastTotalCrystals;
            achievementGUIStruct.max = intervals[i];
            achList.Add(achievementGUIStruct);
        }
    }
}
