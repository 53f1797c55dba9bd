/*
 * Copies end-of-race results from static game counters into the profile's playerStatus, and into
 * the current track record for roar gems, obstacles and completion, keeping the track's best
 * values.
 */
using UnityEngine;

public class PlayersaveDta
{

    public int levelnum;

    /// <summary>
    /// Shared instance, created when the class is first used.
    /// </summary>
    public static PlayersaveDta m_PlayerSaveData = new PlayersaveDta();

	public int hightestobstaclevalue;
	public bool[] obstacleachieved = new bool[3];


	public void SaveData(){
		
		PlayerStatus status = PlayerProfile.profile.playerStatus;
		status.crystalPicked = PickUps.PickCount;
		status.GemsPicked = GemPickUp.GemsCollected;
        // finishedAt is 1, except when the loaded scene index is 12, where it is 10.
        if (Application.loadedLevel != 12)
        {
            status.finishedAt = 1;
        }
        else
        {
            status.finishedAt = 10;
        }
        status.raceCompleted = true;

		// The track keeps the higher roar gem count, and status always receives that maximum.
		if (crystalPickUp.RoarGemsCollected > PlayerProfile.profile.currTrack.RoarGems)
		{
			PlayerProfile.profile.currTrack.RoarGems = crystalPickUp.RoarGemsCollected;
			status.RoarGemsPicked = crystalPickUp.RoarGemsCollected;
		}
		else 
		{
			status.RoarGemsPicked =  PlayerProfile.profile.currTrack.RoarGems;
		}
		// Once a track holds a completed run without obstacle collisions, its collision and
		// completion flags are frozen; otherwise this run's collision flag is stored, and
		// completion means health above 0.
		if ((PlayerProfile.profile.currTrack.playerCollidedwithObstacle == false) && (PlayerProfile.profile.currTrack.LevelCompleted == true))
		{
			//Dont modify,You cannot atleast single obstaclevalue without colliing any obstable
		}
		else
		{
			PlayerProfile.profile.currTrack.playerCollidedwithObstacle = Breakable.didPlayerCollide;
			status.playerCollidedwithObstacle = Breakable.didPlayerCollide;
			if (DinoRoreController.GetPlayerHealth() > 0)
			{
				PlayerProfile.profile.currTrack.LevelCompleted = true;

				status.LevelCompleted = true;
			}
			else
			{
				PlayerProfile.profile.currTrack.LevelCompleted = false;

				status.LevelCompleted = false;
			}
		}

		// Ties also update; status receives the larger of this run's count and the stored count.
		if (Breakable.ObstablesDestroyed >= PlayerProfile.profile.currTrack.ObstaclesDestroyed)
		{
			PlayerProfile.profile.currTrack.ObstaclesDestroyed = Breakable.ObstablesDestroyed;
			status.ObstaclesDestroyed = Breakable.ObstablesDestroyed;
		}
		else
		{
			status.ObstaclesDestroyed = PlayerProfile.profile.currTrack.ObstaclesDestroyed;
		}
	}
}
