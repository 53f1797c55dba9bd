/*
 * Serializable record of one track: its locked and unlocked images, game mode and level name.
 */
using UnityEngine;

[System.Serializable]
public class TrackInfo 
{
    public TRACK track;
    public Texture2D imageUnlocked;
    public Texture2D imageLocked;

    public GAME_MODE gameMode= GAME_MODE.DINO_FLIGHT;
    public string levelName = string.Empty;

}
