// Unity's part of the start: the Dino Roar levels (build indices 10-12; 12 ends in the showdown).
using UnityEngine;

public static partial class Scenes
{
	static void LevelDR(GameObject cam, SetupGame setup, int track)
	{
		cam.AddComponent<PlayerHUD_DR>().gSkin = HudDR;
	}
}
