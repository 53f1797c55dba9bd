/// <summary>
/// Level-complete screen of the DR mode (HelpScreeManager, INFO_SCREEN_TYPES.LEVEL_COMPLETE): the LevelCompletedState2 screen.
/// </summary>
[System.Serializable]
public class LevelCompletedState_DR : LevelCompletedState2
{
}
