/*
 * Names six tracks, TRACK_0 to TRACK_5, with COUNT equal to 6.
 */
using UnityEngine;

public enum TRACK
{
    TRACK_0 = 0,
    TRACK_1,
    TRACK_2,
    TRACK_3,
    TRACK_4,
    TRACK_5,
    COUNT
}
