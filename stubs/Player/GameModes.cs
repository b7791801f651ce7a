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
			EngineHost.RegisterResource("GameModes/PlaneCombat", PlaneCombat());
			EngineHost.RegisterResource("GameModes/Firefighter", Firefighter());
			EngineHost.RegisterResource("GameModes/RoadRunner", RoadRunner());
			EngineHost.RegisterResource("GameModes/Rocket", Rocket());
			EngineHost.RegisterResource("GameModes/House_training", Training());
			EngineHost.RegisterResource("GameModes/Vtol", Vtol());
		}

		// the training lessons: pages (some with a picture), then rings in order, each with its page and
		// the input it opens, and a landing where the lesson asks for one
		static GameObject Training()
		{
			return EngineHost.Prefab("House_training", root =>
			{
				TrainingModeController t = root.AddComponent<TrainingModeController>();
				t.audioFiles = new AudioClip[] { Kit.Clip("lesson_done", 1), Kit.Clip("lesson_over", 1) };
				t.backgroundMusic = new string[] { "flight_1", "flight_2", "flight_3" };
				t.victory_txt = "LESSON COMPLETED";
				t.gameOver_txt = "You crashed... try the lesson again.";
				GameObject stick = EngineHost.Prefab("Picture_sticks", pic => Kit.Mesh(pic, new Vector3(0.4f, 0.3f, 0.01f)));
				// a model of the sticks that a page puts in the scene beside its text
				GameObject model = EngineHost.Prefab("Model_sticks", m => Kit.Mesh(m, new Vector3(0.4f, 0.1f, 0.3f)));
				t.tracks = new TrainingTrack[]
				{
					Lesson(root, "Take off", "RightStickOff", false,
						new InfoWindow2[] { Page("TAKE OFF", "Push the left stick all the way up: full throttle down the runway.", stick, model), Page("TAKE OFF", "Fly through the rings in order.", null) },
						new TrainingTrigger2[] { Ring(root, "Take off", 0, new Vector3(0, 2, -60), "RightStickOn", Page("PULL UP", "Now pull the right stick gently back to lift off.", null, model)),
							Ring(root, "Take off", 1, new Vector3(0, 16, 12), "", null) }),
					Lesson(root, "Turns", "", false,
						new InfoWindow2[] { Page("TURNS", "Roll with the right stick and pull to turn.", stick) },
						new TrainingTrigger2[] { Ring(root, "Turns", 0, new Vector3(0, 20, 100), "", null), Ring(root, "Turns", 1, new Vector3(60, 25, 200), "", null) }),
					Lesson(root, "Landing", "", true,
						new InfoWindow2[] { Page("LANDING", "Through the ring, then throttle back and land on the runway.", null) },
						new TrainingTrigger2[] { Ring(root, "Landing", 0, new Vector3(0, 16, 12), "", null) }),
				};
			});
		}

		static TrainingTrack Lesson(GameObject root, string name, string startInput, bool landing, InfoWindow2[] pages, TrainingTrigger2[] rings)
		{
			GameObject lessonRoot = root.transform.Find(name).gameObject;
			return new TrainingTrack { track_name = name, track_descritpion = "Lesson: " + name, track_start_airstrip = 0, track_start_pos = 0, start_input_mess = startInput,
				requires_finish_airstrip = landing, finish_airstrip = 0, infoWindows = pages, droneInfoWindows = pages, root_obj = lessonRoot, triggers = rings,
				start_time = 120, board_id = 1100, achievements = new Achievement[0] };
		}

		static InfoWindow2 Page(string title, string text, GameObject picture, GameObject model = null)
		{
			return new InfoWindow2 { title = title, content_txt = new string[] { text },
				content_img = picture != null ? new ContentImage[] { new ContentImage { pos = 0, img = picture } } : new ContentImage[0],
				display_prefabs = model != null ? new DisplayPrefab[] { new DisplayPrefab { prefab_to_load = model } } : new DisplayPrefab[0] };
		}

		// a ring of a lesson, under the lesson's root
		static TrainingTrigger2 Ring(GameObject root, string lesson, int i, Vector3 pos, string input, InfoWindow2 page)
		{
			Transform lessonRoot = root.transform.Find(lesson) ?? Kit.Obj(lesson, root.transform).transform;
			GameObject ring = Kit.Trigger("Ring_" + i, lessonRoot, pos, Vector3.one);
			ring.transform.localScale = new Vector3(12, 12, 12);
			Kit.Mesh(ring, new Vector3(1, 1, 0.1f));
			TrainingTrigger tt = ring.AddComponent<TrainingTrigger>();
			tt.isCoin = true;
			tt.rot_speed = 60;
			tt.particle_effect = Kit.Obj("Sparkles", ring.transform).AddComponent<ParticleEmitter>();
			tt.particle_effect.emit = false;
			return new TrainingTrigger2 { obj = ring, hasInfo = page != null, input_mess = input, infoWindow = page != null ? new InfoWindow2[] { page } : new InfoWindow2[0] };
		}

		// the VTOL landings: pads down the runway, each to be set down on slowly
		static GameObject Vtol()
		{
			return EngineHost.Prefab("Vtol", root =>
			{
				VTOLModeController v = root.AddComponent<VTOLModeController>();
				v.audioFiles = new AudioClip[] { Kit.Clip("vtol_done", 1), Kit.Clip("vtol_over", 1), Kit.Clip("vtol_landed", 1) };
				v.backgroundMusic = new string[] { "flight_1", "flight_2", "flight_3" };
				v.victory_txt = "ALL PADS DONE";
				v.gameOver_txt = "TIME OVER... the pads are waiting.";
				GameObject track = Kit.Obj("RunwayPads", root.transform);
				v.tracks = new VtolTrackPlane[]
				{
					new VtolTrackPlane { track_name = "Runway pads", desc_title = "RUNWAY PADS", track_descritpion = "Set down on both pads.", track_start_airstrip = 0, track_start_pos = 0,
						tips = new SimpleInfo[] { new SimpleInfo { title = "RUNWAY PADS", content = "Set the jet down slowly on the pad the arrow points at, then on the next." } },
						root_obj = track, start_time = 60, board_id = 1000,
						destinations = new VtolDestination[] { Pad(root, 0, new Vector3(0, 0.4f, -104)), Pad(root, 1, new Vector3(0, 0.4f, -94)) } },
				};
			});
		}

		// a pad, off and outside the track's root (which the mode switches on whole): the mode switches on
		// only the pad to set down on next; its trigger is a thin box on the runway, up to the wings of a jet set down
		static VtolDestination Pad(GameObject root, int i, Vector3 pos)
		{
			GameObject pad = Kit.Trigger("Pad_" + i, root.transform, pos, new Vector3(6, 0.8f, 6));
			Kit.Mesh(pad, new Vector3(6, 0.1f, 6));
			pad.AddComponent<VTOLLandingArea>();
			pad.SetActive(false);
			return new VtolDestination { landingArea = pad, time_to_add = 20, score = 100 };
		}

		// the rocket launch: the pad behind the main runway, the launch screen with its button; the
		// plane rides the rocket as its shuttle and lands on the main runway
		static GameObject Rocket()
		{
			return EngineHost.Prefab("Rocket", root =>
			{
				RocketModeController r = root.AddComponent<RocketModeController>();
				r.audioFiles = new AudioClip[] { Kit.Clip("rocket_success", 2), Kit.Clip("rocket_failed", 2), Kit.Clip("rocket_landed", 1) };
				r.backgroundMusic = new string[] { "flight_1", "flight_2", "flight_3" };
				r.victory_txt = "MISSION ACCOMPLISHED";
				r.gameOver_txt = "You crashed your shuttle.";
				r.track_start_airstrip = 0;
				r.track_start_pos = 0;
				r.targetAirstrip = 0;
				r.mainCameraStartPos = Kit.Obj("LaunchCameraPos", root.transform, new Vector3(40, 10, -420)).transform;
				r.rocketPrefab = RocketPrefab();

				GameObject pad = Kit.Box("LaunchPad", root.transform, new Vector3(0, 0.5f, -400), new Vector3(8, 1, 8));
				RocketPlatform platform = pad.AddComponent<RocketPlatform>();
				platform.rocketHolder = Kit.Obj("RocketHolder", pad.transform, new Vector3(0, 0.5f, 0)).transform;
				platform.hoooks = new RocketHook[]
				{
					new RocketHook { tr = Kit.Obj("Hook_1", pad.transform, new Vector3(-1.5f, 3, 0)).transform, hookedRot = 0, downRot = 60 },
					new RocketHook { tr = Kit.Obj("Hook_2", pad.transform, new Vector3(1.5f, 3, 0)).transform, hookedRot = 0, downRot = 60 },
				};

				// the launch screen: its own camera, far from the scene, and the launch button
				GameObject launch = Kit.Obj("LaunchGUI", root.transform, new Vector3(0, 3000, 0));
				Camera cam = launch.AddComponent<Camera>();
				cam.orthographic = true;
				cam.orthographicSize = 1;
				cam.cullingMask = 1 << Kit.GuiLayer;
				cam.depth = 2;
				cam.nearClipPlane = 0.1f;
				cam.farClipPlane = 20;
				cam.enabled = false;
				r.launchGUI = launch;
				r.launchGUI_camera = cam;
				r.launchGUI_black = Kit.Obj("LaunchBlack", launch.transform, new Vector3(0, 0, 6));
				GameObject button = Kit.Box("LaunchButton", launch.transform, new Vector3(0, -0.6f, 5), new Vector3(0.5f, 0.2f, 0.1f));
				Button_univ bu = button.AddComponent<Button_univ>();
				bu.isAction = true;
				bu.isManaged = true;
				bu.script_obj = root;
				bu.functionToCall = "Ignition";
				r.launchButton = button;
				Kit.SetLayer(launch, Kit.GuiLayer);
			});
		}

		// the rocket: its main tank and two boosters, their engines, and the holder the shuttle rides in
		static GameObject RocketPrefab()
		{
			return EngineHost.Prefab("RocketBody", root =>
			{
				Rigidbody rb = root.AddComponent<Rigidbody>();
				rb.mass = 10;
				BoxCollider c = root.AddComponent<BoxCollider>();
				c.size = new Vector3(2, 12, 2);
				c.center = new Vector3(0, 6, 0);
				RocketController rc = root.AddComponent<RocketController>();
				rc.rocketForce = 160;
				rc.accelleration = 1;
				rc.thrustTime = 5;
				rc.fuelTanks = new Rigidbody[3];
				Vector3[] tankPos = { new Vector3(0, 4, 0), new Vector3(-1.5f, 3, 0), new Vector3(1.5f, 3, 0) };
				string[] tankNames = { "MainTank", "Booster_L", "Booster_R" };
				for (int i = 0; i < 3; i++)
				{
					GameObject tank = Kit.Obj(tankNames[i], root.transform, tankPos[i]);
					Kit.Mesh(tank, i == 0 ? new Vector3(1.8f, 8, 1.8f) : new Vector3(0.8f, 6, 0.8f));
					rc.fuelTanks[i] = tank.AddComponent<Rigidbody>();
					rc.fuelTanks[i].mass = 2;
					rc.fuelTanks[i].isKinematic = true;
				}
				rc.fuelTanksDetachForce = new Vector3[] { new Vector3(0, 0, -200), new Vector3(-300, 0, 0), new Vector3(300, 0, 0) };
				rc.fuelTanksDetachTorque = new Vector3[] { new Vector3(5, 0, 0), new Vector3(0, 0, 5), new Vector3(0, 0, -5) };
				rc.jetEngines = new JetEngineController[] { JetEngineUnder(rc.fuelTanks[1].transform), JetEngineUnder(rc.fuelTanks[2].transform) };
				rc.platformBaseSmoke = Kit.Obj("BaseSmoke", root.transform).AddComponent<ParticleEmitter>();
				rc.shuttleHolder = Kit.Obj("ShuttleHolder", root.transform, new Vector3(0, 6, 2.6f)).transform;
				rc.audio_source_1 = root.AddComponent<AudioSource>();
				rc.audio_source_2 = root.AddComponent<AudioSource>();
				rc.audio_source_3 = root.AddComponent<AudioSource>();
				rc.audio_source_1.clip = Kit.Clip("rocket_roar", 8);
				rc.audio_source_2.clip = Kit.Clip("rocket_spool", 3);
				rc.audio_source_3.clip = Kit.Clip("rocket_separation", 1);
				rc.audio_source_1.playOnAwake = rc.audio_source_2.playOnAwake = rc.audio_source_3.playOnAwake = false;
			});
		}

		static JetEngineController JetEngineUnder(Transform tank)
		{
			JetEngineController j = Kit.Obj("Engine", tank, new Vector3(0, -3, 0)).AddComponent<JetEngineController>();
			j.fireEmitter = Kit.Obj("Fire", j.transform).AddComponent<ParticleEmitter>();
			j.smokeEmitter = Kit.Obj("Smoke", j.transform).AddComponent<ParticleEmitter>();
			j.max_emission = 80;
			j.smokeMaxEmission = 40;
			return j;
		}

		// road runner: fly low over the ground for points; time coins on the climb-out
		static GameObject RoadRunner()
		{
			return EngineHost.Prefab("RoadRunner", root =>
			{
				RoadRunnerController r = root.AddComponent<RoadRunnerController>();
				r.audioFiles = new AudioClip[] { Kit.Clip("road_runner_end", 2) };
				r.backgroundMusic = new string[] { "flight_1", "flight_2", "flight_3" };
				r.rayMask = ~(1 << Kit.GuiLayer | Physics.IgnoreRaycastLayer);
				r.tracks = new RoadRunnerTrack[]
				{
					new RoadRunnerTrack { start_airfield = 0, start_runway_pos = 0, board_id = 800, sens_range = 30, score_per_sec = 10, start_time = 20,
						tips = new SimpleInfo[] { new SimpleInfo { title = "ROAD RUNNER", content = "Fly as low as you dare: the lower, the more points, upside down even more." } } },
					new RoadRunnerTrack { start_airfield = 0, start_runway_pos = 1, board_id = 801, sens_range = 20, score_per_sec = 15, start_time = 30,
						tips = new SimpleInfo[] { new SimpleInfo { title = "ROAD RUNNER 2", content = "From the far end of the runway, lower still." } } },
				};
				for (int i = 0; i < 2; i++)
				{
					GameObject coin = Kit.Trigger("TimeCoin_" + i, root.transform, new Vector3(0, 2 + 8 * i, -60 + 80 * i), Vector3.one);
					coin.transform.localScale = new Vector3(10, 10, 10);
					Kit.Mesh(coin, new Vector3(1, 1, 0.1f));
					RoadRunnerCoin c = coin.AddComponent<RoadRunnerCoin>();
					c.extra_time = 10;
					c.rot_speed = 90;
					c.particle_effect = Kit.Obj("Sparkles", coin.transform).AddComponent<ParticleEmitter>();
					c.particle_effect.emit = false;
				}
			});
		}

		// the firefighter: fires around the lake, one after another, put out with the seaplane's water tank
		static GameObject Firefighter()
		{
			return EngineHost.Prefab("Firefighter", root =>
			{
				root.tag = "FirefighterController";
				Firefighter_gameMode f = root.AddComponent<Firefighter_gameMode>();
				f.board_id = 700;
				f.startAirstrip = 1;
				f.fire_simple = Fire("FireSimple", 1);
				f.fire_wood = Fire("FireWood", 3);
				Vector3[] places = { new Vector3(6, 0, 815), new Vector3(-60, 0, 900), new Vector3(60, 0, 1000), new Vector3(-40, 0, 650), new Vector3(40, 0, 1200) };
				f.fire_positions = new FirePos[places.Length];
				for (int i = 0; i < places.Length; i++)
					f.fire_positions[i] = new FirePos { kind = i < 3 ? 0 : 1, ref_pos = Kit.Obj("FirePos_" + i, root.transform, places[i]) };
				f.tracks = new FirefighterTrack[] { new FirefighterTrack { board_id = 700,
					tips = new SimpleInfo[] { new SimpleInfo { title = "FIREFIGHTER", content = "Scoop water on the lake, then drop it on the fire the arrow points at." } } } };
				f.audioFiles = new AudioClip[] { Kit.Clip("fire_end", 2) };
				f.scores = new int[] { 100, 150, 200, 300 };
				f.med_id = 3;
				f.med_start = 3;
				f.hard_id = 5;
				f.hard_start = 5;
				f.survival_mode_level = 7;
				f.fire_last_time = 5;
				f.standard_fire_time = 60;
				f.backgroundMusic = new string[] { "flight_1", "flight_2", "flight_3" };
			});
		}

		// a fire: its emitters and the collider the water bombs find
		static GameObject Fire(string name, int resistance)
		{
			return EngineHost.Prefab(name, root =>
			{
				SphereCollider c = root.AddComponent<SphereCollider>();
				c.radius = 2;
				c.isTrigger = true;
				MyFIreController fire = root.AddComponent<MyFIreController>();
				fire.resistance = resistance;
				fire.emitters = new ParticleEmitter[] { Kit.Obj("Flames", root.transform).AddComponent<ParticleEmitter>(), Kit.Obj("Smoke", root.transform).AddComponent<ParticleEmitter>() };
			});
		}

		// plane combat: the targets in order down the main runway, an AA gun and a SAM site beside it,
		// the start in a safe area
		static GameObject PlaneCombat()
		{
			return EngineHost.Prefab("PlaneCombat", root =>
			{
				CombatModeController_plane c = root.AddComponent<CombatModeController_plane>();
				c.achievements = new Achievement[0];
				c.gameMode_sound_path = new string[] { "air_shot" };
				c.audioFiles = new AudioClip[] { Kit.Clip("mission_failed", 2) };
				c.backgroundMusic = new string[] { "flight_1", "flight_2", "flight_3" };
				c.gameOver_txt = "TIME OVER... the targets got away.";
				c.victory_txt = "TRACK COMPLETED";
				c.button_text_victory = "NEXT";
				c.button_text_defeat = "RETRY";
				c.smoke_damage_effect = EngineHost.Prefab("SmokeDamage", s => s.AddComponent<ParticleEmitter>().emit = false);

				GameObject raid = Kit.Obj("RunwayRaid", root.transform);
				GameObject truck = PlaneTarget(raid.transform, "Truck", new Vector3(0, 1, -95), 10, 100);
				// killing the truck turns the music to its second mood
				Target_obj_2 moodTarget = truck.GetComponent<Target_obj_2>();
				moodTarget.has_music_mood = true;
				moodTarget.music_mood = 1;
				GameObject convoy = Kit.Obj("Convoy", raid.transform);
				PlaneCombatTargetGroup group = convoy.AddComponent<PlaneCombatTargetGroup>();
				group.targets = new bool[2];
				group.time_to_add = 15;
				group.score = 200;
				group.simple_info_only = true;
				group.simple_info = "CONVOY DESTROYED";
				for (int i = 0; i < 2; i++)
				{
					Target_obj_2 tank = PlaneTarget(convoy.transform, "Tank_" + (i + 1), new Vector3(0, 1, -87 + 7 * i), 0, 0).GetComponent<Target_obj_2>();
					tank.is_group_member = true;
					tank.group_root = convoy;
					tank.id = i;
				}
				GameObject warehouse = Warehouse(raid.transform, new Vector3(15, 0, -70));
				GameObject safe = Kit.Trigger("SafeArea", raid.transform, new Vector3(0, 3, -110), new Vector3(20, 10, 20));
				safe.layer = 2; // Ignore Raycast: the turrets see through it
				safe.AddComponent<CombatSafeArea>().coll_layer = 9;
				GameObject aa = AAGun(raid.transform, new Vector3(30, 0, -60));
				GameObject sam = SamSite(raid.transform, new Vector3(-30, 0, -20));

				GameObject strike = Kit.Obj("StrikeAndLand", root.transform);
				// the bunker ahead of the take-off spot, short of the explorer spot: its wreck is thrown on down the runway
				GameObject bunker = PlaneTarget(strike.transform, "Bunker", new Vector3(0, 1, -92), 10, 150);

				c.tracks = new PlaneCombatTrack[]
				{
					new PlaneCombatTrack { track_name = "Runway raid", desc_title = "RUNWAY RAID", track_description = "The truck, the convoy, then the warehouse.",
						tips = new SimpleInfo[] { new SimpleInfo { title = "RUNWAY RAID", content = "Shoot the truck, then the two tanks of the convoy, then the warehouse beside the runway (tap it to lock it), before the time runs out." } },
						track_start_airstrip = 0, track_start_runway_pos = 0, root_obj = raid, turret_objs = new GameObject[] { aa, sam },
						targets = new GameObject[0], targets_real = new GameObject[] { truck, convoy, warehouse }, start_time = 60, board_id = 600, achievements = new Achievement[0] },
					new PlaneCombatTrack { track_name = "Strike and land", desc_title = "STRIKE AND LAND", track_description = "Destroy the bunker, then land on the main runway.",
						tips = new SimpleInfo[] { new SimpleInfo { title = "STRIKE AND LAND", content = "Destroy the bunker, then land on the main runway." } },
						track_start_airstrip = 0, track_start_runway_pos = 0, root_obj = strike, turret_objs = new GameObject[0], requires_landing = true, landing_aristrip = 0, land_time_add = 10,
						targets = new GameObject[0], targets_real = new GameObject[] { bunker }, start_time = 60, board_id = 601, achievements = new Achievement[0],
						hasUnlockable_item = true, unlockable_item_pref = "strike_badge" },
				};
			});
		}

		// a warehouse made of parts: its two halves take the hits (Target_collider), the TargetController adds
		// them up, then shows the ruins and throws the debris; each half is a lockable target on a body of
		// its own (kinematic), as the turrets that aim at it and the rigid bullets that strike it need
		static GameObject Warehouse(Transform parent, Vector3 pos)
		{
			GameObject root = Kit.Obj("Warehouse", parent, pos);
			TargetController tc = root.AddComponent<TargetController>();
			tc.max_damage = 40;
			tc.time_to_add = 10;
			tc.score = 150;
			tc.simple_mesh = Kit.Obj("WarehouseIntact", root.transform);
			for (int i = 0; i < 2; i++)
			{
				GameObject half = Kit.Box("Warehouse_" + (i == 0 ? "Left" : "Right"), tc.simple_mesh.transform, new Vector3(-1.5f + 3 * i, 1.5f, 0), new Vector3(3, 3, 6));
				Kit.Mesh(half, new Vector3(3, 3, 6));
				half.tag = "LockableTarget";
				half.AddComponent<Rigidbody>().isKinematic = true;
				Target_collider part = half.AddComponent<Target_collider>();
				part.points = 10;
				part.targetController = tc;
			}
			tc.destroyed_mesh = Kit.Box("WarehouseRuins", root.transform, new Vector3(0, 0.5f, 0), new Vector3(6, 1, 6));
			Kit.Mesh(tc.destroyed_mesh, new Vector3(6, 1, 6));
			tc.parts = new GameObject[] { Kit.Box("WarehouseDebris_0", root.transform, new Vector3(-1, 2, 0), Vector3.one), Kit.Box("WarehouseDebris_1", root.transform, new Vector3(1, 2, 0), Vector3.one) };
			return root;
		}

		static GameObject PlaneTarget(Transform parent, string name, Vector3 pos, int time_to_add, int score)
		{
			GameObject t = Kit.Box(name, parent, pos, new Vector3(3, 2, 4));
			Kit.Mesh(t, new Vector3(3, 2, 4));
			Target_obj_2 o = t.AddComponent<Target_obj_2>();
			o.life = 30;
			o.max_life = 30;
			o.time_to_add = time_to_add;
			o.score = score;
			o.dieTime = 3;
			return t;
		}

		// an AA gun: it swings (TurretX) and elevates (TurretZ) toward the player it is handed and fires rigid bullets
		static GameObject AAGun(Transform parent, Vector3 pos)
		{
			GameObject gun = Kit.Box("AAGun", parent, pos + new Vector3(0, 0.75f, 0), new Vector3(2, 1.5f, 2));
			Rigidbody rb = gun.AddComponent<Rigidbody>();
			rb.isKinematic = true;
			TurretController t = gun.AddComponent<TurretController>();
			t.turret_name = "AA gun";
			t.main_rigidbody = rb;
			t.turret_x = Kit.Obj("TurretX", gun.transform, new Vector3(0, 1, 0)).transform;
			t.turret_z = Kit.Obj("TurretZ", t.turret_x, new Vector3(0, 0.3f, 1.2f)).transform;
			t.raycaster = Kit.Obj("Raycaster", gun.transform, new Vector3(0, 1.8f, 0)).transform;
			t.layerMask = ~((1 << Kit.GuiLayer) | Physics.IgnoreRaycastLayer);
			t.start_time = 2;
			t.fire_rate = 1;
			t.attackRange = 150;
			t.shootAngleDistance = 10;
			t.speed_x = 3;
			t.speed_y = 3;
			t.shotSpeed = 100;
			t.distanceFactor = 2.5f;
			t.gunner_error = 0.05f;
			t.life = 100;
			t.bullet_prefab = Weapons.RigidBullet("AABullet", 20, 2); // the weapons' layer: the planes take its hits as damage, not as crashes
			gun.AddComponent<AudioSource>().playOnAwake = false;
			return gun;
		}

		// a SAM site: a missile turret with its two missiles loaded as the prefab holds them
		static GameObject SamSite(Transform parent, Vector3 pos)
		{
			GameObject site = Kit.Obj("SamSite", parent, pos);
			BoxCollider body = site.AddComponent<BoxCollider>();
			body.size = new Vector3(2, 1.5f, 2);
			body.center = new Vector3(0, 0.75f, 0);
			UsbTurretController t = site.AddComponent<UsbTurretController>();
			t.turret_x = Kit.Obj("TurretX", site.transform, new Vector3(0, 1.6f, 0)).transform;
			t.turret_y = Kit.Obj("TurretY", t.turret_x, new Vector3(0, 0.3f, 0)).transform;
			t.raycaster = Kit.Obj("Raycaster", site.transform, new Vector3(0, 2.6f, 0)).transform;
			t.missiles_parent = t.turret_y;
			t.layerMask = ~((1 << Kit.GuiLayer) | Physics.IgnoreRaycastLayer);
			t.start_time = 4;
			t.fire_rate = 6;
			t.speed_x = 2;
			t.speed_y = 2;
			t.attackRange = 150;
			t.shootAngleDistance = 5;
			t.canReload = true;
			t.reloadTime = 10;
			GameObject missile = PlaneMissilePrefab();
			t.missiles_prefabs = new GameObject[] { missile };
			t.missiles_comp = new MissileHolder[2];
			for (int i = 0; i < 2; i++)
			{
				Transform holder = Kit.Obj("Holder_" + (i + 1), t.turret_y, new Vector3(i == 0 ? -0.6f : 0.6f, 0, 0.8f)).transform;
				GameObject loaded = (GameObject)UnityEngine.Object.Instantiate(missile, holder.position, holder.rotation);
				loaded.transform.parent = t.missiles_parent;
				t.missiles_comp[i] = new MissileHolder { holder = holder, loaded = true, obj = loaded };
			}
			return site;
		}

		static GameObject PlaneMissilePrefab()
		{
			return EngineHost.Prefab("PlaneMissile", root =>
			{
				BoxCollider c = root.AddComponent<BoxCollider>();
				c.size = new Vector3(0.2f, 0.2f, 0.8f);
				c.isTrigger = true;
				Rigidbody rb = root.AddComponent<Rigidbody>();
				rb.isKinematic = true;
				Kit.Mesh(root, new Vector3(0.2f, 0.2f, 0.8f));
				root.AddComponent<AudioSource>().playOnAwake = false;
				PlaneMissile m = root.AddComponent<PlaneMissile>();
				m.isHoming = true;
				m.homing_speed = 3;
				m.power = 10;
				m.power_2 = 5;
				m.detect_range = 2;
				m.explosion_range = 4;
				m.thrust_power = 20;
				m.thrust_time = 3;
				m.explosion = Kit.Obj("Explosion", root.transform).AddComponent<ParticleEmitter>();
				m.explosion.emit = false;
				m.jet_engine = Kit.Obj("Engine", root.transform, new Vector3(0, 0, -0.4f)).AddComponent<JetEngineController>();
				m.jet_engine.fireEmitter = Kit.Obj("Fire", m.jet_engine.transform).AddComponent<ParticleEmitter>();
				m.jet_engine.smokeEmitter = Kit.Obj("Smoke", m.jet_engine.transform).AddComponent<ParticleEmitter>();
				m.jet_engine.max_emission = 30;
			});
		}

		// the airliner route: from the main runway to the strips of the list, in order
		static GameObject Airbus()
		{
			return EngineHost.Prefab("Airbus", root =>
			{
				AirbusModeController a = root.AddComponent<AirbusModeController>();
				a.audioFiles = new AudioClip[] { Kit.Clip("flight_end", 1) };
				a.backgroundMusic = new string[] { "flight_1", "flight_2", "flight_3" };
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
						airstrip_list = new AirstripGameInfo[] { new AirstripGameInfo { id = 2, time_to_add = 60 }, new AirstripGameInfo { id = 0, time_to_add = 30 } } },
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
				c.backgroundMusic = new string[] { "flight_1", "flight_2", "flight_3" };
				c.victory_txt = "FLIGHT COMPLETED";
				c.gameOver_txt = "You crashed your plane.... better luck next time :) ";
				c.button_text_defeat = "RETRY";
				c.tracks = new CarrierModeTrack[]
				{
					new CarrierModeTrack { track_name = "Deck landing", board_id = 500, start_airfield = 0, start_runway_pos = 0,
						tips = new SimpleInfo[] { new SimpleInfo { title = "DECK LANDING", content = "Fly through the coins over the lake, then land on the carrier." } },
						airstrip_list = new CarrierAirstripInfo[] { new CarrierAirstripInfo { id = 2, time_to_add = 0,
							coins = new GameObject[] { CarrierCoin(root, "Coin_1", new Vector3(0, 43, 450)), CarrierCoin(root, "Coin_2", new Vector3(0, 43, 750)) } } } },
					new CarrierModeTrack { track_name = "Deck and back", board_id = 501, start_airfield = 0, start_runway_pos = 0,
						tips = new SimpleInfo[] { new SimpleInfo { title = "DECK AND BACK", content = "Land on the carrier, take off from its far end and land back on the runway." } },
						airstrip_list = new CarrierAirstripInfo[] { new CarrierAirstripInfo { id = 2 }, new CarrierAirstripInfo { id = 0 } } },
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
				r.backgroundMusic = new string[] { "flight_1", "flight_2", "flight_3" };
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
				GameObject windy = Kit.Obj("WindyRaid", root.transform);
				Target(windy, "Bunker_3", new Vector3(0, 1, -95), new Vector3(2, 2, 2), true, 30, 100);
				GameObject windyArrow = Kit.Obj("WindyArrowTarget", windy.transform, new Vector3(0, 1, -95));
				Kit.Mesh(windyArrow, new Vector3(0.5f, 0.5f, 0.5f));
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
					new CombatTrack { track_name = "Windy raid", desc_title = "WINDY RAID", track_description = "The fan by the pad is on: one bunker, then the pad.",
						tips = new SimpleInfo[] { new SimpleInfo { title = "WIND", content = "The fan by the pad blows: mind the drift." } },
						track_start_pos = 0, root_obj = windy, important = 1, arrow_target = windyArrow, start_time = 60, board_id = 201, time_left_bonusMod = 10,
						hasTurrets = false, default_turret = new UsbTurretSetup(), turrets = new TurretInfo[0], fanSetup = new FanInfo[] { new FanInfo { on = true } } },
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
