/*
 * Awards the 100-use friend-assist milestone in DINO_CHARGE mode. OnRaceCompleted checks
 * thresholds 100, 150, 200 and on against the profile's friendAssistanceUsedCount and the stored
 * lastFriendAssistanceCount. Only a match at exactly 100 adds this tracker to the achievements
 * list with localized text. Outside DINO_CHARGE every override but the constructor returns early,
 * and the profile methods return false.
 */
using UnityEngine;

public class Achievement_USED_FRIEND_ASSISTANCE_DC : AchievementTracker
{
	public int lastFriendAssistanceCount;
	public int currAchievement;
	public int fixedInterval = 50;
	public int[] intervals = new int[]{100};
		
	public Achievement_USED_FRIEND_ASSISTANCE_DC():base(ACHIEVEMENT_TYPES.USED_FRIEND_ASSISTANCE_DC)
	{
	}
	
	public override void OnRaceCompleted ()
	{
		if(ApplicationManager.appMng.currGameMode != GAME_MODE.DINO_CHARGE)
			return;
		base.OnRaceCompleted ();
		if(PlayerProfile.profile != null) 
		{
			int i = 0;
			int t = intervals[i];
			currAchievement = 0;
		    description = myType.ToString();
			
			// With a stored 90 and a count of 104 the loop matches 100 and breaks; with a stored
			// 104 and a count of 160 it skips 100 and matches 150, which adds nothing.
			while(t<=PlayerProfile.profile.friendAssistanceUsedCount)
			{
				if(t>lastFriendAssistanceCount && t <= PlayerProfile.profile.friendAssistanceUsedCount)
				{
					currAchievement = t;
					
					
					if(currAchievement == 100)
					{
						PlayerProfile.profile.playerStatus.achievements.Add(this);
						name = "Racing BFFs";
					    description = "Use Friends Assist "+currAchievement+" times";
						
						TextList.GetString(AppStrings.RACING_BFFs, ref name);
					    TextList.GetString(AppStrings.FRIEND_ASSIST_100, ref description);
					}
					
					break;
					
				}
				i++;
				if(i<intervals.Length)
					t = intervals[i];
				else
				{
					t += fixedInterval; 	
				}
				
				
			}
			
			// Set to the full count whether or not anything was awarded.
			lastFriendAssistanceCount = PlayerProfile.profile.friendAssistanceUsedCount; 
		}
	}
	
	public override bool WriteProfile (ref System.Text.StringBuilder sb)
	{
		if(ApplicationManager.appMng.currGameMode != GAME_MODE.DINO_CHARGE)
			return false;
		sb.Append(lastFriendAssistanceCount.ToString()+'#');
		return true;
	}

	public override bool ReadFromProfile (ref string st)
	{
		if(ApplicationManager.appMng.currGameMode != GAME_MODE.DINO_CHARGE)
			return false;
		string[] val = st.Split('#');
		int i=0;
		if (i < val.Length) {
			// Non-numeric text in the first field makes Convert.ToInt32 throw.
			lastFriendAssistanceCount = System.Convert.ToInt32(val[i++]);
		}
		return true; 
	}
	
	
	
	public override void GetSliderValues (ref System.Collections.Generic.List<AchievementGUIStruct> achList)
	{
		if(ApplicationManager.appMng.currGameMode != GAME_MODE.DINO_CHARGE)
			return;
		for(int i=0; i<intervals.Length; i++)
		{
		    AchievementGUIStruct aS = new AchievementGUIStruct();
			aS.Name = "Racing BFFs";
		   	aS.description = "Use Friends Assist "+intervals[i].ToString()+" Times";
			aS.min = 0;
			aS.max = 100;
			if(lastFriendAssistanceCount>=intervals[i])
			  aS.val = 100;
			else
			  aS.val = ((float)lastFriendAssistanceCount/(float)intervals[i])*100;
		    TextList.GetString(AppStrings.RACING_BFFs, ref aS.Name);
		    TextList.GetString(AppStrings.FRIEND_ASSIST_100, ref aS.description);
			// Final row: max is 100 and val the stored count, e.g. 37 of 100.
			aS.max =intervals[i];
			aS.val = lastFriendAssistanceCount;
			achList.Add(aS);
		}
	}
}
