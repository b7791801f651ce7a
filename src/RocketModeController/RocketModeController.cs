/*
 * Runs a rocket-launch game mode. Start looks up scene objects and sets up music, then waits for
 * the scene controller's start flags. It then moves input to a dedicated launch camera, spawns the
 * rocket, hooks it to the plane and starts a countdown. Ignition fires the launch platform, and
 * landings only count after that. A landing or a crash ends the round through TrackCompleted or
 * Crash, both guarded by finish_status so that only the first outcome fills the end window.
 * NormalGUI hands input and the camera back to the regular game GUI.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class RocketModeController : MonoBehaviour {
	
	public bool debug = false;
	public int debug_track = 0; 
	public int actual_score;
	public bool hasMenuMusic;
	public int music_id;
	public int chosen_track;
	
	public GameObject rocketPrefab;
	public Transform rocketHolder;
	public AudioClip[] audioFiles;
	public Transform mainCameraStartPos;
	
	public SceneController_game sceneController;
	
	public GameObject crate_prefab;
	public GameObject crate_disp_prefab;
	public GameObject drop_zone_prefab;
	public GameObject empty_obj;
	
	public float time_left;
	
	public string gameOver_txt;
	public string victory_txt;
	public string button_text_victory;
	public string button_text_defeat;
	
	public AirstripManager airstripsController;
	public GameEndWindow gameEnd_window;
	public InGameInfoWindow infoWindow;
	private bool info_check = false;
	private int i;
	
	public string[] backgroundMusic;
	
	public MusicController musicController;
	
	
	private bool launched = false;
	public PlaneController actualPlaneController;
	public RocketController rocketsController;
	public RocketPlatform rocketPlatform;
	public int track_start_airstrip;
	public int track_start_pos;
	public int targetAirstrip;
	public GameObject launchGUI;
	public GameObject launchButton;
	public GameObject launchGUI_black;
	public Camera launchGUI_camera;
	private GameObject fingerManager;
	
	private int actual_info;
	
	
	public void SetupMusic(){
		musicController = (MusicController)FindObjectOfType(typeof(MusicController));
		musicController.SetupTrackList(backgroundMusic);
		musicController.in_game_menu_music = 0;
	}
	

	/// <summary>
	/// Setup and SetupMusic run before any waiting, so scene references exist early. The GUI and
	/// rocket are only built once the scene controller raises start0 and then start1, and the
	/// coroutine afterwards waits for start2.
	/// </summary>
	public IEnumerator Start(){
		Setup();
		SetupMusic();
		
		while(!sceneController.start0)	yield return null;
		while(!sceneController.start1)	yield return null;
		
		SetupGUI();
		RocketSetup();
		
		musicController.StartMusic(0);
		StartCoroutine(sceneController.StartCountdown(4));
		
		while(!sceneController.start2)	yield return null;
		
	}

	public void Setup(){
		sceneController = GameObject.Find("SceneController").GetComponent<SceneController_game>();
		gameEnd_window = GameObject.Find("gameEnd_window").GetComponent<GameEndWindow>();
		// The end window stays hidden until TrackCompleted or Crash fills it.
		gameEnd_window.gameObject.SetActiveRecursively(false);
		airstripsController = sceneController.airstripManager;
		airstripsController.gameModeObj = this.gameObject;
		infoWindow = sceneController.main_gui.inGameInfo;
		// music_id must index into audioFiles whenever hasMenuMusic is set.
		if (hasMenuMusic)	sceneController.menuMusic = audioFiles[music_id];
	}
	
	public void SetupGUI(){
		sceneController.guiController.camera.enabled = false;
		launchGUI_camera.enabled = true;
		// used to change the InputManager used by the guiController
		fingerManager = GameObject.Find("FingerManager");
		// The FingerManager object must have a receiver for MyChangeCamera, and NormalGUI later
		// sends it the GUI camera instead.
		fingerManager.SendMessage("MyChangeCamera",launchGUI_camera);
		if (mainCameraStartPos)	sceneController.cameraController.gameObject.transform.position = mainCameraStartPos.position;
		// These camera distances stay in force until NormalGUI calls RestoreDist.
		sceneController.cameraController.fixedScript.SetDist(5,200);
		sceneController.cameraController.FixedCamera();
	}
	
	public void NormalGUI(){
		sceneController.guiController.camera.enabled = true;
		fingerManager.SendMessage("MyChangeCamera",sceneController.guiController.camera);
		launchGUI.SetActiveRecursively(false);
		if (sceneController.guiController.hasMap){
			// The map points at the first start position of the target airstrip.
			sceneController.guiController.mapController.SetTarget(sceneController.airstripManager.airstrips[targetAirstrip].start_pos[0].transform);
		}
		sceneController.cameraController.FollowCamera();
		sceneController.cameraController.fixedScript.RestoreDist();
	}
	
	public void RocketSetup(){
		// The plane is placed at the chosen airstrip and start position before the rocket is
		// instantiated, handed to the platform and hooked to the plane.
		sceneController.airstripManager.SetStartPosition(track_start_airstrip,track_start_pos,sceneController.planeScript.gameObject,true);
		sceneController.airstripManager.gameModeObj = this.gameObject;
		rocketsController = ((GameObject)Instantiate(rocketPrefab)).GetComponent<RocketController>();
		rocketPlatform = (RocketPlatform)FindObjectOfType(typeof(RocketPlatform));
		rocketPlatform.Setup(rocketsController);
		rocketsController.HookPlane((PlaneController)FindObjectOfType(typeof(PlaneController)));
	}
	
	public void TrackDescription(int id){
		info_check = true;
		infoWindow.gameObject.SetActiveRecursively(true);
		infoWindow.ClearPanel();
		
		actual_info = id;
	
	}
	
	public void NextInfo(){
		actual_info += 1;
	}
	
	/// <summary>
	/// The airstrip id is ignored, and a landing before launched is set does nothing.
	/// </summary>
	public void Landed(int id){
		if(launched){	ShuttleLanded();	}	
	}
	
	public IEnumerator Ignition(){
		Debug.Log("Ignition!!!");
		StartCoroutine(rocketPlatform.Ignition());
		// launched only turns true one second after the platform ignition starts, so a landing
		// reported within that second is not treated as a shuttle landing.
		yield return new WaitForSeconds(1);
		launchButton.SetActiveRecursively(false);
		launched = true;
	}
	
	public int finish_status;
	private int actual_board;
	
	public void ShuttleLanded(){
		Debug.Log("RocketModeController  ShuttleLanded");
		sceneController.main_gui.OnScreenMessageDisplay("Successful Landing ! ", 0, true);
		// audioFiles needs at least three entries for this index.
		sceneController.mainAudio.PlayAudio(audioFiles[2]);
		StartCoroutine(TrackCompleted());
	}
	
	public void SaveLevel(){
		// Stores the next track as unlocked, so finishing track 3 saves 4.
		PlayerPrefs.SetInt(sceneController.persis.actual_levelUnlock_saveName,chosen_track+1);
	}
	
	public bool crashed = false;
	
	public IEnumerator TrackCompleted(){
		// finish_status goes from 0 to 1 on the first outcome, so a later landing or crash cannot
		// replace the end panel.
		if (finish_status == 0){
			finish_status +=1;
			SaveLevel();
			yield return new WaitForSeconds(0.3f);
			sceneController.mainAudio.PlayAudio(audioFiles[0]);
			sceneController.main_gui.OnScreenMessageDisplay("Success !!!", 0, true);
			yield return new WaitForSeconds(2);
			// The game is paused about 2.3 seconds after the landing, once the success message has
			// shown.
			sceneController.guiController.PauseGame();
			gameEnd_window.UpdatePanel(victory_txt,"");
			gameEnd_window.SetupButtons(0);
		}
	
	}
	
	public IEnumerator Crash(){
		// Crash shares the same guard and sets crashed. It fills the end window held by main_gui
		// rather than the gameEnd_window field, then pauses 0.1 seconds after the panel is set.
		if (finish_status == 0){
			finish_status +=1;
			crashed = true;
			yield return new WaitForSeconds(4);
			sceneController.main_gui.gameEnd_window.UpdatePanel("You crashed your plane.... better luck next time :) ","");
			sceneController.main_gui.gameEnd_window.SetupButtons(0);
			yield return new WaitForSeconds(0.1f);
			sceneController.guiController.PauseGame();
		}
	}

	public void Next () {
	}

}
