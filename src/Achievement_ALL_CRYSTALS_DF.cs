/*
 * Tracks a one-off Dino Flight gems achievement. OnRaceCompleted counts the races in which every
 * gem was picked up and queues this tracker for display. GetSliderValues turns that count into a
 * full or empty bar.
 */
using System.Collections.Generic;
using UnityEngine;

public class Achievement_ALL_CRYSTALS_DF : AchievementTracker
{
    public Achievement_ALL_CRYSTALS_DF() : base(ACHIEVEMENT_TYPES.PICKED_ALL_CRYSTALS_DF)
    {
        
    }
    
    public int allCrystalsPickedCount;

    public override void OnRaceCompleted()
    {
        if (ApplicationManager.appMng.currGameMode != GAME_MODE.DINO_FLIGHT)
        {
            return;
        }
        // Each qualifying race raises the count and re-adds this tracker. The name text comes from
        // the GEMS_EXPERT lookup, with the Completionist literal passed in by ref before it.
        if (PlayerProfile.profile.playerStatus.pickedAllGems)
        {
            allCrystalsPickedCount++;
            PlayerProfile.profile.playerStatus.achievements.Add(this);
            name = "Completionist";
            description = "Picked up all gems in a race";
            TextList.GetString(AppStrings.GEMS_EXPERT, ref name);
            TextList.GetString(AppStrings.PICK_ALL_GEMS, ref description);
        }
    }

    public override void GetSliderValues(ref List<AchievementGUIStruct> achList)
    {
        if (ApplicationManager.appMng.currGameMode != GAME_MODE.DINO_FLIGHT)
        {
            return;
        }
        AchievementGUIStruct achievementGUIStruct = new AchievementGUIStruct();
        achievementGUIStruct.Name = "Gems Expert";
        achievementGUIStruct.description = "Picked All Gems";
        achievementGUIStruct.min = 0f;
        achievementGUIStruct.max = 100f;
        achievementGUIStruct.val = 0f;
        TextList.GetString(AppStrings.GEMS_EXPERT, ref achievementGUIStruct.Name);
        TextList.GetString(AppStrings.PICK_ALL_GEMS, ref achievementGUIStruct.description);
        // One qualifying race is enough: the bar goes from 0 of 100 to 100 of 100. The count lives
        // only in this object, because WriteProfile is not overridden.
        if (allCrystalsPickedCount > 0)
        {
            achievementGUIStruct.val = 100f;
        }
        achList.Add(achievementGUIStruct);
    }
}
