// Test helper: a fresh world started as the Player starts it, driven with the Player's own commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Play : IDisposable
{
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;
	public readonly string Prefs;

	// prefs: the PlayerPrefs file (a new temp file when null), so a second start can read the first's.
	public Play(string prefs = null)
	{
		Prefs = prefs ?? Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
		Host.Reset();
		FreshStatics();
		Host.PrefsPath = Prefs;
		Console.SetOut(output);
		Host.Out = output;
		Program.Start();
	}

	// Each start of the program is a new process: the game's statics go back to their start values.
	static unsafe void FreshStatics()
	{
		var types = typeof(ApplicationManager).Assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition).ToList();
		foreach (Type t in types)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
		// Reflection won't run a type initializer twice; a call through its pointer does.
		foreach (Type t in types)
			if (t.TypeInitializer != null) ((delegate*<void>)t.TypeInitializer.MethodHandle.GetFunctionPointer())();
	}

	// What the program printed (portal calls, OpenURL).
	public string Output => output.ToString();

	public Play Do(params string[] lines)
	{
		foreach (string line in lines) Program.Run(line);
		return this;
	}

	public Play Frames(int n) => Do("frames " + n);

	// Launch to the home page.
	public static Play HomePage() => new Play().Frames(6);

	// The mode's main menu, its launch registration prompt answered "as guest".
	public static Play MainMenu(string mode) => HomePage().Click("Button_" + mode, 5).Click("Font_NotSelect", 15);

	// Runs frames until done, at most max; whether it is done.
	public bool Until(Func<bool> done, int max = 900)
	{
		for (int i = 0; i < max && !done(); i++) Frames(1);
		return done();
	}

	public IEnumerable<GuiDraw> Screen => GuiHost.Drawn;

	public bool Shows(string style) => GuiHost.Drawn.Any(d => d.Style == style);

	// Clicks the centre of the last button drawn with this style, then runs n frames.
	public Play Click(string style, int frames = 12)
	{
		GuiDraw b = GuiHost.Drawn.LastOrDefault(d => d.Kind == "Button" && d.Style == style);
		Assert.True(b != null, "no button " + style + " on screen:\n" + string.Join("\n", GuiHost.Drawn));
		return ClickOn(b, frames);
	}

	// Clicks a drawn item at a fraction of its rect (its centre by default), then runs n frames.
	public Play ClickOn(GuiDraw d, int frames, float fx = 0.5f, float fy = 0.5f)
		=> Do(FormattableString.Invariant($"click {d.Rect.x + d.Rect.width * fx} {d.Rect.y + d.Rect.height * fy}")).Frames(frames);

	public void Dispose()
	{
		Console.SetOut(console);
		Host.Out = console;
	}
}
