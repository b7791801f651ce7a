// Stand-in for the menu scene (scene 1, "MainMenu"): SceneController_menu with MainGameSetup and
// its catalogue, the EZ GUI panel manager with the scenario / game-mode / track / vehicle panels,
// the news panel and window, the important-info window, the loading screen, the store
// (dlcmanager), the score board, the stage camera with its iTween events, the MenuDebugFunctions,
// and the prefabs the menu makes (PersistanceController, MultiplayerNetworkController).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
	public static class MenuScene
	{
		// set by a test or by the Player's start: where the news and score servers are
		public static string NewsUrl = "http://127.0.0.1:1/news";
		public static string ScoreUrl = "http://127.0.0.1:1/scores";

		public static void Build()
		{
			Camera stage = Kit.Cam("Main Camera", null, new Vector3(0, 2, -8), false, ~(1 << Kit.GuiLayer), 0);
			stage.gameObject.tag = "MainCamera";
			foreach (string ev in new string[] { "Intro_mov", "Intro_rot", "Vehicle_mov", "Vehicle_rot", "BackToStandardPos", "BackToStandardRot" })
				stage.gameObject.AddComponent<iTweenEvent>().tweenName = ev;
			TouchOrbit orbit = stage.gameObject.AddComponent<TouchOrbit>();
			orbit.enabled = false;

			GameObject sc = Kit.Obj("SceneController");
			SceneController_menu menu = sc.AddComponent<SceneController_menu>();
			sc.AddComponent<TextHandler>();
			sc.AddComponent<AdsController>();
			MainGameSetup setup = sc.AddComponent<MainGameSetup>();
			menu.gameSetup = setup;
			menu.stageCamera = stage.gameObject;
			menu.cameraEvents = new string[] { "Vehicle_mov", "Vehicle_rot" };
			menu.touchOrbit = orbit;
			menu.persis_pref = PersistancePrefab();
			menu.multiplayerController_prefab = MultiplayerPrefab();
			menu.aa_level = new int[] { 0, 0, 2, 2 };
			// the developers' shortcut: Test1 sets the selection from a match's data, as a two-player invite does
			MenuDebugFunctions menuDebug = Kit.Obj("MenuDebugFunctions").AddComponent<MenuDebugFunctions>();
			menuDebug.sceneController = menu;
			menuDebug.debug_matchData = new MatchData { scenario = Catalog.ScenarioScene, gameMode_id = 2, track = 1 };

			menu.dlcManager = Kit.Obj("DLCManager").AddComponent<dlcmanager>();
			Kit.Obj("GameCenterSetup").AddComponent<GameCenterSetup>();
			SubmitLocalScore submit = Kit.Obj("SubmitLocalScore").AddComponent<SubmitLocalScore>();
			menu.submitLocal = submit;
			ScoreBoardController board = Kit.Obj("ScoreBoard").AddComponent<ScoreBoardController>();
			board.serverURL = ScoreUrl;
			board.submitLocal = submit;
			menu.scoreboardController = board;

			FillCatalog(setup);

			// the GUI: its own camera, EZ GUI's manager and panels
			GameObject guiRoot = Kit.Obj("GuiRoot", null, new Vector3(0, 1000, 0));
			guiRoot.layer = Kit.GuiLayer;
			Camera guiCam = Kit.Cam("GuiCamera", guiRoot.transform, new Vector3(0, 0, -10), true, 1 << Kit.GuiLayer, 1);
			menu.guiRoot = guiRoot;
			menu.uiManager = guiRoot.AddComponent<UIManager>();
			GameObject pm = Kit.Obj("PanelManager", guiRoot.transform);
			UIPanelManager panels = pm.AddComponent<UIPanelManager>();
			menu.panelManager = panels;

			GameObject mainPanel = Kit.Obj("MainPanel", pm.transform);
			panels.initialPanel = mainPanel;
			menu.mainPanel = mainPanel;
			menu.startPanel = mainPanel;
			menu.startButton = Kit.Box("StartButton", mainPanel.transform, new Vector3(0, 0.2f, 0), new Vector3(0.5f, 0.2f, 0.1f));
			menu.multiplayerButton = Kit.Box("MultiplayerButton", mainPanel.transform, new Vector3(0, -0.1f, 0), new Vector3(0.5f, 0.2f, 0.1f));
			menu.newsPanel = NewsPanel(mainPanel.transform, guiRoot.transform);
			BackArray_cleaner cleaner = mainPanel.AddComponent<BackArray_cleaner>();
			cleaner.sceneController = menu;

			menu.scenario_panel = Panel(pm.transform, "ScenarioSelect", "scenario_sel", false);
			menu.scenario_panel.isScenario = true;
			menu.gameMode_panel = Panel(pm.transform, "GameModeSelect", "gameMode_sel", false);
			menu.gameMode_panel.isGameMode = true;
			menu.track_panel = TrackPanel(pm.transform, board);
			menu.heli_panel = Panel(pm.transform, "HeliSelect", "heli_sel", true);
			menu.scenario_panel.panelManager = menu.gameMode_panel.panelManager = menu.heli_panel.panelManager = menu.track_panel.panelManager = panels;
			foreach (GameObject p in new GameObject[] { menu.scenario_panel.gameObject, menu.gameMode_panel.gameObject, menu.track_panel.gameObject, menu.heli_panel.gameObject })
			{
				p.AddComponent<MeshRenderer>();
				p.SetActiveRecursively(false);
			}

			menu.loadingScreen = BlackPanel(guiRoot.transform, "LoadingScreen");
			menu.loadingScreen.gameObject.SetActiveRecursively(false);
			menu.importantInfoWindow = ImportantInfo(guiRoot.transform);
			menu.restoreTransactionsPanel = Kit.Obj("RestorePanel", guiRoot.transform);
			Kit.SetLayer(guiRoot, Kit.GuiLayer);
		}

		static void FillCatalog(MainGameSetup setup)
		{
			setup.actual_version = 1.1f;
			setup.hasImportantNews = true;
			setup.importantNews = "Version 1.1: new planes and a helicopter tuning panel. Your saves are kept.";
			setup.device_dep_onOff = new DeviceDependentStuff[4];
			for (int i = 0; i < 4; i++) setup.device_dep_onOff[i] = new DeviceDependentStuff { stuff_to_switch_off = new DeviceDependentInfo[0] };

			int modeCount = Catalog.Modes.Count;
			setup.scenarios = new SelectionContent[]
			{
				new SelectionContent { title = "Airfield", resource_name = Catalog.ScenarioScene, description = "A grass airfield by the lake.", nextPanel = "GameModeSelect",
					display_prefab = Display("scenario_airfield"), gameCenter_group_id = 1, game_modes = Range(modeCount), multiplayer_gameModes = Catalog.Modes.FindAll(e => e.multiplayer != null).ConvertAll(e => Catalog.Modes.IndexOf(e)).ToArray() },
			};
			setup.gameModes = new SelectionContent[modeCount];
			AdvancedGameModeInfo[] adv = new AdvancedGameModeInfo[modeCount];
			for (int m = 0; m < modeCount; m++)
			{
				ModeEntry e = Catalog.Modes[m];
				bool two = e.multiplayer != null;
				setup.gameModes[m] = new SelectionContent { title = e.title, description = e.description_plane, real_id = m, main_gameMode_id = m, gameMode_id = m,
					nextPanel = "TrackSelect", gameCenter_group_id = m + 1, vehicles = e.vehicles ?? new int[0], multiplayer_vehicles = two ? e.vehicles : new int[0] };
				AdvancedTrack[] tracks = new AdvancedTrack[e.tracks.Length];
				for (int t = 0; t < tracks.Length; t++)
				{
					TrackEntry te = e.tracks[t];
					int[] vehicles = te.vehicles ?? Range(Catalog.Vehicles.Length);
					tracks[t] = new AdvancedTrack { title = te.title, description = te.description, board_id = te.board_id, id = t, isTime = te.isTime,
						unlock_level = te.unlock_level, vehicles = vehicles, gameCenter_id = "", display_prefab = Display("track_" + te.title),
						multiplayer_vehicles = two ? vehicles : new int[0], additionalTianVehicles = new int[0] };
				}
				adv[m] = new AdvancedGameModeInfo { title = e.title, resource_name = e.resource, main_game_mode_id = m, real_id = m, tracks = tracks,
					display_prefab = Display("mode_" + e.resource), multiplayer_resource_name = e.multiplayer ?? "", has_multiplayer = two };
			}
			TutorialLesson[] lessons = new TutorialLesson[Catalog.Lessons.Length];
			for (int i = 0; i < lessons.Length; i++) lessons[i] = new TutorialLesson { title = Catalog.Lessons[i] };
			setup.advanced_scenarios = new AdvancedScenarioInfo[] { new AdvancedScenarioInfo { title = "Airfield", gameModes = adv, tutorial = new TutorialInfo { lessons = lessons } } };

			setup.helis = new SelectionContent[Catalog.Vehicles.Length];
			for (int v = 0; v < setup.helis.Length; v++)
			{
				VehicleEntry ve = Catalog.Vehicles[v];
				setup.helis[v] = new SelectionContent { title = ve.title, resource_name = ve.resource, description = ve.description, real_id = v, pro = ve.pro,
					isPurchasable = ve.purchasable, dlc_id = ve.dlc_id, isBundle = ve.bundle, bundle_id = ve.bundle_id,
					price = ve.purchasable ? "0.99" : "", prePurchase_desc = ve.purchasable ? "Buy it to fly it." : "",
					display_prefab = Display("vehicle_" + ve.resource) };
			}
			setup.dlcs = new DLC[Catalog.DlcProducts.Length];
			for (int d = 0; d < setup.dlcs.Length; d++) setup.dlcs[d] = new DLC { product_id = Catalog.DlcProducts[d] };
			setup.bundles = new InAppBundle[Catalog.Bundles.Length];
			for (int b = 0; b < setup.bundles.Length; b++) setup.bundles[b] = new InAppBundle { id = b, name = "bundle " + b, items = Catalog.Bundles[b] };
		}

		static int[] Range(int n) { int[] r = new int[n]; for (int i = 0; i < n; i++) r[i] = i; return r; }

		// the picture a panel shows for an item
		static GameObject Display(string name)
		{
			return EngineHost.Prefab(name, root => { Kit.Mesh(root, new Vector3(1, 1, 0.1f)); root.layer = Kit.GuiLayer; });
		}

		static SelectionPanel Panel(Transform parent, string name, string saveName, bool vehicle)
		{
			GameObject go = Kit.Obj(name, parent);
			SelectionPanel p = go.AddComponent<SelectionPanel>();
			p.save_name = saveName;
			p.isVehicle = vehicle;
			p.requires_realId = vehicle;
			p.hasProFilter = vehicle;
			p.move_camera = vehicle;
			p.content_line_length = 40;
			p.title_display = Kit.Text("Title", go.transform, new Vector3(0, 0.8f, 0), "");
			p.content_display = Kit.Text("Content", go.transform, new Vector3(0, 0.5f, 0), "");
			p.load_text = Kit.Text("LoadText", go.transform, new Vector3(0, 0.3f, 0), "");
			p.select_button_text = Kit.Text("SelectText", go.transform, new Vector3(0, -0.8f, 0), "");
			p.lock_sprite = Kit.Obj("Lock", go.transform);
			p.arrows = Kit.Obj("Arrows", go.transform);
			p.show_hide_items = new GameObject[0];
			p.displayPanel = new DisplayPanel { central_holder = Kit.Obj("DisplayHolder", go.transform, new Vector3(0, 0.1f, 0)).transform };
			if (vehicle)
			{
				p.vehicle_display_pos = Kit.Obj("VehiclePos", null, new Vector3(0, 0, 0)).transform;
				p.proFilter_display = Kit.Text("ProFilter", go.transform, new Vector3(0.8f, -0.8f, 0), "");
				p.proFilter_on_text = "PRO";
				p.proFilter_off_text = "EASY";
				p.bundle_pos = Kit.Obj("BundlePanel_pos", parent, new Vector3(0, 0, -0.3f)).transform;
				p.bundle_window_prefab = EngineHost.Prefab("BundlePanel", root =>
				{
					BundlePanel bp = root.AddComponent<BundlePanel>();
					bp.content_display = Kit.Text("BundleContent", root.transform);
					bp.price_disp = Kit.Text("BundlePrice", root.transform, new Vector3(0, -0.3f, 0), "");
					Kit.SetLayer(root, Kit.GuiLayer);
				});
			}
			else p.screenshot_displayer = Kit.Obj("Screenshots", go.transform).AddComponent<UIScrollList>();
			return p;
		}

		static SelectionPanelTrack TrackPanel(Transform parent, ScoreBoardController board)
		{
			GameObject go = Kit.Obj("TrackSelect", parent);
			SelectionPanelTrack p = go.AddComponent<SelectionPanelTrack>();
			p.save_name = "track_sel";
			p.common_next = "HeliSelect";
			p.content_line_length = 40;
			p.title_display = Kit.Text("Title", go.transform, new Vector3(0, 0.8f, 0), "");
			p.content_display = Kit.Text("Content", go.transform, new Vector3(0, 0.5f, 0), "");
			p.select_button_text = Kit.Text("SelectText", go.transform, new Vector3(0, -0.8f, 0), "");
			p.loading_txt = Kit.Text("LoadingText", go.transform, new Vector3(0, 0.3f, 0), "");
			p.selector_screen_txt = Kit.Text("SelectorText", go.transform, new Vector3(0.8f, 0.8f, 0), "");
			p.selector_items = new string[] { "LOCAL", "ONLINE" };
			p.lock_sprite = Kit.Obj("Lock", go.transform);
			p.arrows = Kit.Obj("Arrows", go.transform);
			p.displayPanel = new DisplayPanel { central_holder = Kit.Obj("DisplayHolder", go.transform, new Vector3(0, 0.1f, 0)).transform };
			p.screenshot_displayer = Kit.Obj("Screenshots", go.transform).AddComponent<UIScrollList>();
			p.scoreList = Kit.Obj("ScoreList", go.transform, new Vector3(0.6f, 0.2f, 0)).AddComponent<UIScrollList>();
			p.scoreList.itemSpacing = 0.1f;
			p.scoreLine_prefab = EngineHost.Prefab("ScoreLine", root =>
			{
				ScorelineController line = root.AddComponent<ScorelineController>();
				line.pos_disp = Kit.Text("Pos", root.transform, new Vector3(-0.3f, 0, 0), "");
				line.name_disp = Kit.Text("Name", root.transform, new Vector3(0, 0, 0), "");
				line.score_disp = Kit.Text("Score", root.transform, new Vector3(0.3f, 0, 0), "");
				Kit.SetLayer(root, Kit.GuiLayer);
			});
			p.score = board;
			return p;
		}

		static NewsPanel NewsPanel(Transform parent, Transform guiRoot)
		{
			GameObject go = Kit.Obj("NewsPanel", parent, new Vector3(1, 0.8f, 0));
			NewsPanel np = go.AddComponent<NewsPanel>();
			np.on_mesh = Kit.Obj("NewsOn", go.transform);
			np.off_mesh = Kit.Obj("NewsOff", go.transform);
			np.blinkTime = 0.5f;
			np.autoDisplayNewNews = false;

			GameObject nc = Kit.Obj("NewsController");
			NewsController news = nc.AddComponent<NewsController>();
			news.serverURL_form = NewsUrl + "/form";
			news.serverURL_msg = NewsUrl + "/message";
			news.default_news = new WebNews { version = 1, message_txt = "Welcome to the RC flight sim!", button_txt = "", button_url = "", hasButton = false };
			news.actual_news = new WebNews();
			news.latest_news = new WebNews();

			GameObject win = Kit.Obj("NewsWindow", guiRoot, new Vector3(0, 0, -0.5f));
			NewsWindowController nw = win.AddComponent<NewsWindowController>();
			nw.content_length = 40;
			nw.message_disp = Kit.Text("Message", win.transform, new Vector3(0, 0.3f, 0), "");
			nw.main_butt = Kit.Obj("NewsButton", win.transform, new Vector3(0, -0.4f, 0));
			nw.main_butt_disp = Kit.Text("NewsButtonText", nw.main_butt.transform);
			win.SetActiveRecursively(false);
			np.newsWindow = nw;
			return np;
		}

		static ImportantInfoWindow ImportantInfo(Transform parent)
		{
			GameObject go = Kit.Obj("ImportantInfo", parent, new Vector3(0, 0, -0.6f));
			ImportantInfoWindow w = go.AddComponent<ImportantInfoWindow>();
			w.content_length = 40;
			w.message_disp = Kit.Text("Message", go.transform);
			go.SetActiveRecursively(false);
			return w;
		}

		public static BlackPanel BlackPanel(Transform parent, string name)
		{
			GameObject go = Kit.Obj(name, parent, new Vector3(0, 0, -1));
			BlackPanel bp = go.AddComponent<BlackPanel>();
			bp.title = Kit.Text("Title", go.transform, new Vector3(0, 0.5f, 0), "");
			bp.title2 = Kit.Text("Title2", go.transform, new Vector3(0, 0.3f, 0), "");
			bp.content = Kit.Text("Content", go.transform, new Vector3(0, 0, 0), "");
			foreach (TextMesh t in new TextMesh[] { bp.title, bp.title2, bp.content }) { t.anchor = TextAnchor.UpperCenter; Kit.Mesh(t.gameObject, new Vector3(1, 0.1f, 0)); }
			bp.title_length = 30;
			bp.title2_length = 30;
			bp.line_length = 40;
			bp.lines = 6;
			return bp;
		}

		static GameObject PersistancePrefab()
		{
			return EngineHost.Prefab("PersistanceController", root =>
			{
				PersistanceController p = root.AddComponent<PersistanceController>();
				p.game_sceneName = Catalog.ScenarioScene;
			});
		}

		public static GameObject MultiplayerPrefab()
		{
			return EngineHost.Prefab("MultiplayerNetworkController", root =>
			{
				MultiplayerNetworkController mc = root.AddComponent<MultiplayerNetworkController>();
				mc.use_local_bluetooth = true;
				mc.send_rate = 0.1f;
				mc.max_wait_time = 10;
				mc.voice_channel = "main";
				mc.gameGui = new MultiplayerInGameGui { gui_prefab = TwoPlayer.GuiPrefab(), gui_obj_pos = new Vector3(0, 0, 5) };
				mc.specialMessages = new string[0];
				mc.reliableMessages = new string[] { "PlayerSetupData", "GameMode", "RemotePlayerReady1", "AudioChatReply", "GameReady", "HitSimple",
					"DestroyPart", "DestroyPlane", "RespawnRemote", "SimpleShot", "ReportKill", "SmokeDamage", "PlaneRepaired", "ReportDeath",
					"DiceDecisionFromPlayer", "FinalPlayerOrder", "Connected", "AskConnectedStatus", "PlayerListSettedUp", "InvitationAccepted",
					"MatchData", "InvitationGameReady" };
				// the names an invitation shows: the scenario, the game modes (and their two-player versions), the vehicles
				List<ResourceNameInfo> names = new List<ResourceNameInfo> { new ResourceNameInfo { res_name = Catalog.ScenarioScene, display_name = "Airfield" } };
				foreach (ModeEntry e in Catalog.Modes)
					names.Add(new ResourceNameInfo { res_name = e.multiplayer ?? e.resource, display_name = e.title });
				foreach (VehicleEntry v in Catalog.Vehicles)
					names.Add(new ResourceNameInfo { res_name = v.resource, display_name = v.title });
				mc.resource_name_info = names.ToArray();
			});
		}
	}
}
