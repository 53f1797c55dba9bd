/*
 * Tracks three Dino Roar obstacle achievements, one per track. OnRaceCompleted awards a track's
 * achievement when that race was completed without an obstacle collision. A flag on the
 * AchievemntsStatus singleton keeps each award one-time. GetSliderValues builds three bars
 * straight from the profile's per-track records, so the slider path does not depend on what
 * OnRaceCompleted stored.
 */
using System.Collections.Generic;

public class Achievement_ALL_OBSTACLES_DESTROYED : AchievementTracker
{
    private int count;
    private bool Destroyed_Track01;
    private bool Destroyed_Track02;
    private bool Destroyed_Track03;

    /// <summary>
    /// Per-track slider maximums, in the same index order as currGame.tracks: 23, 26 and 18 for
    /// tracks 0, 1 and 2.
    /// </summary>
    public int[] intervals = { 23, 26, 18 };
    public int[] trackhigh = new int[3];
    /// <summary>
    /// Set for a track's index when its achievement is awarded. This class does not write it to the
    /// profile.
    /// </summary>
    public bool[] highestcount = new bool[3];

    private static Dictionary<string, int> ar;

    public Achievement_ALL_OBSTACLES_DESTROYED() : base(ACHIEVEMENT_TYPES.OBSTACLES_DESTROYED)
    {
    }

    public override void OnRaceCompleted()
    {
        if (ApplicationManager.appMng.currGameMode != GAME_MODE.DINO_ROAR)
        {
            return;
        }
        // Both conditions must hold for the race that just ended. A completed race with any
        // obstacle collision awards nothing.
        if (PlayerProfile.profile.currTrack.LevelCompleted && !PlayerProfile.profile.currTrack.playerCollidedwithObstacle)
        {
            // Matches exact level names only; any other level name falls through with no award.
            switch (PlayerProfile.profile.currTrack.levelName)
            {
                case "dinoroar_track_01_green":
                    // Once RoarPro is true, later clean runs of this track add nothing. The same
                    // pattern holds for RoarMaster and RoarExpert below.
                    if (!AchievemntsStatus.getInstance().RoarPro)
                    {
                        TextList.GetString(AppStrings.DESTROY_OBSTACLE_01, ref name);
                        TextList.GetString(AppStrings.DESTROY_OBSTACLE_DESC_01, ref description);
                        PlayerProfile.profile.playerStatus.achievements.Add(this);
                        highestcount[0] = true;
                        AchievemntsStatus.getInstance().RoarPro = true;
                    }
                    break;
                case "dinoroar_track_02":
                    if (!AchievemntsStatus.getInstance().RoarMaster)
                    {
                        TextList.GetString(AppStrings.DESTROY_OBSTACLE_02, ref name);
                        TextList.GetString(AppStrings.DESTROY_OBSTACLE_DESC_02, ref description);
                        PlayerProfile.profile.playerStatus.achievements.Add(this);
                        highestcount[1] = true;
                        AchievemntsStatus.getInstance().RoarMaster = true;
                    }
                    break;
                case "dinoroar_track_03":
                    if (!AchievemntsStatus.getInstance().RoarExpert)
                    {
                        TextList.GetString(AppStrings.DESTROY_OBSTACLE_03, ref name);
                        TextList.GetString(AppStrings.DESTROY_OBSTACLE_DESC_03, ref description);
                        PlayerProfile.profile.playerStatus.achievements.Add(this);
                        highestcount[2] = true;
                        AchievemntsStatus.getInstance().RoarExpert = true;
                    }
                    break;
            }
        }
    }


    public override void GetSliderValues(ref List<AchievementGUIStruct> achList)
    {
        if (ApplicationManager.appMng.currGameMode != GAME_MODE.DINO_ROAR)
        {
            return;
        }
        count = 0;
        int[] trackcount = new int[3];
        for (int i = 0; i < 3; i++)
        {
            trackcount[i] = 0;
        }
        // Indexes tracks 0 to 2, so currGame.tracks must hold at least three entries or the
        // indexer throws.
        for (int i = 0; i < 3; i++)
        {
            trackcount[i] = PlayerProfile.profile.currGame.tracks[i].ObstaclesDestroyed;
            if (trackcount[i] > 0)
            {
                count++;
            }
        }
        for (int i = 0; i < 3; i++)
        {
            AchievementGUIStruct achievementGUIStruct = new AchievementGUIStruct();
            if (i == 0)
            {
                achievementGUIStruct.Name = "DESTROY_OBSTACLE_01";
                achievementGUIStruct.description = "Destroy all obstacles In Race1 ";
                TextList.GetString(AppStrings.DESTROY_OBSTACLE_01, ref achievementGUIStruct.Name);
                TextList.GetString(AppStrings.DESTROY_OBSTACLE_DESC_01, ref achievementGUIStruct.description);
            }
            if (i == 1)
            {
                achievementGUIStruct.Name = "DESTROY_OBSTACLE_02";
                achievementGUIStruct.description = "Destroy all obstacles In Race2 ";
                TextList.GetString(AppStrings.DESTROY_OBSTACLE_02, ref achievementGUIStruct.Name);
                TextList.GetString(AppStrings.DESTROY_OBSTACLE_DESC_02, ref achievementGUIStruct.description);
            }
            if (i == 2)
            {
                achievementGUIStruct.Name = "DESTROY_OBSTACLE_03";
                achievementGUIStruct.description = "Destroy all obstacles In Race3 ";
                TextList.GetString(AppStrings.DESTROY_OBSTACLE_03, ref achievementGUIStruct.Name);
                TextList.GetString(AppStrings.DESTROY_OBSTACLE_DESC_03, ref achievementGUIStruct.description);
            }
            // The bar shows the destroyed count, but a clean completion pins it to the maximum.
            // For example, track 1 with 10 destroyed shows 10 of 26, and after a clean finish it
            // shows 26 of 26 whatever the count. A count above the maximum is not clamped.
            achievementGUIStruct.val = trackcount[i];
            if (PlayerProfile.profile.currGame.tracks[i].LevelCompleted && !PlayerProfile.profile.currGame.tracks[i].playerCollidedwithObstacle)
            {
                achievementGUIStruct.val = intervals[i];
            }
            achievementGUIStruct.max = intervals[i];
            achList.Add(achievementGUIStruct);
        }
    }
}
