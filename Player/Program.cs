// The start: plays Unity's part. Registers the scenes, loads scene 0, then runs the commands of a
// script file (or standard input) one a line until Application.Quit is called or input ends.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Program
{
	const string Usage = "commands: frames N | click X Y | key NAME | hold NAME N | axis NAME VALUE | type TEXT | swipe DX DY | screen | quit";

	public static int Main(string[] args)
	{
		TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
		Start();
		string line;
		while (!Host.QuitRequested && (line = input.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			if (!Run(line)) break;
		}
		// The player closes: Unity writes PlayerPrefs on quit.
		if (!Host.QuitRequested) Application.Quit();
		return 0;
	}

	// Registers the build settings and loads scene 0, as the player does at launch.
	public static void Start()
	{
		Scenes.Register();
		Host.LoadFirstScene();
	}

	// Input commands queue for the next frame; only `frames` runs frames.
	public static bool Run(string line)
	{
		string[] w = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		string rest = w.Length > 1 ? w[1] : "";
		string[] a = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try
		{
			switch (w[0])
			{
			case "frames":
				for (int n = int.Parse(a[0]); n > 0 && !Host.QuitRequested; n--) Host.Frame();
				break;
			case "click": Input.HostClick(Num(a[0]), Num(a[1])); break;
			case "key": Input.HostKey(Key(a[0])); break;
			case "hold": Input.HostKey(Key(a[0]), int.Parse(a[1])); break;
			case "axis": Input.HostAxis(a[0], Num(a[1])); break;
			case "type": Input.HostType(rest); break;
			case "swipe": Input.HostSwipe(Num(a[0]), Num(a[1])); break;
			case "screen": PrintScreen(); break;
			case "quit": return false;
			default: Console.Error.WriteLine("unknown command: " + line + "\n" + Usage); break;
			}
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
		{
			Console.Error.WriteLine("bad command: " + line + "\n" + Usage);
		}
		return true;
	}

	static float Num(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	static KeyCode Key(string name) => Enum.Parse<KeyCode>(name, true);

	static void PrintScreen()
	{
		Console.WriteLine("-- screen: frame " + Time.frameCount + ", level " + Application.loadedLevel + " " + Application.loadedLevelName);
		foreach (GuiDraw d in GuiHost.Drawn)
			Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} ({1:0.#}, {2:0.#}, {3:0.#}, {4:0.#}) \"{5}\" {6}{7}{8}{9}",
				d.Kind, d.Rect.x, d.Rect.y, d.Rect.width, d.Rect.height, d.Text.Replace("\n", "\\n"), d.Style,
				d.Font == null ? "" : " font=" + d.Font, d.Image == null || d.Image == d.Style ? "" : " image=" + d.Image,
				d.Alpha == 1 ? "" : string.Format(CultureInfo.InvariantCulture, " alpha={0:0.##}", d.Alpha)));
	}
}
