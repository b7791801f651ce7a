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
			EngineHost.RegisterResource("GameModes/HeliCombat", HeliCombat());
			EngineHost.RegisterResource("GameModes/Race", Race());
			EngineHost.RegisterResource("GameModes/Airbus", Airbus());
			EngineHost.RegisterResource("GameModes/CarrierOps", CarrierOps());
		}

		// the airliner route: from the main runway to the strips of the list, in order
		static GameObject Airbus()
		{
			return EngineHost.Prefab("Airbus", root =>
			{
				AirbusModeController a = root.AddComponent<AirbusModeController>();
				a.audioFiles = new AudioClip[] { Kit.Clip("flight_end", 1) };
				a.backgroundMusic = new string[] { "route_1", "route_2" };
				a.victory_txt = "FLIGHT COMPLETED";
				a.gameOver_txt = "You crashed your plane.... better luck next time :) ";
				a.button_text_defeat = "RETRY";
				a.tracks = new AirbusModeTrack[]
				{
					new AirbusModeTrack { track_name = "Carrier hop", board_id = 400, start_airfield = 0, start_runway_pos = 0, start_time = 90, score_per_landing = 100,
						tips = new SimpleInfo[] { new SimpleInfo { title = "CARRIER HOP", content = "Fly out over the lake and land on the carrier's deck." } },
						airstrip_list = new AirstripGameInfo[] { new AirstripGameInfo { id = 2, time_to_add = 0 } } },
					new AirbusModeTrack { track_name = "Round trip", board_id = 401, start_airfield = 0, start_runway_pos = 0, start_time = 120, score_per_landing = 100,
						tips = new SimpleInfo[] { new SimpleInfo { title = "ROUND TRIP", content = "Land on the carrier, then back on the main runway." } },
						airstrip_list = new AirstripGameInfo[] { new AirstripGameInfo { id = 2, time_to_add = 0 }, new AirstripGameInfo { id = 0, time_to_add = 60 } } },
				};
			});
		}

		// carrier ops: the coins over the lake, then the landing on the carrier
		static GameObject CarrierOps()
		{
			return EngineHost.Prefab("CarrierOps", root =>
			{
				CarrierOpsController c = root.AddComponent<CarrierOpsController>();
				c.audioFiles = new AudioClip[] { Kit.Clip("flight_failed", 1), Kit.Clip("flight_end", 1), Kit.Clip("coin", 0.5f) };
				c.backgroundMusic = new string[] { "carrier_1", "carrier_2" };
				c.victory_txt = "FLIGHT COMPLETED";
				c.gameOver_txt = "You crashed your plane.... better luck next time :) ";
				c.button_text_defeat = "RETRY";
				c.tracks = new CarrierModeTrack[]
				{
					new CarrierModeTrack { track_name = "Deck landing", board_id = 500, start_airfield = 0, start_runway_pos = 0,
						tips = new SimpleInfo[] { new SimpleInfo { title = "DECK LANDING", content = "Fly through the coins over the lake, then land on the carrier." } },
						airstrip_list = new CarrierAirstripInfo[] { new CarrierAirstripInfo { id = 2, time_to_add = 0,
							coins = new GameObject[] { CarrierCoin(root, "Coin_1", new Vector3(0, 43, 450)), CarrierCoin(root, "Coin_2", new Vector3(0, 43, 750)) } } } },
				};
			});
		}

		static GameObject CarrierCoin(GameObject root, string name, Vector3 pos)
		{
			GameObject coin = Kit.Trigger(name, root.transform, pos, new Vector3(1, 1, 1));
			coin.transform.localScale = new Vector3(15, 15, 15);
			Kit.Mesh(coin, new Vector3(1, 1, 0.1f));
			CarrierCoinTrigger t = coin.AddComponent<CarrierCoinTrigger>();
			t.rot_speed = 90;
			t.particle_effect = Kit.Obj("Sparkles", coin.transform).AddComponent<ParticleEmitter>();
			t.particle_effect.emit = false;
			return coin;
		}

		// the race: coins along the climb-out from the main runway, the last one red
		static GameObject Race()
		{
			return EngineHost.Prefab("Race", root =>
			{
				RaceModeController r = root.AddComponent<RaceModeController>();
				r.audioFiles = new AudioClip[] { Kit.Clip("coin", 0.5f) };
				r.backgroundMusic = new string[] { "race_1", "race_2" };
				r.gold_coin_prefab = Coin("GoldCoin", 50);
				r.red_coin_prefab = Coin("RedCoin", 100);
				r.gameOver_txt = "TIME OVER... try again!";
				r.victory_txt = "TRACK COMPLETED";
				r.button_text_victory = "NEXT";
				r.button_text_defeat = "RETRY";
				r.tracks = new RaceTrack[]
				{
					RaceTrack(root, "Runway dash", 20, 300, new Vector3[] { new Vector3(0, 1, -70), new Vector3(0, 16, 12), new Vector3(0, 32, 100) }, new Achievement[]
					{
						new Achievement { gameCenter_id = "runway_dash_60s", description = "Runway dash in under a minute.", isTime = true, target = 6000 },
					}),
					RaceTrack(root, "Lake loop", 15, 301, new Vector3[] { new Vector3(0, 1, -70), new Vector3(0, 20, 150), new Vector3(0, 20, 400), new Vector3(0, 20, 900) }, new Achievement[0]),
				};
			});
		}

		// a race track as the inspector holds it: the coins' places, sizes and extra times already taken
		// from the editor coins (RaceModeController.SetCoinInfoAndPosition)
		static RaceTrack RaceTrack(GameObject root, string name, float start_time, int board_id, Vector3[] coins, Achievement[] achievements)
		{
			RaceTrack t = new RaceTrack { track_name = name, desc_title = name.ToUpper(), track_description = "Fly through the coins in order.",
				tips = new SimpleInfo[] { new SimpleInfo { title = name.ToUpper(), content = "Fly through the gold coins in order, the red one is the finish. Each coin adds time." } },
				track_start_airstrip = 0, track_start_runway_pos = 0, root_obj = Kit.Obj(name, root.transform), coins = new GameObject[0],
				coins_real = new GameObject[coins.Length], advanced_coin_info = new CoinInfo[coins.Length], start_time = start_time, board_id = board_id, achievements = achievements };
			for (int i = 0; i < coins.Length; i++) t.advanced_coin_info[i] = new CoinInfo(10, 0, coins[i], new Vector3(10, 10, 10));
			return t;
		}

		static GameObject Coin(string name, int score)
		{
			return EngineHost.Prefab(name, root =>
			{
				root.AddComponent<SphereCollider>().isTrigger = true;
				Kit.Mesh(root, new Vector3(1, 1, 0.1f));
				RaceCoinTrigger c = root.AddComponent<RaceCoinTrigger>();
				c.score = score;
				c.rot_speed = 90;
				c.particle_effect = Kit.Obj("Sparkles", root.transform).AddComponent<ParticleEmitter>();
				c.particle_effect.emit = false;
			});
		}

		// the helicopter combat mode: a track of targets by the airfield's helipad
		static GameObject HeliCombat()
		{
			return EngineHost.Prefab("HeliCombat", root =>
			{
				CombatModeController c = root.AddComponent<CombatModeController>();
				c.saveName = "heli_combat_last";
				c.audioFiles = new AudioClip[] { Kit.Clip("mission_failed", 2), Kit.Clip("mission_done", 2) };
				c.gameOver_txt = "TIME OVER... the targets are still standing.";
				c.victory_txt = "MISSION ACCOMPLISHED";
				c.button_text_victory = "NEXT";
				c.button_text_defeat = "RETRY";
				c.turrets_prefab = new GameObject[] { UsbTurret() };
				GameObject track = Kit.Obj("Raid", root.transform);
				Target(track, "Bunker_1", new Vector3(0, 1, -95), new Vector3(2, 2, 2), true, 30, 100);
				Target(track, "Bunker_2", new Vector3(0, 1, -128), new Vector3(4, 2, 2), true, 30, 100);
				Target_flipping flag = Kit.Box("Flag", track.transform, new Vector3(8, 1, -114), new Vector3(1, 2, 1)).AddComponent<Target_flipping>();
				flag.gameObject.tag = "Target";
				flag.resistance = 10;
				flag.score = 25;
				flag.flipped_rot = 90;
				GameObject arrowTarget = Kit.Obj("ArrowTarget", track.transform, new Vector3(0, 1, -95));
				Kit.Mesh(arrowTarget, new Vector3(0.5f, 0.5f, 0.5f));
				c.tracks = new CombatTrack[]
				{
					new CombatTrack { track_name = "Airfield raid", desc_title = "AIRFIELD RAID", track_description = "Destroy the two bunkers, then land on the helipad.",
						tips = new SimpleInfo[] { new SimpleInfo { title = "MISSION", content = "Destroy the two bunkers, then land on the helipad." } },
						track_start_pos = 0, root_obj = track, important = 2, arrow_target = arrowTarget, start_time = 90, board_id = 200,
						time_left_bonusMod = 10, hasTurrets = true, fanSetup = null,
						default_turret = new UsbTurretSetup { life = 40, score = 150, start_time = 3, fire_rate = 4, turret_speed = new Vector2(2, 2), attack_range = 60,
							shootAngleDistance = 5, gameArea = 0, isImportant = false, ammo_type = 0, canReload = true, reloadTime = 6 },
						turrets = new TurretInfo[] { new TurretInfo { isActive = true, t_type = 0, isStandard = true, pos = Kit.Obj("TurretPos_1", track.transform, new Vector3(-25, 0, -105)).transform } } },
				};
			});
		}

		// a missile turret: it turns (TurretX) and tilts (TurretY) toward the player and fires the
		// missiles hanging on its two holders
		static GameObject UsbTurret()
		{
			return EngineHost.Prefab("UsbTurret", root =>
			{
				BoxCollider body = root.AddComponent<BoxCollider>();
				body.size = new Vector3(2, 1.5f, 2);
				body.center = new Vector3(0, 0.75f, 0);
				Kit.Mesh(root, body.size);
				root.tag = "LockableTarget";
				UsbTurretController t = root.AddComponent<UsbTurretController>();
				t.turret_x = Kit.Obj("TurretX", root.transform, new Vector3(0, 1.6f, 0)).transform;
				t.turret_y = Kit.Obj("TurretY", t.turret_x, new Vector3(0, 0.3f, 0)).transform;
				t.raycaster = Kit.Obj("Raycaster", root.transform, new Vector3(0, 2.6f, 0)).transform;
				t.missiles_parent = t.turret_y;
				t.missiles_comp = new MissileHolder[]
				{
					new MissileHolder { holder = Kit.Obj("Holder_1", t.turret_y, new Vector3(-0.6f, 0, 0.8f)).transform },
					new MissileHolder { holder = Kit.Obj("Holder_2", t.turret_y, new Vector3(0.6f, 0, 0.8f)).transform },
				};
				t.missiles_prefabs = new GameObject[] { UsbMissilePrefab() };
				t.layerMask = ~(1 << Kit.GuiLayer);
			});
		}

		static GameObject UsbMissilePrefab()
		{
			return EngineHost.Prefab("UsbMissile", root =>
			{
				BoxCollider c = root.AddComponent<BoxCollider>();
				c.size = new Vector3(0.2f, 0.2f, 0.8f);
				c.isTrigger = true;
				Rigidbody rb = root.AddComponent<Rigidbody>();
				rb.isKinematic = true;
				rb.mass = 1;
				Kit.Mesh(root, new Vector3(0.2f, 0.2f, 0.8f));
				root.AddComponent<AudioSource>().playOnAwake = false;
				UsbMissile m = root.AddComponent<UsbMissile>();
				m.isHoming = true;
				m.homing_speed = 3;
				m.power = 6;
				m.power_2 = 5;
				m.detect_range = 1.5f;
				m.explosion_range = 3;
				m.thrust_power = 15;
				m.thrust_time = 2;
				m.tail_particles = Kit.Obj("Tail", root.transform).AddComponent<ParticleEmitter>();
				m.tail_particles.emit = false;
				m.explosion = Kit.Obj("Explosion", root.transform).AddComponent<ParticleEmitter>();
				m.explosion.emit = false;
			});
		}

		static GameObject Target(GameObject track, string name, Vector3 pos, Vector3 size, bool important, int resistance, int score)
		{
			GameObject t = Kit.Box(name, track.transform, pos, size);
			t.tag = "Target";
			Kit.Mesh(t, size);
			Target_obj o = t.AddComponent<Target_obj>();
			o.isImportant = important;
			o.resistance = resistance;
			o.score = score;
			return t;
		}
	}
}
