using UnityEngine;

/// <summary>
/// Runs a race through RACE_STATES: SetupGame reports RACE_SETUP done, then the HUD's display of
/// each state (fade-in, countdown, GO) moves it on, the start waiting while it is paused; the race
/// runs until the profile records its end (GAME_ENDED), which is the finish line.
/// </summary>
public class RaceManager : MonoBehaviour
{
	public RACE_STATES raceState = RACE_STATES.RACE_SETUP;
	bool pauseStart = false;

	void ChangeState(RACE_STATES newState)
	{
		raceState = newState;
		if (PlayerHUD.hud != null)
			PlayerHUD.hud.OnStateChanged(newState);
	}

	/// <summary>
	/// Completing the current state moves to the next one; a state reported again is ignored.
	/// </summary>
	public void StateCompleted(RACE_STATES state)
	{
		if (state == raceState && raceState < RACE_STATES.RACE_RUNNING)
			ChangeState(raceState + 1);
	}

	/// <summary>
	/// Holds (true) or lifts (false) the countdown. A hold is refused once the countdown is over.
	/// </summary>
	public bool PauseRaceStart(bool pause)
	{
		if (pause && raceState > RACE_STATES.RACE_STARTING)
			return false;
		pauseStart = pause;
		if (PlayerHUD.hud != null)
			PlayerHUD.hud.pauseRaceStart = pause;
		return true;
	}

	void Update()
	{
		switch (raceState)
		{
			case RACE_STATES.WAITING_FOR_START:
			case RACE_STATES.RACE_STARTING:
			case RACE_STATES.RACE_STARTED:
				if (raceState == RACE_STATES.RACE_STARTING && pauseStart)
					break;
				if (PlayerHUD.hud == null || PlayerHUD.hud.OnDisplayProcessDone())
					StateCompleted(raceState);
				break;
			case RACE_STATES.RACE_RUNNING:
				if (PlayerProfile.profile != null && PlayerProfile.profile.profileState == PlayerProfileState.GAME_ENDED)
					ChangeState(RACE_STATES.FINISH_LINE_REACHED);
				break;
		}
	}
}
