// Portal stand-in: the bridge to the web portal that hosted the game. Not integrated; each outward call prints one line; it never registers the player.
using System;
using UnityEngine;

public class DinopenInterfacer : MonoBehaviour
{
	public static bool IsIntegrated = false;
	public static bool ShowStreaming = false;
	public static bool FirstPersonShooter = false;
	public static bool InvertUpDown = false;

	public bool LocalXMLState = false;
	public bool bFaceBookEnabled = false;
	public bool bLoginCallBack = false;
	public AssetsData[] DinoData = new AssetsData[0];

	void Start()
	{
		LocalXMLState = true;
	}

	static void Call(string line)
	{
		Console.Out.WriteLine("DinopenInterfacer." + line);
	}

	public void AnalyticEventCalled(string category, string action, string label, string task)
	{
		Call("AnalyticEventCalled category=" + category + " action=" + action + " label=" + label + " task=" + task);
	}

	public void SendFB(int a, int b) { Call("SendFB " + a + " " + b); }

	public void OpenLeaderBoard() { Call("OpenLeaderBoard"); }

	public void Login() { Call("Login"); }

	public void SetWorldProgress() { Call("SetWorldProgress"); }

	public bool isPopUpEnabled() { return false; }

	public bool updateDataToGame() { return false; }
}
