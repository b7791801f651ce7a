// The Player: plays the Unity player's part for the game's scripts. It starts the game (scene 0)
// and then reads one command a line from standard input (see Commands.Help); what the game logs
// is printed. PlayerPrefs are kept in a file between runs (--prefs FILE, or player-prefs.txt in
// the current folder); --news URL and --scores URL point the menu at its servers, --message URL
// the loader's MessageTest at the message server, and
// --internet on|off says whether the device has a connection (off by default), and --platform
// NAME the platform the player runs on (IPhonePlayer by default; a desktop one flies on the keys).
using System;
using System.IO;
using UnityEngine;

namespace Player
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			string prefs = "player-prefs.txt";
			for (int i = 0; i + 1 < args.Length; i++)
			{
				if (args[i] == "--prefs") prefs = args[i + 1];
				if (args[i] == "--news") MenuScene.NewsUrl = args[i + 1];
				if (args[i] == "--scores") MenuScene.ScoreUrl = args[i + 1];
				if (args[i] == "--message") LoaderScene.MessageUrl = args[i + 1];
				if (args[i] == "--platform") Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), args[i + 1]);
				if (args[i] == "--internet") appstore.internetSetting = args[i + 1] == "on" ? 1 : 0;
			}
			Debug.output = (m, t) => { if (Commands.showLog || t == LogType.Error || t == LogType.Exception) Console.WriteLine((t == LogType.Log ? "" : "[" + t + "] ") + m); };
			Console.WriteLine("RC flight sim Player. Type \"help\" for the commands.");
			PlayerHost.Boot(prefs);
			Commands commands = new Commands(s => { Console.WriteLine(s); return true; });
			string line;
			while (!commands.quit && !Application.quitRequested && (line = Console.ReadLine()) != null)
			{
				Console.WriteLine("> " + line);
				commands.Run(line);
			}
			PlayerPrefs.Save();
			return 0;
		}
	}
}
