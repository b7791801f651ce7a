using System;
using System.Collections.Generic;
using Player;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The Player started as the program starts it, driven by the Player's own commands; everything
// printed (the commands' answers and the game's log) is kept.
public class PlayerSession
{
	public readonly List<string> Log = new List<string>();
	public readonly Commands Cmd;

	/// <summary>
	/// Debug.output and the Player are static, so the assembly runs one test at a time; each
	/// session replaces the output hook of the last.
	/// </summary>
	public PlayerSession()
	{
		// Plain log lines go in as printed; other types get a tag, e.g. "[Error] msg", so they can
		// be told apart.
		Debug.output = (m, t) => Log.Add((t == LogType.Log ? "" : "[" + t + "] ") + m);
		PlayerHost.Boot(null);
		Cmd = new Commands(s => { Log.Add(s); return true; });
	}

	public PlayerSession Run(string script)
	{
		// Every line is its own command; a script ending in a newline, like TakeOff, hands Cmd.Run
		// an empty last line.
		foreach (string line in script.Split('\n')) Cmd.Run(line);
		return this;
	}

	public string Out(string command)
	{
		// Only what this command added: with 5 lines logged before and 2 after, GetRange(5, 2).
		int n = Log.Count;
		Cmd.Run(command);
		return string.Join("\n", Log.GetRange(n, Log.Count - n));
	}

	public bool Logged(string text) { return Log.Exists(l => l.Contains(text)); }

	public int Errors { get { return Debug.errorCount; } }

	public T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

	// Through the menu: scenario, game mode, track and vehicle (each by its place in its panel; with pro,
	// among the pro vehicles), up to the game scene's start panel.
	public PlayerSession StartGame(int mode, int track, int vehicle, bool pro = false)
	{
		Run("frames 150\nsend PanelManager BringIn ScenarioSelect\nframes 20\nsend ScenarioSelect MySelect\nframes 20");
		for (int i = 0; i < mode; i++) Run("send GameModeSelect MyNext");
		Run("send GameModeSelect MySelect\nframes 20");
		for (int i = 0; i < track; i++) Run("send TrackSelect MyNext");
		Run("send TrackSelect MySelect\nframes 100");
		if (pro) Run("send HeliSelect ProFilterButtonPress");
		for (int i = 0; i < vehicle; i++) Run("send HeliSelect MyNext");
		return Run("send HeliSelect MySelect\nframes 400");
	}

	// A plane's take-off: full throttle down the runway, the elevator pulled for the climb-out, then let go.
	public const string TakeOff = "stick left 0 1\nframes 200\nstick right 0 -0.3\nframes 40\nstick right 0 0\n";

	// The start button, the tips paged through, the countdown: the input is on.
	public PlayerSession Fly()
	{
		return Run("tap StartButton\nframes 60\ntap InGameInfoNext\nframes 30\ntap InGameInfoNext\nframes 260");
	}
}
