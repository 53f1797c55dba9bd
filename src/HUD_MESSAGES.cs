/*
 * Names HUD messages, with COUNT equal to 2.
 */
using UnityEngine;

public enum HUD_MESSAGES
{
    FRIEND_ASSISTANCE = 0,
    SPEED_BOOST,
    COUNT
}
