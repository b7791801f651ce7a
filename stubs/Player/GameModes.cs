// Stand-ins for the game-mode prefabs under Resources/GameModes/ (the mode's controller and the
// track data its inspector holds), one per catalogue mode.
using System;
using UnityEngine;

namespace Player
{
	public static class GameModes
	{
		public static void Register()
		{
			EngineHost.RegisterResource("GameModes/FreeFlight", EngineHost.Prefab("FreeFlight", root =>
			{
				FreeFlightController ff = root.AddComponent<FreeFlightController>();
				ff.saveName = "free_flight";
				ff.start_pos = 0;
				ff.backgroundMusic = new string[] { "flight_1", "flight_2", "flight_3" };
				ff.music_wait_time = 5;
				ff.audioFiles = new AudioClip[0];
			}));
		}
	}
}
