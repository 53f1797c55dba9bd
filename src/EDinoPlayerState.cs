/*
 * Lists dino player states, numbered 0 through 4 by default.
 */
using UnityEngine;

public enum EDinoPlayerState
{
    eDinoPlayerState_idle,
    eDinoPlayerState_running,
    eDinoPlayerState_jumping,
    eDinoPlayerState_crouching,
    eDinoPlayerState_gameEnded

}
