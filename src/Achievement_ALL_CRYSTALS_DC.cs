/*
 * Tracks a one-off Dino Crisis gems achievement. OnRaceCompleted counts the races in which every
 * gem was picked up and queues this tracker on the player's achievement list. GetSliderValues
 * turns that count into a full or empty bar.
 */
using System.Collections.Generic;
using UnityEngine;

public class Achievement_ALL_CRYSTALS_DC : AchievementTracker
{
    public Achievement_ALL_CRYSTALS_DC() : base(ACHIEVEMENT_TYPES.PICKED_ALL_CRYSTALS_DC)
    {
        
    }

    public int allCrystalsPickedCount;

    public override void OnRaceCompleted()
    {
        if (ApplicationManager.appMng.currGameMode != GAME_MODE.DINO_CRISIS)
        {
            return;
        }
        // Every qualifying race raises the count and adds this tracker to the list again. The
        // literal texts are assigned before being passed by ref to the TextList lookups.
        if (PlayerProfile.profile.playerStatus.pickedAllGems)
        {
            allCrystalsPickedCount++;
            PlayerProfile.profile.playerStatus.achievements.Add(this);
            name = "Completionist";
            description = "Picked up all gems in a race";
            TextList.GetString(AppStrings.COMPLETIONIST, ref name);
            TextList.GetString(AppStrings.PICK_ALL_GEMS, ref description);
        }
    }

    public override void GetSliderValues(ref List<AchievementGUIStruct> achList)
    {
        if (ApplicationManager.appMng.currGameMode != GAME_MODE.DINO_CRISIS)
        {
            return;
        }
        AchievementGUIStruct achievementGUIStruct = new AchievementGUIStruct();
        achievementGUIStruct.Name = "Completionist";
        achievementGUIStruct.description = "Picked All Gems";
        achievementGUIStruct.min = 0f;
        achievementGUIStruct.max = 100f;
        achievementGUIStruct.val = 0f;
        TextList.GetString(AppStrings.COMPLETIONIST, ref achievementGUIStruct.Name);
        TextList.GetString(AppStrings.PICK_ALL_GEMS, ref achievementGUIStruct.description);
        // Any one qualifying race fills the bar: 0 of 100 before it, 100 of 100 after. This class
        // does not write the count to the profile, since WriteProfile is not overridden.
        if (allCrystalsPickedCount > 0)
        {
            achievementGUIStruct.val = 100f;
        }
        achList.Add(achievementGUIStruct);
    }
}
