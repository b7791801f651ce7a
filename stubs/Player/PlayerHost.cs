// The Player's start: registers the scenes and Resources, keeps PlayerPrefs in a file between
// runs, and loads scene 0, as the Unity player does when the game starts.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace Player
{
	public static class PlayerHost
	{
		public static string PrefsFile;

		public static void Boot(string prefsFile)
		{
			EngineHost.Reset();
			PeerLink.Reset();
			PrefsFile = prefsFile;
			LoadPrefs();
			PlayerPrefs.saved = SavePrefs;
			// the project's input manager: the second stick's axes on I J K L
			EngineHost.DefineAxis("Horizontal_2", "j", "l");
			EngineHost.DefineAxis("Vertical_2", "k", "i");
			// the project's layers: the plane's body and its smoothed view do not collide
			LayerMask.SetLayerName(Kit.PlayerLayer, "Player");
			LayerMask.SetLayerName(Kit.PlayerSmoothedLayer, "PlayerSmoothed");
			Physics.IgnoreLayerCollision(Kit.PlayerLayer, Kit.PlayerSmoothedLayer);
			EngineHost.RegisterScene(0, "NeutralScene0", LoaderScene.BuildFirst);
			EngineHost.RegisterScene(1, "MainMenu", MenuScene.Build);
			EngineHost.RegisterScene(2, Catalog.ScenarioScene, GameScene.Build);
			EngineHost.RegisterScene(3, "NeutralScene1", LoaderScene.Build);
			EngineHost.RegisterScene(4, "Tools", ToolsScene.Build);
			EngineHost.RegisterResource("Prefabs/MusicController", LoaderScene.MusicPrefab());
			foreach (string m in new string[] { "menu_theme", "pause_theme", "combat_pause_theme", "flight_1", "flight_2", "flight_3" })
				EngineHost.RegisterResource("Music/" + m, Kit.Clip(m, 30));
			EngineHost.RegisterResource("SoundFx/air_shot", Kit.Clip("air_shot", 0.5f));
			Vehicles.Register();
			GameModes.Register();
			TwoPlayer.Register();
			EngineHost.LoadScene(0);
		}

		// PlayerPrefs in a text file: one "key<TAB>type<TAB>value" a line.
		static void LoadPrefs()
		{
			// Unlike Unity, which keeps PlayerPrefs in the platform's own store, these live only
			// in this file. With no file name or no file, a run starts with none.
			if (string.IsNullOrEmpty(PrefsFile) || !File.Exists(PrefsFile)) return;
			foreach (string line in File.ReadAllLines(PrefsFile))
			{
				string[] p = line.Split('\t');
				if (p.Length < 3) continue;
				string v = Unescape(p[2]);
				if (p[1] == "i") PlayerPrefs.SetInt(p[0], int.Parse(v, CultureInfo.InvariantCulture));
				else if (p[1] == "f") PlayerPrefs.SetFloat(p[0], float.Parse(v, CultureInfo.InvariantCulture));
				else PlayerPrefs.SetString(p[0], v);
			}
		}

		public static void SavePrefs()
		{
			if (string.IsNullOrEmpty(PrefsFile)) return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> kv in PlayerPrefs.All)
			{
				string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string v = kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
				lines.Add(kv.Key + "\t" + type + "\t" + Escape(v));
			}
			File.WriteAllLines(PrefsFile, lines);
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\t", "\\t"); }
		static string Unescape(string s) { return s.Replace("\\t", "\t").Replace("\\n", "\n").Replace("\\\\", "\\"); }
	}
}
