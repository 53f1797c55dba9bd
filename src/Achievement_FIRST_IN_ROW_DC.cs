/*
 * Awards winning-streak achievements in DINO_CUB mode. After each race it reads the current and
 * best first-place streaks from the profile, and a current streak of exactly 3 or 7, with the best
 * not past that mark, adds it to the player's achievements with localized text. Only the current
 * streak is saved; every override returns early in other modes.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using System;

public class Achievement_FIRST_IN_ROW_DC : AchievementTracker
{
	int curInaRow;
	int maxInaRow;
	public int currAchievement = 0 ;
	public int fixedInterval = 5;
	/// <summary>
	/// The streak targets; each also becomes the max of one progress bar in GetSliderValues.
	/// </summary>
	public int[] intervals = {3,7};
	public Achievement_FIRST_IN_ROW_DC() :base(ACHIEVEMENT_TYPES.FIRST_IN_ROW_DC)
	{
	}
	
	public override void OnRaceCompleted ()
	{
		if(ApplicationManager.appMng.currGameMode!=GAME_MODE.DINO_CUB)
			return;
		base.OnRaceCompleted ();
		if(PlayerProfile.profile!=null){			

			int index = 0;			
			int interval = intervals[index];
			currAchievement = 0;
			
				
					description = myType.ToString();
					maxInaRow = PlayerProfile.profile.finishedFirstInRowMaxCount_DC;
				if(DinopenInterfacer.IsIntegrated)
				{
					curInaRow = PlayerProfile.profile.finishedFirstInRowCount_DC;
				}
				else
					curInaRow = PlayerProfile.profile.finishedFirstInRowCount_DC;
				// E.g. current 3 with best 3 awards Winning Streak; current 3 with best 8 awards
				// nothing, since the record is already past 3.
				if(curInaRow==3&&maxInaRow<=3){
					PlayerProfile.profile.playerStatus.achievements.Add(this);
					TextList.GetString(AppStrings.WINNING_STREAK,ref name);
					TextList.GetString(AppStrings.FIRST_3_TIMES,ref description);
					return;
				}
				if(curInaRow==7&&maxInaRow<=7)
				{
					PlayerProfile.profile.playerStatus.achievements.Add(this);
					TextList.GetString(AppStrings.UNDEFEATED,ref name);
					TextList.GetString(AppStrings.FIRST_7_TIMES,ref description);
					return;
				}					
					
		}
	}
	
	public override bool WriteProfile (ref StringBuilder sb)
	{
		if(ApplicationManager.appMng.currGameMode!=GAME_MODE.DINO_CUB)
			return false;
		// In other modes nothing is appended, so the manager records an empty data field for this
		// type.
		sb.Append(curInaRow.ToString()+'#');
		return true;
	}
	
	public override bool ReadFromProfile (ref string st)
	{
		if(ApplicationManager.appMng.currGameMode!=GAME_MODE.DINO_CUB)
			return false;
		string[] strings = st.Split('#');
		int j = 0;
		if(j<strings.Length)
		{
			curInaRow = Convert.ToInt32(strings[j++]);
		}
		return true;
	}
	
	public override void GetSliderValues (ref List<AchievementGUIStruct> achList)
	{
		if(ApplicationManager.appMng.currGameMode!=GAME_MODE.DINO_CUB)
			return;
		
		for(int i=0;i<intervals.Length;i++)
		{
			AchievementGUIStruct ag = new AchievementGUIStruct();
			if(i==0){
					ag.Name 		= "Winning Streak";
					ag.description 	= "Finish first 3 times in a row";
				TextList.GetString(AppStrings.WINNING_STREAK,ref ag.Name);
				TextList.GetString(AppStrings.FIRST_3_TIMES,ref ag.description);
				// Once the best streak reaches the target, the bar shows the best, which can
				// exceed max: best 5 and current 1 give 5 on the 3 bar and 1 on the 7 bar.
				if(maxInaRow>=3)
					ag.val = maxInaRow;
				else
					ag.val = curInaRow;
				}else if(i==1){
					ag.Name 		= "Undefeated!";
					ag.description 	= "Finish first 7 times in a row";
				TextList.GetString(AppStrings.UNDEFEATED,ref ag.Name);
				TextList.GetString(AppStrings.FIRST_7_TIMES,ref ag.description);	
				if(maxInaRow>=7)
					ag.val = maxInaRow;
				else
					ag.val = curInaRow;
			}
			ag.min 		 	= 0;
			ag.max 		 	= intervals[i];
			achList.Add(ag);
				
		}
	}

	
}
