/// <summary>
/// Leaderboard sub-screen type of the main menu; the leaderboard itself opens through the portal.
/// </summary>
public class LeaderBoard : childGUIBase
{
}
