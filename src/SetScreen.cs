using UnityEngine;

/// <summary>
/// Switches the game to full screen at the game's 800 x 600 size.
/// </summary>
public class SetScreen : MonoBehaviour {
	public void SetFullScreen() {
		Screen.SetResolution(800, 600, true);
	}
}
