/*
 * Lists pickup spawn behaviours numbered 0 to 3, with COUNT equal to 4.
 */
using UnityEngine;

public enum PICKUP_BEHAVIOUR
{
   SPAWN_ONCE = 0,
   RESPAWN_AFTER_INTERVAL,
   SPAWN_FOR_ONE_LAP,
   RESPAWN_ON_LAP_START,
   COUNT
}
