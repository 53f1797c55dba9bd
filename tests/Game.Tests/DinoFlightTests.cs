using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Dino Flight: the race from the track screen's Start through the Player's level
// builder (Scene_DF.cs) to the result in the profile, and the rules the race rests on.
public class DinoFlightTests
{
	// Launch -> Dino Flight as guest -> Play -> Next -> Start; the objective and controls help
	// screens are closed with Space once they take input; the countdown runs to the race.
	static Play Race()
	{
		var play = Play.MainMenu("DF");
		play.Click("Button_Play").Click("Button_Next").Click("Button_Done", 1);
		Until(play, () => play.Shows("Objective_Overlay") && RaceState == RACE_STATES.RACE_STARTING, 300);
		play.Frames(70).Do("key Space").Frames(5);
		Assert.True(play.Shows("TipsAndTricks_Overlay_DF"));
		play.Frames(40).Do("key Space");
		Until(play, () => RaceState == RACE_STATES.RACE_RUNNING, 200);
		return play;
	}

	static DFMainController Flyer => SetupGame.setupGame.avatarAndDino.dino.GetComponent<DFMainController>();
	static RACE_STATES RaceState => SetupGame.setupGame.rm.raceState;
	static PlayerStatus Status => PlayerProfile.profile.playerStatus;
	static bool Ended => PlayerProfile.profile.profileState == PlayerProfileState.GAME_ENDED;
	static AIFlyingDinoController AI(Func<AIFlyingDinoController, bool> which) =>
		AIFlyingDinoController.allAIDinos.Cast<AIFlyingDinoController>().First(which);
	static int MessageSize => ((MessageProperties)typeof(TextDisplay).GetField("currMsgProperties", BindingFlags.NonPublic | BindingFlags.Instance)
		.GetValue(ApplicationManager.appMng.textDisplay)).endFntSize; // the win message is 80, game over 70

	static void Until(Play play, Func<bool> done, int frames)
	{
		Assert.True(play.Until(done, frames), "not reached in " + frames + " frames");
	}

	// A prefab of the level's SetupGame, placed ahead of the flyer on its line of flight.
	static GameObject Ahead(GameObject prefab, float distance) =>
		(GameObject)UnityEngine.Object.Instantiate(prefab, Flyer.transform.position + Flyer.transform.forward * distance, Quaternion.identity);

	// The flight to the last node, clicking (a snowball) in the first attack wave and steering near
	// the end as race_df.txt does, to the result in the profile; the level-complete screen, then
	// Menu and "No, thanks" return to the main menu.
	[Fact]
	public void RaceResultGoesIntoProfile()
	{
		using var play = Race();
		var f = Flyer;
		Assert.Equal(3, AIFlyingDinoController.allAIDinos.Count);
		Assert.Equal(19, pathFixed._instance.nodes.Length);
		float healthAtHunter = 0;
		bool rocks = false;
		var (leader, hunter) = (AI(a => a.isGroupLeader), AI(a => a.isSkyHunter));
		int leaderAt = -1, hunterAt = -1, rocksAt = -1; // the flyer's node when each wave starts; the hunter's at the first rock
		for (int i = 0; i < 4000 && !Ended; i++)
		{
			if (leaderAt < 0 && leader.GetCurrentPathNode() >= 0) leaderAt = f.currNodeIndex;
			if (hunterAt < 0 && hunter.GetCurrentPathNode() >= 0) hunterAt = f.currNodeIndex;
			if (f.currNodeIndex < 10 && i % 30 == 0) play.Do("click 400 300");
			if (i == 2200) play.Do("hold RightArrow 8");
			if (i == 2240) play.Do("hold LeftArrow 16");
			if (i == 2280) play.Do("hold RightArrow 8");
			if (f.currNodeIndex < 10) healthAtHunter = f.Health;
			rocks |= UnityEngine.Object.FindObjectOfType(typeof(VolcanicRock)) != null;
			if (rocks && rocksAt < 0) rocksAt = hunter.GetCurrentPathNode();
			play.Frames(1);
		}
		Assert.True(Ended);
		Assert.Equal((3, 10), (leaderAt, hunterAt));
		var s = Status;
		Assert.True(s.isLastPointReached && !s.isSkyHunterKilled && s.objectiveCompleted);
		Assert.Equal(1, s.finishedAt);
		Assert.Equal(80, MessageSize);
		Assert.InRange(s.crystalPicked, 30, pathFixed._instance.totalGemsCount);
		Assert.True(s.spikeUsed > 0 && s.nicoUsed > 0 && s.twichUsed > 0);
		Assert.True(s.SnowBallsHitMe > 0 && s.DinosKilled > 0);
		Assert.True(rocks && f.Health < healthAtHunter, "the sky hunter's rocks");
		Assert.Equal(13, rocksAt); // not before the manager's start node
		var track = PlayerProfile.profile.currTrack;
		Assert.Equal(s.gameDuration, track.bestRaceTime);
		Assert.Equal(s.crystalPicked, track.bestRaceCrystals);
		Assert.Equal(s.total_points, track.bestScore);
		Assert.Equal(s.crystalPicked, PlayerProfile.profile.totalGameCrystals_DF);
		Assert.Contains("Dino Flight - Track 1 task=Task Complete", play.Output);

		// The level-complete screen counts the crystals and the points up to the race's.
		Until(play, () => play.Shows("Button_Replay"), 150);
		Until(play, () => play.Screen.Any(d => d.Style == "Font_Points_Val" && d.Text == s.total_points.ToString()), 300);
		Assert.Contains(play.Screen, d => d.Style == "Font_GemCount" && d.Text == s.crystalPicked.ToString());
		play.Click("Button_Menu").Click("Font_NotSelect", 20);
		Assert.True(track.completed);
		Assert.True(PlayerProfile.profile.games[0].tracks[1].isLocked); // a guest's win unlocks nothing
		Assert.Equal("MainMenu_02", Application.loadedLevelName);
		Assert.True(play.Shows("Button_Play"));
		Assert.Empty(Host.Exceptions);
	}

	// On a desktop (no accelerometer) the arrow keys bank and turn the flyer and pitch it.
	[Fact]
	public void KeysSteerAndPitch()
	{
		using var play = Race();
		var t = Flyer.transform;
		Assert.Equal(Vector3.zero, Input.acceleration);
		play.Do("hold RightArrow 8").Frames(20);
		Assert.InRange(t.eulerAngles.y, 5f, 45f);
		Assert.True(t.position.x > 1f);
		float y = t.position.y;
		play.Do("hold UpArrow 6").Frames(20);
		Assert.True(t.position.y < y - 2f);
		y = t.position.y;
		play.Do("hold DownArrow 6").Frames(20);
		Assert.True(t.position.y > y + 2f);
	}

	// The first node gives the starting time, and each node reached inside its gate (nodeRadious
	// across the line of flight) adds timeToNextCheckPoint; one passed outside adds nothing.
	[Fact]
	public void CheckpointsAddTime()
	{
		using var play = Race();
		var f = Flyer;
		Assert.True(pathFixed._instance.nodes.All(n => n.isCheckPoint));
		Assert.Equal(10f, f.timeToNextCheckPoint);
		foreach (float bonus in new[] { 10f, 0f })
		{
			if (bonus == 0) f.nodeRadious = 0.01f;
			int node = f.currNodeIndex;
			float t = f.timeRemaining, start = Time.time;
			Until(play, () => f.currNodeIndex > node, 300);
			Assert.Equal(t + bonus - (Time.time - start), f.timeRemaining, 0.1f);
		}
	}

	// Each pickup acts as the flyer touches it: a crystal counts, an orb slows (and ends a boost), Spike boosts, Nico
	// pulls crystals in (magnet), Twitch shields from orbs and hits.
	[Fact]
	public void PickupsActWhenTouched()
	{
		using var play = Race();
		var f = Flyer;
		var setup = SetupGame.setupGame;
		int crystals = f.CrystalsCollected;
		var crystal = Ahead(setup.df_Pickup_Diamond, 20);
		play.Frames(15);
		Assert.True(!crystal && f.CrystalsCollected > crystals);

		Ahead(setup.df_Pickup_Orb, 20);
		play.Frames(15);
		Assert.True(f.isObstructed && f.reqMaxSpeed == f.obstacleAirSpeedMax);
		Ahead(setup.df_Icon_Spike, 20);
		play.Frames(15);
		Assert.True(f.isBoosting && !f.isObstructed && f.reqMaxSpeed == f.boostAirSpeedMax);
		Assert.Equal((1, PICKUPS.SPIKE_PICKUP), (Status.spikeUsed, f.FriendAssist));
		Assert.Contains("Dino Flight - Spike", play.Output);
		Ahead(setup.df_Pickup_Orb, 20);
		play.Frames(15);
		Assert.True(f.isObstructed && !f.isBoosting && FlyingDinoCamera.fov == 60f); // the boost's wide view ends with it

		Ahead(setup.df_Icon_Nico, 60);
		Until(play, () => f.IsMagnetic, 60);
		var pulled = Ahead(setup.df_Pickup_Diamond, 40);
		pulled.transform.position += f.transform.right * 60;
		crystals = f.CrystalsCollected;
		Until(play, () => f.CrystalsCollected > crystals, 60);
		Assert.Equal(1, Status.nicoUsed);

		Ahead(setup.df_Icon_Twich, 60);
		Until(play, () => Status.twichUsed == 1, 30);
		Ahead(setup.df_Pickup_Orb, 40);
		play.Frames(30);
		f.HitByStone(f.transform);
		Assert.False(f.isObstructed);
		Assert.Equal(100f, f.Health);
		Assert.Empty(Host.Exceptions);
	}

	// Snowballs hit both ways: an attacker's costs the flyer healthReducePerHit; two of the flyer's
	// bring down an attacker; a rock the sky hunter pushes flies at the flyer and hits it.
	[Fact]
	public void ThrowsHitBothWays()
	{
		using var play = Race();
		var f = Flyer;
		var setup = SetupGame.setupGame;
		var thrower = new GameObject("thrower");
		thrower.transform.position = f.transform.position + f.transform.forward * 150;
		Ahead(setup.df_Throw_AISnowBall, 150).GetComponent<AISnowBall>().HitTarget(thrower.transform, f.transform, true, false);
		Until(play, () => f.Health < 100, 60);
		Assert.Equal(90f, f.Health);

		var leader = AI(a => a.isGroupLeader);
		leader.transform.position = f.transform.position + f.transform.forward * 100;
		for (int i = 0; i < 2; i++)
		{
			Ahead(setup.df_Throw_snowBall, 0).GetComponent<AISnowBall>().HitTarget(f.transform, leader.transform, false, false);
			play.Frames(40);
		}
		Assert.True(leader.Health <= 0);

		var hunter = AI(a => a.isSkyHunter);
		hunter.transform.position = f.transform.position + f.transform.forward * 200;
		var rock = (GameObject)UnityEngine.Object.Instantiate(((VolcanicRockManager)UnityEngine.Object.FindObjectOfType(typeof(VolcanicRockManager))).rockObject);
		rock.GetComponent<VolcanicRock>().StartMoving(hunter, hunter.transform.position + Vector3.up * 60, Vector3.down, 5, 100, 40, false);
		Until(play, () => f.Health < 90, 90);
		Assert.Equal(80f, f.Health);

		f.timeRemaining = 0.01f;
		Until(play, () => Ended, 10);
		Assert.Equal((2, 1), (Status.SnowBallsHitMe, Status.DinosKilled));
		Assert.Empty(Host.Exceptions);
	}

	// Time running out or health running down ends the race lost: the game-over message, nothing
	// won in the profile; the level-complete screen's Replay and Next track (for a guest the next
	// track stays locked) load the track again.
	[Theory]
	[InlineData(false, "Button_Replay")]
	[InlineData(true, "Button_NextTrack")]
	public void GameOverThenAgain(bool byHits, string button)
	{
		using var play = Race();
		var f = Flyer;
		if (byHits)
			for (int i = 0; i < 10; i++) f.HitByStone(f.transform);
		else
			f.timeRemaining = 0.01f;
		Until(play, () => Ended, 10);
		Assert.True(byHits ? f.Health == 0 : f.timeRemaining <= 0);
		Assert.False(Status.isLastPointReached || Status.objectiveCompleted);
		Assert.Equal(0, Status.finishedAt);
		Assert.Equal(70, MessageSize);
		Assert.Equal(1, PlayerProfile.profile.currTrack.playedCount);
		Until(play, () => play.Shows(button), 150);
		play.Click(button, 5).Click("Font_NotSelect", 5);
		Until(play, () => PlayerProfile.profile.profileState == PlayerProfileState.GAME_AFTER_LOADING, 10);
		Assert.Equal("level_01_final", Application.loadedLevelName);
		Assert.NotSame(f, Flyer);
		Assert.Empty(Host.Exceptions);
	}

	// A registered player's win unlocks the next track, and Next track flies it.
	[Fact]
	public void NextTrackAfterWinWhenRegistered()
	{
		using var play = Race();
		PlayerProfile.profile.isRegistered = true;
		Until(play, () => Ended, 4000);
		Assert.True(Status.isLastPointReached);
		Until(play, () => play.Shows("Button_NextTrack"), 150);
		play.Click("Button_NextTrack", 5);
		Until(play, () => Application.loadedLevelName == "level_02_final", 20);
		Assert.Equal(TRACK.TRACK_2, PlayerProfile.profile.currTrack.track);
		Assert.True(PlayerProfile.profile.games[0].tracks[0].completed);
		Assert.Empty(Host.Exceptions);
	}
}
