using System.Globalization;
using UnityEngine;
using Xunit;

public class MenuTests
{
	// The home page's Settings opens Options and Back returns; Episodes opens the country's URL;
	// the mode button opens MainMenu_02 with the libraries, that mode's profile and the managers set up.
	[Theory]
	[InlineData("DC", GAME_MODE.DINO_CHARGE)]
	[InlineData("DF", GAME_MODE.DINO_FLIGHT)]
	[InlineData("DR", GAME_MODE.DINO_ROAR)]
	public void HomePageOpensModeMainMenu(string mode, GAME_MODE gameMode)
	{
		using var play = Play.HomePage();
		play.Click("Button_Settings");
		Assert.True(play.Shows("Options_Overlay") && !play.Shows("Button_DC"));
		play.Click("Button_Back", 3);
		Assert.True(play.Shows("Button_DC"));
		var culture = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo("es-MX");
		try { play.Click("Button_Episodes", 1); }
		finally { CultureInfo.CurrentCulture = culture; }
		Assert.Contains("OpenURL http://www.site-mx.example/videos/default.aspx", play.Output);

		play.Click("Button_" + mode, 5);
		Assert.Equal("MainMenu_02", Application.loadedLevelName);
		Assert.Equal(gameMode, ApplicationManager.appMng.currGameMode);
		Assert.True(DinoLibrary.IsInitialized() && CharacterLibrary.IsInitialized());
		Assert.Equal("PLAYER_ONE_" + mode, PlayerProfile.profile.playerName);
		Assert.True(PlayerPrefs.HasKey("PLAYER_ONE_" + mode));
		Assert.Equal(3, PlayerProfile.profile.games[0].tracks.Count);
		Assert.All(GameManager.gm.controls, c => Assert.True(c.enable));
		Assert.NotEmpty(AchievementManager.am.ATs);
		play.Click("Font_NotSelect", 15);
		Assert.True(play.Shows("Button_Play") && play.Shows(mode == "DF" ? "HomePageBG" : "HomePageBG_" + mode));
		Assert.Empty(Host.Exceptions);
	}

	// Play opens the mode's hero-and-dino screen, Next its track screen, Start sets the track
	// and race, the profile goes to GAME_LOADING and the track's level loads.
	[Theory]
	[InlineData("DC", "dinocharge_track_01")]
	[InlineData("DF", "level_01_final")]
	[InlineData("DR", "dinoroar_track_01_green")]
	public void PlayLoadsFirstTrack(string mode, string level)
	{
		using var play = Play.MainMenu(mode);
		play.Click("Button_Play");
		Assert.NotNull(UnityEngine.Object.FindObjectOfType(typeof(MainMenuGUI_02).Assembly.GetType("SelectAvatarAndDino_" + mode)));
		play.Click("Button_Next");
		Assert.NotNull(UnityEngine.Object.FindObjectOfType(typeof(MainMenuGUI_02).Assembly.GetType("TrackSelection_" + mode)));
		play.Click("Button_Done", 1);
		Assert.Equal(TRACK.TRACK_1, PlayerProfile.profile.currTrack.track);
		Assert.NotNull(PlayerProfile.profile.currRace);
		Assert.Equal(PlayerProfileState.GAME_LOADING, PlayerProfile.profile.profileState);
		for (int i = 0; i < 10 && Application.loadedLevelName != level; i++) play.Frames(1);
		Assert.Equal(level, Application.loadedLevelName);
		Assert.Empty(Host.Exceptions);
	}

	// The full-screen buttons toggle, Home returns to the home page, Exit quits; Escape quits too.
	[Fact]
	public void HomeFullScreenExitAndEscape()
	{
		using (var play = Play.MainMenu("DC"))
		{
			play.Click("Button_FullScr_Max", 2);
			Assert.True(Screen.fullScreen);
			play.Click("Button_FullScr_Min", 2);
			Assert.False(Screen.fullScreen);
			play.Click("Button_Home", 5);
			Assert.Equal("HomePage", Application.loadedLevelName);
			play.Click("Button_DR", 15).Click("Button_Close", 1);
			Assert.True(Host.QuitRequested);
			Assert.Empty(Host.Exceptions);
		}
		using (var play = Play.HomePage())
		{
			play.Do("key Escape").Frames(1);
			Assert.True(Host.QuitRequested);
		}
	}

	// A locked dino is shown but never taken and Next hides; an unlocked one is taken.
	[Fact]
	public void LockedDinoRefused()
	{
		using var play = Play.MainMenu("DC");
		play.Click("Button_Play").Click("Img_Stg_Small");
		Assert.Equal(DINOS.BABY_TREX, PlayerProfile.profile.playerDino);
		Assert.False(play.Shows("Button_Next"));
		PlayerProfile.profile.dinos[(int)DINOS.STEGOSAURUS].locked = false;
		play.Click("Img_BTrex_Small").Click("Img_Stg_Small");
		Assert.Equal(DINOS.STEGOSAURUS, PlayerProfile.profile.playerDino);
		Assert.True(play.Shows("Button_Next"));
	}

	// A locked track cannot be chosen, so Start keeps the first; an unlocked one is chosen.
	[Fact]
	public void LockedTrackRefused()
	{
		using var play = Play.MainMenu("DF");
		play.Click("Button_Play").Click("Button_Next").Click("Img_Level02_Locked").Click("Button_Done", 1);
		Assert.Equal(TRACK.TRACK_1, PlayerProfile.profile.currTrack.track);

		using var play2 = Play.MainMenu("DR");
		PlayerProfile.profile.games[0].tracks[1].isLocked = false;
		play2.Click("Button_Play").Click("Button_Next").Click("Img_Track02_DR").Click("Button_Done", 10);
		Assert.Equal(TRACK.TRACK_2, PlayerProfile.profile.currTrack.track);
		Assert.Equal("dinoroar_track_02", Application.loadedLevelName);
	}

	// Each mode keeps its profile under its own PlayerPrefs key, read back when the mode opens again.
	[Fact]
	public void ModeProfileKeys()
	{
		using var play = Play.MainMenu("DC");
		PlayerProfile.profile.totalGamePointsEarned = 1234;
		PlayerProfile.profile.WriteProfile();
		play.Click("Button_Home", 5).Click("Button_DF", 15);
		Assert.Equal("PLAYER_ONE_DF", PlayerProfile.profile.playerName);
		PlayerProfile.profile.totalGamePointsEarned = 5;
		PlayerProfile.profile.WriteProfile();
		play.Click("Button_Home", 5).Click("Button_DC", 15);
		Assert.Equal(1234, PlayerProfile.profile.totalGamePointsEarned);
		play.Click("Button_Home", 5).Click("Button_DF", 15);
		Assert.Equal(5, PlayerProfile.profile.totalGamePointsEarned);
	}
}
