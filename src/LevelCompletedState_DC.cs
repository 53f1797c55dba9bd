/// <summary>
/// Level-complete screen of the DC mode (HelpScreeManager, INFO_SCREEN_TYPES.LEVEL_COMPLETE): the LevelCompletedState2 screen.
/// </summary>
[System.Serializable]
public class LevelCompletedState_DC : LevelCompletedState2
{
}
