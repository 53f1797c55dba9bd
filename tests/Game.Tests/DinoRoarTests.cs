using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Dino Roar: the run from the track screen's Start through the Player's level builder
// (Player/Scene_DR.cs) to the result in the profile, the end screens and the menu; level 12's duel.
public class DinoRoarTests
{
	// Launch, Dino Roar as guest, Play, Next, the track (unlocked by the test's own call), Start; the
	// objective and controls screens closed with Space; returns once the run has started.
	internal static Play Run(int track)
	{
		var play = Play.MainMenu("DR");
		PlayerProfile.profile.games[0].tracks[track].isLocked = false;
		play.Click("Button_Play").Click("Button_Next");
		if (track > 0) play.Click("Img_Track0" + (track + 1) + "_DR");
		play.Click("Button_Done", 1);
		Assert.True(play.Until(() => SetupGame.setupGame?.rm.raceState == RACE_STATES.RACE_STARTING && play.Shows("Objective_Overlay")));
		play.Frames(65).Do("key Space").Frames(1);
		Assert.True(play.Shows("TipsAndTricks_Overlay_DR"));
		play.Frames(40).Do("key Space").Frames(1);
		Assert.True(play.Until(() => SetupGame.setupGame.rm.raceState == RACE_STATES.RACE_RUNNING));
		return play;
	}

	static Transform Avatar => DinoRoreController.PlayerTransform;
	internal static void RunTo(Play play, float z) => Assert.True(play.Until(() => Avatar.position.z >= z));
	static float RoarMeter(Play play) => play.Screen.Last(d => d.Text == "GaugeRoreBar").Rect.width / play.Screen.Last(d => d.Style == "GaugeRoreBG").Rect.width;

	// The dino runs by itself, gems fill the meter, the first obstacle hurts, Twitch's scanner pulls in
	// the off-lane gem, Nico refills health, a tap jumps the last obstacle, the AI runner runs ahead, the
	// finish ends the run: the result is in the profile. Then the level-complete screen: Menu (a guest
	// answers No thanks) returns to the main menu, Replay runs track 1 again, and Next track (for a
	// registered player, whose met objective unlocks it) loads track 2.
	[Theory]
	[InlineData("Button_Menu", "MainMenu_02")]
	[InlineData("Button_Replay", "dinoroar_track_01_green")]
	[InlineData("Button_NextTrack", "dinoroar_track_02")]
	public void RunToProfileAndEndScreens(string button, string level)
	{
		using var play = Run(0);
		bool registered = button == "Button_NextTrack";
		PlayerProfile.profile.isRegistered = registered;
		RunTo(play, 62f);
		Assert.Equal(90, DinoRoreController.GetPlayerHealth());
		RunTo(play, 85f);
		Assert.Equal(FiendAssitBase.FRINEDDS.TWITCH, FiendAssitBase.GetCurentFriend());
		RunTo(play, 118f);
		play.Do("click 400 300");
		Assert.True(play.Until(() => PlayerProfile.profile.profileState == PlayerProfileState.GAME_ENDED));
		PlayerStatus status = PlayerProfile.profile.playerStatus;
		Assert.Equal(new[] { 1, 4, 1, 45 }, new[] { status.finishedAt, status.GemsPicked, status.RoarGemsPicked, status.total_points });
		Assert.True(status.raceCompleted && status.LevelCompleted && status.playerCollidedwithObstacle);
		Assert.Equal(100, DinoRoreController.GetPlayerHealth());
		Assert.Equal(PlayerRaceStatus.PLAYER_WON, PlayerBatlleStatus.GetplayerRaceStatus());
		Assert.Equal(1, PlayerProfile.profile.currTrack.RoarGems);
		Assert.True(DinoRoreAiController.AiTransform.position.z > Scenes.FinishDR);

		Assert.True(play.Until(() => play.Shows("Button_Replay") && play.Shows("Button_NextTrack")));
		play.Click(button, 5);
		if (!registered) play.Click("Font_NotSelect", 5);
		Assert.True(play.Until(() => Application.loadedLevelName == level
			&& (button == "Button_Menu" || PlayerProfile.profile.profileState == PlayerProfileState.GAME_AFTER_LOADING), 200));
		Assert.Empty(Host.Exceptions);
	}

	// Three gems fill 15 % of the meter (a gem that appears later keeps the count), the roar crystal
	// all of it; a swipe roars: the meter empties and the obstacle ahead breaks, so running on does
	// not hurt; health falling to 0 ends the run as a loss.
	[Fact]
	public void RoarMeterRoarAndHealth()
	{
		using var play = Run(0);
		RunTo(play, 32f);
		Assert.Equal(0.15f, RoarMeter(play), 3);
		var gem = ((GemPickUp)UnityEngine.Object.FindObjectOfType(typeof(GemPickUp))).gameObject;
		UnityEngine.Object.Instantiate(gem, gem.transform.position + new Vector3(-50f, 0f, 0f), Quaternion.identity);
		play.Frames(1);
		Assert.Equal((3, 3), (PickUps.PickCount, GemPickUp.GemsCollected));
		Assert.Equal(-100f, GameObject.Find("DinoRun(Clone)").transform.position.y); // the animation events' run effect, parked while slow
		RunTo(play, 42f);
		Assert.Equal(1f, RoarMeter(play));
		play.Do("swipe 30 0").Frames(2);
		Assert.Equal(0f, RoarMeter(play));
		RunTo(play, 63f);
		Assert.Equal(1, Breakable.ObstablesDestroyed);
		Assert.False(Breakable.didPlayerCollide);
		Assert.Equal(100, DinoRoreController.GetPlayerHealth());

		var dino = Avatar.GetComponent<DinoRoreController>();
		for (int i = 0; i < 10; i++) dino.PlayerHurt(50f);
		play.Frames(2);
		Assert.Equal(PlayerProfileState.GAME_ENDED, PlayerProfile.profile.profileState);
		Assert.Equal(PlayerRaceStatus.PLAYER_LOSE, PlayerBatlleStatus.GetplayerRaceStatus());
		Assert.False(PlayerProfile.profile.playerStatus.LevelCompleted);
		Assert.Empty(Host.Exceptions);
	}

	// Level 12: the finish moves both dinos to the arena; after the prompt's click, fast taps push the
	// player's roar onto the AI (won, 1st, objective met); without taps the AI's roar reaches the
	// player (lost, 10th). Then the end screens and the menu.
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void ShowdownWonByTapping(bool tapping)
	{
		using var play = Run(2);
		RunTo(play, 1000f);
		Assert.False(PlayerHUD.hud.enabled);
		Assert.Equal(Scenes.ArenaDR, Avatar.position);
		play.Frames(2);
		Assert.Contains(play.Screen, d => d.Kind == "Button" && d.Rect.width == 500);
		play.Do("click 400 100");
		Assert.True(play.Until(() =>
		{
			if (tapping && Time.frameCount % 5 == 0) play.Do("click 400 100");
			return PlayerProfile.profile.profileState == PlayerProfileState.GAME_ENDED;
		}, 400));
		Assert.Equal(tapping ? PlayerRaceStatus.PLAYER_WON : PlayerRaceStatus.PLAYER_LOSE, PlayerBatlleStatus.GetplayerRaceStatus());
		Assert.Equal(tapping ? 1 : 10, PlayerProfile.profile.playerStatus.finishedAt);
		Assert.Equal(tapping, PlayerProfile.profile.playerStatus.objectiveCompleted);
		Assert.True(play.Until(() => play.Shows("Button_Menu"), 300));
		play.Click("Button_Menu", 5).Click("Font_NotSelect", 5);
		Assert.True(play.Until(() => Application.loadedLevelName == "MainMenu_02", 200));
		Assert.Empty(Host.Exceptions);
	}
}
