/*
 * Awards the 100-use friend-assist milestone in DINO_FLIGHT mode, reading the same
 * friendAssistanceUsedCount profile field as the Dino Charge tracker. Each race in this mode walks
 * thresholds 100, 150 and on against lastFriendAssistanceCount, and only an exact 100 adds this
 * tracker to the achievements list. The profile methods save and load the stored count in any
 * mode, while race handling and slider rows run only in DINO_FLIGHT.
 */
using UnityEngine;

public class Achievement_USED_FRIEND_ASSISTANCE_DF : AchievementTracker
{
	public int lastFriendAssistanceCount;
	public int currAchievement;
	public int fixedInterval = 50;
	public int[] intervals = new int[]{100};
		
	public Achievement_USED_FRIEND_ASSISTANCE_DF():base(ACHIEVEMENT_TYPES.USED_FRIEND_ASSISTANCE_DF)
	{
	}
	
	public override void OnRaceCompleted ()
	{
		if(ApplicationManager.appMng.currGameMode != GAME_MODE.DINO_FLIGHT)
			return;
		base.OnRaceCompleted ();
		if(PlayerProfile.profile != null) 
		{
			int i = 0;
			int t = intervals[i];
			currAchievement = 0;
		    description = myType.ToString();
			
			// A stored 60 and a count of 130 match 100; a stored 130 and a count of 155 match 150,
			// which adds nothing.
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
			
			// Updated to the full count after every race in this mode.
			lastFriendAssistanceCount = PlayerProfile.profile.friendAssistanceUsedCount; 
		}
	}
	
	public override bool WriteProfile (ref System.Text.StringBuilder sb)
	{
		sb.Append(lastFriendAssistanceCount.ToString()+'#');
		return true;
	}

	public override bool ReadFromProfile (ref string st)
	{
		string[] val = st.Split('#');
		int i=0;
		if (i < val.Length) {
			// A first field that is not a whole number makes Convert.ToInt32 throw.
			lastFriendAssistanceCount = System.Convert.ToInt32(val[i++]);
		}
		return true;
	}
	
	
	
	public override void GetSliderValues (ref System.Collections.Generic.List<AchievementGUIStruct> achList)
	{
		if(ApplicationManager.appMng.currGameMode != GAME_MODE.DINO_FLIGHT)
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
			// Row ends with max 100 and val the stored count, e.g. 55 of 100.
			aS.max =intervals[i];
			aS.val = lastFriendAssistanceCount;
			achList.Add(aS);
		}
	}
}
