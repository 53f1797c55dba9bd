/// <summary>
/// Level-complete screen of the DF mode (HelpScreeManager, INFO_SCREEN_TYPES.LEVEL_COMPLETE): the LevelCompletedState2 screen.
/// </summary>
[System.Serializable]
public class LevelCompletedState_DF : LevelCompletedState2
{
}
