/*
 * Keeps one track's saved progress: lock state, current objective, completion and running race
 * statistics, next to the races and objectives of the base class. OnGameComplete folds a finished
 * race's PlayerStatus into these totals. The objective methods advance currObjective and, on a
 * final objective, mark the track completed and unlock the next track. GetActiveRace picks the
 * race from playedCount, and WriteToProfile and ReadFromProfile convert everything to and from a
 * string separated by '%' and '&'.
 */
using UnityEngine;

public class TrackProgress : TrackProfile
{
	/// <summary>
	/// InitializeUIDisplay sets this to the matching application TrackInfo entry, and it stays null
	/// if no entry matches.
	/// </summary>
	public TrackInfo	baseTrackInfo;
	
	// Stats
	public bool				completed = false;
	public int 				playedCount = 0;
	public int				finishedAt = 5;
	public float			lastRaceDuration = 0.0f;
	/// <summary>
	/// Starts at the MAX_GAME_TIME sentinel, which OnGameComplete reads as "no best time yet" when
	/// it decides beatenOwnRecord.
	/// </summary>
	public float			bestRaceTime = ApplicationManager.MAX_GAME_TIME;
	public float			totalDuration = 0.0f;
	public int				lastRaceCrystals = 0;
	public int 				bestRaceCrystals = 0;
	public int 				totalCrystals = 0;
	public int				nicoUsed = 0;	
	public int				twichUsed = 0;	
	public int				spikeUsed = 0;
	public int				firstInRace = 0;
	public float			bestScore = 0;
	public int				bestMedals = 0;	
	public int				RoarGems = 0;
	public int				ObstaclesDestroyed = 0;
	public bool				playerCollidedwithObstacle = false;
	public bool				LevelCompleted = false;
	// Persistence
	public bool WriteToProfile(ref System.Text.StringBuilder sb)
	{		
		// RACE PROGRESS
		sb.Append(races.Count.ToString() + '%');	
		// Layout: the race count, then each race's number and data block, each followed by '%',
		// then the status fields, each ending in '&', then a final '%'. Race data must not contain
		// '%', and the status fields must keep the order that ReadFromProfile reads them in.
		for(int i = 0; i < races.Count; i++)
		{
			sb.Append(races[i].raceNumber.ToString() + '%');
			races[i].WriteToProfile(ref sb);
			sb.Append('%');
		}
		
		// Status	
		sb.Append(isLocked.ToString() + '&');
		sb.Append(((int)currObjective).ToString() + '&');
		sb.Append(completed.ToString()  + '&');
		sb.Append(finishedAt.ToString() + '&');	
		sb.Append(playedCount.ToString() + '&');
		sb.Append(lastRaceDuration.ToString() + '&');
		sb.Append(bestRaceTime.ToString() + '&');
		sb.Append(totalDuration.ToString() + '&');
		sb.Append(lastRaceCrystals.ToString() + '&');
		sb.Append(bestRaceCrystals.ToString() + '&');
		sb.Append(totalCrystals.ToString() + '&');
		sb.Append(nicoUsed.ToString() + '&');
		sb.Append(twichUsed.ToString() + '&');
		sb.Append(spikeUsed.ToString() + '&');
		sb.Append(firstInRace.ToString() + '&');
		sb.Append(bestScore.ToString() + '&');
		sb.Append(bestMedals.ToString() + '&');
		sb.Append(RoarGems.ToString() + '&');
		sb.Append(ObstaclesDestroyed.ToString() + '&');
		sb.Append(playerCollidedwithObstacle.ToString() + '&');
		sb.Append(LevelCompleted.ToString() + '&');
		
		sb.Append('%');
		return true;
	}
	/// <summary>
	/// Parses the string produced by WriteToProfile. A race number in the data with no matching
	/// race skips both the match and its data slot, so the indexes after it stay aligned.
	/// </summary>
	public bool ReadFromProfile(ref string st)
	{
		string[] scMain = st.Split(new char[]{'%'});
		
		int index = 0;
		
		// Races
		int rCount = System.Convert.ToInt32(scMain[index++]);
		// Example with two races: "2%1%<data>%2%<data>%<status>%" splits to scMain[0]="2", race
		// numbers at 1 and 3, data at 2 and 4, and the status block at 5, which the index has
		// reached when the loop ends.
		if(st.Length > (index + rCount))
		{
			for(int i = 0; i < rCount; i++)
			{
				int rNum = System.Convert.ToInt32(scMain[index++]);
				int dataIndex = index++;
				for(int r = 0; r < races.Count; r++)
				{
					if(races[r].raceNumber == rNum)
					{
						// Read in the data for this race
						races[r].ReadFromProfile(ref scMain[dataIndex]);
						break;
					}
				}
			}
		}		
		
		// STATUS
		string[] sc = scMain[index++].Split(new char[]{'&'}, System.StringSplitOptions.RemoveEmptyEntries);
		// Each field is read only while entries remain, so a status block with fewer entries
		// leaves the later fields at their current values. RemoveEmptyEntries drops the empty
		// piece after the trailing '&'.
		int j = 0;		
		if(j < sc.Length) isLocked = System.Convert.ToBoolean(sc[j++]);		
		if(j < sc.Length) currObjective = (RACE_OBJECTIVES)System.Convert.ToInt32(sc[j++]);
		if(j < sc.Length) completed = System.Convert.ToBoolean(sc[j++]);
		if(j < sc.Length) finishedAt = System.Convert.ToInt32(sc[j++]);		
		if(j < sc.Length) playedCount = System.Convert.ToInt32(sc[j++]);
		if(j < sc.Length) lastRaceDuration = System.Convert.ToSingle(sc[j++]);
		if(j < sc.Length) bestRaceTime = System.Convert.ToSingle(sc[j++]);
		if(j < sc.Length) totalDuration = System.Convert.ToSingle(sc[j++]);
		if(j < sc.Length) lastRaceCrystals = System.Convert.ToInt32(sc[j++]);
		if(j < sc.Length) bestRaceCrystals = System.Convert.ToInt32(sc[j++]);
		if(j < sc.Length) totalCrystals = System.Convert.ToInt32(sc[j++]);
		if(j < sc.Length) nicoUsed = System.Convert.ToInt32(sc[j++]);
		if(j < sc.Length) twichUsed = System.Convert.ToInt32(sc[j++]);
		if(j < sc.Length) spikeUsed = System.Convert.ToInt32(sc[j++]);
		if(j < sc.Length) firstInRace = System.Convert.ToInt32(sc[j++]);
		if(j < sc.Length) bestScore = System.Convert.ToSingle(sc[j++]);
		if(j < sc.Length) bestMedals = System.Convert.ToInt32(sc[j++]);
		if(j < sc.Length) RoarGems = System.Convert.ToInt32(sc[j++]);
		if(j < sc.Length) ObstaclesDestroyed = System.Convert.ToInt32(sc[j++]);
		if(j < sc.Length) playerCollidedwithObstacle = System.Convert.ToBoolean(sc[j++]);
		if(j < sc.Length) LevelCompleted = System.Convert.ToBoolean(sc[j++]);
		
		return true;
	}
	
	public bool GetActiveRace(ref RaceProgress rp)
	{
		// The next race is playedCount + 1; for example, with playedCount 2 it is race 3, or if
		// there is no race 3, the race numbered 0, else race 1. A track that has not been played
		// only looks for race 1. When no race matches, the method returns false and leaves rp as
		// it was.
		if(playedCount == 0)
		{
			// Player had not played the track yet.
			// Return first race
			for(int i = 0; i < races.Count; i++)
			{
				if(races[i].raceNumber == 1)
				{
					rp = races[i];
					return true;
				}
			}
		}
		else
		{
			// Return next race
			for(int i = 0; i < races.Count; i++)
			{
				if(races[i].raceNumber == playedCount + 1)
				{
					rp = races[i];
					return true;
				}
			}
			// Is there a finale race ?
			for(int i = 0; i < races.Count; i++)
			{
				if(races[i].raceNumber == 0)
				{
					rp = races[i];
					return true;
				}
			}
			// else return first race again
			for(int i = 0; i < races.Count; i++)
			{
				if(races[i].raceNumber == 1)
				{
					rp = races[i];
					return true;
				}
			}
		}
		return false;
	}
	public bool GetCurrentRace(ref RaceProgress rp)
	{
		// A completed track reports no current race, which lets GameProgress.GetCurrentRace move
		// on to the next unlocked track.
		if(completed)
		{
			// Track alredy completed
			// return false
			return false;
		}
		return GetActiveRace(ref rp);
	}
	public bool InitializeUIDisplay(GAME_MODE gMode)
	{
		if(ApplicationManager.appMng != null && ApplicationManager.appMng.trackInfo.Length > 0)
		{
			// The first trackInfo entry whose mode and track both match is taken, and a false
			// return leaves baseTrackInfo unchanged.
			for(int i = 0; i < ApplicationManager.appMng.trackInfo.Length; i++)
			{
				if(ApplicationManager.appMng.trackInfo[i].gameMode == gMode && ApplicationManager.appMng.trackInfo[i].track == track)
				{					
					baseTrackInfo = ApplicationManager.appMng.trackInfo[i];				
					return true;
				}
			}
		}
		return false;
	}
	
	public void OnGameComplete(PlayerStatus plyStatus)
	{
		// update race stats
		playedCount++;
		// Keeps the best placing: starting from 5, a finish of 2 gives 2, and a later 3 leaves it
		// at 2.
		if(plyStatus.finishedAt < finishedAt)
			finishedAt = plyStatus.finishedAt;				
		if(plyStatus.finishedAt == 1)
			firstInRace++;

		// time stats
		lastRaceDuration = plyStatus.gameDuration;
		// A duration of 0 or less never counts. While the old best is still the MAX_GAME_TIME
		// sentinel, a faster time is only recorded, so beatenOwnRecord on the passed PlayerStatus
		// is set only when a real earlier time is beaten.
		if(plyStatus.gameDuration > 0 && plyStatus.gameDuration < bestRaceTime)
		{
			if(bestRaceTime != ApplicationManager.MAX_GAME_TIME)
				plyStatus.beatenOwnRecord = true;
			bestRaceTime = plyStatus.gameDuration;
		}
		totalDuration += plyStatus.gameDuration;
		
		// Crystals
		lastRaceCrystals = plyStatus.crystalPicked;
		if(plyStatus.crystalPicked > bestRaceCrystals)
			bestRaceCrystals = plyStatus.crystalPicked;
		totalCrystals += plyStatus.crystalPicked;
		
		// Power ups used
		nicoUsed += plyStatus.nicoUsed;
		twichUsed += plyStatus.twichUsed;
		spikeUsed += plyStatus.spikeUsed;
		
		// Score
		if(plyStatus.total_points > bestScore)
			bestScore = plyStatus.total_points;		
		
		// Unlike the crystal and power-up totals, RoarGems is replaced by the last race's count
		// rather than added to.
		RoarGems = plyStatus.RoarGemsPicked;
		
		// Only these three tracks send an end-of-race analytics event, and any other TRACK value
		// sends none.
		switch(track)
		{
		case TRACK.TRACK_1:
			ApplicationManager.AnalyticEventCalled(EVENT_ID.TRACK1_RACE_ENDS);
			break;
		case TRACK.TRACK_2:
			ApplicationManager.AnalyticEventCalled(EVENT_ID.TRACK2_RACE_ENDS);
			break;
		case TRACK.TRACK_3:
			ApplicationManager.AnalyticEventCalled(EVENT_ID.TRACK3_RACE_ENDS);
			break;
		}
	}
	
	public void OnObjectiveComplete(RACE_OBJECTIVES obj)
	{
		// Find this objective in list		
		for(int i = 0; i < objectives.Count; i++)
		{
			// FINISH_1ST, BEAT_OWN_RECORD and ATLEAST_2ND count as final: reaching one marks the
			// track completed and, for a registered player with a current game, unlocks the track
			// after this one. The loop stops once a next objective is set, but after the last
			// objective it keeps scanning.
			if(objectives[i] == obj)
			{
				// if this is final objective then track is completed
				if(obj == RACE_OBJECTIVES.FINISH_1ST ||
				   obj == RACE_OBJECTIVES.BEAT_OWN_RECORD ||
				   obj == RACE_OBJECTIVES.ATLEAST_2ND)
				{
					completed = true;
					if(PlayerProfile.profile.currGame != null && PlayerProfile.profile.isRegistered)
						PlayerProfile.profile.currGame.UnlockNextTrack(this);	
				}
				// set next objective
				if(i + 1 < objectives.Count)
				{
					currObjective = objectives[i + 1];					
					break;
				}
			}
		}
	}
	
	public void DF_OnObjectiveComplete(RACE_OBJECTIVES obj)
	{
		// Find this objective in list		
		for(int i = 0; i < objectives.Count; i++)
		{
			// The same flow, but with REACH_LAST_NODE, BEAT_OWN_RECORD and BEAT_SKYHUNTER as the
			// final objectives, and the loop stops at the first match even when there is no next
			// objective.
			if(objectives[i] == obj)
			{
				// if this is final objective then track is completed
				if(obj == RACE_OBJECTIVES.REACH_LAST_NODE ||
				   obj == RACE_OBJECTIVES.BEAT_OWN_RECORD ||
					obj == RACE_OBJECTIVES.BEAT_SKYHUNTER)
				{
					completed = true;
					if(PlayerProfile.profile.currGame != null && PlayerProfile.profile.isRegistered)
						PlayerProfile.profile.currGame.UnlockNextTrack(this);	
				}
				// set next objective
				if(i + 1 < objectives.Count)
				{
					currObjective = objectives[i + 1];
				}
				break;
			}
		}
	}

	public void DR_OnObjectiveComplete(RACE_OBJECTIVES obj)
	{
		// Find this objective in list		
		for(int i = 0; i < objectives.Count; i++)
		{
			if(objectives[i] == obj)
			{
				// if this is final objective then track is completed
				if(obj == RACE_OBJECTIVES.FINISH_1ST ||
				   obj == RACE_OBJECTIVES.BEAT_OWN_RECORD ||
				   obj == RACE_OBJECTIVES.ATLEAST_2ND)
				{
					completed = true;
					if(PlayerProfile.profile.currGame != null && PlayerProfile.profile.isRegistered)
						PlayerProfile.profile.currGame.UnlockNextTrack(this);	
				}
				// set next objective
				if(i + 1 < objectives.Count)
				{
					currObjective = objectives[i + 1];					
					break;
				}
			}
		}
	}
	
	public float GetBestTime()
	{
		// Caps the result at MAX_GAME_TIME, so a track with no recorded best reports that ceiling.
		float bestTime = ApplicationManager.MAX_GAME_TIME;
		if(bestRaceTime < bestTime)
			bestTime = bestRaceTime;		
		return bestTime;
	}
	public void Reset()
	{
		completed = false;		
		playedCount = 0;
		finishedAt = 5;
		lastRaceDuration = 0.0f;
		// bestRaceTime is set to 1000000 here, and GetBestTime caps what it returns at
		// MAX_GAME_TIME.
		bestRaceTime = 1000000.0f;
		totalDuration = 0.0f;
		lastRaceCrystals = 0;
		bestRaceCrystals = 0;
		totalCrystals = 0;
		
		nicoUsed = 0;	
		twichUsed = 0;	
		spikeUsed = 0;
		
		firstInRace = 0;
		
		bestScore = 0;
		
		bestMedals = 0;	
		
		RoarGems = 0;
		ObstaclesDestroyed = 0;
		playerCollidedwithObstacle = false;
		LevelCompleted = false;
	}
}
