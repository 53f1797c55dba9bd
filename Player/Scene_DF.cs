// Unity's part of the start: the Dino Flight levels (build indices 3-5).
using UnityEngine;

public static partial class Scenes
{
	static void LevelDF(GameObject cam, SetupGame setup, int track)
	{
		cam.AddComponent<FlyingDinoCamera>();
		cam.AddComponent<OrbitCamera>();
		cam.AddComponent<PlayerHUD_DF>().gSkin = HudDF;
	}
}
