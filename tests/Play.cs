using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

// The game keeps static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the start as a user would: a fresh data folder with the given save data, then typed commands.</summary>
public sealed class Play
{
	public readonly string Data = Directory.CreateTempSubdirectory().FullName;
	public string Screen;

	public Play(IEnumerable<string> prefs = null)
	{
		File.WriteAllLines(Path.Combine(Data, "prefs.txt"), prefs ?? new string[0]);
		Boot();
	}

	/// <summary>Starts the program anew on the same data folder.</summary>
	public string Boot() => Capture(() => { Scenes.Boot(Data); Program.Run("show"); });

	public string Do(string command) => Capture(() => Program.Run(command));

	/// <summary>Taps the first object of the screen whose line holds what.</summary>
	public string Tap(string what) => Do("tap " + Line(what).Split(' ')[0]);

	public string Line(string what) => Screen.Split('\n').First(l => l.Contains(what));

	public string Capture(Action action)
	{
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		action();
		return Screen = output.ToString();
	}

	public string Prefs => File.ReadAllText(Path.Combine(Data, "prefs.txt"));

	/// <summary>Save data with the first stages cleared, in order over the levels, and the next one playable.</summary>
	public static List<string> Cleared(int stages) =>
		Enumerable.Range(0, stages + 1).Select(i => $"Stage{i / 25}{i % 25}={(i < stages ? 2 : 1)}").ToList();

	/// <summary>From the title through the menu's button.</summary>
	public string Menu(string button)
	{
		Do("tap Screen_Click");
		return Do("tap " + button);
	}

	/// <summary>From the title to the start of a stage.</summary>
	public void Enter(string level, string stage)
	{
		Menu("GameClick");
		Tap('"' + level + '"');
		Tap('"' + stage + '"');
	}

	/// <summary>After the countdown, taps every target and waits for the clear.</summary>
	public void Clear()
	{
		Do("wait 4");
		foreach (string target in Screen.Split('\n').Where(l => l.Contains("/a-")).Select(l => l.Split(' ').First(w => w.Contains("/a-"))).ToList())
			Tap(target);
		Do("wait 1");
	}
}
