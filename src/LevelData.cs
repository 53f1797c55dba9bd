/// <summary>
/// Plain per-level record of time, score, stars, gems and flags, without logic.
/// </summary>
public class LevelData {
	
	public int LevelID;
	public int BestTime;
	public int Score;
	public int MaxStars;
	public int RoarGems;
	public int ObstaclesDestroyed;
	public bool LevelCompleted;
	public bool PlayerCollidedwithObstacles;
	
	public LevelData ()
	{
		
	}
}
