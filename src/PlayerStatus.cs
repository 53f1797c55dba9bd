/*
 * Holds one player's results for a single race: pickups, placing, time, power-up use, objective
 * state, mode-specific counters and the point breakdown. Reset returns most fields to their start
 * values, SynGameStatus copies nearly every field from another status, and Copy copies a smaller
 * set that includes fields SynGameStatus leaves out. TrackProgress.OnGameComplete folds these
 * values into the per-track totals.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerStatus
{
	public DINOS				dinoTyp = DINOS.RHAMPHORYNCHUS;
	
	public int					crystalPicked = 0;
	public int					GemsPicked = 0;
	public int 					RoarGemsPicked = 0;
	/// <summary>
	/// Race position, starting at 5, which Reset restores. TrackProgress keeps the lowest value it
	/// sees and counts a 1 as a first place.
	/// </summary>
	public int					finishedAt = 5;
	/// <summary>
	/// Starts at the MAX_GAME_TIME ceiling. TrackProgress only treats a duration above 0 and below
	/// its stored best as a new best.
	/// </summary>
	public float				gameDuration = ApplicationManager.MAX_GAME_TIME;
	public float 				bestLapTime = 0;
	public int					nicoUsed = 0;
	public int					twichUsed = 0;
	public int					spikeUsed = 0;	
	public bool 				raceCompleted = false;
	public bool					objectiveCompleted = false;
	public RACE_OBJECTIVES		currObjective = RACE_OBJECTIVES.NONE;
	/// <summary>
	/// Written by TrackProgress.OnGameComplete, which sets it only when an earlier best time
	/// already existed and this run beats it.
	/// </summary>
	public bool					beatenOwnRecord = false;
	public bool					unlockedNewTrack = false;
	public List<AchievementTracker> achievements = new List<AchievementTracker>();
	public bool					raceAgain = false;
	public bool					playNextLeve = false;	
	public int					race_Pos_points = 0;	// Aviable with race completed and objective comples
	public int					gem_collected_points = 0;
	public int					time_bonus_secs = 0;
	public int					time_bonus_points = 0;
	public int					total_points = 0; // Final earned points
	public int					medals = 0;	
	public bool					pickedAllGems = false;	
	public int					ObstaclesDestroyed = 0;
	public bool					playerCollidedwithObstacle = false;
	public bool					LevelCompleted = false;
	
	public bool					exitRace = false; // Purley for tutorial purpouses.
	
	public bool 				beatenGardianDino;
	
	public float 				RemainingTime = 0;
	
	public int 					SnowBallsAvoided = 0;
	public int 					WaveAttackAvoided = 0;
	public int 					SnowBallsHitMe = 0;
	public int 					DinoSnowBallHits = 0;
	public int 					DinosKilled = 0;
	
	public int 					OrbsAvoided = 0;
	public bool 				isFelenaKilled;
	public bool 				isSkyHunterKilled;
	public bool 				isLastPointReached = false;
	
	/// <summary>
	/// These point parts are kept apart from race_Pos_points and the other scores. Reset zeroes
	/// them and SynGameStatus copies them, but Copy does not.
	/// </summary>
	public int					df_race_Complete_points = 0;	
	public int					df_snowBallsAvoided_points = 0;
	public int					df_snowBallsWaveAvoided_points = 0;
	public int					df_snowBallsHit_points = 0;
	public int					df_aiDinosKilled_points = 0;
	
	// copy the status
	public void Copy(PlayerStatus pStatus)
	{
		// RoarGemsPicked, ObstaclesDestroyed, playerCollidedwithObstacle and LevelCompleted are
		// copied here but not by SynGameStatus, and GemsPicked is copied by neither.
		dinoTyp = pStatus.dinoTyp;
		gameDuration = pStatus.gameDuration;
		total_points = pStatus.total_points;
		crystalPicked = pStatus.crystalPicked;
		finishedAt = pStatus.finishedAt;
		RoarGemsPicked = pStatus.RoarGemsPicked;
		crystalPicked = pStatus.crystalPicked;
		ObstaclesDestroyed = pStatus.ObstaclesDestroyed;
		playerCollidedwithObstacle = pStatus.playerCollidedwithObstacle;
		LevelCompleted = pStatus.LevelCompleted;		
		isLastPointReached = pStatus.isLastPointReached;
	}
	
	public void Reset()
	{
		// Reset leaves GemsPicked, RoarGemsPicked, ObstaclesDestroyed, playerCollidedwithObstacle
		// and LevelCompleted unchanged, so they carry over unless they are set elsewhere.
		crystalPicked = 0;
		finishedAt = 5;
		gameDuration = ApplicationManager.MAX_GAME_TIME;
		bestLapTime = 0.0f;
		nicoUsed = 0;	
		twichUsed = 0;	
		spikeUsed = 0;
		raceCompleted = false;
		objectiveCompleted = false;
		currObjective = RACE_OBJECTIVES.NONE;
		beatenOwnRecord = false;
		unlockedNewTrack = false;
		achievements.Clear();
		
		
		raceAgain = false;
		playNextLeve = false;	
		race_Pos_points = 0;	
		gem_collected_points = 0;
		time_bonus_secs = 0;
		time_bonus_points = 0;
		total_points  = 0;
		medals  = 0;		
		pickedAllGems = false;	
		exitRace = false;
		beatenGardianDino = false;
		dinoTyp = DINOS.RHAMPHORYNCHUS;
		
		RemainingTime = 0;
		
		SnowBallsAvoided = 0;
		WaveAttackAvoided = 0;
		SnowBallsHitMe = 0;
		DinoSnowBallHits = 0;
		DinosKilled = 0;
		
		OrbsAvoided = 0;
		
		isFelenaKilled = false;
		isSkyHunterKilled = false;
		isLastPointReached = false;
		
		df_race_Complete_points = 0;	
		df_snowBallsAvoided_points = 0;
		df_snowBallsWaveAvoided_points = 0;
		df_snowBallsHit_points = 0;
		df_aiDinosKilled_points = 0;
	}
	public void SynGameStatus(PlayerStatus gs)
	{
		crystalPicked = gs.crystalPicked;
		finishedAt = gs.finishedAt;
		gameDuration = gs.gameDuration;
		bestLapTime = gs.bestLapTime;
		nicoUsed = gs.nicoUsed;
		twichUsed = gs.twichUsed;
		spikeUsed = gs.spikeUsed;
		raceCompleted = gs.raceCompleted;
		objectiveCompleted = gs.objectiveCompleted;
		currObjective = gs.currObjective;
		beatenOwnRecord = gs.beatenOwnRecord;
		unlockedNewTrack = gs.unlockedNewTrack;
		// This assigns the reference rather than copying the items, so both statuses now hold the
		// same list. Adding to it or clearing it through either one, including through Reset, is
		// seen by both.
		achievements = gs.achievements;
		raceAgain = gs.raceAgain;
		playNextLeve = gs.playNextLeve;
		race_Pos_points = gs.race_Pos_points;	
		gem_collected_points = gs.gem_collected_points;
		time_bonus_secs = gs.time_bonus_secs;
		time_bonus_points = gs.time_bonus_points;
		total_points = gs.total_points;
		medals = gs.medals;
		pickedAllGems = gs.pickedAllGems;
		exitRace = gs.exitRace;
		beatenGardianDino = gs.beatenGardianDino;
		dinoTyp = gs.dinoTyp;
		RemainingTime = gs.RemainingTime;
		SnowBallsAvoided = gs.SnowBallsAvoided;
		WaveAttackAvoided = gs.WaveAttackAvoided;
		SnowBallsHitMe = gs.SnowBallsHitMe;
		DinoSnowBallHits = gs.DinoSnowBallHits;
		DinosKilled = gs.DinosKilled;
		
		OrbsAvoided = gs.OrbsAvoided;
		
		isFelenaKilled = gs.isFelenaKilled;
		isSkyHunterKilled = gs.isSkyHunterKilled;
		
		isLastPointReached = gs.isLastPointReached;
		
		df_race_Complete_points = gs.df_race_Complete_points;	
		df_snowBallsAvoided_points = gs.df_snowBallsAvoided_points;
		df_snowBallsWaveAvoided_points = gs.df_snowBallsWaveAvoided_points;
		df_snowBallsHit_points = gs.df_snowBallsHit_points;
		df_aiDinosKilled_points = gs.df_aiDinosKilled_points;
	}
}
