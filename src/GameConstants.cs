/// <summary>
/// Constants shared by the race code.
/// </summary>
public static class GameConstants {
	/// <summary>The rider whose voice clips are Max's; every other rider uses Leena's.</summary>
	public const CHARACTERS AVATAR_DRAGON_MAX_FLYING = CHARACTERS.MAX;
}
