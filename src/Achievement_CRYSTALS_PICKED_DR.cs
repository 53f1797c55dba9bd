/*
 * Awards Dino Roar gem-total milestones over five listed steps plus a fixed 5000 step beyond them.
 * OnRaceCompleted awards at most one newly crossed milestone per race and records progress in
 * lastTotalCrystals. WriteProfile and ReadFromProfile save and reload it in any mode.
 * GetSliderValues first replaces it with the profile's live total, then shows one bar per listed
 * milestone. That replacement changes what the next race can award.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class Achievement_CRYSTALS_PICKED_DR : AchievementTracker
{
    /// <summary>
    /// Progress already counted; OnRaceCompleted awards only milestones strictly above it, and
    /// GetSliderValues overwrites it.
    /// </summary>
    public int lastTotalCrystals;

    public int currAchievement;

    /// <summary>
    /// Step after the listed milestones: 15000 is followed by 20000, 25000 and so on.
    /// </summary>
    public int fixedInterval = 5000;

    /// <summary>
    /// Ascending milestones, each with its own name and description branch in OnRaceCompleted.
    /// </summary>
    public int[] intervals = new int[]
    {
        1000,
        3000,
        5000,
        10000,
        15000
    };

    public Achievement_CRYSTALS_PICKED_DR() : base(ACHIEVEMENT_TYPES.CRYSTALS_PICKED_UP_DR)
    {
    }

    public override void OnRaceCompleted()
    {
        if (ApplicationManager.appMng.currGameMode != GAME_MODE.DINO_ROAR)
        {
            return;
        }
        base.OnRaceCompleted();
        if (PlayerProfile.profile != null)
        {
            int i = 0;
            int t = this.intervals[i];
            this.currAchievement = 0;
            this.description = this.myType.ToString();
            // Example: with a stored 3000 and a total of 11000, the walk skips 1000 and 3000,
            // awards 5000 and stops. The next race then awards 10000.
            while (t <= PlayerProfile.profile.totalGameCrystals_DR)
            {
                if (t > this.lastTotalCrystals && t <= PlayerProfile.profile.totalGameCrystals_DR)
                {
                    this.currAchievement = t;
                    if (this.currAchievement == 1000)
                    {
                        TextList.GetString(AppStrings.GEM_LOVER, ref this.name);
                        TextList.GetString(AppStrings.PICK_1000_GEMS, ref this.description);
                    }
                    if (this.currAchievement == 3000)
                    {
                        TextList.GetString(AppStrings.GEM_COLLECTOR, ref this.name);
                        TextList.GetString(AppStrings.PICK_3000_GEMS, ref this.description);
                    }
                    if (this.currAchievement == 5000)
                    {
                        TextList.GetString(AppStrings.GEM_MASTER, ref this.name);
                        TextList.GetString(AppStrings.PICK_5000_GEMS, ref this.description);
                    }
                    if (this.currAchievement == 10000)
                    {
                        TextList.GetString(AppStrings.GEM_MASTER1, ref this.name);
                        TextList.GetString(AppStrings.PICK_10000_GEMS, ref this.description);
                    }
                    // Milestones of 20000 and up match no branch, so name keeps its previous text
                    // and description is the enum name.
                    if (this.currAchievement == 15000)
                    {
                        TextList.GetString(AppStrings.GEM_MASTER2, ref this.name);
                        TextList.GetString(AppStrings.PICK_15000_GEMS, ref this.description);
                    }
                    PlayerProfile.profile.playerStatus.achievements.Add(this);
                    break;
                }
                i++;
                if (i < this.intervals.Length)
                {
                    t = this.intervals[i];
                }
                else
                {
                    t += this.fixedInterval;
                }
            }
            // Recorded after every Dino Roar race: the awarded milestone, or else the total, so each
            // crossed milestone fires once and a higher one crossed too fires next race.
            this.lastTotalCrystals = this.currAchievement > 0 ? this.currAchievement : PlayerProfile.profile.totalGameCrystals_DR;
        }
    }

    public override bool WriteProfile(ref StringBuilder sb)
    {
        // Unlike the other two gem trackers this has no mode check, so it appends the number and
        // '#' and returns true in every mode.
        sb.Append(this.lastTotalCrystals.ToString() + '#');
        return true;
    }

    public override bool ReadFromProfile(ref string st)
    {
        // Split returns at least one element, so the first field is always converted and the rest
        // ignored. A non-numeric or empty first field throws FormatException.
        string[] val = st.Split(new char[]
        {
            '#'
        });
        int i = 0;
        if (i < val.Length)
        {
            this.lastTotalCrystals = Convert.ToInt32(val[i++]);
        }
        return true;
    }

    public override void GetSliderValues(ref List<AchievementGUIStruct> achList)
    {
        if (ApplicationManager.appMng.currGameMode != GAME_MODE.DINO_ROAR)
        {
            return;
        }
        // Writes the live total into the field OnRaceCompleted compares against. After this call,
        // the next race awards only milestones above this total.
        this.lastTotalCrystals = PlayerProfile.profile.totalGameCrystals_DR;
        for (int i = 0; i < this.intervals.Length; i++)
        {
            AchievementGUIStruct achievementGUIStruct = new AchievementGUIStruct();
            if (i == 0)
            {
                achievementGUIStruct.Name = "Gem Lover";
                achievementGUIStruct.description = "Picked up " + this.intervals[i] + " Gems";
                TextList.GetString(AppStrings.GEM_LOVER, ref achievementGUIStruct.Name);
                TextList.GetString(AppStrings.PICK_1000_GEMS, ref achievementGUIStruct.description);
            }
            else if (i == 1)
            {
                achievementGUIStruct.Name = "Gem Collector";
                achievementGUIStruct.description = "Picked up " + this.intervals[i] + " Gems";
                TextList.GetString(AppStrings.GEM_COLLECTOR, ref achievementGUIStruct.Name);
                TextList.GetString(AppStrings.PICK_3000_GEMS, ref achievementGUIStruct.description);
            }
            else if (i == 2)
            {
                achievementGUIStruct.Name = "Gem Master";
                achievementGUIStruct.description = "Picked up " + this.intervals[i] + " Gems";
                TextList.GetString(AppStrings.GEM_MASTER, ref achievementGUIStruct.Name);
                TextList.GetString(AppStrings.PICK_5000_GEMS, ref achievementGUIStruct.description);
            }
            else if (i == 3)
            {
                achievementGUIStruct.Name = "Gem Master1";
                achievementGUIStruct.description = "Picked up " + this.intervals[i] + " Gems";
                TextList.GetString(AppStrings.GEM_MASTER1, ref achievementGUIStruct.Name);
                TextList.GetString(AppStrings.PICK_10000_GEMS, ref achievementGUIStruct.description);
            }
            else if (i == 4)
            {
                achievementGUIStruct.Name = "Gem Master2";
                achievementGUIStruct.description = "Picked up " + this.intervals[i] + " Gems";
                TextList.GetString(AppStrings.GEM_MASTER2, ref achievementGUIStruct.Name);
                TextList.GetString(AppStrings.PICK_15000_GEMS, ref achievementGUIStruct.description);
            }
            achievementGUIStruct.min = 0f;
            achievementGUIStruct.max = 100f;
            if (this.lastTotalCrystals >= this.intervals[i])
            {
                achievementGUIStruct.val = 100f;
            }
            else
            {
                achievementGUIStruct.val = (float)this.lastTotalCrystals / (float)this.intervals[i] * 100f;
            }
            // Each bar ends as the live total over its milestone. For example, 6000 shows as 6000
            // of 1000, 3000, 5000, 10000 and 15000.
            achievementGUIStruct.val = (float)this.lastTotalCrystals;
            achievementGUIStruct.max = (float)this.intervals[i];
            achList.Add(achievementGUIStruct);
        }
    }
}
