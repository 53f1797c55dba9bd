/*
 * Lists the goals an AI can hold, starting with WAITING_FOR_GOAL at 0.
 */
using UnityEngine;

public enum AI_GOAL
{
    WAITING_FOR_GOAL = 0,
    MAINTAIN_POSITION,
    MOVING_TO_POSITION
};
