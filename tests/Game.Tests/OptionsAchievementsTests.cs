using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class OptionsAchievementsTests
{
	static Play ClickAt(Play play, string kind, float fx, float fy) => play.ClickOn(play.Screen.Last(g => g.Kind == kind), 2, fx, fy);

	static float Shade(Play play) => play.Screen.Last(d => d.Kind == "DrawTexture" && d.Text == "black").Alpha;

	static string[] Rows(Play play) => play.Screen.Where(d => d.Style == "Font_Msg_SubTitle_01").Select(d => d.Text).ToArray();

	// Options from the main menu: the slider sets the volume, the brightness keys the shade,
	// the full-screen buttons toggle, Back returns to the menu, which keeps the shade.
	[Fact]
	public void OptionsFromMainMenu()
	{
		using var play = Play.MainMenu("DC");
		play.Click("Button_Settings");
		Assert.True(play.Shows("Options_Overlay") && !play.Shows("Button_Play"));
		ClickAt(play, "Slider", 0.5f, 0.5f);
		Assert.Equal(0.5f, ApplicationManager.appMng.soundVolume, 3);
		Assert.Equal(0.5f, AudioListener.volume, 3);
		play.Do("key RightArrow").Frames(1).Do("hold DownArrow 20").Frames(21);
		Assert.Equal(0.8f, ApplicationManager.appMng.brightness, 3);
		Assert.Equal(0.2f, Shade(play), 3);
		play.Click("Button_FullScr_Max", 2);
		Assert.True(Screen.fullScreen);
		play.Click("Button_FullScr_Min", 2);
		Assert.False(Screen.fullScreen);
		play.Click("Button_Back", 3);
		Assert.True(play.Shows("Button_Play") && !play.Shows("Options_Overlay"));
		Assert.Equal(0.2f, Shade(play), 3);
		Assert.Empty(Host.Exceptions);
	}

	// Up/Down change only the focused value, clamped to 0..1: Left from Back wraps to the sound.
	[Fact]
	public void OptionsKeysMoveFocusedValueWithinRange()
	{
		using var play = Play.MainMenu("DR");
		play.Click("Button_Settings").Do("key RightArrow").Frames(1).Do("hold UpArrow 40").Frames(41);
		Assert.Equal(1f, ApplicationManager.appMng.brightness);
		Assert.Equal(0f, Shade(play));
		play.Do("key LeftArrow").Frames(1).Do("key LeftArrow").Frames(1).Do("hold DownArrow 210").Frames(211);
		Assert.Equal(0f, ApplicationManager.appMng.soundVolume);
		Assert.Equal(0f, AudioListener.volume);
		Assert.Equal(1f, ApplicationManager.appMng.brightness);
	}

	// At launch: the flow lists the registration prompt over the main menu; Login asks the portal,
	// which registers nobody, so the prompt stays; Play as guest closes it.
	[Fact]
	public void RegistrationPromptOnLaunch()
	{
		using var play = Play.HomePage().Click("Button_DF", 5);
		Assert.True(play.Shows("Quit_Overlay"));
		play.Click("Font_Select", 3);
		Assert.Contains("DinopenInterfacer.Login", play.Output);
		Assert.True(play.Shows("Quit_Overlay"));
		Assert.False(PlayerProfile.profile.isRegistered);
		play.Click("Font_NotSelect", 15);
		Assert.True(play.Shows("Button_Play") && !play.Shows("Quit_Overlay"));
		Assert.False(PlayerProfile.profile.justLaunched);
		Assert.Empty(Host.Exceptions);
	}

	// The gate: a registered player is not prompted, and a prompt shown closes once the player is
	// registered (the portal's part; here the test's own call).
	[Fact]
	public void RegisteredPlayerNotPrompted()
	{
		using (var play = Play.HomePage())
		{
			PlayerProfile.profile.isRegistered = true;
			play.Click("Button_DR", 5);
			Assert.True(play.Shows("Button_Play") && !play.Shows("Quit_Overlay"));
		}
		using (var play = Play.HomePage().Click("Button_DC", 5))
		{
			Assert.True(play.Shows("Quit_Overlay"));
			PlayerProfile.profile.isRegistered = true;
			play.Frames(2);
			Assert.False(play.Shows("Quit_Overlay"));
		}
	}

	// The mode's tracker rows with their values (a reached step shows the tick), scrolled by the
	// slider and Up/Down; Back returns.
	[Fact]
	public void AchievementsListScrollAndBack()
	{
		using var play = Play.MainMenu("DC");
		((Achievement_CRYSTALS_PICKED_DC)AchievementManager.am.ATs[(int)ACHIEVEMENT_TYPES.CRYSTALS_PICKED_UP_DC]).lastTotalCrystals = 1500;
		play.Click("Button_Achievements");
		Assert.Equal(new[] { "Gem Lover", "Gem Collector", "Gem Master", "Completionist", "Dino Rider", "Dino Jockey" }, Rows(play));
		Assert.True(play.Shows("Img_Tick"));
		Assert.Contains(play.Screen, d => d.Text == "1500/3000");
		Assert.DoesNotContain(play.Screen, d => d.Text == "1500/1000");
		ClickAt(play, "Slider", 0.5f, 0.6f);
		Assert.Equal("Gem Master", Rows(play)[0]);
		for (int i = 0; i < 20; i++) play.Do("key DownArrow").Frames(1);
		Assert.Equal("Undefeated!", Rows(play).Last());
		play.Do("key UpArrow").Frames(1);
		Assert.Equal("Completionist", Rows(play)[0]);
		play.Click("Button_Back", 3);
		Assert.True(play.Shows("Button_Achievements") && !play.Shows("Achievement_Overlay"));
		Assert.Empty(Host.Exceptions);
	}

	// The list holds only the current mode's trackers.
	[Fact]
	public void AchievementsOfCurrentModeOnly()
	{
		using var play = Play.MainMenu("DF");
		play.Click("Button_Achievements");
		for (int i = 0; i < 20; i++) play.Do("key DownArrow").Frames(1);
		Assert.DoesNotContain("Gem Lover", Rows(play));
		Assert.DoesNotContain("Completionist", Rows(play));
		Assert.Contains("Bronze Fighter", Rows(play));
	}
}
