/*
 * Lists GUI outcomes; SUCCESS, GUI_RESULT_OK and OK are all 0, so they compare equal, and FAILURE
 * is 1.
 */
using UnityEngine;

public enum GUI_RESULT
{
    SUCCESS = 0,
    GUI_RESULT_OK = SUCCESS, OK = SUCCESS,
    FAILURE,
    BACK,
    EXIT,
}
