/// <summary>
/// Lists game types; SPEED_RACE aliases CHECK_POINT_BASED at 0, so a switch cannot list both as
/// separate cases.
/// </summary>
public enum DF_GAME_TYPE
{
    CHECK_POINT_BASED,
    SPEED_RACE = CHECK_POINT_BASED,
    DEFEATE_FELENA,
    DEFEATE_SKYHUNTER

}
