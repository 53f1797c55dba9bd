/*
 * Tracks a one-off Dino Roar gems achievement. OnRaceCompleted counts the races in which every gem
 * was picked up and queues this tracker. GetSliderValues builds its bar from the player's current
 * status flag rather than from that count.
 */
using System.Collections.Generic;
using UnityEngine;

public class Achievement_ALL_CRYSTALS_DR : AchievementTracker
{
    public Achievement_ALL_CRYSTALS_DR() : base(ACHIEVEMENT_TYPES.PICKED_ALL_CRYSTALS_DR)
    {
        
    }

    public int allCrystalsPickedCount;

    public override void OnRaceCompleted()
    {
        if (ApplicationManager.appMng.currGameMode != GAME_MODE.DINO_ROAR)
        {
            return;
        }
        // Every qualifying Dino Roar race raises the count and adds this tracker to the
        // achievement list again, so the list can hold it more than once.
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
        if (ApplicationManager.appMng.currGameMode != GAME_MODE.DINO_ROAR)
        {
            return;
        }
        AchievementGUIStruct achievementGUIStruct = new AchievementGUIStruct();
        achievementGUIStruct.Name = "Gems Expert";
        achievementGUIStruct.description = "Picked All Gems";
        achievementGUIStruct.min = 0f;
        achievementGUIStruct.max = 248f;
        achievementGUIStruct.val = 0f;
        TextList.GetString(AppStrings.COMPLETIONIST, ref achievementGUIStruct.Name);
        TextList.GetString(AppStrings.PICK_ALL_GEMS, ref achievementGUIStruct.description);
        // The bar reads the live pickedAllGems flag, so it shows 248 of 248 only while that flag
        // is set and 0 of 248 otherwise. allCrystalsPickedCount plays no part here.
        if (PlayerProfile.profile.playerStatus.pickedAllGems)
        {
            achievementGUIStruct.val = 248f;
        }
        achList.Add(achievementGUIStruct);
    }
}
