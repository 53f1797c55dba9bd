using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Dino Charge: the race from the track screen's Start through the Player's level
// builder (Scene_DC.cs) to the result in the profile, and the rules the race rests on.
public class DinoChargeTests
{
	// Launch -> Dino Charge as guest -> Play -> Next -> Start; the objective and controls help
	// screens are closed with Space, and the countdown begins.
	static Play Level()
	{
		var play = Play.MainMenu("DC");
		play.Click("Button_Play").Click("Button_Next").Click("Button_Done", 230);
		return play.Do("key Space").Frames(70).Do("key Space").Frames(10);
	}

	static DinoChargeController Avatar => SetupGame.setupGame.avatarAndDino.dino.GetComponent<DinoChargeController>();
	static RACE_STATES RaceState => SetupGame.setupGame.rm.raceState;

	static void Until(Play play, Func<bool> done, int frames)
	{
		Assert.True(play.Until(done, frames), "not reached in " + frames + " frames");
	}

	// The whole race with the keys of race_dc.txt (RightArrow held; Space ducks inside Crouch_01,
	// then jumps), to the result in the profile; then Menu and "No, thanks" return to the main menu.
	[Fact]
	public void RaceResultGoesIntoProfile()
	{
		using var play = Level();
		Assert.Equal(PlayerProfileState.GAME_IN_PROGRESS, PlayerProfile.profile.profileState);
		Assert.Equal(4, Controller.allControllers.Count);
		Assert.Equal(4, SetupGame.setupGame.playerAndDino.Sum(l => l.Count));
		play.Do("hold RightArrow 1100").Frames(278).Do("key Space").Frames(2);
		Assert.True(Avatar.isCrouching);
		play.Frames(88).Do("key Space").Frames(3);
		Assert.True(Avatar.isJumping && Avatar.transform.position.y > 0.5f);
		Until(play, () => PlayerProfile.profile.profileState == PlayerProfileState.GAME_ENDED, 800);

		var a = Avatar;
		var track = PlayerProfile.profile.currTrack;
		Assert.Equal(4, a.lapNumber);
		Assert.Equal(0, a.myRacePosition);
		Assert.Equal(1, track.finishedAt);
		Assert.Equal(1, track.playedCount);
		Assert.InRange(a.totalTime, 20f, 40f);
		Assert.Equal(a.totalTime, track.bestRaceTime);
		Assert.True(a.CrystalsCollected > 0);
		Assert.Equal(a.CrystalsCollected, track.bestRaceCrystals);
		Assert.Equal((1, 1, 1), (track.nicoUsed, track.spikeUsed, track.twichUsed));
		Assert.True(PlayerProfile.profile.playerStatus.raceCompleted);
		Assert.Contains("Dino Charge - Track 1 task=Task Complete", play.Output);

		play.Frames(160);
		Assert.Equal(RACE_STATES.FINISH_LINE_REACHED, RaceState);
		Assert.Contains(play.Screen, d => d.Style == "Font_GemCount" && d.Text == a.CrystalsCollected.ToString());
		play.Click("Button_Menu").Click("Font_NotSelect");
		Assert.Equal("MainMenu_02", Application.loadedLevelName);
		Assert.True(play.Shows("Button_Play"));
		Assert.Empty(Host.Exceptions);
	}

	// The level-complete screen's Next track and Replay load a race again, with its help screens; the
	// next track is taken only once unlocked, which a win does for a registered player only.
	[Theory]
	[InlineData(false, "Button_Replay", "dinocharge_track_01")]
	[InlineData(false, "Button_NextTrack", "dinocharge_track_01")]
	[InlineData(true, "Button_NextTrack", "dinocharge_track_02")]
	public void NextTrackAndReplay(bool registered, string button, string level)
	{
		using var play = Level();
		PlayerProfile.profile.isRegistered = registered;
		play.Do("hold RightArrow 1100");
		Until(play, () => PlayerProfile.profile.profileState == PlayerProfileState.GAME_ENDED, 1100);
		play.Frames(160).Click(button);
		if (!registered)
			play.Click("Font_NotSelect");
		Until(play, () => Application.loadedLevelName == level && PlayerProfile.profile.profileState == PlayerProfileState.GAME_AFTER_LOADING, 60);
		Assert.Equal(registered, !PlayerProfile.profile.games[0].tracks[1].isLocked);
		Assert.Equal(4, Controller.allControllers.Count);
		play.Frames(230);
		Assert.True(play.Shows("Objective_Overlay"));
		Assert.Empty(Host.Exceptions);
	}

	// The friend icons on the first lap: Twitch brings its helper, Spike boosts the avatar past its top
	// speed, Nico's helper throws fruit that slows the AI racers; the HUD shows the friend.
	[Fact]
	public void FriendPickupsAct()
	{
		using var play = Level();
		play.Do("hold RightArrow 1100");
		var seen = new HashSet<string>();
		float boosted = 0f;
		while (Avatar.lapNumber == 1 && Time.frameCount < 1000)
		{
			play.Frames(1);
			seen.UnionWith(play.Screen.Select(d => d.Style).Where(s => s.EndsWith("_img")));
			foreach (PickUPBase p in UnityEngine.Object.FindObjectsOfType(typeof(PickUPBase)))
				seen.Add(p.myTyp.ToString());
			if (Avatar.FriendAssist == PICKUPS.SPIKE_PICKUP)
				boosted = Math.Max(boosted, Avatar.currSpeed);
		}
		Assert.Subset(seen, new HashSet<string> { "TWICH_PICKUP", "NICO_PICKUP", "Twich_img", "Spike_img", "Nico_img" });
		Assert.True(boosted > Avatar.MaxSpeed, "no boost: " + boosted);
		Assert.Contains(Controller.allControllers, c => !c.isAvatar && c.StoneHitTime > 0f);
		Assert.Contains("Dino Charge - Spike", play.Output);
		Assert.Empty(Host.Exceptions);
	}

	// A lap counts each time the racer passes marker 0 again (not when it first crosses it after the
	// start); the lap time goes into the total and the best lap; the HUD and the pickup manager follow
	// the avatar's lap.
	[Fact]
	public void LapsCountAtTheStartLine()
	{
		using var play = Level();
		play.Do("hold RightArrow 1100");
		var laps = new List<(int lap, float dist, float lapTime)>();
		int lap = 1;
		float lastLapTime = 0f;
		while (PlayerProfile.profile.profileState != PlayerProfileState.GAME_ENDED && Time.frameCount < 2000)
		{
			lastLapTime = Avatar.m_LapTime;
			play.Frames(1);
			if (Avatar.lapNumber == lap) continue;
			lap = Avatar.lapNumber;
			laps.Add((lap, Vector3.Distance(Avatar.transform.position, Scenes.MarkerDC(0)), lastLapTime));
			if (lap <= 3)
			{
				Assert.Equal(lap, SetupGame.setupGame.LAP_NUMBER);
				play.Frames(1);
				Assert.True(play.Shows("lap" + lap));
			}
		}
		Assert.Equal(new[] { 2, 3, 4 }, laps.Select(l => l.lap));
		Assert.All(laps, l => Assert.True(l.dist < 25f, "lap counted away from marker 0: " + l.dist));
		Assert.Equal(laps.Sum(l => l.lapTime), Avatar.totalTime, 1);
		Assert.Equal(laps.Min(l => l.lapTime), Avatar.bestLapTime, 1);
		Assert.Equal(3, SetupGame.setupGame.LAP_NUMBER);
		Assert.Contains(Controller.allControllers, c => !c.isAvatar && c.lapNumber > 1);
		Assert.Empty(Host.Exceptions);
	}

	// Racers are ordered by laps, then by the distance left; the HUD shows the avatar's place. With
	// no key held the avatar runs off the loop and the AI racers, which follow the path, go ahead.
	[Fact]
	public void RacePositionByLapsThenDistanceLeft()
	{
		using var play = Level();
		Until(play, () => RaceState == RACE_STATES.RACE_RUNNING, 200);
		play.Frames(300);
		var racers = Controller.allControllers;
		int pos = Avatar.GetRacePosition();
		var expected = racers.OrderByDescending(c => c.lapNumber).ThenBy(c => c.GetRemainingRaceDistance()).ToList();
		Assert.Equal(expected, Controller.sortedPlayers);
		Assert.Equal(expected.IndexOf(Avatar), pos);
		Assert.Equal(3, pos);
		Assert.True(racers.Where(c => !c.isAvatar).All(c => c.GetRemainingRaceDistance() < Avatar.GetRemainingRaceDistance()));
		play.Frames(40);
		Assert.True(play.Shows("4th"));
		Assert.Empty(Host.Exceptions);
	}

	// Only the current lap's crystals are out; one the avatar touches is counted and goes; the AI
	// racers pass through crystals without taking them; at a new lap the leftovers go and the next
	// lap's crystals come out.
	[Fact]
	public void CrystalsCountedOnTouch()
	{
		using var play = Level();
		play.Do("hold RightArrow 1100");
		Until(play, () => RaceState == RACE_STATES.RACE_RUNNING, 200);
		var lap1 = Crystals();
		Assert.Equal(30, lap1.Count);
		Until(play, () => Avatar.lapNumber == 2, 600);
		Assert.All(lap1, c => Assert.False(c));
		var lap2 = Crystals();
		Assert.Equal(30, lap2.Count);
		Assert.Empty(lap1.Intersect(lap2));
		int before = Avatar.CrystalsCollected;
		for (int i = 0; i < 600 && Avatar.lapNumber == 2; i++)
		{
			Assert.Equal(Avatar.CrystalsCollected - before, lap2.Count(c => !c));
			play.Frames(1);
		}
		Assert.True(Avatar.CrystalsCollected > before);
		Assert.All(Controller.allControllers.Where(c => !c.isAvatar), c => Assert.Equal(0, c.CrystalsCollected));
		play.Frames(1);
		Assert.Contains(play.Screen, d => d.Style == "font_number" && d.Text == Avatar.CrystalsCollected.ToString());
		Assert.Empty(Host.Exceptions);

		static List<CrystalScr_DC> Crystals() => ((CrystalScr_DC[])UnityEngine.Object.FindObjectsOfType(typeof(CrystalScr_DC))).ToList();
	}

	// Turned round against the path, the avatar goes the wrong way: the HUD warns after 0.5 s, and
	// after 2 s the avatar is put back at its next marker, facing along the path.
	[Fact]
	public void WrongWayRespawnsOnPath()
	{
		using var play = Level();
		Until(play, () => RaceState == RACE_STATES.RACE_RUNNING, 200);
		play.Frames(30).Do("hold LeftArrow 200");
		Until(play, () => Avatar.isInWrongDirection, 200);
		float since = Time.time;
		Vector3 target = Avatar.targetPoint[0], dir = Avatar.targetDir[0];
		play.Frames(20);
		Assert.True(play.Shows("wrongDir"));
		Until(play, () => !Avatar.isInWrongDirection, 80);
		Assert.InRange(Time.time - since, 2f, 2.2f);
		Vector3 p = Avatar.transform.position;
		Assert.True(Vector3.Distance(new Vector3(p.x, 0f, p.z), new Vector3(target.x, 0f, target.z)) < 1f);
		Assert.True(Vector3.Dot(Avatar.transform.forward, dir) > 0.99f);
		Assert.Empty(Host.Exceptions);
	}
}
