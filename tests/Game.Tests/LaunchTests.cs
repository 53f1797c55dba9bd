using UnityEngine;
using Xunit;

public class LaunchTests
{
	// The splash shows until the portal's local XML is ready, then the home page loads.
	[Fact]
	public void SplashThenHomePage()
	{
		using var play = new Play();
		play.Frames(1);
		Assert.Equal(0, Application.loadedLevel);
		Assert.Contains(play.Screen, d => d.Text.StartsWith("Display Logo"));
		play.Frames(5);
		Assert.Equal("HomePage", Application.loadedLevelName);
		Assert.True(play.Shows("Button_DC") && play.Shows("Button_DF") && play.Shows("Button_DR"));
		Assert.Empty(Host.Exceptions);
	}
}
