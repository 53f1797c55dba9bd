/*
 * Lists the characters; MAX and AVATAR_1 share the value 0.
 */
using UnityEngine;

public enum CHARACTERS
{
    MAX = 0,
    AVATAR_1 = MAX,
    LEENA,
    SPIKE,
    TWITCH,
    NICO,
    SHADOW_MASTER,

    QUEEN_FELINA,
    /// <summary>
    /// NONE is 7, so COUNT at 8 counts NONE as well.
    /// </summary>
    NONE,
    COUNT
}
