/*
 * Lists dino AI states: STATE_IDLE at 0, then ahead, near and behind.
 */
using UnityEngine;

public enum eDINOAISTATES {
		STATE_IDLE = 0,
		STATE_AHEAD,
		STATE_NEAR,
		STATE_BEHIND
	}
