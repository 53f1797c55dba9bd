/*
 * Lazily created shared set of three flags, one per track of the current game.
 * UpdateAchievementStatus sets the flag for track 0, 1 or 2 once that track is completed with no
 * obstacle collision, and never clears any.
 */
using UnityEngine;

public class AchievemntsStatus 
{
	public bool RoarPro;
	public bool RoarMaster;
	public bool RoarExpert;
	
	AchievemntsStatus()
	{
		RoarPro 	=	false;
		RoarMaster  = 	false;
		RoarExpert  =	false;
	}
	
	
	static AchievemntsStatus M_AchievementStatus = null;
	
	
	public static AchievemntsStatus getInstance()
	{
		if(M_AchievementStatus == null)
		{
			M_AchievementStatus = new AchievemntsStatus();
		}
		return M_AchievementStatus;
	}
	
	
	public void UpdateAchievementStatus()
	{
		// Only the first three entries of tracks are checked.
		for(int i=0;i<3;i++)
		{
			if(PlayerProfile.profile.currGame.tracks[i].LevelCompleted && !PlayerProfile.profile.currGame.tracks[i].playerCollidedwithObstacle)
			{
				if(i == 0)
				{
					RoarPro = true;
				}
				if(i == 1)
				{
					RoarMaster = true;
				}
				if(i == 2)
				{
					RoarExpert = true;
				}
			}
		}
	}
}
