// Stand-in for the game scene's HUD (part of the game scene): the orthographic HUD camera that
// holds the sticks, the on-screen buttons, MainGui's panels and texts, GuiController's windows
// (0 pause menu, 1 settings, 2 controls, 3 start panel), the settings windows, the end window and
// the tips window, laid out on the screen as the scene holds them.
using System;
using UnityEngine;

namespace Player
{
	public static class Hud
	{
		const float Z = 5;

		public static void Build(SceneController_game sc, MainCameraController camController)
		{
			GameObject root = Kit.Obj("Camera_gui", null, new Vector3(0, 1000, -Z));
			root.layer = Kit.GuiLayer;
			Camera guiCam = root.AddComponent<Camera>();
			guiCam.orthographic = true;
			guiCam.orthographicSize = 1;
			guiCam.cullingMask = 1 << Kit.GuiLayer;
			guiCam.depth = 1;
			guiCam.farClipPlane = 20;
			guiCam.nearClipPlane = 0.1f;
			guiCam.clearFlags = CameraClearFlags.Depth;
			AudioListener guiListener = root.AddComponent<AudioListener>();
			guiListener.enabled = false;
			// everything the HUD camera shows lies on a plane in front of it
			Transform t = Kit.Obj("GuiPlane", root.transform, new Vector3(0, 0, Z)).transform;

			FingerManager fingers = Kit.Obj("FingerManager").AddComponent<FingerManager>();
			fingers.touch_cam = guiCam;
			sc.fingerManager = fingers.gameObject;

			// gui sounds
			GameObject guiAudio = Kit.Obj("Gui_Audio", t);
			Gui_Audio_Controller gac = guiAudio.AddComponent<Gui_Audio_Controller>();
			gac.audio_sources = new AudioSource[2];
			Kit.Obj("AudioSource_1", guiAudio.transform).AddComponent<AudioSource>().playOnAwake = false;
			Kit.Obj("AudioSource_2", guiAudio.transform).AddComponent<AudioSource>().playOnAwake = false;
			gac.audio_effects = new AudioClip[] { Kit.Clip("click", 0.2f), Kit.Clip("click2", 0.2f), Kit.Clip("back", 0.2f), Kit.Clip("alert", 0.5f) };

			// where a completed achievement's popup appears, to rise off the top of the screen
			sc.achievementManager.display_pos = Kit.Obj("AchievementPos", t, new Vector3(0, 0.6f, -0.5f)).transform;

			// the GUI controller sits on the GUI camera (its camera is switched off for the rocket's launch screen)
			GuiController gui = root.AddComponent<GuiController>();
			MainGui main = Kit.Obj("MainGui", t).AddComponent<MainGui>();
			gui.controls_cam = guiCam;
			gui.gui_cam = guiCam;
			gui.gui_audio_list = guiListener;
			gui.gui_objects = new GuiObj[0];
			sc.main_gui = main;
			sc.guiController = gui;
			main.sceneController = sc;

			// windows
			GameObject pause = Window("PauseMenu", t, 0);
			GameObject settings = Window("SettingsWindow", t, 0);
			GameObject controls = Window("Controls", t, 0);
			GameObject start = Window("StartPanel", t, 0);
			GameObject advanced = Window("AdvancedSettings", t, 0);
			GameObject vehicleOpts = Window("VehicleSettings", t, 0);
			gui.windows = new MyWindow[]
			{
				new MyWindow { id = 0, info = "pause menu", obj = pause, start_pos = -3, end_pos = 0, fadeSpeed = 0.5f },
				new MyWindow { id = 1, info = "settings", obj = settings, start_pos = -3, end_pos = 0, fadeSpeed = 0.5f },
				new MyWindow { id = 2, info = "controls", obj = controls, start_pos = -3, end_pos = 0, fadeSpeed = 0.5f, isActive = true },
				new MyWindow { id = 3, info = "start panel", obj = start, start_pos = 3, end_pos = 0, fadeSpeed = 0.5f, isActive = true },
				new MyWindow { id = 4, info = "heli tuning", obj = advanced, start_pos = -3, end_pos = 0, fadeSpeed = 0.5f },
				new MyWindow { id = 5, info = "plane options", obj = vehicleOpts, start_pos = -3, end_pos = 0, fadeSpeed = 0.5f },
			};
			gui.black_screen = Kit.Obj("BlackScreen", t, new Vector3(0, 0, 1));

			// controls: sticks and buttons
			main.left_stick = Stick("LeftStick", controls.transform, true, new Vector3(-0.9f, -0.6f, 0)).transform;
			main.right_stick = Stick("RightStick", controls.transform, false, new Vector3(0.9f, -0.6f, 0)).transform;
			main.pause_button = ActionButton("PauseButton", controls.transform, new Vector3(1.15f, 0.85f, 0), 0, 0, true);
			main.camera_button = ActionButton("CameraButton", controls.transform, new Vector3(0.9f, 0.85f, 0), 2, 0, false);
			GameObject ops = ManagedButton("Land_op_button", controls.transform, new Vector3(0, -0.85f, 0), main.gameObject, "ChangeTakeOffPos");
			ops.SetActiveRecursively(false);
			sc.airstripManager.ops_button = ops;
			GameObject fire1 = Kit.Box("FireButton_1", controls.transform, new Vector3(-0.55f, -0.35f, 0), new Vector3(0.2f, 0.2f, 0.1f));
			GameObject fire2 = Kit.Box("FireButton_2", controls.transform, new Vector3(0.55f, -0.35f, 0), new Vector3(0.2f, 0.2f, 0.1f));
			fire1.AddComponent<FireButton>();
			fire2.AddComponent<FireButton>();
			main.fire_buttons = new GameObject[] { fire1, fire2 };
			GameObject autoFire = Kit.Box("AutoFireButton_1", controls.transform, new Vector3(0.55f, -0.1f, 0), new Vector3(0.2f, 0.12f, 0.1f));
			AutoFireButton afb = autoFire.AddComponent<AutoFireButton>();
			afb.thisMesh = autoFire.AddComponent<MeshFilter>();
			afb.meshes = new Mesh[] { new Mesh { name = "autofire_off" }, new Mesh { name = "autofire_on" } };
			main.autoFire_buttons = new GameObject[] { autoFire };
			GameObject inverted = Kit.Box("ProInvertedButton", controls.transform, new Vector3(-1.15f, 0.85f, 0), new Vector3(0.2f, 0.12f, 0.1f));
			ProInvertedButton pib = inverted.AddComponent<ProInvertedButton>();
			pib.inputController = sc.inputController;
			pib.thisMesh = inverted.AddComponent<MeshFilter>();
			pib.meshes = new Mesh[] { new Mesh { name = "inverted_off" }, new Mesh { name = "inverted_on" } };
			main.pro_inverted_buttons = new GameObject[] { inverted };
			GameObject magnetButton = Kit.Box("MagnetButton", controls.transform, new Vector3(0.55f, 0.15f, 0), new Vector3(0.2f, 0.12f, 0.1f));
			MagnetButton mb = magnetButton.AddComponent<MagnetButton>();
			mb.main_mesh = magnetButton.AddComponent<MeshFilter>();
			mb.buttonStatus = new Mesh[] { new Mesh { name = "magnet_release" }, new Mesh { name = "magnet_off" } };
			main.magnet_buttons = new MagnetButton[] { mb };

			// pause menu
			ActionButton("ResumeButton", pause.transform, new Vector3(0, 0.4f, 0), 0, 0, true);
			ActionButton("RetryButton", pause.transform, new Vector3(0, 0.15f, 0), 1, 0, false);
			ActionButton("NextTrackButton", pause.transform, new Vector3(0, -0.1f, 0), 4, 0, false);
			ActionButton("MenuButton", pause.transform, new Vector3(0, -0.35f, 0), 5, 0, false);
			GameObject settingsButton = Button("SettingsButton", pause.transform, new Vector3(0, -0.6f, 0));
			Button_univ sb = settingsButton.GetComponent<Button_univ>();
			sb.window_id = 1;
			sb.close_window = true;
			sb.close_window_id = 0;
			Settings.Build(sc, gui, settings.transform);
			Settings.Options(sc, pause.transform, guiCam, advanced.transform, vehicleOpts.transform);
			pause.SetActive(false);
			advanced.SetActive(false);

			// start panel: the mode's name and description, and the start button
			main.blackPanelController = MenuScene.BlackPanel(start.transform, "BlackPanel");
			main.blackPanelController.transform.localPosition = new Vector3(0, 0.2f, 0);
			ActionButton("StartButton", start.transform, new Vector3(0, -0.6f, 0), 3, 3, true);
			main.loadingPanel = MenuScene.BlackPanel(t, "LoadingPanel");
			main.loadingPanel.title.text = "LOADING...";

			// info and score panels
			main.infoPanel = Kit.Obj("InfoPanel", t, new Vector3(-0.8f, 0.85f, 0));
			main.infoPanelController = new InfoPanel { text_line_1 = Line("Info1", main.infoPanel.transform, 0), text_line_2 = Line("Info2", main.infoPanel.transform, -0.1f) };
			main.infoPanel_pos = new InfoPanelPos[4];
			for (int i = 0; i < 4; i++) main.infoPanel_pos[i] = new InfoPanelPos { infoPanel_pos = new float[] { 0.85f, 0.75f, 0.65f } };
			main.scorePanel_obj = Kit.Obj("ScorePanel", t, new Vector3(0, 0.85f, 0));
			main.scorePanelController = new InfoPanel { text_line_1 = Line("Score1", main.scorePanel_obj.transform, 0), text_line_2 = Line("Score2", main.scorePanel_obj.transform, -0.1f) };
			main.gameTime = new Timer();
			main.countdownTimer = new CountdownTimer();

			// the corner texts a mode may use (Road Runner's score mod and inverted flight)
			foreach (string corner in new string[] { "top_left_text_0", "top_right_text_0" })
				Kit.Text(corner, t, new Vector3(corner.StartsWith("top_left") ? -0.9f : 0.9f, 0.7f, 0), "").gameObject.AddComponent<MeshRenderer>().enabled = false;

			// on-screen messages
			main.onScreenMessages = new OnScreenMessage[3];
			for (int i = 0; i < 3; i++)
			{
				GameObject m = Kit.Obj("OnScreenMessage_" + i, t, new Vector3(0, 0.3f, 0));
				OnScreenMessageController c = m.AddComponent<OnScreenMessageController>();
				c.txt = m.AddComponent<TextMesh>();
				c.id = i;
				c.mainGui = main;
				c.speed = 0.2f;
				c.start_pos = 0.3f;
				main.onScreenMessages[i] = new OnScreenMessage { contr = c, obj = m, textMesh = c.txt };
				m.active = false;
			}
			main.onScreenMsg_life = 2;
			GameObject red = Kit.Obj("OnScreenMessageRed", t, new Vector3(0, 0.5f, 0));
			main.onScreenMessagesRed = new OnScreenMessage { obj = red, textMesh = red.AddComponent<TextMesh>() };
			red.active = false;

			// damage bar, compass, signal / battery gauge
			GameObject bar = Kit.Obj("DamageBar", t, new Vector3(-1.1f, 0.5f, 0));
			Renderer barRenderer = Kit.Mesh(Kit.Obj("Bar", bar.transform), new Vector3(0.05f, 0.3f, 0.01f));
			main.damage_bar = true;
			main.damage_bar_obj = new DamageBar { obj = bar, bone = Kit.Obj("BarBone", bar.transform).transform, max_pos = 1, min_pos = 0,
				green_mat = new Material((Shader)null) { name = "green" }, red_mat = new Material((Shader)null) { name = "red" }, bar_renderer = barRenderer };
			main.compass = true;
			main.compass_display = Kit.Obj("Compass", t, new Vector3(0, 0.7f, 0));
			main.compassController = main.compass_display.AddComponent<MyCompass>();
			main.compassController.compassDisplay = Kit.Mesh(Kit.Obj("CompassTape", main.compass_display.transform), new Vector3(0.6f, 0.05f, 0.01f)).transform;
			GameObject gauge = Kit.Obj("SignalGauge", t, new Vector3(1.1f, 0.5f, 0));
			RoundIndicator ri = gauge.AddComponent<RoundIndicator>();
			ri.indicator = Kit.Obj("Needle", gauge.transform).transform;
			ri.led_mesh = Kit.Obj("Led", gauge.transform).AddComponent<MeshFilter>();
			ri.led_on = new Mesh[] { new Mesh { name = "led_on_board" }, new Mesh { name = "led_on_off_board" } };
			ri.led_off = new Mesh[] { new Mesh { name = "led_off_board" }, new Mesh { name = "led_off_off_board" } };
			ri.blink_value = 0.25f;
			ri.led_blink_time = 0.5f;
			ri.led_tied_to_indicator = true;
			// the gauge shows the radio signal (type 0), or the battery in a helicopter's scene (type 1)
			PersistanceController persis = UnityEngine.Object.FindObjectOfType<PersistanceController>();
			bool heli = persis != null && Array.Exists(Catalog.Helis, v => Catalog.Vehicles[v].resource == persis.vehicle_resource);
			main.round_indicator = new RoundIndicatorMain { on = true, indicator_type = heli ? 1 : 0, indicatorController = ri };

			// +/- boxes: 0 trim, 1-2 left stick sensitivity, 3-4 right stick sensitivity
			main.plusMinusControllers = new PlusMinusController[5];
			for (int i = 0; i < 5; i++)
			{
				GameObject pm = Kit.Obj("PlusMinus_" + i, t, new Vector3(-0.4f + 0.2f * i, -0.3f, 0));
				PlusMinusController c = pm.AddComponent<PlusMinusController>();
				c.id = i;
				c.max_value = i == 0 ? 1 : 2;
				c.dist_from_remote = new float[] { 0.3f, 0.3f, 0.3f, 0.3f };
				c.remotePos = new float[] { 0, 1, 0, 1 };
				c.disp_text = Kit.Text("Value", pm.transform);
				PlusMinus("Plus", pm.transform, c, 1, new Vector3(0, 0.1f, 0));
				PlusMinus("Minus", pm.transform, c, -1, new Vector3(0, -0.1f, 0));
				main.plusMinusControllers[i] = c;
			}
			main.plusMinusInterfaces = new PlusMinusInterface[]
			{
				new PlusMinusInterface { name = "", off = true, id = 0, connected_controllers = new int[0] },
				new PlusMinusInterface { name = "TRIM", id = 1, connected_controllers = new int[] { 0 } },
				new PlusMinusInterface { name = "STICKS", id = 2, connected_controllers = new int[] { 1, 2, 3, 4 } },
			};
			main.plusMinusInterface_name_disp = Kit.Text("PlusMinusName", t, new Vector3(0, -0.15f, 0), "");
			ManagedButton("PlusMinusButton", controls.transform, new Vector3(0.65f, 0.85f, 0), main.gameObject, "ChangePlusMinusInterface");

			// end window (found by name by the game modes)
			GameObject end = Kit.Obj("gameEnd_window", t, new Vector3(0, 0, -0.5f));
			GameEndWindow gew = end.AddComponent<GameEndWindow>();
			end.AddComponent<AdsController>();
			gew.title = Kit.Text("Title", end.transform, new Vector3(0, 0.5f, 0), "");
			gew.content = Kit.Text("Content", end.transform, new Vector3(0, 0.2f, 0), "");
			gew.highscore_txt = Kit.Text("HighScore", end.transform, new Vector3(0, 0.7f, 0), "NEW HIGH SCORE!").gameObject;
			GameObject next = Kit.Box("EndNextButton", end.transform, new Vector3(0.5f, -0.5f, 0), new Vector3(0.4f, 0.15f, 0.1f));
			next.AddComponent<GameEndButton>().window_controller = gew;
			gew.button_txt = next.AddComponent<TextMesh>();
			gew.button_retry = Kit.Box("EndRetryButton", end.transform, new Vector3(0, -0.5f, 0), new Vector3(0.4f, 0.15f, 0.1f));
			gew.button_retry.AddComponent<GameEndButton_retry>().window_controller = gew;
			gew.button_menu = Kit.Box("EndMenuButton", end.transform, new Vector3(-0.5f, -0.5f, 0), new Vector3(0.4f, 0.15f, 0.1f));
			gew.button_menu.AddComponent<GameEndButton_Menu>().window_controller = gew;
			gew.line_length = 40;
			gew.title_length = 30;
			gew.lines = 5;
			main.gameEnd_window = gew;

			// info windows: the lesson window and the tips window
			GameObject info = Kit.Obj("InfoWindow", t, new Vector3(0, 0, -0.4f));
			InfoWindow iw = info.AddComponent<InfoWindow>();
			iw.title = Kit.Text("Title", info.transform, new Vector3(0, 0.6f, 0), "");
			iw.content_txt = new TextMesh[] { Kit.Text("Content_0", info.transform, new Vector3(0, 0.3f, 0), ""), Kit.Text("Content_1", info.transform, new Vector3(0, 0, 0), "") };
			iw.content_img = new ImgCont[] { new ImgCont { holder = Kit.Obj("Image_0", info.transform).transform }, new ImgCont { holder = Kit.Obj("Image_1", info.transform).transform } };
			iw.content_length = 40;
			iw.content_length_2 = 40;
			iw.title_length = 30;
			main.infoWindow = iw;
			Kit.Box("InfoWindowNext", info.transform, new Vector3(0.6f, -0.5f, 0), new Vector3(0.3f, 0.15f, 0.1f)).AddComponent<InfoWindowNextButton>().infoWindow = iw;
			GameObject igi = Kit.Obj("InGameInfo", t, new Vector3(0, 0, -0.3f));
			InGameInfoWindow igw = igi.AddComponent<InGameInfoWindow>();
			igw.title_txt = Kit.Text("Title", igi.transform, new Vector3(0, 0.4f, 0), "");
			igw.content_txt = Kit.Text("Content", igi.transform, new Vector3(0, 0.1f, 0), "");
			igw.content_length = 40;
			igw.sceneController = sc;
			GameObject igNext = Kit.Box("InGameInfoNext", igi.transform, new Vector3(0.6f, -0.4f, 0), new Vector3(0.3f, 0.15f, 0.1f));
			InGameInfoNext ign = igNext.AddComponent<InGameInfoNext>();
			ign.infoWindow = igw;
			ign.meshFilter = igNext.AddComponent<MeshFilter>();
			ign.meshes = new Mesh[] { new Mesh { name = "next_up" }, new Mesh { name = "next_down" } };
			main.inGameInfo = igw;

			// the frame rate at the screen's top-left corner, placed by viewport
			GameObject fps = Kit.Obj("FPS", t);
			fps.AddComponent<GUIText>();
			fps.AddComponent<FPS>();
			fps.AddComponent<PlaceToNormalizedCameraValue>().normalizedPosition = new Vector3(0.05f, 0.95f, 0);

			// the minimap among the controls: the player's pointer on the airfield's square; turned half round,
			// as the game's formula mirrors both axes, so that north is up
			MiniMap mini = Kit.Obj("MiniMap", controls.transform, new Vector3(-0.9f, 0.3f, 0)).AddComponent<MiniMap>();
			mini.transform.localRotation = Quaternion.Euler(0, 0, 180);
			mini.sceneController = sc;
			mini.map_display = Kit.Obj("MiniMapDisplay", mini.transform);
			Kit.Mesh(mini.map_display, new Vector3(0.5f, 0.5f, 0.01f));
			mini.pointer_display = Kit.Obj("MiniMapPointer", mini.transform);
			mini.pointer = mini.pointer_display.transform;
			mini.mapSize = new Vector2(0.5f, 0.5f);
			mini.realScenarioSide = new Vector2(4000, 4000);
			mini.centerOfRealScenario = new Vector3(0, 0, -500);

			Kit.SetLayer(root, Kit.GuiLayer);

			// the overhead map, opened with the pause menu: its camera high over the player, the player's
			// and the target's signs, which grow as the camera climbs
			GameObject map = Kit.Obj("GameMap");
			GameMapReferences refs = Kit.Obj("MapGui", map.transform).AddComponent<GameMapReferences>();
			refs.player_disp = Kit.Obj("PlayerSign", refs.transform).transform;
			refs.target_disp = Kit.Obj("TargetSign", refs.transform).transform;
			Kit.Mesh(refs.player_disp.gameObject, new Vector3(1, 0.1f, 1));
			Kit.Mesh(refs.target_disp.gameObject, new Vector3(1, 0.1f, 1));
			refs.map_cam = Kit.Cam("MapCamera", refs.transform, Vector3.zero, false, ~(1 << Kit.GuiLayer), 3);
			refs.map_cam.transform.rotation = Quaternion.Euler(90, 0, 0);
			refs.map_cam.farClipPlane = 8000;
			refs.scalableObjects = new ScalableObject[]
			{
				new ScalableObject { root_tr = refs.player_disp, min_scale = 5, max_scale = 60 },
				new ScalableObject { root_tr = refs.target_disp, min_scale = 5, max_scale = 60 },
			};
			GameMapController mc = map.AddComponent<GameMapController>();
			mc.mapReferences = refs;
			mc.player_pos_y_offset = 20;
			mc.mov_speed = 2;
			mc.zoom_speed = 5;
			mc.minDist = 200;
			mc.maxDist = 6000;
			mc.maxLod_dist = 1000;
			// far away the map shows the ground only, close up everything
			mc.camera_culling_masks = new LayerMask[] { 1, ~(1 << Kit.GuiLayer) };
			mc.x_limits = new Vector2(-2000, 2000);
			mc.z_limits = new Vector2(-2000, 2000);
			map.SetActive(false);
			gui.hasMap = true;
			gui.mapController = mc;
		}

		static GameObject Window(string name, Transform parent, float y)
		{
			return Kit.Obj(name, parent, new Vector3(0, y, 0));
		}

		static TextMesh[] Line(string name, Transform parent, float y)
		{
			return new TextMesh[]
			{
				Kit.Text(name + "_desc", parent, new Vector3(-0.15f, y, 0), ""),
				Kit.Text(name + "_info", parent, new Vector3(0.15f, y, 0), ""),
				Kit.Text(name + "_center", parent, new Vector3(0, y, 0), ""),
			};
		}

		// a button prefab that sends a message to the script that sets it up (Button_univ.Setup)
		public static GameObject ManagedButtonPrefab(string name)
		{
			return EngineHost.Prefab(name, root =>
			{
				root.AddComponent<BoxCollider>().size = new Vector3(0.2f, 0.12f, 0.1f);
				Button_univ bu = root.AddComponent<Button_univ>();
				bu.isAction = true;
				bu.isManaged = true;
				root.layer = Kit.GuiLayer;
			});
		}

		// a mesh button (Button_univ) that can be tapped or clicked
		public static GameObject Button(string name, Transform parent, Vector3 pos)
		{
			GameObject b = Kit.Box(name, parent, pos, new Vector3(0.2f, 0.12f, 0.1f));
			Button_univ bu = b.AddComponent<Button_univ>();
			bu.mesh_ = b.AddComponent<MeshFilter>();
			bu.regular = new Mesh { name = name + "_up" };
			bu.pressed = new Mesh { name = name + "_down" };
			bu.mesh_.sharedMesh = bu.regular;
			return b;
		}

		// a button that sends its function to the given object
		public static GameObject ManagedButton(string name, Transform parent, Vector3 pos, GameObject target, string function)
		{
			GameObject b = Button(name, parent, pos);
			Button_univ bu = b.GetComponent<Button_univ>();
			bu.isAction = true;
			bu.isManaged = true;
			bu.script_obj = target;
			bu.functionToCall = function;
			return b;
		}

		// a button that launches a GUI action (GuiController.GuiAction), and with moveWindow also moves window_id
		static GameObject ActionButton(string name, Transform parent, Vector3 pos, int action, int window, bool moveWindow)
		{
			GameObject b = Button(name, parent, pos);
			Button_univ bu = b.GetComponent<Button_univ>();
			bu.isAction = true;
			bu.action_id = action;
			bu.isBoth = moveWindow;
			bu.window_id = window;
			return b;
		}

		static void PlusMinus(string name, Transform parent, PlusMinusController c, int sign, Vector3 pos)
		{
			GameObject b = Kit.Box(name, parent, pos, new Vector3(0.08f, 0.08f, 0.1f));
			PlusMinusButton pb = b.AddComponent<PlusMinusButton>();
			pb.thisController = c;
			pb.isPlus = sign > 0;
			pb.update_time = 0.3f;
			pb.this_mesh = b.AddComponent<MeshFilter>();
			pb.reg_mesh = new Mesh { name = name + "_up" };
			pb.press_mesh = new Mesh { name = name + "_down" };
		}

		static GameObject Stick(string name, Transform parent, bool left, Vector3 pos)
		{
			GameObject s = Kit.Obj(name, parent, pos);
			Kit.Mesh(s, new Vector3(0.4f, 0.4f, 0.01f));
			AnalogStick a = s.AddComponent<AnalogStick>();
			a.is_left = left;
			a.x_sens = 1;
			a.y_sens = 1;
			a.lerp_speed = 10;
			a.low_sens_area = new Vector2(0, 0);
			a.x_stick = new SingleStick { stick = Kit.Obj("StickX", s.transform).transform, max_rot = 30, min_rot = -30 };
			a.y_stick = new SingleStick { stick = Kit.Obj("StickY", s.transform).transform, max_rot = 30, min_rot = -30 };
			int baseId = left ? 1 : 3;
			a.plusMinusInfos = new PlusMinusObj[]
			{
				new PlusMinusObj { name = name + "_y_sens", id = baseId, mod = 0.1f, actual_value = 1 },
				new PlusMinusObj { name = name + "_x_sens", id = baseId + 1, mod = 0.1f, actual_value = 1 },
			};
			return s;
		}
	}
}
