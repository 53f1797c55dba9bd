using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

public class LoginTests : IDisposable
{
	readonly string proxy = Environment.GetEnvironmentVariable("HTTP_PROXY");

	// Play as guest on the launch prompt, then Login.
	static Play OpenLogin() => Play.MainMenu("DC").Click("Button_Login");

	static Play Fill(Play play, string user, string password)
	{
		foreach (var (kind, text) in new[] { ("TextField", user), ("PasswordField", password) })
		{
			GuiDraw f = play.Screen.First(d => d.Kind == kind);
			play.Do(FormattableString.Invariant($"click {f.Rect.x + 5} {f.Rect.y + 5}"), "frames 1", "type " + text, "frames 1");
		}
		return play;
	}

	// The error label shares Font_Msg_01 with the two field labels (its text comes from the strings file, loaded when a race starts).
	static bool ShowsError(Play play) => play.Screen.Count(d => d.Style == "Font_Msg_01") == 3;

	// An unknown user is refused (fields cleared, error), Back returns; a known user closes the screen
	// with SUCCESS and the Login button goes.
	[Fact]
	public void LoginThroughScoreService()
	{
		string users = Path.GetTempFileName();
		File.WriteAllText(users, "rex roar 7\n");
		using ScoreServer server = ScoreServer.Start(0, users);
		Environment.SetEnvironmentVariable("HTTP_PROXY", "http://127.0.0.1:" + server.Port);
		using Play play = OpenLogin();
		Assert.True(play.Shows("Button_Done") && !ShowsError(play));
		Fill(play, "nobody-with-a-name-longer-than-25", "roar");
		Assert.Equal("nobody-with-a-name-longer", play.Screen.Single(d => d.Kind == "TextField").Text);
		Assert.Equal("****", play.Screen.Single(d => d.Kind == "PasswordField").Text);
		play.Click("Button_Done", 2);
		Assert.Equal(-1, GameWebSerivces.GetInstance().GetPlayerID());
		Assert.True(ShowsError(play) && play.Screen.Single(d => d.Kind == "TextField").Text == "");
		play.Click("Button_Back");
		Assert.False(play.Shows("Button_Done"));
		play.Click("Button_Login");
		Fill(play, "rex", "roar").Click("Button_Done");
		Assert.Equal(7, GameWebSerivces.GetInstance().GetPlayerID());
		Assert.False(play.Shows("Button_Done") || play.Shows("Button_Login"));
		Assert.True(play.Shows("Button_Play"));
		Assert.Empty(Host.Exceptions);
	}

	// The service can't be reached: the request errs, and the screen refuses as for an unknown user.
	[Fact]
	public void UnreachableServiceRefuses()
	{
		var closed = new TcpListener(IPAddress.Loopback, 0);
		closed.Start();
		int port = ((IPEndPoint)closed.LocalEndpoint).Port;
		closed.Stop();
		Environment.SetEnvironmentVariable("HTTP_PROXY", "http://127.0.0.1:" + port);
		using Play play = Fill(OpenLogin(), "rex", "roar").Click("Button_Done", 2);
		Assert.Equal(-1, GameWebSerivces.GetInstance().GetPlayerID());
		Assert.True(ShowsError(play) && play.Shows("Button_Done"));
		Assert.Empty(Host.Exceptions);
	}

	public void Dispose() => Environment.SetEnvironmentVariable("HTTP_PROXY", proxy);
}
