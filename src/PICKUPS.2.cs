/*
 * Lists pickup kinds; NONE is 5 and COUNT 6, so COUNT includes NONE.
 */
using UnityEngine;

public enum PICKUPS
{
    CRYSTAL = 0,
    SPIKE_PICKUP,
    TWICH_PICKUP,
    NICO_PICKUP,
    ORB_PICKUP,
    NONE,
    COUNT
}
