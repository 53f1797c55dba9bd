/*
 * Enumerates application states from LAUNCH through END_APPLICATION; COUNT follows the last state
 * and equals 5.
 */
using UnityEngine;

public enum APPLICATION_STATE
{
   LAUNCH = 0,
   HOME_PAGE,
   MAIN_MENU,
   GAME_RUNNING,
   END_APPLICATION,
   COUNT
   
}
