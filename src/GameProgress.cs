/*
 * Adds save-string persistence, race selection and unlocking to the loaded track list.
 * WriteToProfile writes each track as its enum value and its TrackProgress string, separated by
 * '$', and ReadFromProfile only updates tracks already in the list whose enum value matches.
 * GetCurrentRace and GetNextTrack walk the tracks in list order and return a track and race
 * through ref parameters. The dino unlock methods clear lock flags in the shared
 * PlayerProfile.profile.dinos list.
 */
using UnityEngine;
using System;
using System.Text;

public class GameProgress : GameProfile
{	
	public GameProgress()
	{									
	}
	public bool ReadFromProfile(ref string st)
	{
		string[] scMain = st.Split(new char[]{'$'});
		
		int index = 0;
		
		// Tracks
		int count = System.Convert.ToInt32(scMain[index++]);
		if(st.Length > (index + count))
		{
			for(int i = 0; i < count; i++)
			{
				TRACK type = (TRACK)System.Convert.ToInt32(scMain[index++]);
				for(int t = 0; t < tracks.Count; t++)
				{
					if(tracks[t].track == type)
					{
						// Read in the data for this track
						tracks[t].ReadFromProfile(ref scMain[index++]);
						break;
					}
				}				
			}
		}
		return true;
	}
	public bool WriteToProfile(ref StringBuilder sb)
	{		
		// With two tracks the output is "2$<type>$<track data>$<type>$<track data>$", and each
		// track data block already ends in the '%' that TrackProgress appends.
		sb.Append(tracks.Count.ToString() + '$');		
		for(int i = 0; i < tracks.Count; i++)
		{
			sb.Append(((int)tracks[i].track).ToString() + '$');
			tracks[i].WriteToProfile(ref sb);
			sb.Append('$');
		}
		return true;
	}
	
	public bool GetCurrentRace(ref TrackProgress tp, ref RaceProgress rp)
	{
		// Locked tracks are skipped, and the first unlocked track that is not completed and has a
		// race wins. Otherwise tp ends as the last unlocked track and its active race is returned;
		// if no track is unlocked, tp keeps the value the caller passed in.
		for(int i = 0; i < tracks.Count; i++)
		{
			if(tracks[i].isLocked)
				continue;			
			if(tracks[i].GetCurrentRace(ref rp))
			{
				tp = tracks[i];
				return true;
			}
			tp = tracks[i];
		}
		if(tp != null)
			return tp.GetActiveRace(ref rp);
		return false;
	}
	public bool GetNextTrack(ref TrackProgress tp, ref RaceProgress rp)
	{
		if(tracks.Count == 0)
			return false;
		// A null tp starts at the first track whatever its lock state. Otherwise tp moves on only
		// if the next track is unlocked, and it stays put when that track is locked, when tp is
		// the last track or when tp is not in the list.
		if(tp == null)
			tp = tracks[0];
		else
		{
			for(int i = 0; i < tracks.Count - 1; i++)
			{
				if(tracks[i] == tp && tracks[i + 1].isLocked == false)
				{
					tp = tracks[i + 1];
					break;
				}
			}
		}
		return tp.GetActiveRace(ref rp);
	}
	
	public void UnlockNextTrack(TrackProgress track)
	{
		for(int i = 0; i < tracks.Count; i++)
		{
			if(tracks[i] == track)
			{
				// Unlocking after the last track, or after a track not in the list, changes
				// nothing.
				if(i + 1 < tracks.Count)
				{
					tracks[i + 1].isLocked = false;
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// dynoType is the offset of this mode's characters in the dinos list: 0, 5 or 10. The
	/// PTERANODON check and the unlock both use index j + dynoType.
	/// </summary>
	public void UnlockNextDino(TrackProgress track)
	{
		int dynoType = 0;
		if(ApplicationManager.appMng.currGameMode == GAME_MODE.DINO_FLIGHT)
		{
			dynoType = 5;
		}
		if((int)(ApplicationManager.appMng.currGameMode) == 0)
		{
			dynoType = 0;
		}
		if(ApplicationManager.appMng.currGameMode == GAME_MODE.DINO_ROAR)
		{
			dynoType = 10;
		}
		
		
		if(PlayerProfile.profile.totalGamePointsEarned > 5000)
		{
			for(int j = 0; j + dynoType < PlayerProfile.profile.dinos.Count; j++)
			{
				if(PlayerProfile.profile.dinos[j + dynoType].dinoType != DINOS.PTERANODON)
				{
					if(PlayerProfile.profile.dinos[j + dynoType].locked == true)
					{
						PlayerProfile.profile.dinos[j + dynoType].locked = false;
						break;
					}
				}
			}
		}		
	}
	public void UnlockNextDino_DC()
	{

		// The thresholds add up: a stored score of 20000 unlocks dinos[1] and dinos[2] but not
		// dinos[3], and a missing key reads as 0 and unlocks none.
		if(PlayerPrefs.GetInt("DynoUnlockScore_DC") >= 5000)
		{
			PlayerProfile.profile.dinos[1].locked = false;
		}
		if(PlayerPrefs.GetInt("DynoUnlockScore_DC") >= 15000)
		{
			PlayerProfile.profile.dinos[2].locked = false;
		}
		if(PlayerPrefs.GetInt("DynoUnlockScore_DC") >= 30000)
		{
			PlayerProfile.profile.dinos[3].locked = false;
		}

	}
	public void UnlockNextDino_DF()
	{
		
		if(PlayerPrefs.GetInt("DynoUnlockScore_DF") >= 5000)
		{
			PlayerProfile.profile.dinos[6].locked = false;
		}
		if(PlayerPrefs.GetInt("DynoUnlockScore_DF") >= 15000)
		{
			PlayerProfile.profile.dinos[7].locked = false;
		}
		if(PlayerPrefs.GetInt("DynoUnlockScore_DF") >= 30000)
		{
			PlayerProfile.profile.dinos[8].locked = false;
		}	
		
	}
	public void UnlockNextDino_DR()
	{
		if(PlayerPrefs.GetInt("DynoUnlockScore_DR") >= 5000)
		{
			PlayerProfile.profile.dinos[11].locked = false;
		}
		if(PlayerPrefs.GetInt("DynoUnlockScore_DR") >= 15000)
		{
			PlayerProfile.profile.dinos[12].locked = false;
		}
		if(PlayerPrefs.GetInt("DynoUnlockScore_DR") >= 30000)
		{
			PlayerProfile.profile.dinos[13].locked = false;
		}		
		
	}

	
	public void InitializeUIDisplay()
	{
		for(int i = 0; i < tracks.Count; i++)
		{
			tracks[i].InitializeUIDisplay(gMode);
		}
	}
}
