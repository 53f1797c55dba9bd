/*
 * While the static Switchtobatlearena flag is true, each frame turns off fog, disables the
 * camera's PlayerHUD_DR and RaceManager, hides Level3 and Trigger, shows BattleArena and untags
 * the camera.
 */
using UnityEngine;

public class swicthTobattleArena : MonoBehaviour {

	public static bool Switchtobatlearena = false;
	public GameObject BattleArena;
	public GameObject Level3;
	public GameObject Trigger;
	public GameObject M_camera;
	void Start () {
		Switchtobatlearena = false;
	}
	
	void Update () {
	
		if(Switchtobatlearena)
		{
			RenderSettings.fog = false;
			M_camera.GetComponent<PlayerHUD_DR>().enabled = false;
			M_camera.GetComponent<RaceManager>().enabled = false;
			Level3.SetActive(false);
			Trigger.SetActive(false);
			BattleArena.SetActive(true);
			M_camera.tag = "Untagged";
		}
	}
}
