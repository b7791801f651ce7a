/*
 * Runs the start-up and restart flow of a gameplay scene. The Start coroutine calls FirstSetup,
 * which finds scene controllers, gets or creates the persistence object, reads saved device and
 * game mode values, starts vehicle spawning and instantiates the game mode resource. It then calls
 * MainSetup and waits while gameStart_hold stays true. Vehicle spawning loads a prefab named by
 * the persistence object, possibly swapped for one the chosen track allows, and waits for
 * vehicle_ready before placing it. FastRestart rebuilds the vehicle and broadcasts "FastRestart".
 * AchievementCollider credits achievements once per saved flag.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class PlayerInfo
{
	public float life;

	public float maxLife;

	public float life_normalized;

	public float battery;

	public float max_batt;

	public float battery_normalized;

	/// <summary>
	/// Divides current by maximum, e.g. life 30 and maxLife 120 give 0.25; a zero maximum gives
	/// Infinity or NaN, since float division does not throw.
	/// </summary>
	public virtual  void MyNormalize()
	{
		life_normalized = life/maxLife;
		battery_normalized = battery/max_batt;
	}
}

[Serializable]
public class SignalInfo
{
	/// <summary>
	/// When true, VehicleSetup copies radio_range onto the plane controller.
	/// </summary>
	public bool hasBasicRoundRange;

	/// <summary>
	/// Truncated toward zero when copied, so 152.7 becomes 152.
	/// </summary>
	public float radio_range;
}

[Serializable]
public class SceneController_game : MonoBehaviour
{
	/// <summary>
	/// Read from PlayerPrefs under device_save_name and passed to input, GUI and info panel
	/// resolution setup.
	/// </summary>
	public int actual_device_res;

	public string device_save_name;

	/// <summary>
	/// Read under device_save_name plus "_real_"; drives quality overrides, LOD setup and camera
	/// view distance.
	/// </summary>
	public int actual_device_real;

	public SpecialDeviceSetting[] special_device_settings;

	public SignalInfo radioInfo;

	public Transform[] takeOff_pos;

	public Transform[] takeOff_pos_water;

	public GameObject fingerManager;

	public bool debug;

	public int debug_game_mode;

	public GameObject debug_persis;

	public GameObject[] planes;

	public GameObject[] helis;

	public GameObject[] cars;

	public bool overrideEngineVol;

	public float engineVol;

	public AudioClip menuMusic;

	public PlaneController planeScript;

	public HeliController heliScript;

	public HeliController2 heliScript2;

	public CarController carScript;

	public GameObject gameMode_prefab;

	public GameObject gameMode_obj;

	public GameModeController gameModeController;

	public PlayerInfo playerInfo;

	/// <summary>
	/// Taken from the HeliController2 on the spawned vehicle; 0 and 1 select placement branches,
	/// and SetupGameMode reads descriptions at v_type - 1, so type 1 reads the first entry.
	/// </summary>
	public int v_type;

	public int v_chosen;

	public GameObject v_instantiated;

	public bool combat_mode;

	public Transform actual_radio_holder;

	public float radio_signal;

	public float radio_signal_modifier;

	public AirstripManager airstripManager;

	public LodController lodController;

	public GameAreaController areaController;

	public InputController inputController;

	public ResolutionController resController;

	public MainAudioController mainAudio;

	public MusicController musicController;

	public TipsController tipController;

	public SettingsController settingsController;

	public FansHandler fansHandler;

	public int start_status;

	public GameObject musicController_prefab;

	public GameObject water_plane;

	public Collider playerTrigger;

	public MeshFilter body_mesh;

	public Stuff_holder stuffHolder;

	public Transform smoothedTarget;

	public Transform arrowHolder;

	public Collider mainCamera_coll;

	public GameObject main_camera;

	public MainCameraController cameraController;

	public int actual_floor;

	public int actual_area;

	public Transform actual_fixed_cam_holder;

	public GameArea[] areas;

	public bool start0;

	public bool start1;

	public bool start2;

	public MainGui main_gui;

	public GuiController guiController;

	public Gui_Audio_Controller gui_audio;

	public SettingsVehicleController gui_setting_vehicle;

	public TextHandler textHandler;

	public int score;

	public bool gameStart_hold;

	/// <summary>
	/// Persisted under the key "time_counter" and increased by one on each MainSetup.
	/// </summary>
	private int time_counter;

	public AchievementManager achievementManager;

	public SubmitLocalScore scoreSubmit;

	public PersistanceController persis;

	public GameObject persis_obj;

	public bool disableVehicleOpts;

	public MultiplayerNetworkController multiplayerController;

	public bool multiplayerOn;

	public int drone_flightMode;

	/// <summary>
	/// Shared loop counter used by HandleSpecialDeviceSettings and CheckVehicleForTrack.
	/// </summary>
	private int i;

	private GameObject musicController_prefab_obj;

	private GameObject tmp_obj;

	public GameObject actual_gameMode_root;

	public int chosen_game_mode;

	public bool fast_restart;

	public bool fastRestart_yield;

	private GameObject res_gameMode_prefab;

	private GameObject res_vehicle_prefab;

	/// <summary>
	/// Cleared before each spawn; VehicleSetup and FastRestart both poll it every frame until it
	/// turns true.
	/// </summary>
	public bool vehicle_ready;

	public bool water_start_selected;

	private int chosen_track;

	/// <summary>
	/// Airstrip index used for water starts by SetStartPosition.
	/// </summary>
	public int waterAirstrip;

	private bool check_v;

	public Transform actual_start_pos;

	private int secs;

	private int prev_sec;

	private int prev_area;

	/// <summary>
	/// Defaults: floor 1 and water airstrip index 2.
	/// </summary>
	public SceneController_game()
	{
		actual_floor = 1;
		waterAirstrip = 2;
	}
	
	/// <summary>
	/// Drops references to other scene components when this object is destroyed.
	/// </summary>
	public virtual  void OnDestroy()
	{
		multiplayerController = null;
		main_gui = null;
		guiController = null;
		gui_audio = null;
		scoreSubmit = null;
		lodController = null;
		musicController = null;
		stuffHolder = null;
	}

	/// <summary>
	/// FirstSetup must run before MainSetup, because MainSetup uses chosen_game_mode and device
	/// values that FirstSetup reads. The 0.2 second waits give the spawned objects frames to
	/// initialise before settings and unpausing.
	/// </summary>
	public virtual IEnumerator Start()
	{
		AndroidGoogleAnalytics.instance.SendView("Game Screen");
		FirstSetup();
		MainSetup();
		yield return new WaitForSeconds(0.2f);
		start0 = true;
		settingsController.Setup();
		yield return new WaitForSeconds(0.2f);
		// Polls once per frame; MainSetup sets this flag, so the game stays held until it is
		// cleared.
		while (gameStart_hold)
		{
			yield return null;
		}
		Debug.Log("SceneController_game   Start   after while for gameStart_hold");
		UnPauseGame();
		// Frees assets and memory left over from loading before play continues.
		Resources.UnloadUnusedAssets();
		GC.Collect();
		if (tipController)
		{
			tipController.Setup(main_gui);
			Debug.Log("SceneController_game   Start   just before tipController yelding");
			// start1 is only set after the tips coroutine completes, or at once when there is no
			// tip controller.
			yield return StartCoroutine_Auto(tipController.CheckTips());
		}
		start1 = true;
	}

	/// <summary>
	/// Every entry is checked without breaking, so with duplicate dev_id values the last match sets
	/// the quality level; a null array changes nothing.
	/// </summary>
	public virtual  void HandleSpecialDeviceSettings(int dev)
	{
		if (special_device_settings == null)
		{
			return;
		}
		for (i = 0; i < special_device_settings.Length; i += 1)
		{
			if (special_device_settings[i].dev_id == dev)
			{
				QualitySettings.currentLevel = special_device_settings[i].graphics_quality;
				Debug.Log(" >>>>>>>>>>>>> HandleSpecialDeviceSettings(dev : int) " + special_device_settings[i].graphics_quality);
			}
		}
	}

	public virtual  void FirstSetup()
	{
		// Searches the scene only when no reference was assigned beforehand.
		if (!airstripManager)
		{
			airstripManager = (AirstripManager)UnityEngine.Object.FindObjectOfType(typeof(AirstripManager));
		}
		guiController = (GuiController)UnityEngine.Object.FindObjectOfType(typeof(GuiController));
		main_gui = (MainGui)UnityEngine.Object.FindObjectOfType(typeof(MainGui));
		gui_audio = (Gui_Audio_Controller)UnityEngine.Object.FindObjectOfType(typeof(Gui_Audio_Controller));
		gui_setting_vehicle = (SettingsVehicleController)UnityEngine.Object.FindObjectOfType(typeof(SettingsVehicleController));
		// Start later calls Setup on this controller.
		settingsController = guiController.settings_gui;
		if (!achievementManager)
		{
			achievementManager = (AchievementManager)UnityEngine.Object.FindObjectOfType(typeof(AchievementManager));
		}
		achievementManager.StartSetup();
		if (Debug.isDebugBuild)
		{
			Debug.Log("SceneController    FirstSetup()    --- start -----");
		}
		// Uses an existing persistence object if any; otherwise spawns debug_persis and takes its
		// component.
		if ((PersistanceController)UnityEngine.Object.FindObjectOfType(typeof(PersistanceController)))
		{
			persis = (PersistanceController)UnityEngine.Object.FindObjectOfType(typeof(PersistanceController));
		}
		else
		{
			tmp_obj = (GameObject)UnityEngine.Object.Instantiate(debug_persis);
			persis = (PersistanceController)tmp_obj.GetComponent(typeof(PersistanceController));
		}
		musicController = (MusicController)UnityEngine.Object.FindObjectOfType(typeof(MusicController));
		if (!musicController)
		{
			musicController_prefab_obj = (GameObject)UnityEngine.Object.Instantiate(musicController_prefab);
			musicController = (MusicController)musicController_prefab_obj.GetComponent(typeof(MusicController));
		}
		// With no save name, the device values keep their assigned values; a missing PlayerPrefs
		// key reads as 0.
		if (!string.IsNullOrEmpty(device_save_name))
		{
			actual_device_res = PlayerPrefs.GetInt(device_save_name);
			actual_device_real = PlayerPrefs.GetInt(device_save_name + "_real_");
			HandleSpecialDeviceSettings(actual_device_real);
		}
		Time.timeScale = 1;
		if (lodController && lodController.active)
		{
			StartCoroutine_Auto(lodController.Setup(actual_device_real));
		}
		if (cameraController)
		{
			cameraController.SetupCameraViewDist(actual_device_real);
		}
		chosen_game_mode = PlayerPrefs.GetInt(persis.gameMode_saveName);
		AudioListener.volume = 1;
		StartCoroutine_Auto(inputController.SetupSticks());
		inputController.enabled = false;
		// Debug mode writes the debug game mode back into PlayerPrefs, so it also applies on later
		// runs.
		if (debug)
		{
			PlayerPrefs.SetInt(persis.gameMode_saveName, debug_game_mode);
			chosen_game_mode = debug_game_mode;
		}
		// StartCoroutine runs VehicleSetup up to its first yield, so the vehicle is instantiated
		// before GameModeLoad; in debug mode neither happens.
		if (!debug)
		{
			StartCoroutine_Auto(VehicleSetup());
			GameModeLoad();
		}
		if (Debug.isDebugBuild)
		{
			Debug.Log("SceneController    FirstSetup()    --- end -----");
		}
	}

	/// <summary>
	/// The game mode prefab must be instantiated before SetupGameMode, which reads
	/// gameModeController; SetupGameMode then sets combat_mode, which decides the combat GUI below.
	/// </summary>
	public virtual  void MainSetup()
	{
		if (Debug.isDebugBuild)
		{
			Debug.Log("SceneController    MainSetup()    --- start -----");
		}
		time_counter = PlayerPrefs.GetInt("time_counter");
		time_counter += 1;
		PlayerPrefs.SetInt("time_counter", time_counter);
		gameStart_hold = true;
		gameMode_obj = (GameObject)UnityEngine.Object.Instantiate(gameMode_prefab);
		gameModeController = (GameModeController)gameMode_obj.GetComponent(typeof(GameModeController));
		StartCoroutine_Auto(inputController.SetupResolution(actual_device_res));
		guiController.SetupRes(actual_device_res);
		SetupGameMode(chosen_game_mode);
		if (combat_mode)
		{
			SetCombatMode();
		}
	}

	/// <summary>
	/// fastRestart_yield stays true from start until the broadcasts are done.
	/// </summary>
	public virtual IEnumerator FastRestart()
	{
		fastRestart_yield = true;
		Debug.Log("FastRestart() SceneController ---- step 1");
		if (v_instantiated)
		{
			// DestroyImmediate removes the old vehicle at once, before the new one is spawned in
			// the same frame.
			UnityEngine.Object.DestroyImmediate(v_instantiated);
		}
		// Only raises a slowed or paused time scale, e.g. 0 becomes 1; values above 1 are kept.
		if (!(Time.timeScale >= 1))
		{
			Time.timeScale = 1;
		}
		Resources.UnloadUnusedAssets();
		vehicle_ready = false;
		Debug.Log("FastRestart() SceneController ---- step 1.4");
		inputController.ResetAllInput();
		StartCoroutine_Auto(VehicleSetup());
		while (!vehicle_ready)
		{
			yield return null;
		}
		Debug.Log("FastRestart() SceneController ---- step 1.8");
		// Camera setup waits until the new vehicle is ready.
		cameraController.Setup();
		Debug.Log("FastRestart() SceneController ---- step 2");
		guiController.gameObject.BroadcastMessage("FastRestart", SendMessageOptions.DontRequireReceiver);
		if (gui_setting_vehicle)
		{
			gui_setting_vehicle.FastRestart();
		}
		main_gui.gameObject.BroadcastMessage("FastRestart", SendMessageOptions.DontRequireReceiver);
		actual_gameMode_root.SendMessage("FastRestart", SendMessageOptions.DontRequireReceiver);
		fastRestart_yield = false;
		// The loading panel is hidden only after every restart message was sent.
		main_gui.loadingPanel.gameObject.SetActiveRecursively(false);
		Debug.Log("FastRestart() SceneController --- THE END");
	}

	public virtual  void GameModeLoad()
	{
		// The resource path is "GameModes/" plus the name stored on the persistence object.
		res_gameMode_prefab = (GameObject)Resources.Load("GameModes/" + persis.gameMode_resource);
		actual_gameMode_root = (GameObject)UnityEngine.Object.Instantiate(res_gameMode_prefab);
	}

	public virtual IEnumerator VehicleSetup()
	{
		if (Debug.isDebugBuild)
		{
			Debug.Log("SceneController    VehicleSetup()    --- start -----");
		}
		// Without a track save name, chosen_track keeps its previous value, initially 0.
		if (!string.IsNullOrEmpty(persis.track_saveName))
		{
			chosen_track = PlayerPrefs.GetInt(persis.track_saveName);
		}
		if (persis.tracks_vehicles != null && persis.tracks_vehicles.Length > 0)
		{
			CheckVehicleForTrack();
		}
		res_vehicle_prefab = (GameObject)Resources.Load("Vehicles/" + persis.vehicle_resource);
		vehicle_ready = false;
		// Spawns at the first start position of airstrip 0 before final placement.
		Transform start_pos = airstripManager.GetStartPosition(0, 0);
		v_instantiated = (GameObject)UnityEngine.Object.Instantiate(res_vehicle_prefab, start_pos.position, start_pos.rotation);
		// If no HeliController2 is found, v_type keeps its previous value.
		HeliController2 heli = (HeliController2)v_instantiated.GetComponentInChildren(typeof(HeliController2));
		if (heli)
		{
			v_type = heli.this_vehicle_type;
		}
		while (!vehicle_ready)
		{
			yield return null;
		}
		// && binds tighter than ||, so a water-only plane always starts on water, and a
		// water-capable plane starts there only when water_start_selected is set.
		if (v_type == 0)
		{
			if (planeScript.waterOnly || planeScript.canLandOnWater && water_start_selected)
			{
				planeScript.gameObject.transform.position = takeOff_pos_water[0].position;
			}
			else
			{
				planeScript.gameObject.transform.position = takeOff_pos[0].position;
			}
		}
		if (v_type == 1)
		{
			if (planeScript.waterOnly || planeScript.canLandOnWater && water_start_selected)
			{
				Debug.Log("SceneController_game Asking for water airstrip");
				airstripManager.SetStartPosition(waterAirstrip, 0, planeScript.gameObject, true);
			}
			else
			{
				airstripManager.SetStartPosition(0, 0, planeScript.gameObject, true);
			}
			if (radioInfo != null && radioInfo.hasBasicRoundRange)
			{
				// Applied only to type 1, after it is placed on its airstrip.
				planeScript.radio_range = (int)radioInfo.radio_range;
			}
			// Reapplies the stored drone flight mode to the new vehicle.
			Drone_SetFlightMode(drone_flightMode);
		}
		if (guiController.hasMap)
		{
			// The map follows the plane if one is set, otherwise heliScript2.
			guiController.mapController.Setup(planeScript ? planeScript.gameObject.transform : heliScript2.gameObject.transform);
		}
		if (Debug.isDebugBuild)
		{
			Debug.Log("SceneController    VehicleSetup()    --- end -----");
		}
	}

	/// <summary>
	/// Adjusts persis.vehicle_resource for the chosen track. Without a pro choice and with a
	/// non-empty easy list, an unlisted vehicle becomes the first easy one, e.g. list a, b with
	/// current c gives a. Without a pro choice and with no easy list, the first pro vehicle is used
	/// regardless. With a pro choice, an unlisted vehicle becomes the first pro one. An empty pro
	/// list leaves it unchanged.
	/// </summary>
	public virtual  void CheckVehicleForTrack()
	{
		// Reset so a match from an earlier call does not carry over.
		check_v = false;
		if (!persis.pro_vehicle_chosen && persis.tracks_vehicles[chosen_track].easy_vehicles != null && persis.tracks_vehicles[chosen_track].easy_vehicles.Length > 0)
		{
			for (i = 0; i < persis.tracks_vehicles[chosen_track].easy_vehicles.Length; i += 1)
			{
				if (persis.vehicle_resource == persis.tracks_vehicles[chosen_track].easy_vehicles[i])
				{
					check_v = true;
				}
			}
			if (!check_v)
			{
				persis.vehicle_resource = persis.tracks_vehicles[chosen_track].easy_vehicles[0];
			}
		}
		else
		{
			if (!persis.pro_vehicle_chosen && persis.tracks_vehicles[chosen_track].pro_vehicles != null && persis.tracks_vehicles[chosen_track].pro_vehicles.Length > 0)
			{
				persis.vehicle_resource = persis.tracks_vehicles[chosen_track].pro_vehicles[0];
			}
			else
			{
				if (persis.tracks_vehicles[chosen_track].pro_vehicles != null && persis.tracks_vehicles[chosen_track].pro_vehicles.Length > 0)
				{
					for (i = 0; i < persis.tracks_vehicles[chosen_track].pro_vehicles.Length; i += 1)
					{
						if (persis.vehicle_resource == persis.tracks_vehicles[chosen_track].pro_vehicles[i])
						{
							check_v = true;
						}
					}
					if (!check_v)
					{
						persis.vehicle_resource = persis.tracks_vehicles[chosen_track].pro_vehicles[0];
					}
				}
			}
		}
	}

	public virtual  void SetCombatMode()
	{
		main_gui.SetupCombatGui();
	}

	/// <summary>
	/// mode_ indexes gameModes; a score_bar above zero shows the score panel, otherwise it is
	/// turned off. The black panel gets the track name only when one is stored.
	/// </summary>
	public virtual  void SetupGameMode(int mode_)
	{
		if (Debug.isDebugBuild)
		{
			Debug.Log("SceneController    SetupGameMode(mode_ : int)     --- start-----  +   mode_ : " + mode_);
		}
		combat_mode = gameModeController.gameModes[mode_].combat_mode;
		main_gui.SetupInfoPanel(actual_device_res, gameModeController.gameModes[mode_].info_panel_type);
		if (gameModeController.gameModes[mode_].score_bar > 0)
		{
			main_gui.SetupScorePanel();
		}
		else
		{
			main_gui.ScorePanelOff();
		}
		if (!string.IsNullOrEmpty(persis.actual_trackName) && persis.actual_trackName.Length > 0)
		{
			main_gui.blackPanelController.UpdatePanel(gameModeController.gameModes[mode_].game_mode_name, persis.actual_trackName, gameModeController.gameModes[mode_].descritpion[v_type - 1]);
		}
		else
		{
			main_gui.blackPanelController.UpdatePanel(gameModeController.gameModes[mode_].game_mode_name, gameModeController.gameModes[mode_].descritpion[v_type - 1]);
		}
		if (Debug.isDebugBuild)
		{
			Debug.Log("SceneController    SetupGameMode(mode_ : int)     --- END----");
		}
	}

	public virtual  void SetCameraInfo(int chosen_setup)
	{
	}

	/// <summary>
	/// Moves the vehicle to the start position; rotation is left unchanged.
	/// </summary>
	public virtual  void SetupVehicleStartPos(Transform start_pos)
	{
		actual_start_pos = start_pos;
		v_instantiated.transform.position = actual_start_pos.position;
	}

	/// <summary>
	/// For s = 3, each second beeps and shows 2, then 1, then 0, then input is enabled and the
	/// start sound plays; s of 0 or less starts at once.
	/// </summary>
	public virtual IEnumerator StartCountdown(int s)
	{
		inputController.ResetAllInput();
		if (Debug.isDebugBuild)
		{
			Debug.Log("SceneController_game.js    ----- StartCountdown() ------- start ! ");
		}
		secs = s;
		while (secs > 0)
		{
			yield return new WaitForSeconds(1);
			mainAudio.PlayAudio(stuffHolder.beep_countdown);
			secs -= 1;
			main_gui.OnScreenMessageDisplay(secs.ToString(), 0, true);
		}
		inputController.enabled = true;
		mainAudio.PlayAudio(stuffHolder.start_sound);
		start2 = true;
		if (Debug.isDebugBuild)
		{
			Debug.Log("SceneController_game.js    ----- StartCountdown() ------- STARTED ! ");
		}
	}

	public virtual  void SetTarget(Transform target, Transform insideTarget)
	{
		cameraController.SetTarget(target, insideTarget);
	}

	/// <summary>
	/// Keeps the previous area, then stores the new area, radio signal modifier and fixed camera
	/// holder, and passes the holder to the camera.
	/// </summary>
	public virtual  void Area(int area_n, float signal_mod, Transform fixed_cam_holder)
	{
		prev_area = actual_area;
		radio_signal_modifier = signal_mod;
		actual_area = area_n;
		actual_fixed_cam_holder = fixed_cam_holder;
		cameraController.ChangeFixedHolder(fixed_cam_holder);
		if (Debug.isDebugBuild)
		{
			Debug.Log("[SCENE CONTROLLER] player entered area : " + actual_area);
		}
	}

	public virtual  void Crash()
	{
		cameraController.Crashed();
	}

	public virtual  void PauseGame()
	{
		v_instantiated.BroadcastMessage("PauseGame", SendMessageOptions.DontRequireReceiver);
	}

	public virtual  void UnPauseGame()
	{
		v_instantiated.BroadcastMessage("UnPauseGame", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// player_id is not used; all points go to the one score total.
	/// </summary>
	public virtual  void AddScore(int score_, int player_id)
	{
		score += score_;
		Debug.Log("Score : " + score);
	}

	/// <summary>
	/// Records the floor number and caps the camera's follow height at h.
	/// </summary>
	public virtual  void FloorSetup(float h, int f)
	{
		actual_floor = f;
		cameraController.followScript.max_height = h;
	}

	/// <summary>
	/// The requested mode is replaced by whatever the plane controller returns, so drone_flightMode
	/// holds the mode actually applied.
	/// </summary>
	public virtual  void Drone_SetFlightMode(int md)
	{
		drone_flightMode = md;
		if (planeScript != null)
		{
			drone_flightMode = planeScript.DroneSetMode(drone_flightMode);
		}
	}

	public virtual  void Drone_ToggleGoHome()
	{
		if (planeScript != null)
		{
			planeScript.DroneToggleGoHome();
		}
	}

	public virtual  void Main()
	{
	}
}

[Serializable]
public class AchievementCollider : MonoBehaviour
{
	public bool isMultiple_collider;

	public int[] general_ach_id;

	public string save_name;

	public AchievementManager achievementManager;

	public bool triggered;

	private int i;

	/// <summary>
	/// The save key comes from the object name, so objects with the same name share one flag;
	/// reset_general clears it before it is read.
	/// </summary>
	public virtual  void Start()
	{
		save_name = gameObject.name + "_ach";
		if (achievementManager.reset_general)
		{
			PlayerPrefs.SetInt(save_name, 0);
		}
		if (PlayerPrefs.GetInt(save_name) > 0)
		{
			triggered = true;
		}
	}

	/// <summary>
	/// Each listed id indexes general_achievements and gets one AddPerc call; the saved flag stops
	/// it firing again, including after a reload.
	/// </summary>
	public virtual  void OnTriggerEnter()
	{
		if (!triggered)
		{
			for (i = 0; i < general_ach_id.Length; i += 1)
			{
				achievementManager.general_achievements[general_ach_id[i]].AddPerc();
			}
			PlayerPrefs.SetInt(save_name, 1);
			triggered = true;
		}
	}

	public virtual  void Main()
	{
	}
}
