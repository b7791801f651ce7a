// Stand-in for the loader scenes: scene 0 "NeutralScene0" (the first scene the player loads) and
// scene 3 "NeutralScene1" (loaded between the menu and a game): NeutralScene0 with the
// ResolutionController, AASetup and MemoryCleaner on one object, the splash screen with a material
// for each resolution set-up, and the music prefab it keeps. Scene 0 also holds the PlayerPrefsWiper,
// the MessageTest that posts the device's details to the message server, and the
// MultiplayerNetworkController under the name the peers' messages are sent to, kept across scenes.
using System;
using UnityEngine;

namespace Player
{
	public static class LoaderScene
	{
		// set by a test or by the Player's start: where the message server is
		public static string MessageUrl = "http://127.0.0.1:1/message";

		public static void BuildFirst()
		{
			Build();
			PlayerPrefsWiper wiper = Kit.Obj("PlayerPrefsWiper").AddComponent<PlayerPrefsWiper>();
			wiper.saveName = "prefs_wiped_1.1";
			wiper.clearPrefs = true;
			GameObject msg = Kit.Obj("ServerMessage");
			msg.AddComponent<MessageTest>().serverURL = MessageUrl;
			msg.AddComponent<SimpleDontDestroyOnLoad>();
			UnityEngine.Object.Instantiate(MenuScene.MultiplayerPrefab()).name = "MultiplayerNetworkController";
		}

		public static void Build()
		{
			GameObject loader = Kit.Obj("NeutralScene");
			NeutralScene0 ns = loader.AddComponent<NeutralScene0>();
			ResolutionController res = loader.AddComponent<ResolutionController>();
			AASetup aa = loader.AddComponent<AASetup>();
			MemoryCleaner cleaner = loader.AddComponent<MemoryCleaner>();
			res.dev_saveName = "device_settings";
			// device profiles: 0 iPhone 3GS, 1 iPhone 4, 2 iPad 1, 3 iPad 2, 4 iPod touch 4, 5 iPhone 5, 6 wide screens
			string[] names = { "iPhone3GS", "iPhone4", "iPad1", "iPad2", "iPodTouch4", "iPhone5", "Wide" };
			int[] res_setup = { 0, 1, 2, 2, 1, 3, 3 };
			int[] quality = { 1, 2, 2, 3, 1, 3, 3 };
			res.dev_info = new DeviceInfo[names.Length];
			for (int i = 0; i < names.Length; i++)
				res.dev_info[i] = new DeviceInfo { name = names[i], res_setup = res_setup[i], device_id = i, graphics_quality = quality[i], framePerSecond = 30 };
			aa.aa_level = new int[] { 0, 0, 0, 2, 0, 2, 2 };
			ns.resController = res;
			ns.memoryCleaner = cleaner;
			ns.clearMemory = true;
			ns.menuScenes = new string[] { "MainMenu", "MainMenu", "MainMenu", "MainMenu" };
			ns.waitTime = 1;
			// the splash: one screen, a picture for each resolution set-up (res_setup 0-3)
			GameObject splash = Kit.Obj("Splash", null, new Vector3(0, 1, -5));
			Kit.Mesh(splash, new Vector3(4, 3, 0));
			splash.active = false;
			ns.splash_change = true;
			ns.splash_obj = splash;
			string[] splashes = { "splash_iphone", "splash_iphone4", "splash_ipad", "splash_wide" };
			ns.splashScreens = new SplashInfo[splashes.Length];
			for (int i = 0; i < splashes.Length; i++)
			{
				Material m = new Material((Shader)null) { name = splashes[i], mainTexture = new Texture2D(4, 4) { name = splashes[i] } };
				ns.splashScreens[i] = new SplashInfo { material = m, obj_ref = splash };
			}
			ns.musicController_prefab = (GameObject)Resources.Load("Prefabs/MusicController");
			Camera cam = Kit.Cam("Main Camera", null, new Vector3(0, 1, -10), false, -1, 0);
			cam.gameObject.tag = "MainCamera";
		}

		// The music controller, kept across scenes (MusicController.Start: DontDestroyOnLoad).
		public static GameObject MusicPrefab()
		{
			return EngineHost.Prefab("MusicController", root =>
			{
				MusicController mc = root.AddComponent<MusicController>();
				mc.audio_source = root.AddComponent<AudioSource>();
				mc.audio_source.playOnAwake = false;
				mc.volume_save_name = "slider_2";
				mc.music_volume = 1;
				mc.musicOn = true;
				mc.menu_music_tracks = new MusicTrack[] { Track("menu_theme", true) };
				mc.inGame_menu_music = new MusicTrack[] { Track("pause_theme", true), Track("combat_pause_theme", true) };
				mc.game_music_tracks = new MusicTrack[] { Track("flight_1", false), Track("flight_2", false), Track("flight_3", false) };
				mc.default_music_tracks = new string[] { "flight_1", "flight_2", "flight_3" };
				mc.loops = new string[] { "flight_1", "flight_2" };
			});
		}

		static MusicTrack Track(string res, bool loop)
		{
			MusicTrack t = (MusicTrack)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(MusicTrack));
			t.resource_name = res;
			t.will_loop = loop;
			return t;
		}
	}
}
