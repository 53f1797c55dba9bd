using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Pause, profile kept across starts, achievements awarded, the after-race prompt:
// through the Player in a Dino Roar run (DinoRoarTests.Run), then the rules they rest on.
public class PauseProfileAchievementsTests
{
	static float Z => DinoRoreController.PlayerTransform.position.z;
	static bool Prompt(Play play) => play.Screen.Any(d => d.Text.StartsWith("To unlock the next race track"));

	// The run to its end: a tap jumps the last obstacle, the finish ends it.
	static Play Finish(Play play)
	{
		DinoRoarTests.RunTo(play, 118f);
		play.Do("click 400 300");
		Assert.True(play.Until(() => PlayerProfile.profile.profileState == PlayerProfileState.GAME_ENDED));
		Assert.True(play.Until(() => play.Shows("Button_Menu"), 300));
		return play;
	}

	// The pause menu's buttons share their styles: Continue, Restart, Help, Options, Exit race in
	// drawing order; the question's Yes is drawn over its No.
	static IEnumerable<GuiDraw> MenuButtons(Play play) => play.Screen.Where(d => d.Kind == "Button" && d.Style.StartsWith("Font_"));

	static Play Pick(Play play, int i, int frames = 12)
	{
		return play.ClickOn(MenuButtons(play).ElementAt(i), frames);
	}

	// The pause button stops the run and hides the HUD and itself, its menu names its buttons; Help
	// shows the controls screen until a key closes it, Options opens and Back returns, Exit race asks
	// and No (the focused answer, Return) closes the question; Continue runs on; Escape pauses too, and
	// does not quit in a race.
	[Fact]
	public void PauseHelpOptionsNoAndContinue()
	{
		using var play = DinoRoarTests.Run(0).Frames(30).Click("pause_img_dr");
		float z = Z;
		Assert.True(play.Shows("PauseMenu_Overlay") && !play.Shows("Hud_BG") && !play.Shows("pause_img_dr"));
		Assert.Equal(new[] { "Continue", "Restart", "Help", "Options", "Exit Race" }, MenuButtons(play).Select(d => d.Text));
		Assert.Equal(0f, Time.timeScale);
		Pick(play, 2, 2);
		Assert.True(play.Shows("TipsAndTricks_Overlay_DR") && !play.Shows("PauseMenu_Overlay"));
		play.Frames(40).Do("key Space").Frames(10);
		Assert.True(play.Shows("PauseMenu_Overlay"));
		Pick(play, 3);
		Assert.True(play.Shows("Options_Overlay") && !play.Shows("PauseMenu_Overlay"));
		play.Click("Button_Back");
		Pick(play, 4);
		Assert.True(play.Shows("Quit_Overlay") && !play.Shows("PauseMenu_Overlay"));
		play.Do("key Return").Frames(12);
		Assert.True(play.Shows("PauseMenu_Overlay"));
		Assert.Equal(z, Z);
		Pick(play, 0, 15);
		Assert.True(play.Shows("Hud_BG") && !play.Shows("PauseMenu_Overlay") && Z > z);
		play.Do("key Escape").Frames(2);
		Assert.True(play.Shows("PauseMenu_Overlay") && !Host.QuitRequested);
		Assert.Equal(PlayerProfileState.GAME_IN_PROGRESS, PlayerProfile.profile.profileState);
		Assert.Empty(Host.Exceptions);
	}

	// Restart and Exit race ask; Yes ends the run unscored, then restarts it (its help screens
	// again) or returns to the main menu.
	[Theory]
	[InlineData(1, "dinoroar_track_01_green")]
	[InlineData(4, "MainMenu_02")]
	public void PauseYesRestartsOrEnds(int button, string level)
	{
		using var play = DinoRoarTests.Run(0).Frames(30).Click("pause_img_dr");
		Pick(play, button);
		Assert.True(play.Shows("Quit_Overlay"));
		Pick(play, 0, 1);
		Assert.True(play.Until(() => Application.loadedLevelName == level
			&& (button == 4 || play.Shows("Objective_Overlay")), 400));
		Assert.Equal(0, PlayerProfile.profile.currTrack.playedCount);
		Assert.Equal(0, PlayerProfile.profile.totalRaceCount);
		Assert.Empty(Host.Exceptions);
	}

	// A run's result goes into the track and the profile, the met objective completes the track
	// (the next stays locked for a guest), the game's Exit writes PlayerPrefs; the next start on the
	// same file reads it all back and its track screen shows it.
	[Fact]
	public void ResultKeptAcrossStarts()
	{
		string prefs;
		using (var play = Finish(DinoRoarTests.Run(0)))
		{
			play.Click("Button_Menu", 5).Click("Font_NotSelect", 5);
			Assert.True(play.Until(() => play.Shows("Button_Close"), 200));
			play.Frames(10).Click("Button_Close", 1);
			Assert.True(Host.QuitRequested);
			prefs = play.Prefs;
		}
		using (var play = new Play(prefs).Frames(6).Click("Button_DR", 5).Click("Font_NotSelect", 15).Click("Button_Play").Click("Button_Next"))
		{
			PlayerProfile p = PlayerProfile.profile;
			TrackProgress t = p.games[0].tracks[0];
			Assert.Equal(new[] { 45, 5, 1 }, new[] { p.totalGamePointsEarned, p.totalGameCrystals_DR, p.totalRaceCount });
			Assert.Equal(new[] { 1, 1, 1, 1, 5, 45 }, new[] { t.playedCount, t.finishedAt, t.firstInRace, t.RoarGems, t.totalCrystals, (int)t.bestScore });
			Assert.True(t.completed && t.LevelCompleted && t.playerCollidedwithObstacle && p.games[0].tracks[1].isLocked);
			Assert.Equal(5, ((Achievement_CRYSTALS_PICKED_DR)AchievementManager.am.ATs[(int)ACHIEVEMENT_TYPES.CRYSTALS_PICKED_UP_DR]).lastTotalCrystals);
			Assert.Equal(new[] { "1/20", "45" }, play.Screen.Where(d => d.Style == "Font_ScoreVal").Take(2).Select(d => d.Text));
			Assert.True(play.Shows("Img_Track02_Locked_DR"));
			Assert.Empty(Host.Exceptions);
		}
	}

	// The run takes the gem total over 1000: the tracker awards that step, the notice shows it
	// after the level-complete screen and before the registration prompt, the awarded step is saved
	// with the profile, and the achievements screen ticks the step.
	[Fact]
	public void AchievementAwardedShownAndSaved()
	{
		using var play = DinoRoarTests.Run(0);
		PlayerProfile.profile.totalGameCrystals_DR = 996;
		Finish(play);
		var gems = (Achievement_CRYSTALS_PICKED_DR)AchievementManager.am.ATs[(int)ACHIEVEMENT_TYPES.CRYSTALS_PICKED_UP_DR];
		Assert.Equal(new AchievementTracker[] { gems }, PlayerProfile.profile.playerStatus.achievements);
		Assert.Equal(1000, gems.currAchievement);
		play.Click("Button_Menu", 5);
		Assert.Contains(play.Screen, d => d.Style == "Font_Achie_Desc" && d.Text == "Picked up 1000 Gems");
		play.Frames(80);
		Assert.True(play.Shows("Font_Achie_Desc") && !Prompt(play));
		Assert.True(play.Until(() => Prompt(play), 30));
		play.Click("Font_NotSelect", 5);
		Assert.True(play.Until(() => Application.loadedLevelName == "MainMenu_02", 200));
		gems.lastTotalCrystals = 0;
		PlayerProfile.profile.ReadProfile();
		Assert.Equal(1000, gems.lastTotalCrystals);
		play.Frames(30).Click("Button_Achievements");
		Assert.Equal("Gem Lover", play.Screen.First(d => d.Style == "Font_Msg_SubTitle_01").Text);
		Assert.True(play.Shows("Img_Tick"));
		Assert.Contains(play.Screen, d => d.Text == "1001/3000");
		Assert.Empty(Host.Exceptions);
	}

	// After the race: the prompt comes after the level-complete screen, as the flow lists it;
	// OK, Register asks the portal only when the game is integrated in it (here the test's own
	// setting), which registers nobody, so the prompt stays; No, thanks goes on to the objective
	// screen and the menu.
	[Fact]
	public void RegistrationPromptAfterRace()
	{
		using var play = Finish(DinoRoarTests.Run(0));
		Assert.False(Prompt(play));
		play.Click("Button_Menu", 5);
		Assert.True(Prompt(play));
		play.Click("Font_Select", 5);
		Assert.DoesNotContain("DinopenInterfacer.Login", play.Output);
		DinopenInterfacer.IsIntegrated = true;
		play.Click("Font_Select", 5);
		Assert.Contains("DinopenInterfacer.Login", play.Output);
		Assert.True(ApplicationManager.appMng.dinoPenInterface.bLoginCallBack);
		Assert.True(Prompt(play) && !PlayerProfile.profile.isRegistered);
		play.Click("Font_NotSelect", 5);
		Assert.True(play.Shows("Img_CrystalOfRoar") && !Prompt(play));
		Assert.True(play.Until(() => Application.loadedLevelName == "MainMenu_02", 200));
		Assert.Empty(Host.Exceptions);
	}

	// A race's end as the controllers report it, then what GameManager does with a met objective.
	static void Race(int place, int crystals = 0, float seconds = 100f, int snowballs = 0, int roarGems = 0, int kills = 0)
	{
		PlayerProfile p = PlayerProfile.profile;
		PlayerStatus s = p.playerStatus;
		s.Reset();
		s.finishedAt = place;
		s.isLastPointReached = place == 1;
		s.crystalPicked = crystals;
		s.gameDuration = seconds;
		s.SnowBallsAvoided = snowballs;
		s.RoarGemsPicked = roarGems;
		s.DinosKilled = kills;
		p.profileState = PlayerProfileState.GAME_IN_PROGRESS;
		p.OnGameCompleted();
		p.UpdateObjective();
	}

	// Points and medals per mode (reference: 100 s and 100 crystals; each race with 10 snowballs
	// avoided and 20 roar gems, which only DF and DR count). DC: 300/200/100 by place, 10
	// a crystal (at most the track's), up to 700 for time; medals at 70/50/30 % of 2000. DF: 300 for
	// reaching the end, 5 a crystal, the time bonus only when reached, 10 a snowball avoided; scored
	// out of 2000 on track 1, 4000 on the others. DR: 8 a crystal, 5 a roar gem, out of 2000, capped.
	[Theory]
	[InlineData("DC", 0, 1, 50, 120f, 1360, 2)]
	[InlineData("DC", 0, 4, 120, 90f, 1700, 3)]
	[InlineData("DF", 0, 1, 100, 90f, 1600, 3)]
	[InlineData("DF", 1, 1, 100, 90f, 1600, 1)]
	[InlineData("DF", 0, 0, 100, 90f, 600, 1)]
	[InlineData("DR", 0, 1, 100, 0f, 900, 1)]
	[InlineData("DR", 0, 1, 300, 0f, 2000, 3)]
	public void PointsAndMedalsPerMode(string mode, int track, int place, int crystals, float seconds, int points, int medals)
	{
		using var play = Play.MainMenu(mode);
		PlayerProfile p = PlayerProfile.profile;
		p.currTrack = p.games[0].tracks[track];
		p.currTrack.ref_RaceDuration = 100;
		p.currTrack.ref_totalGems = 100;
		Race(place, crystals, seconds, 10, 20);
		Assert.Equal(new[] { points, medals }, new[] { p.playerStatus.total_points, p.playerStatus.medals });
		Assert.Equal(points, (int)p.currTrack.bestScore);
		Assert.Equal(crystals >= 100 && mode != "DR", p.playerStatus.pickedAllGems);
	}

	// The objective chain: a met objective moves the track to its next one; the last one completes the
	// track, and only a registered player's next track unlocks and becomes the current race.
	[Theory]
	[InlineData("DC", false)]
	[InlineData("DC", true)]
	[InlineData("DF", true)]
	[InlineData("DR", false)]
	public void ObjectiveChainAndRegistrationGate(string mode, bool registered)
	{
		using var play = Play.MainMenu(mode);
		PlayerProfile p = PlayerProfile.profile;
		p.isRegistered = registered;
		TrackProgress t = p.currTrack, next = p.games[0].tracks[1];
		RACE_OBJECTIVES last = mode == "DF" ? RACE_OBJECTIVES.REACH_LAST_NODE : RACE_OBJECTIVES.FINISH_1ST;
		t.objectives = new List<RACE_OBJECTIVES> { mode == "DF" ? RACE_OBJECTIVES.PICKUP_CRYSTALS_1 : RACE_OBJECTIVES.ATLEAST_3RD, last };
		t.currObjective = t.objectives[0];
		Race(3, 30);
		Assert.Equal(last, t.currObjective);
		Race(2);
		Assert.False(p.playerStatus.objectiveCompleted || t.completed);
		Race(1);
		Assert.True(t.completed);
		Assert.Equal(!registered, next.isLocked);
		p.EvaluateCurrentRace();
		Assert.Same(registered ? next : t, p.currTrack);
	}

	// The trackers' steps, counted by the race results: DC wins in a row award the streak at 3 and 7
	// (not again after a loss), 20 wins and 1000 crystals award at the 20th race; DF also counts
	// snowballs avoided (25, 100) and dinos defeated (20, 50, then every 20).
	[Theory]
	[InlineData("DC", "3:FIRST_IN_ROW_DC 7:FIRST_IN_ROW_DC 20:CRYSTALS_PICKED_UP_DC 20:FINISHED_FIRST")]
	[InlineData("DF", "3:FIRST_IN_ROW_DF 3:AVOIDED_SNOWBALLS 4:DINOS_DEFEATED 7:FIRST_IN_ROW_DF 10:AVOIDED_SNOWBALLS 10:DINOS_DEFEATED 14:DINOS_DEFEATED 18:DINOS_DEFEATED 20:CRYSTALS_PICKED_UP_DF 20:FINISHED_FIRST_DF 22:DINOS_DEFEATED")]
	public void AchievementThresholds(string mode, string awards)
	{
		using var play = Play.MainMenu(mode);
		var got = new List<string>();
		for (int race = 1; race <= 24; race++)
		{
			Race(race == 21 ? 2 : 1, race > 20 ? 0 : 50, 100f, 10, 0, 5);
			got.AddRange(PlayerProfile.profile.playerStatus.achievements.Select(a => race + ":" + a.myType));
		}
		Assert.Equal(awards, string.Join(" ", got));
	}
}
