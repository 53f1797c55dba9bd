// Unity's part of the start: the Dino Charge levels (build indices 6-8).
using UnityEngine;

public static partial class Scenes
{
	static void LevelDC(GameObject cam, SetupGame setup, int track)
	{
		cam.AddComponent<OrbitCamera>();
		cam.AddComponent<PlayerHUD_DC>().gSkin = HudDC;
	}
}
