/// <summary>
/// Names three background sound IDs, numbered 0 to 2.
/// </summary>
public enum IdGameBG
{
	soundone , soundtwo , soundthree	
}
