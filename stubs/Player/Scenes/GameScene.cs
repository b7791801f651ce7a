// Stand-in for the game scene of the "Airfield" scenario (scene 2): SceneController_game with its
// InputController, the airfield (ground, runway with its LandingStrip, water, radio holder), the
// main camera rig, the HUD camera with the sticks, buttons, panels and windows that MainGui and
// GuiController drive, the settings windows, the sound and music holders, the tips, the score and
// achievement holders, and the prefabs the scene makes (GameModeController, the debug persistance).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
	public static class GameScene
	{
		public static void Build()
		{
			// ---- the controller ----
			GameObject scObj = Kit.Obj("SceneController");
			SceneController_game sc = scObj.AddComponent<SceneController_game>();
			InputController input = scObj.AddComponent<InputController>();
			ResolutionController res = scObj.AddComponent<ResolutionController>();
			scObj.AddComponent<TextHandler>();
			res.device = 3;
			sc.inputController = input;
			sc.resController = res;
			sc.device_save_name = "device_settings";
			sc.v_type = 1;
			sc.radio_signal_modifier = 1;
			sc.radioInfo = new SignalInfo { hasBasicRoundRange = true, radio_range = 1500 };
			sc.playerInfo = new PlayerInfo();
			sc.special_device_settings = new SpecialDeviceSetting[0];
			sc.gameMode_prefab = GameModesPrefab();
			sc.debug_persis = EngineHost.Prefab("DebugPersistance", root => root.AddComponent<PersistanceController>().game_sceneName = Catalog.ScenarioScene);
			sc.musicController_prefab = LoaderScene.MusicPrefab();
			input.control_mode = 0;
			input.remote_mode = 2;
			input.v_type = 1;
			input.device_touch_area = new Rect[] { new Rect(0, 0, 200, 200), new Rect(0, 0, 300, 300), new Rect(0, 0, 300, 300), new Rect(0, 0, 300, 300) };
			input.device_touch_area_offsets = new Vector2[] { new Vector2(20, 20), new Vector2(30, 30), new Vector2(40, 40), new Vector2(40, 40) };
			input.stick_positions = new StickPos[4];
			for (int i = 0; i < 4; i++) input.stick_positions[i] = new StickPos { stick_scale = Vector3.one, stick_pos = new Vector3(-0.9f, -0.6f, 5) };
			// desktop players fly on the keys (control mode 2)
			input.platform_controls = new PlatformControls[]
			{
				new PlatformControls { platform_name = RuntimePlatform.OSXPlayer, control_mode = 2 },
				new PlatformControls { platform_name = RuntimePlatform.WindowsPlayer, control_mode = 2 },
				new PlatformControls { platform_name = RuntimePlatform.LinuxPlayer, control_mode = 2 },
			};
			input.accel = Kit.Obj("Accelerometer").AddComponent<AccelerometerController>();
			input.accel.accelerometerSpeed = 0.5f;

			// ---- the world ----
			// the ground and the strips lie under one root, as the scene's terrain holds them
			Transform world = Kit.Obj("World").transform;
			GameObject ground = Kit.Box("Ground", world, new Vector3(0, -5, 0), new Vector3(4000, 10, 4000));
			ground.tag = "Ground";
			GameObject runway = Kit.Box("Runway", world, new Vector3(0, -0.04f, 200), new Vector3(20, 0.1f, 700));
			runway.tag = "LandingZone_plane";
			LandingStrip strip = runway.AddComponent<LandingStrip>();
			strip.strip_name = "main_runway";
			strip.runway = new RunwayInfo { brake_force = 5, score = 100 };
			// the take-off spots lie on the runway, the first ahead of the helicopter pad
			strip.start_pos = new Transform[]
			{
				Kit.Obj("StartPos_0", null, new Vector3(0, 1.2f, -110)).transform,
				Kit.Obj("StartPos_1", null, new Vector3(0, 1.2f, 500)).transform,
			};
			strip.start_pos[1].rotation = Quaternion.Euler(0, 180, 0);
			strip.fixedCameraPos = Kit.Obj("RunwayCameraPos", null, new Vector3(25, 4, -80)).transform;
			// the helicopter pad at the runway's start
			GameObject pad = Kit.Box("HeliPad", world, new Vector3(0, 0, -120), new Vector3(6, 0.1f, 6));
			pad.tag = "LandingZone_heli";
			HeliPadController padController = pad.AddComponent<HeliPadController>();
			padController.startPosition = Kit.Obj("HeliPadStart", pad.transform, new Vector3(0, 0.6f, 0)).transform;
			padController.radar = Kit.Obj("Radar", pad.transform, new Vector3(1.8f, 0.5f, 1.8f)).transform;
			padController.radar_speed = 1;
			// the lake: its water is a scaled trigger box (the floats read its height from the scale)
			GameObject lake = Kit.Obj("Lake", null, new Vector3(0, 0, 0));
			GameObject water = Kit.Trigger("Water", lake.transform, new Vector3(0, -0.25f, 1000), Vector3.one);
			water.transform.localScale = new Vector3(400, 1.5f, 600);
			water.tag = "Water";
			GameObject waterStrip = Kit.Trigger("WaterRunway", lake.transform, new Vector3(0, -0.25f, 1000), Vector3.one);
			waterStrip.transform.localScale = new Vector3(40, 1.5f, 500);
			waterStrip.tag = "Landing_zone_water";
			LandingStrip waterLanding = waterStrip.AddComponent<LandingStrip>();
			waterLanding.strip_name = "lake_runway";
			waterLanding.runway = new RunwayInfo { brake_force = 2, score = 150 };
			waterLanding.start_pos = new Transform[] { Kit.Obj("WaterStartPos_0", null, new Vector3(0, 0.9f, 800)).transform };
			// the carrier anchored at the lake's far end: its deck is the third airstrip
			GameObject deck = Kit.Box("CarrierDeck", lake.transform, new Vector3(0, 2, 1150), new Vector3(30, 4, 240));
			deck.tag = "LandingZone_plane";
			LandingStrip carrier = deck.AddComponent<LandingStrip>();
			carrier.strip_name = "carrier";
			carrier.runway = new RunwayInfo { brake_force = 10, score = 300 };
			// its take-off spots: the deck's near end, and its far end facing the airfield
			carrier.start_pos = new Transform[] { Kit.Obj("CarrierStartPos_0", null, new Vector3(0, 5.2f, 1050)).transform, Kit.Obj("CarrierStartPos_1", null, new Vector3(0, 5.2f, 1250)).transform };
			carrier.start_pos[1].rotation = Quaternion.Euler(0, 180, 0);
			sc.water_plane = water;
			sc.actual_radio_holder = Kit.Obj("RadioHolder", null, new Vector3(20, 2, -120)).transform;
			sc.takeOff_pos = new Transform[] { strip.start_pos[0] };
			sc.takeOff_pos_water = new Transform[] { waterLanding.start_pos[0] };
			sc.waterAirstrip = 1;
			sc.actual_fixed_cam_holder = strip.fixedCameraPos;

			// a crate on the grass beside the pad, for the quad's magnet
			GameObject crate = (GameObject)UnityEngine.Object.Instantiate(Vehicles.Crate("CargoCrate"), new Vector3(23.35f, 0.2f, -94.75f), Quaternion.identity);
			crate.name = "Crate";
			crate.layer = 0;
			crate.rigidbody.isKinematic = false;

			// the developers' converter: turns the plane in the scene into an "_Multiplayer" remote plane
			MultiplayerPlaneSetupController mpSetup = Kit.Obj("MultiplayerPlaneSetup").AddComponent<MultiplayerPlaneSetupController>();
			mpSetup.pos_damping = 10;
			mpSetup.rot_damping = 10;
			mpSetup.remote_player_life = 50;

			// where the helicopter modes start (SetupStartPosition)
			StartPositionsController_heli heliStarts = scObj.AddComponent<StartPositionsController_heli>();
			heliStarts.sceneController = sc;
			heliStarts.startPositions = new StartPosition[] { new StartPosition { startPos = padController.startPosition, isLand = true, gameArea = 0 } };

			// the fan by the helipad: off unless a track switches it on (FanInfo), and only while its area is on;
			// it raises no dust (no particle object)
			GameObject fan = Kit.Obj("Fan", world, new Vector3(12, 1, -120));
			fan.AddComponent<AudioSource>().playOnAwake = false;
			FanController fc = fan.AddComponent<FanController>();
			fc.topPart = Kit.Obj("FanHead", fan.transform, new Vector3(0, 1, 0)).transform;
			fc.blades = Kit.Obj("FanBlades", fc.topPart).transform;
			fc.bladesOn = true;
			fc.rotationSpeed = 20;
			fc.windPower = 20;
			GameObject wind = Kit.Trigger("FanWind", fan.transform, new Vector3(0, 5, 9), new Vector3(10, 6, 18));
			wind.layer = 2;
			FanWindTrigger fw = wind.AddComponent<FanWindTrigger>();
			fw.fanController = fc;
			fw.maxDist = 20;
			fw.ray_check = fc.topPart;
			fw.layerMask = ~(1 << Kit.GuiLayer | Physics.IgnoreRaycastLayer);
			fc.windTrigger = fw;
			fan.transform.rotation = Quaternion.Euler(0, -90, 0); // blowing toward the pad
			sc.fansHandler = scObj.AddComponent<FansHandler>();
			sc.fansHandler.fans = new FanController[] { fc };

			// the areas: the airfield (its windsock, the fan) and the lake (its buoys and a missing entry, whose object was
			// deleted from the scene; a relay that carries the radio further)
			GameObject windsock = Kit.Box("Windsock", world, new Vector3(-15, 3, 0), new Vector3(0.3f, 6, 0.3f));
			GameObject buoys = Kit.Obj("LakeBuoys", lake.transform, new Vector3(30, 0.5f, 1000));
			Kit.Mesh(buoys, new Vector3(1, 1, 1));
			GameAreaController areas = scObj.AddComponent<GameAreaController>();
			areas.sceneController = sc;
			areas.areas = new GameArea[]
			{
				new GameArea { name = "Airfield", stuff = new GameObject[] { windsock }, simple_disable = new GameObject[] { fan } },
				new GameArea { name = "Lake", stuff = new GameObject[] { buoys, null }, simple_disable = new GameObject[0] },
			};
			sc.areaController = areas;
			AreaCollider(world, "AreaAirfield", 0, 1, new Vector3(0, 150, -300), new Vector3(3000, 300, 1900), strip.fixedCameraPos);
			AreaCollider(world, "AreaLake", 1, 1.5f, new Vector3(0, 150, 1000), new Vector3(3000, 300, 700), Kit.Obj("LakeCameraPos", lake.transform, new Vector3(60, 6, 900)).transform);

			AirstripManager air = Kit.Obj("AirstripManager").AddComponent<AirstripManager>();
			air.airstrips = new LandingStrip[] { strip, waterLanding, carrier };
			air.airstripMapSetup = new AirstripMapSetup();
			strip.airstripManager = air;
			waterLanding.airstripManager = air;
			carrier.airstripManager = air;
			sc.airstripManager = air;
			World.Build(sc, world);

			// ---- the main camera rig ----
			GameObject camObj = Kit.Obj("Main Camera", null, new Vector3(0, 5, -140));
			camObj.tag = "MainCamera";
			Camera cam = camObj.AddComponent<Camera>();
			cam.cullingMask = ~(1 << Kit.GuiLayer);
			cam.farClipPlane = 2000;
			camObj.AddComponent<AudioListener>();
			camObj.AddComponent<FollowCam>();
			FixedCam fixedCam = camObj.AddComponent<FixedCam>();
			fixedCam.min_dist = 20;
			fixedCam.max_dist = 300;
			fixedCam.zoom_fov = 20;
			fixedCam.holder = strip.fixedCameraPos;
			MainCameraController camController = camObj.AddComponent<MainCameraController>();
			camController.view_dist = new float[] { 800, 1000, 1000, 1500, 800, 1500, 1500 };
			SphereCollider camColl = camObj.AddComponent<SphereCollider>();
			camColl.radius = 0.3f;
			camColl.isTrigger = true;
			GameObject arrow = Kit.Obj("Arrow", camObj.transform, new Vector3(0, 1, 4));
			ArrowController arrowController = arrow.AddComponent<ArrowController>();
			Kit.Mesh(Kit.Obj("arrow_mesh", arrow.transform), new Vector3(0.2f, 0.05f, 0.5f));
			camController.arrowController = arrowController;
			sc.cameraController = camController;
			sc.main_camera = camObj;
			sc.mainCamera_coll = camColl;
			sc.smoothedTarget = camObj.transform;
			sc.arrowHolder = arrow.transform;

			// ---- sound ----
			GameObject stuff = Kit.Obj("Stuff_holder");
			Stuff_holder holder = stuff.AddComponent<Stuff_holder>();
			holder.charging_s = Kit.Clip("charging", 1); holder.hit_s = Kit.Clip("hit", 0.5f); holder.start_sound = Kit.Clip("start", 1);
			holder.explosion = Kit.Clip("explosion", 2); holder.weapon_fire1 = Kit.Clip("fire", 0.2f); holder.gameOver_s = Kit.Clip("game_over", 2);
			holder.beep_countdown = Kit.Clip("beep", 0.3f); holder.waterSplash_s = Kit.Clip("splash", 1); holder.air_shot = Kit.Clip("air_shot", 0.5f);
			holder.coin_sound = Kit.Clip("coin", 0.5f); holder.missile_start = Kit.Clip("missile_start", 1); holder.missile_loop = Kit.Clip("missile_loop", 3);
			sc.stuffHolder = holder;
			GameObject mainAudio = Kit.Obj("MainAudio");
			MainAudioController audioController = mainAudio.AddComponent<MainAudioController>();
			audioController.audioSources = new AudioSource[] { AudioChild(mainAudio, "MainAudio_1"), AudioChild(mainAudio, "MainAudio_2"), AudioChild(mainAudio, "MainAudio_3") };
			sc.mainAudio = audioController;

			// ---- holders found by type ----
			sc.scoreSubmit = Kit.Obj("SubmitLocalScore").AddComponent<SubmitLocalScore>();
			sc.scoreSubmit.highScoreGUI = Kit.Obj("HighScoreGUI", sc.scoreSubmit.transform); // the name entry, hidden once the name is typed
			AchievementManager ach = Kit.Obj("AchievementManager").AddComponent<AchievementManager>();
			ach.general_achievements = new Achievement[]
			{
				new Achievement { gameCenter_id = "explorer", description = "Explorer: you found every hidden spot of the airfield.", percentage = 50 },
			};
			ach.display_prefab = EngineHost.Prefab("AchievementPopup", root =>
			{
				AchievementDisplay d = root.AddComponent<AchievementDisplay>();
				d.desc_disp = Kit.Text("Description", root.transform);
				d.desc_line_length = 30;
				d.speed_v = 0.5f;
				Kit.SetLayer(root, Kit.GuiLayer);
			});
			sc.achievementManager = ach;
			// the two spots of the explorer achievement: the runway's threshold and the climb-out
			string[] spots = { "ExplorerSpot_Threshold", "ExplorerSpot_ClimbOut" };
			Vector3[] spotPos = { new Vector3(0, 2, -60), new Vector3(0, 16, 12) };
			for (int i = 0; i < spots.Length; i++)
			{
				GameObject spot = Kit.Trigger(spots[i], world, spotPos[i], Vector3.one);
				spot.transform.localScale = new Vector3(12, 12, 12);
				spot.layer = 2;
				AchievementCollider ac = spot.AddComponent<AchievementCollider>();
				ac.achievementManager = ach;
				ac.general_ach_id = new int[] { 0 };
			}
			TipsController tips = Kit.Obj("Tips").AddComponent<TipsController>();
			tips.main_tips = new SimpleInfo[]
			{
				new SimpleInfo { title = "TIP", content = "Push the throttle stick up to speed up, then pull the right stick gently to take off." },
				new SimpleInfo { title = "TIP", content = "Land slowly on the runway to count a landing." },
			};
			tips.main_tips_save = "main_tips_n";
			tips.disp_tips_save = "disp_tips_n";
			tips.main_tips_num_limit = 1000;
			sc.tipController = tips;

			// ---- the HUD ----
			Hud.Build(sc, camController);
		}

		// an area's trigger; the main one hands its area the fixed camera's holder
		static void AreaCollider(Transform world, string name, int area, float signal, Vector3 pos, Vector3 size, Transform camHolder)
		{
			GameObject t = Kit.Trigger(name, world, pos, size);
			t.layer = 2;
			GameAreaCollider ac = t.AddComponent<GameAreaCollider>();
			ac.isMain = true;
			ac.area_n = area;
			ac.signal_modifier = signal;
			ac.fixed_camera_holder = camHolder;
			if (!camHolder.renderer) Kit.Mesh(camHolder.gameObject, new Vector3(0.2f, 0.2f, 0.2f));
		}

		static AudioSource AudioChild(GameObject parent, string name)
		{
			AudioSource s = Kit.Obj(name, parent.transform).AddComponent<AudioSource>();
			s.playOnAwake = false;
			return s;
		}

		// The scene's GameModeController (SceneController_game.gameMode_prefab): one GameMode per
		// catalogue mode, at the mode's fixed id.
		static GameObject GameModesPrefab()
		{
			return EngineHost.Prefab("GameModeController", root =>
			{
				GameModeController gm = root.AddComponent<GameModeController>();
				gm.gameModes = new GameMode[Catalog.Modes.Count];
				for (int i = 0; i < gm.gameModes.Length; i++)
				{
					ModeEntry e = Catalog.Modes[i];
					gm.gameModes[i] = new GameMode { game_mode_name = e.title, game_type = i, descritpion = new string[] { e.description_plane, e.description_heli },
						info_panel_type = e.info_panel_type, score_bar = e.score_bar, combat_mode = e.combat, race_mode = e.race, firefighter_mode = e.firefighter,
						supported_maps = new int[] { 0 } };
				}
			});
		}
	}
}
