public enum GAME_MODE
{
    DINO_CHARGE = 0,
    DINO_FLIGHT,
    DINO_ROAR,
    /// <summary>
    /// COUNT is 3, one past DINO_ROAR at 2.
    /// </summary>
    COUNT

}
