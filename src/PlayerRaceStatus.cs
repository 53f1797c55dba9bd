/*
 * Holds a player's race result: no status, won or lost.
 */
using UnityEngine;

public enum PlayerRaceStatus
{
   PLAYER_NOSTATUS = 0,
   PLAYER_WON,          
   PLAYER_LOSE,
}
