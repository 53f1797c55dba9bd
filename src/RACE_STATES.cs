/*
 * Lists race states in declaration order, from RACE_SETUP at 0 to RACE_RESTART at 6.
 */
using UnityEngine;

public enum RACE_STATES
{
    RACE_SETUP = 0,
    WAITING_FOR_START,
    RACE_STARTING,
    RACE_STARTED,
    RACE_RUNNING,
    FINISH_LINE_REACHED,
    RACE_RESTART
}
