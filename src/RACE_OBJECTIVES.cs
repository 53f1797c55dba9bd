/*
 * Lists race objectives; NONE is 0, BEAT_SKYHUNTER is 9 and COUNT is 10.
 */
using UnityEngine;

public enum RACE_OBJECTIVES
{
    NONE = 0,
    ATLEAST_3RD,
    PICKUP_CRYSTALS_1,
    ATLEAST_2ND,
    PICKUP_CRYSTALS_2,

    FINISH_1ST,
    BEAT_OWN_RECORD,
    BEAT_GARDIAN_DINO,
    REACH_LAST_NODE,

    BEAT_SKYHUNTER,

    COUNT
}
