using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class DinoFlightTests
{
	readonly ITestOutputHelper log;
	public DinoFlightTests(ITestOutputHelper log) { this.log = log; }

	static Play Start()
	{
		PlayerProfile.profile = new PlayerProfile();
		GameManager.gm = (GameManager)Activator.CreateInstance(typeof(GameManager), true);
		HelpScreeManager.tut = (HelpScreeManager)Activator.CreateInstance(typeof(HelpScreeManager), true);
		return new Play().Frames(6);
	}

	[Fact]
	public void Scratch()
	{
		using var play = Start();
		ApplicationManager.appMng.updateHelpScreens = true;
		play.Click("Button_DF", 5).Click("Font_NotSelect", 15).Click("Button_Play").Click("Button_Next").Click("Button_Done", 200);
		for (int i = 0; i < 300 && !play.Shows("Objective_Overlay"); i++) play.Frames(1);
		log.WriteLine("obj at " + Time.frameCount);
		play.Frames(70).Do("key space").Frames(10);
		log.WriteLine(string.Join("\n", play.Screen));
		play.Frames(40).Do("key space").Frames(10);
		log.WriteLine(string.Join("\n", play.Screen));
		var dino = (DFMainController)UnityEngine.Object.FindObjectOfType(typeof(DFMainController));

		for (int i = 0; i < 130; i++)
		{
			play.Frames(25);
			if (false) log.WriteLine("  D " + string.Join(" ; ", play.Screen.Select(d => d.Kind + ":" + d.Style + ":" + d.Text)) + " T=" + HelpScreeManager.tut.GetType().GetField("currObject", System.Reflection.BindingFlags.NonPublic|System.Reflection.BindingFlags.Instance).GetValue(HelpScreeManager.tut));
			log.WriteLine($"{Time.frameCount} {PlayerProfile.profile.profileState} rs={SetupGame.setupGame?.rm?.raceState} st={dino?.m_currentPlayerState} node={dino?.currNodeIndex} t={dino?.timeRemaining:0.0} pos={dino?.transform.position} spd={dino?.speed:0} hp={dino?.Health} cr={dino?.CrystalsCollected} ts={Time.timeScale} help={HelpScreeManager.tut.currState}/{HelpScreeManager.tut.helpProcessDone} lvl={Application.loadedLevelName} ai=" + string.Join(" | ", AIFlyingDinoController.allAIDinos.Cast<AIFlyingDinoController>().Select(a => $"{a.dinoType} {a.enabled} n={a.GetCurrentPathNode()} hp={a.Health} p={a.transform.position} sp={a.curSpeed:0}")) + " rocks=" + string.Join(",", UnityEngine.Object.FindObjectsOfType(typeof(VolcanicRock)).Cast<VolcanicRock>().Select(r => r.transform.position.ToString())));
		}
		var am = ApplicationManager.appMng;
		log.WriteLine($"am={am != null} en={am?.enabled} act={am?.gameObject.activeInHierarchy} state={typeof(ApplicationManager).GetField("currentState", System.Reflection.BindingFlags.NonPublic|System.Reflection.BindingFlags.Instance).GetValue(am)} show={typeof(GameManager).GetField("showHelpScreen", System.Reflection.BindingFlags.NonPublic|System.Reflection.BindingFlags.Instance|System.Reflection.BindingFlags.Public)?.GetValue(GameManager.gm)}");
		log.WriteLine(string.Join("\n", play.Screen));
		log.WriteLine("EXC " + string.Join("\n", Host.Exceptions));
	}

	[Theory]
	[InlineData("Button_NextTrack")]
	[InlineData("Button_Replay")]
	[InlineData("Button_Menu")]
	public void ScratchButtons(string button)
	{
		using var play = Start();
		play.Click("Button_DF", 5).Click("Font_NotSelect", 15).Click("Button_Play").Click("Button_Next").Click("Button_Done", 200);
		for (int i = 0; i < 300 && !play.Shows("Objective_Overlay"); i++) play.Frames(1);
		play.Frames(70).Do("key space").Frames(50).Do("key space").Frames(130);
		var dino = (DFMainController)UnityEngine.Object.FindObjectOfType(typeof(DFMainController));
		dino.timeRemaining = 0.05f;
		for (int i = 0; i < 300 && !play.Shows(button); i++) play.Frames(1);
		log.WriteLine(Time.frameCount + " " + string.Join(" ; ", play.Screen.Select(d => d.Kind + ":" + d.Style + ":" + d.Text)));
		play.Click(button, 5).Click("Font_NotSelect", 1);
		for (int i = 0; i < 12; i++) {
			play.Frames(5);
			log.WriteLine(Time.frameCount + " " + PlayerProfile.profile.profileState + " " + Application.loadedLevelName + " " + PlayerProfile.profile.currTrack.track + " help=" + HelpScreeManager.tut.currState + " " + string.Join(" ; ", play.Screen.Select(d => d.Kind + ":" + d.Style + ":" + d.Text)).Substring(0, 0));
		}
		log.WriteLine("EXC " + string.Join("\n", Host.Exceptions));
	}

	[Theory]
	[InlineData("RightArrow 8,LeftArrow 16,RightArrow 8,RightArrow 1")]
	[InlineData("RightArrow 8,LeftArrow 16,RightArrow 9")]
	[InlineData("RightArrow 8,LeftArrow 16,RightArrow 8,RightArrow 2")]
	[InlineData("RightArrow 8,LeftArrow 8")]
	public void ScratchKeys(string seq)
	{
		using var play = Start();
		play.Click("Button_DF", 5).Click("Font_NotSelect", 15).Click("Button_Play").Click("Button_Next").Click("Button_Done", 200);
		for (int i = 0; i < 300 && !play.Shows("Objective_Overlay"); i++) play.Frames(1);
		play.Frames(70).Do("key space").Frames(50).Do("key space").Frames(130);
		var dino = (DFMainController)UnityEngine.Object.FindObjectOfType(typeof(DFMainController));
		foreach (var k in seq.Split(',')) play.Do("hold " + k).Frames(40);
		play.Frames(1500);
		log.WriteLine($"{seq} pos={dino.transform.position} rot={dino.transform.eulerAngles} cr={dino.CrystalsCollected}");
	}

	[Fact]
	public void ScratchPickups()
	{
		using var play = Start();
		play.Click("Button_DF", 5).Click("Font_NotSelect", 15).Click("Button_Play").Click("Button_Next").Click("Button_Done", 20);
		var icons = UnityEngine.Object.FindObjectsOfType(typeof(PickupIcon)).Cast<PickupIcon>().Concat(setupIcons()).Where(p => !(p is CrystalScr)).OrderBy(p => p.transform.position.z);
		foreach (var p in icons) log.WriteLine(p.GetType().Name + " " + p.transform.position);
	}
	static System.Collections.Generic.IEnumerable<PickupIcon> setupIcons() => pathFixed._instance.nodes.SelectMany(n => n.pickups).Select(g => g.GetComponent<PickupIcon>()).Where(p => p != null && !p.gameObject.activeSelf);
}
