			
/// <summary>
/// Plain record of integer counters and per-track maxima with no logic; the empty constructor
/// leaves every field at zero until other code assigns them, so an unset counter reads as 0.
/// </summary>
public class AchievementsData {
	public int FriendAssist_Nico;
	public int FriendAssist_Twich;
	public int FriendAssist_Spike;
	
	public int TotalGems;
	public int NewRecord;

	public int TotalRaceCount;
	public int TotalWinCount_DC;
	public int TotalWinCount_DF;
	public int TotalWinInaRow_DC;
	public int TotalWinInaRow_DF;

	public int TotalWinInaRowMax_DC;
	public int TotalWinInaRowMax_DF;
	public int TotalSnowBallsAvoided;
	public int TotalWaveAttackAvoided;
	public int TotalDinoSnowBallHits;
	
	public int TotalDinosKilled;
	public int TotalOrbsAvoided;
	
	public int maxRocksBreaked_Track01;
	public int maxIceBlocksBreaked_Track02;
	public int maxRocksBreaked_Track03;
	
	public AchievementsData ()
	{
		
	}
}
