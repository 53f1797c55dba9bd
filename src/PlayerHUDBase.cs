using UnityEngine;

/// <summary>
/// Base of the race HUDs (PlayerHUD_DC, _DF, _DR): RaceManager tells it each race state and asks
/// when the state's display is done. Not the old PlayerHud.
/// </summary>
public class PlayerHUD : MonoBehaviour
{
	public static PlayerHUD hud;
	protected bool stateDisplayDone = false;
	// Set by RaceManager.PauseRaceStart: the countdown waits while it is true.
	public bool pauseRaceStart = false;

	public virtual void UpdateProperties(SetupGame setupGame) { }
	public virtual void OnStateChanged(RACE_STATES newState) { }
	public virtual bool OnDisplayProcessDone() { return stateDisplayDone; }
	public virtual void HideGUI(bool hide) { }
	public virtual void DisplayEffect(GameObject obj) { }
}
