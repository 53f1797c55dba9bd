/// <summary>
/// Orders player profile stages with explicit values 0 to 6; COUNT is 7.
/// </summary>
public enum PlayerProfileState
{
    NONE = 0,
    GAME_BEFORE_LOADING=1,
    GAME_LOADING=2,
    GAME_AFTER_LOADING=3,
    GAME_IN_PROGRESS=4,
    GAME_ENDED=5,
    GAME_OBJECTIVE_COMPLETED = 6,
    COUNT
}
