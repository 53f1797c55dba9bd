/// <summary>
/// Lists race message kinds from GO at 0 to Game_Over at 5.
/// </summary>
public enum MessageType
{
	GO , LAP_2 , Final_Lap , You_Win, Race_Completed, Game_Over
}
