/*
 * Checks that analytics events reach the portal bridge as log lines whose labels follow the
 * current game mode, and that the current culture's country and language pick the logo, episodes
 * page, score-service base and fonts. Each test drives a Play session, by menu clicks or direct
 * calls, and reads its captured output, which Portal narrows to the bridge's lines. The locale
 * tests run under a temporarily swapped CultureInfo.CurrentCulture, set up by InCulture.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class AnalyticsLocaleTests
{
	/// <summary>
	/// Builds the exact text expected for one event; with the default empty task the line ends in
	/// "task=" with nothing after it.
	/// </summary>
	static string Line(string action, string label, string task = "") =>
		"DinopenInterfacer.AnalyticEventCalled category=Custom action=" + action + " label=" + label + " task=" + task;

	/// <summary>
	/// Trailing '\r' is trimmed so CRLF output still compares equal; only lines with the bridge
	/// prefix are kept, in the order they were written.
	/// </summary>
	static string[] Portal(Play play) => play.Output.Split('\n').Select(l => l.TrimEnd('\r')).Where(l => l.StartsWith("DinopenInterfacer.")).ToArray();

	static void InCulture(string name, Action body)
	{
		// Restoring the saved culture in finally, even when an assertion throws, keeps one test's
		// locale from leaking into the next test run on the same thread.
		var culture = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo(name);
		try { body(); }
		finally { CultureInfo.CurrentCulture = culture; }
	}

	// Leaderboard opens the portal's leaderboard; the menu's and the selection screens' events
	// reach the portal with the mode's labels.
	[Fact]
	public void LeaderboardAndSelectionAnalytics()
	{
		using var play = Play.MainMenu("DR");
		play.Click("Button_LeaderBoard", 1);
		Assert.Contains("DinopenInterfacer.OpenLeaderBoard", Portal(play));
		play.Click("Button_Achievements").Click("Button_Back");
		play.Click("Button_Play").Click("Img_Leena").Click("Button_Next").Click("Button_Done", 1);
		// A sequence Equal checks count and order, so this also asserts that the Back, Play and
		// Next clicks emit no analytic event; the OpenLeaderBoard line is left out by the Analytic
		// filter.
		Assert.Equal(new[] {
			Line("Game Leaderboard Click", "Dino Roar"),
			Line("Game Achievements Click", "Dino Roar"),
			Line("Game Character Selected", "Dino Roar - Leena"),
			Line("Game Level Selected", "Dino Roar - Track 1") }, Portal(play).Where(l => l.Contains("Analytic")));
		Assert.Empty(Host.Exceptions);
	}

	// The label's prefix follows the current mode; the task marks the start and end of loads and races.
	[Theory]
	[InlineData(GAME_MODE.DINO_CHARGE, "Dino Charge")]
	[InlineData(GAME_MODE.DINO_FLIGHT, "Dino Flight")]
	[InlineData(GAME_MODE.DINO_ROAR, "Dino Roar")]
	public void AnalyticLabelPerMode(GAME_MODE mode, string prefix)
	{
		using var play = Play.HomePage();
		// The mode is set straight on the manager and the events are fired directly, so no screen
		// clicks take part in the labels.
		ApplicationManager.appMng.currGameMode = mode;
		// The expected lines show that a track load start carries "Task Start" and a race end
		// carries "Task Complete", while the other three events carry no task.
		foreach (EVENT_ID id in new[] { EVENT_ID.VELRINOR_SELECT, EVENT_ID.TRACK2_STARTED_LOAD, EVENT_ID.SPIKE_PICKED, EVENT_ID.TRACK3_RACE_ENDS, EVENT_ID.REPLAY_TRACK1_CLICK })
			ApplicationManager.AnalyticEventCalled(id);
		Assert.Equal(new[] {
			Line("Game Character Selected", prefix + " - PaddlePop"),
			Line("Game Level Load", prefix + " - Track 2", "Task Start"),
			Line("Game Friend Assist Selected", prefix + " - Spike"),
			Line("Game Levels Played", prefix + " - Track 3", "Task Complete"),
			Line("Game Level Replays", prefix + " - Track 1") }, Portal(play));
	}

	// NONE sends nothing, and nothing is sent without the portal bridge.
	[Fact]
	public void AnalyticsNeedPortal()
	{
		using var play = Play.HomePage();
		ApplicationManager.AnalyticEventCalled(EVENT_ID.NONE);
		// NONE is sent while the bridge is still set, so the empty result checks NONE itself;
		// clearing the bridge afterwards checks the second rule.
		ApplicationManager.appMng.dinoPenInterface = null;
		ApplicationManager.AnalyticEventCalled(EVENT_ID.LEADERBOARD_CLICK);
		Assert.Empty(Portal(play));
	}

	// An Israeli Hebrew locale: the country picks logo 3 (home page and main menu) and the
	// episodes page; the language picks the localised fonts.
	[Fact]
	public void LocalePicksLogoEpisodesAndFonts() => InCulture("he-IL", () =>
	{
		using var play = Play.HomePage();
		Assert.Contains(play.Screen, d => d.Image == "logo3");
		play.Click("Button_Episodes", 1);
		Assert.Contains("OpenURL http://www.site-global.example/il-il/kids-video/default.aspx", play.Output);
		play.Click("Button_Settings");
		Assert.Equal("localised0", play.Screen.Single(d => d.Style == "Font_Msg_Title").Font);
		Assert.Equal("localised1", play.Screen.Single(d => d.Style == "Font_Msg_01").Font);
		// The second logo check is made on the Dino Charge screen reached after leaving Settings,
		// not on the home page.
		play.Click("Button_Back", 3).Click("Button_DC", 5);
		Assert.Equal("logo3", play.Screen.Single(d => d.Style == "Img_Logo").Image);
		Assert.Empty(Host.Exceptions);
	});

	// Thai takes its own fonts, any other language but Arabic and Hebrew the normal ones.
	[Theory]
	[InlineData("th-TH", "thai")]
	[InlineData("fr-FR", "normal")]
	public void LanguagePicksFonts(string culture, string font) => InCulture(culture, () =>
	{
		// Only Settings is opened, since it shows both font styles; the suffix 0 marks the title
		// font and 1 the message font.
		using var play = Play.HomePage().Click("Button_Settings");
		Assert.Equal(font + "0", play.Screen.Single(d => d.Style == "Font_Msg_Title").Font);
		Assert.Equal(font + "1", play.Screen.Single(d => d.Style == "Font_Msg_01").Font);
	});

	// The locale's country: its region group (the logo), episodes page and score-service base.
	[Theory]
	[InlineData("en-US", 0, "http://www.site-global.example/kids-videos/default.aspx", "http://www.site-global.example/webservices/gameservice.svc/")]
	[InlineData("de-CH", 0, "http://www.site-global.example/de-ch/videos/default.aspx", "http://www.site-global.example/de-ch/webservices/gameservice.svc/")]
	[InlineData("ja-JP", 0, "", "")]
	[InlineData("en-AS", 1, "http://www.site-asia.example/kids-videos/default.aspx", "http://www.site-asia.example/webservices/gameservice.svc/")]
	[InlineData("en-SG", 1, "", "")]
	[InlineData("es-PE", 2, "http://www.site-latam.example/soco/videos/default.aspx", "http://www.site-latam.example/soco/webservices/gameservice.svc/")]
	[InlineData("es-VE", 2, "", "")]
	[InlineData("he-IL", 3, "http://www.site-global.example/il-il/kids-video/default.aspx", "http://www.site-global.example/il-il/webservices/gameservice.svc/")]
	[InlineData("th-TH", 4, "http://www.site-th.example/kids-videos/default.aspx", "http://www.site-th.example/webservices/gameservice.svc/")]
	public void CountryMapping(string culture, int group, string episodes, string scores) => InCulture(culture, () =>
	{
		// Group and URLs are checked separately because a group alone does not settle them: en-AS
		// and en-SG both give group 1, but only en-AS has URLs.
		Assert.Equal(group, AndroidPlugin.getCountryCode());
		Assert.Equal(episodes, AndroidPlugin._GetEpisodeURL());
		Assert.Equal(scores, AndroidPlugin._GetSubmitScoreURL());
	});
}
