/*
 * Awards Dino Flight gem-total milestones. OnRaceCompleted compares the profile's running Dino
 * Flight gem total with lastTotalCrystals and awards at most one newly crossed milestone per race.
 * The profile methods store and reload that one number as text ending in '#'. GetSliderValues
 * shows it against each listed milestone. Outside Dino Flight mode every method returns early, and
 * the profile methods return false.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class Achievement_CRYSTALS_PICKED_DF : AchievementTracker
{
    /// <summary>
    /// Progress already counted; only milestones strictly above it can still be awarded.
    /// </summary>
    public int lastTotalCrystals;
    public int currAchievement;
    /// <summary>
    /// Added to the last milestone once the list is used up, giving 15000, 20000 and so on after
    /// 10000.
    /// </summary>
    public int fixedInterval = 5000;
    /// <summary>
    /// Kept in ascending order, which the upward walk in OnRaceCompleted depends on.
    /// </summary>
    public int[] intervals = { 1000, 3000, 10000 };

    public Achievement_CRYSTALS_PICKED_DF() : base(ACHIEVEMENT_TYPES.CRYSTALS_PICKED_UP_DF)
    {
        
    }
    
    public override void OnRaceCompleted()
    {
        if (ApplicationManager.appMng.currGameMode != GAME_MODE.DINO_FLIGHT)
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
            // Climbs the ladder while the milestone is within the total and stops at the first one
            // above the stored value. For example, a stored 3000 and a total of 12000 skip 1000
            // and 3000, then award 10000.
            while (t <= PlayerProfile.profile.totalGameCrystals_DF)
            {
                if (t > lastTotalCrystals && t <= PlayerProfile.profile.totalGameCrystals_DF)
                {
                    currAchievement = t;
                    if (currAchievement == 1000)
                    {
                        TextList.GetString(AppStrings.BRONZE_GEM_COLLECTOR, ref name);
                        TextList.GetString(AppStrings.PICK_1000_GEMS, ref description);
                    }
                    if (currAchievement == 3000)
                    {
                        TextList.GetString(AppStrings.SILVER_GEM_COLLECTOR, ref name);
                        TextList.GetString(AppStrings.PICK_3000_GEMS, ref description);
                    }
                    // A 15000 or higher milestone matches none of these checks. In that case name
                    // keeps its last text and description remains the enum name.
                    if (currAchievement == 10000)
                    {
                        TextList.GetString(AppStrings.GOLD_GEM_COLLECTOR, ref name);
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
            // Updated after every race in this mode: to the awarded milestone, or else to the total.
            lastTotalCrystals = currAchievement > 0 ? currAchievement : PlayerProfile.profile.totalGameCrystals_DF;
        }
    }

    public override bool WriteProfile(ref StringBuilder sb)
    {
        if (ApplicationManager.appMng.currGameMode != GAME_MODE.DINO_FLIGHT)
        {
            return false;
        }
        // The saved form is the number with a trailing '#', for example 10000 followed by '#'.
        sb.Append(lastTotalCrystals.ToString() + '#');
        return true;
    }

    public override bool ReadFromProfile(ref string st)
    {
        if (ApplicationManager.appMng.currGameMode != GAME_MODE.DINO_FLIGHT)
        {
            return false;
        }
        // The first '#'-separated field is always converted, because Split returns at least one
        // element. Later fields are ignored, and a non-numeric or empty first field throws
        // FormatException from Convert.ToInt32.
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
        if (ApplicationManager.appMng.currGameMode != GAME_MODE.DINO_FLIGHT)
        {
            return;
        }
        // Only the three listed milestones get a bar; higher 5000-step milestones are not shown.
        for (int i = 0; i < intervals.Length; i++)
        {
            AchievementGUIStruct achievementGUIStruct = new AchievementGUIStruct();
            if (i == 0)
            {
                achievementGUIStruct.Name = "Bronze Gem Collector";
                achievementGUIStruct.description = "Picked up " + intervals[i] + " Gems";
                TextList.GetString(AppStrings.BRONZE_GEM_COLLECTOR, ref achievementGUIStruct.Name);
                TextList.GetString(AppStrings.PICK_1000_GEMS, ref achievementGUIStruct.description);
            }
            else if (i == 1)
            {
                achievementGUIStruct.Name = "Silver Gem Collector";
                achievementGUIStruct.description = "Picked up " + intervals[i] + " Gems";
                TextList.GetString(AppStrings.SILVER_GEM_COLLECTOR, ref achievementGUIStruct.Name);
                TextList.GetString(AppStrings.PICK_3000_GEMS, ref achievementGUIStruct.description);
            }
            else if (i == 2)
            {
                achievementGUIStruct.Name = "Gold Gem Collector";
                achievementGUIStruct.description = "Picked up " + intervals[i] + " Gems";
                TextList.GetString(AppStrings.GOLD_GEM_COLLECTOR, ref achievementGUIStruct.Name);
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
            // The final bar is the stored progress over the milestone, for example 1200 of 1000,
            // 1200 of 3000 and 1200 of 10000. After an award the stored value is the milestone
            // itself, not the full total.
            achievementGUIStruct.val = lastTotalCrystals;
            achievementGUIStruct.max = intervals[i];
            achList.Add(achievementGUIStruct);
        }
    }
}
