/*
 * Runs the main menu scene. On start it finds or spawns the shared controllers, replaces the
 * persistence object, and copies the scenario, game mode and vehicle tables from gameSetup into
 * the selection panels. It also plays the intro camera move and may show a news window once per
 * version. Selections pass between methods through PlayerPrefs under each panel's save_name.
 * CheckStuff reads them back to rebuild the game mode and vehicle lists, and StartGame or
 * StartTraining turns them into resource and save names on the PersistanceController before
 * loading build index 3. multiplayer_on switches which resource and vehicle lists each step uses.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class SceneController_menu : MonoBehaviour
{
	
	public SelectionContent[] scenarios;
	
	public SelectionContent[] gameModes;
	
	public SelectionContent[] helis;
	
	/// <summary>
	/// Indexed by the same scenario index as scenarios; CheckStuff and StartGame read both arrays
	/// with actual_scenario.
	/// </summary>
	public AdvancedScenarioInfo[] advanced_scenarios;
	
	public MultiplayerInviteGUI multiplayerInviteGuiController;
	
	public GameObject persis_pref;
	
	public SelectionPanel scenario_panel;
	
	public SelectionPanel gameMode_panel;
	
	public SelectionPanelTrack track_panel;
	
	public SelectionPanel heli_panel;
	
	public BlackPanel loadingScreen;
	
	public UIManager uiManager;
	
	public UIPanelManager panelManager;
	
	public GameObject mainPanel;
	
	public string lastPanel;
	
	public GameObject stageCamera;
	
	public string[] cameraEvents;
	
	/// <summary>
	/// Stack of panel names, created fresh in Start; UpdateBackArrayDebug copies it into
	/// back_array_debug.
	/// </summary>
	public UnityScript.Lang.Array back_array;
	
	public int lastUsedBack;
	
	public string[] back_array_debug;	
	
	public dlcmanager dlcManager;
	
	public PersistanceController persis;
	
	public GameObject persis_obj;

	public bool start1;
	
	public MainGameSetup gameSetup;
	
	public ScoreBoardController scoreboardController;
	
	public SubmitLocalScore submitLocal;

	public bool aa_anable;
	
	public int[] aa_level;
	
	public TouchOrbit touchOrbit;
	
	public NewsPanel newsPanel;
	
	public GameObject restoreTransactionsPanel;
	
	public ImportantInfoWindow importantInfoWindow;
	
	public MusicController musicController;
	
	public bool multiplayer_on;
	
	public MultiplayerNetworkController multiplayerController;
	
	public GameObject multiplayerController_prefab;
	
	public GameObject multiplayerSelectionScreen;
	
	public GameObject waiting_other_player_screen;

	public GameObject startPanel;
	
	public GameObject startButton;
	
	public GameObject multiplayerButton;

	/// <summary>
	/// Version number of the news last shown, read from the "ImportantInfo" key; 0 when the key was
	/// never written.
	/// </summary>
	public float importantInfo_save;
	
	public GameObject mainStaticRoot;
	
	public GameObject guiRoot;
	
	public bool displayingInfo;
	
		
	/// <summary>
	/// Loop counters kept as fields and shared by several methods, so their values carry over
	/// between calls.
	/// </summary>
	private int i= 0;
	private int active_counter= 0; 
	private UnityScript.Lang.Array tmp_array;
	private bool cam_hasMoved= false;
	
	/// <summary>
	/// Index into scenarios and advanced_scenarios, read from the scenario panel's saved value.
	/// </summary>
	public int actual_scenario;
	
	public int actual_gameMode;
	
	/// <summary>
	/// Index into helis; the heli panel saves a real_id instead, which StartGame maps back to this
	/// index.
	/// </summary>
	public int actual_heli;
	
	// this is the index of main game modes... seperation from multiplayer ones will help avoid confusion within arrays..
	public int main_game_mode_id;
	
	public int actual_track;

	// this reflects the real index of specific game mode within scenario array
	public int real_gameMode = 0;
	
	int cnt_2= 0;
	
	private int cnt1= 0;
	private int j;

	// is there internet
	public bool internetOn;
	
	/// <summary>
	/// The gameMode_id of the chosen mode, stored by StartGame under the game mode save name plus
	/// "_fix".
	/// </summary>
	public int fixed_game_mode;
	
	private int tmp_heli;
	
	private string gcMatch;
	
	/// <summary>
	/// Spawns the prefab, then searches the scene for a MultiplayerNetworkController component
	/// instead of reading it off the new instance.
	/// </summary>
	public virtual void LoadMultiplayerController ()
	{
		Instantiate(multiplayerController_prefab);
		multiplayerController = (MultiplayerNetworkController)FindObjectOfType(typeof(MultiplayerNetworkController));
	}
	
	
	/// <summary>
	/// Coroutine. The 0.1 s wait runs before DataSetup, SetupPanels and the camera move. The later
	/// 1.5 s wait runs before the banner ad and the news check. The order matters: SetupPanels
	/// reads the arrays and persis that DataSetup fills.
	/// </summary>
	public virtual IEnumerator Start ()
	{
		
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendView("Menu Screen");
		
		this.musicController = (MusicController)FindObjectOfType(typeof(MusicController));
		
		
		
		// MOVE PANEL ON START
		this.newsPanel.transform.position = Vector3.up * 10000;
		
		
		multiplayerController = (MultiplayerNetworkController)FindObjectOfType(typeof(MultiplayerNetworkController));
		
		// Reuses a controller already in the scene and spawns one only when none exists.
		if (!multiplayerController)
			LoadMultiplayerController();
		
		Time.timeScale = 1;
		
		
		this.back_array = new UnityScript.Lang.Array();
		
		yield return new WaitForSeconds(0.1f);

		DataSetup();
		StartCameraMove();
		SetupPanels();
		
		yield return new WaitForSeconds(1.5f);
				
		// SendMessage goes to this GameObject's components and, without options, requires one of
		// them to handle ShowBannerAd.
		SendMessage("ShowBannerAd");
		
		
		importantInfo_save = PlayerPrefs.GetFloat("ImportantInfo");
		
		start1 = true;
		
		// News shows only when flagged, non-empty and newer than the saved version. For example,
		// saved 1.2 and actual_version 1.3 shows it. ShowImportantInfo then saves 1.3, so the next
		// start skips it.
		if (gameSetup.hasImportantNews && !String.IsNullOrEmpty(gameSetup.importantNews) && importantInfo_save < gameSetup.actual_version)
			ShowImportantInfo();
		
		Debug.Log("SceneController_menu.js   Start()     before reveal");
	}
	
	
	public virtual void ShowImportantInfo ()
	{
		displayingInfo= true;
		
		importantInfoWindow.Display(gameSetup.importantNews);
		
		importantInfoWindow.message_disp.transform.localScale = Vector3.one * 0.575f;
		
		// Storing the version here makes each news version show only once.
		PlayerPrefs.SetFloat("ImportantInfo", gameSetup.actual_version);
	}
	
	
	/// <summary>
	/// Does nothing when no TouchOrbit is assigned; otherwise only turns the component on if it is
	/// off.
	/// </summary>
	public virtual void EnableTouchOrbit ()
	{
		if (!touchOrbit)
			return;
		
		if (!touchOrbit.enabled)
			touchOrbit.enabled= true;
	}
	
	
	public virtual void DisableTouchOrbit ()
	{
		if (!touchOrbit)
			return;
		
		if (touchOrbit.enabled)
			touchOrbit.enabled= false;
	}
	
	
	public virtual void UpdateBackArrayDebug ()
	{
		// ToBuiltin casts every element to string, so back_array must hold only strings.
		back_array_debug = (string[])this.back_array.ToBuiltin(typeof(string));
	}
	
	
	/// <summary>
	/// Destroys any existing PersistanceController with DestroyImmediate. Unity's null check then
	/// reports it as gone, so a fresh one is built from persis_pref, and the menu starts every
	/// visit with a new persistence object.
	/// </summary>
	public virtual void DataSetup ()
	{
		
		persis = (PersistanceController) FindObjectOfType(typeof(PersistanceController));
			
		if (persis)
				DestroyImmediate(persis.gameObject);
		
		
		if (!persis)
		{
			persis_obj = (GameObject) Instantiate(persis_pref);
			persis = (PersistanceController) persis_obj.GetComponent(typeof(PersistanceController));
		}
		else
			persis.tracks_vehicles = null;
		
			
		
		// The menu keeps the same array references as gameSetup, so panel edits to these arrays
		// are seen through both.
		scenarios = gameSetup.scenarios;
		gameModes = gameSetup.gameModes;
		helis = gameSetup.helis;
		
		advanced_scenarios = gameSetup.advanced_scenarios;
		
		submitLocal.boards = gameSetup.boards;
				
		
	}
	
	
	public virtual void SetupPanels ()
	{
		
		tmp_array = new UnityScript.Lang.Array();
		// Only the scenario list is filtered by the off flag; game modes and helis start
		// unfiltered and are narrowed later by CheckStuff.
		scenario_panel.selectableItems = (SelectionContent[])CheckContentAvailability(scenarios);
		
		gameMode_panel.selectableItems = gameModes;
		
		heli_panel.selectableItems = helis;
		
		// Shows the item the heli panel last had selected.
		heli_panel.DisplayItem(heli_panel.GetLastId());
		
		persis.boards = gameSetup.boards;
		
	
		
		// Records the menu's own scene name so the next scene can return to it.
		persis.main_menu_sceneName = Application.loadedLevelName;
		
		
	}
	
	
	/// <summary>
	/// Returns the entries whose off flag is false, in their original order, and counts them in
	/// active_counter. For example, [A(off), B, C] gives [B, C] and active_counter 2. Empty input
	/// gives an empty array.
	/// </summary>
	public virtual System.Array CheckContentAvailability (SelectionContent[] cnt)
	{
		
		tmp_array = new UnityScript.Lang.Array();
		active_counter= 0;
		for (i=0; i<cnt.Length; i++)
			{
				if (!cnt[i].off)
				{
					active_counter++;
					tmp_array.Add(cnt[i]);
				}
			}
				
		
		
		return tmp_array.ToBuiltin(typeof(SelectionContent));
		
				
	}
	
	
	/// <summary>
	/// Plays the intro position and rotation tweens on stageCamera together.
	/// </summary>
	public virtual void StartCameraMove (){
		
		iTweenEvent.GetEvent(stageCamera, "Intro_mov").Play();
		iTweenEvent.GetEvent(stageCamera, "Intro_rot").Play();
	}
	
	
	/// <summary>
	/// Only id 0 has an effect: it plays cameraEvents[1] then cameraEvents[0] and marks the camera
	/// as moved. cameraEvents must therefore hold at least two names.
	/// </summary>
	public virtual void MoveCamera (int id){
		
		if (id== 0)
				{
					cam_hasMoved= true;
					
		     		iTweenEvent.GetEvent(stageCamera, cameraEvents[1]).Play();
					iTweenEvent.GetEvent(stageCamera, cameraEvents[0]).Play();
					
				}
		
		
		
		
	}
	
	
	/// <summary>
	/// Returns the camera only if MoveCamera moved it, then clears the flag so repeated calls do
	/// nothing.
	/// </summary>
	public virtual void StandardCamera ()
	{
		if (cam_hasMoved)
		{
			iTweenEvent.GetEvent(stageCamera, "BackToStandardPos").Play();
			iTweenEvent.GetEvent(stageCamera, "BackToStandardRot").Play();
				
			cam_hasMoved= false;
		}
	}
	
	
	/// <summary>
	/// Rebuilds the game mode and vehicle panel lists from the selections saved in PlayerPrefs.
	/// Callers such as SetSelectionBasedOnMatchInfo must write PlayerPrefs first. A missing key
	/// reads as 0.
	/// </summary>
	public virtual void CheckStuff ()
	{
		
		Debug.Log("SceneController_menu    CheckStuff() ");
		
		// get stuff from PlayerPrefs
		actual_scenario = PlayerPrefs.GetInt(scenario_panel.save_name);
		
		// An out-of-range saved scenario falls back to 0.
		if (actual_scenario >= advanced_scenarios.Length)
			actual_scenario = 0;
		
		actual_gameMode= PlayerPrefs.GetInt(gameMode_panel.save_name);
		
		main_game_mode_id= PlayerPrefs.GetInt(gameMode_panel.main_gameMode_save_name);

		
		actual_track = PlayerPrefs.GetInt(track_panel.save_name);
		
		actual_heli = PlayerPrefs.GetInt(heli_panel.save_name);
		
		Debug.Log("SceneController_menu      CheckStuff()     actual_scenario : " + actual_scenario + "   actual_gameMode : " + actual_gameMode + " main_game_mode_id : " + main_game_mode_id + " actual_track : " + actual_track);
		
		
		// Finds the position of the chosen main mode inside this scenario's mode list, keeping the
		// last match. For example, ids [2,5,8] with main id 5 give real_gameMode 1. With no match
		// the field keeps its earlier value and is range-checked further down.
		for (i=0; i<advanced_scenarios[actual_scenario].gameModes.Length; i++)
			if (advanced_scenarios[actual_scenario].gameModes[i].main_game_mode_id == main_game_mode_id)
				real_gameMode = i;
		
		Debug.Log("SceneController_menu      CheckStuff()     actual_scenario : " + actual_scenario + "   actual_gameMode : " + actual_gameMode + " main_game_mode_id : " + main_game_mode_id + " actual_track : " + actual_track + " real_gameMode : " + real_gameMode);
		
		UnityScript.Lang.Array tmp_array1= new UnityScript.Lang.Array();
		
		// For each id in the scenario's mode list (the multiplayer one when multiplayer is on),
		// adds gameModes[id] once for every advanced entry with that id that is not off. Order
		// follows the scenario's list. For example, ids [3,1] where the advanced entry for 3 is
		// off yield only gameModes[1].
		if (multiplayer_on && scenarios[actual_scenario].multiplayer_gameModes != null && scenarios[actual_scenario].multiplayer_gameModes.Length > 0)
		{
			
			Debug.Log("SceneController_menu      CheckStuff()         assigning game modes for multiplayer   !!! ");
			
			for (i=0; i < scenarios[actual_scenario].multiplayer_gameModes.Length; i++)
			{
				for (j=0; j<advanced_scenarios[actual_scenario].gameModes.Length; j++)
					if (advanced_scenarios[actual_scenario].gameModes[j].main_game_mode_id == scenarios[actual_scenario].multiplayer_gameModes[i] && !advanced_scenarios[actual_scenario].gameModes[j].off)
						tmp_array1.Add(gameModes[scenarios[actual_scenario].multiplayer_gameModes[i]]);
			}
			
			Debug.Log("SceneController_menu      CheckStuff()         assigning game modes for multiplayer   !!!        tmp_array1.length =" + tmp_array1.length);
			
			gameMode_panel.selectableItems = new SelectionContent[tmp_array1.length];
			
			gameMode_panel.selectableItems = (SelectionContent[])tmp_array1.ToBuiltin(typeof(SelectionContent));
			
		}
		else
			if (scenarios[actual_scenario].game_modes != null && scenarios[actual_scenario].game_modes.Length > 0)
			{
				for (i=0; i < scenarios[actual_scenario].game_modes.Length; i++)
				{
					for (j=0; j<advanced_scenarios[actual_scenario].gameModes.Length; j++)
						if (advanced_scenarios[actual_scenario].gameModes[j].main_game_mode_id == scenarios[actual_scenario].game_modes[i] && !advanced_scenarios[actual_scenario].gameModes[j].off)
							tmp_array1.Add(gameModes[scenarios[actual_scenario].game_modes[i]]);
				}
				
				gameMode_panel.selectableItems = new SelectionContent[tmp_array1.length];
			
				gameMode_panel.selectableItems = (SelectionContent[])tmp_array1.ToBuiltin(typeof(SelectionContent));
				
			}
			else
				gameMode_panel.selectableItems = gameModes;
		
		// Clamps real_gameMode and actual_track to valid indices before they are used to reach the
		// track.
		if (real_gameMode >= advanced_scenarios[actual_scenario].gameModes.Length)
			real_gameMode = 0;
		
		if (actual_track >= advanced_scenarios[actual_scenario].gameModes[real_gameMode].tracks.Length)
			actual_track = 0;
		
		
		
		// When the mode does not let tracks decide, vehicles come from
		// gameModes[main_game_mode_id]; the else further down takes them from the selected track
		// instead. In both branches each id indexes helis, so vehicles [0,4] show helis[0] and
		// helis[4].
		if (!advanced_scenarios[actual_scenario].gameModes[real_gameMode].track_handles_helis)
		if (multiplayer_on && gameModes[main_game_mode_id].multiplayer_vehicles != null && gameModes[main_game_mode_id].multiplayer_vehicles.Length > 0)
		{	
			
			heli_panel.selectableItems = new SelectionContent[gameModes[main_game_mode_id].multiplayer_vehicles.Length];
			
			for (i=0; i < gameModes[main_game_mode_id].multiplayer_vehicles.Length; i++)		
				heli_panel.selectableItems[i] = helis[gameModes[main_game_mode_id].multiplayer_vehicles[i]];
			
			
		
		}
		else
			if (gameModes[main_game_mode_id].vehicles != null && gameModes[main_game_mode_id].vehicles.Length > 0) 
			{
				heli_panel.selectableItems = new SelectionContent[gameModes[main_game_mode_id].vehicles.Length];
				
				for (i=0; i < gameModes[main_game_mode_id].vehicles.Length; i++)		
					heli_panel.selectableItems[i] = helis[gameModes[main_game_mode_id].vehicles[i]];
				
			}
			else
			{
				Debug.Log("SceneController_menu  <<<<<<<<<<< CheckStuff()  add all helis >>>>>>>>>>> ");
				heli_panel.selectableItems = helis;
		
			}
		else
		if (multiplayer_on && advanced_scenarios[actual_scenario].gameModes[real_gameMode].tracks[actual_track].multiplayer_vehicles != null && advanced_scenarios[actual_scenario].gameModes[real_gameMode].tracks[actual_track].multiplayer_vehicles.Length > 0)
		{	
			
			heli_panel.selectableItems = new SelectionContent[advanced_scenarios[actual_scenario].gameModes[real_gameMode].tracks[actual_track].multiplayer_vehicles.Length];
			
			for (i=0; i < advanced_scenarios[actual_scenario].gameModes[real_gameMode].tracks[actual_track].multiplayer_vehicles.Length; i++)		
				heli_panel.selectableItems[i] = helis[advanced_scenarios[actual_scenario].gameModes[real_gameMode].tracks[actual_track].multiplayer_vehicles[i]];
			
			
		
		}
		else
			if (advanced_scenarios[actual_scenario].gameModes[real_gameMode].tracks[actual_track].vehicles != null && advanced_scenarios[actual_scenario].gameModes[real_gameMode].tracks[actual_track].vehicles.Length > 0) 
			{
				heli_panel.selectableItems = new SelectionContent[advanced_scenarios[actual_scenario].gameModes[real_gameMode].tracks[actual_track].vehicles.Length];
				
				for (i=0; i < advanced_scenarios[actual_scenario].gameModes[real_gameMode].tracks[actual_track].vehicles.Length; i++)		
					heli_panel.selectableItems[i] = helis[advanced_scenarios[actual_scenario].gameModes[real_gameMode].tracks[actual_track].vehicles[i]];
				
			}
			else
			{
				Debug.Log("SceneController_menu  <<<<<<<<<<< CheckStuff()  add all helis >>>>>>>>>>> ");
				heli_panel.selectableItems = helis;
		
			}
		
		// Refreshes the heli panel only when it is active.
		if (heli_panel.enabled)
			heli_panel.UpdatePanel();
		
		
		Debug.Log("SceneController_menu  <<<<<<<<<<< CheckStuff()  DONE ");
		
	}
	
	
	/// <summary>
	/// Treats any positive value from appstore.internet_available() as online and caches the result
	/// in internetOn.
	/// </summary>
	public virtual bool CheckInternet ()
	{
		
		if (appstore.internet_available() > 0)
		{
			Debug.Log("SceneController_menu.js      >>>>>>>>> CheckInternet() <<<<<<<<  TRUE  >>>>>>>>>> ");
			this.internetOn = true;
			return true;
		}
		else
		{
			Debug.Log("SceneController_menu.js      >>>>>>>>> CheckInternet() <<<<<<<<  FALSE  >>>>>>>>>> ");
			this.internetOn = false;
			return false;
		}
	
		
	}
	
	
	
	/// <summary>
	/// Coroutine that turns the saved selection into resource and save names on persis, then loads
	/// build index 3. ClearReferences runs and one frame passes before the last two persis fields
	/// are set and the scene loads.
	/// </summary>
	public virtual IEnumerator StartGame ()
	{
		
		Debug.Log(" START GAME !!! ");
		
		loadingScreen.gameObject.SetActiveRecursively(true);
		
		
		actual_scenario = PlayerPrefs.GetInt(scenario_panel.save_name);
		
		actual_gameMode= PlayerPrefs.GetInt(gameMode_panel.save_name);
		
		main_game_mode_id= PlayerPrefs.GetInt(gameMode_panel.main_gameMode_save_name);
		
		
		actual_track = PlayerPrefs.GetInt(track_panel.save_name);
		
		// fixed_game_mode is looked up by main_game_mode_id in the global list.
		fixed_game_mode = gameModes[main_game_mode_id].gameMode_id;
		
		tmp_heli = PlayerPrefs.GetInt(heli_panel.save_name);
		
		
		// finding REAL heli ID
		for (i=0; i<helis.Length; i++)
			if (helis[i].real_id == tmp_heli)
			{
				actual_heli= i;
				break;
			}
		
		Debug.Log("actual_heli = " + actual_heli);
		
		// the rest of assigning!
		
		persis.scenario_resource = scenarios[actual_scenario].resource_name;
		
		// Recomputes actual_gameMode as the scenario-local index of the chosen main mode; all
		// persis lookups below use it.
		for (i=0; i < gameSetup.advanced_scenarios[actual_scenario].gameModes.Length; i++)
			if (gameSetup.advanced_scenarios[actual_scenario].gameModes[i].main_game_mode_id == main_game_mode_id)
				actual_gameMode = i;
			
		
		if (!multiplayer_on)
			persis.gameMode_resource = gameSetup.advanced_scenarios[actual_scenario].gameModes[actual_gameMode].resource_name;
		else
			persis.gameMode_resource =  gameSetup.advanced_scenarios[actual_scenario].gameModes[actual_gameMode].multiplayer_resource_name;
		
		Debug.Log("persis.gameMode_resource =  " + persis.gameMode_resource);
		
		persis.scenario_saveName = scenario_panel.save_name;
		
		persis.vehicle_resource = helis[actual_heli].resource_name;
		
		persis.track_saveName = track_panel.save_name;
		
		persis.gameMode_saveName = gameMode_panel.save_name + "_fix";
		
		PlayerPrefs.SetInt(persis.gameMode_saveName, fixed_game_mode);

		persis.vehicle_saveName = heli_panel.save_name;
		
		UnityScript.Lang.Array tmp_array2;
		UnityScript.Lang.Array tmp_array3;
		
		tmp_array2= new UnityScript.Lang.Array();
		tmp_array3= new UnityScript.Lang.Array();
		

		// if gamemode uses tracks
		// making specific set of vheicles for specific tracks
		if (gameSetup.advanced_scenarios[actual_scenario].gameModes[actual_gameMode].tracks.Length > 0 )
		{
			persis.tracks_vehicles = new VehicleTrackInfo[gameSetup.advanced_scenarios[actual_scenario].gameModes[actual_gameMode].tracks.Length];
			
			for (i=0; i < gameSetup.advanced_scenarios[actual_scenario].gameModes[actual_gameMode].tracks.Length; i++)
			{
				
				// clear the arrays!
				tmp_array2= new UnityScript.Lang.Array();
				tmp_array3= new UnityScript.Lang.Array();
				
				if (!multiplayer_on)
				{
					for (j=0; j < gameSetup.advanced_scenarios[actual_scenario].gameModes[actual_gameMode].tracks[i].vehicles.Length; j++)
					{
						if ( gameSetup.helis[gameSetup.advanced_scenarios[actual_scenario].gameModes[actual_gameMode].tracks[i].vehicles[j]].pro )
						{
							if ( !gameSetup.helis[gameSetup.advanced_scenarios[actual_scenario].gameModes[actual_gameMode].tracks[i].vehicles[j]].isPurchasable || dlcManager.unlockables[gameSetup.helis[gameSetup.advanced_scenarios[actual_scenario].gameModes[actual_gameMode].tracks[i].vehicles[j]].dlc_id].unlocked )
								tmp_array3.Add(gameSetup.helis[gameSetup.advanced_scenarios[actual_scenario].gameModes[actual_gameMode].tracks[i].vehicles[j]].resource_name);
						}
						else
						{
							if ( !gameSetup.helis[gameSetup.advanced_scenarios[actual_scenario].gameModes[actual_gameMode].tracks[i].vehicles[j]].isPurchasable || dlcManager.unlockables != null && dlcManager.unlockables[gameSetup.helis[gameSetup.advanced_scenarios[actual_scenario].gameModes[actual_gameMode].tracks[i].vehicles[j]].dlc_id].unlocked )
								tmp_array2.Add(gameSetup.helis[gameSetup.advanced_scenarios[actual_scenario].gameModes[actual_gameMode].tracks[i].vehicles[j]].resource_name);
							
						}
						
					}	
				}
				else
				{
					for (j=0; j < gameSetup.advanced_scenarios[actual_scenario].gameModes[actual_gameMode].tracks[i].multiplayer_vehicles.Length; j++)
					{
						
						if ( gameSetup.helis[gameSetup.advanced_scenarios[actual_scenario].gameModes[actual_gameMode].tracks[i].multiplayer_vehicles[j]].pro )
						{
							if ( !gameSetup.helis[gameSetup.advanced_scenarios[actual_scenario].gameModes[actual_gameMode].tracks[i].multiplayer_vehicles[j]].isPurchasable || dlcManager.unlockables[gameSetup.helis[gameSetup.advanced_scenarios[actual_scenario].gameModes[actual_gameMode].tracks[i].multiplayer_vehicles[j]].dlc_id].unlocked )
								tmp_array3.Add(gameSetup.helis[gameSetup.advanced_scenarios[actual_scenario].gameModes[actual_gameMode].tracks[i].multiplayer_vehicles[j]].resource_name);
							
						}
						else
						{
							if ( !gameSetup.helis[gameSetup.advanced_scenarios[actual_scenario].gameModes[actual_gameMode].tracks[i].multiplayer_vehicles[j]].isPurchasable || dlcManager.unlockables != null && dlcManager.unlockables[gameSetup.helis[gameSetup.advanced_scenarios[actual_scenario].gameModes[actual_gameMode].tracks[i].multiplayer_vehicles[j]].dlc_id].unlocked )
								tmp_array2.Add(gameSetup.helis[gameSetup.advanced_scenarios[actual_scenario].gameModes[actual_gameMode].tracks[i].multiplayer_vehicles[j]].resource_name);
							
						}
						
					}
				}
				
				persis.tracks_vehicles[i] = new VehicleTrackInfo();
				
				persis.tracks_vehicles[i].easy_vehicles = (string[])tmp_array2.ToBuiltin(typeof(string));
				persis.tracks_vehicles[i].pro_vehicles = (string[])tmp_array3.ToBuiltin(typeof(string));
			}
			
		}
		
		// Also reloads actual_scenario, actual_gameMode and main_game_mode_id from PlayerPrefs;
		// see GetGCMatchId.
		persis.gc_match_id = GetGCMatchId();
		
		persis.pro_vehicle_chosen = helis[actual_heli].pro;
		
		persis.actual_levelUnlock_saveName = gameSetup.advanced_scenarios[actual_scenario].gameModes[actual_gameMode].unlock_level_save_name;
		
		persis.game_sceneName = gameSetup.scenarios[actual_scenario].resource_name;
		
		// Loads the vehicle prefab and checks every PlaneController, including inactive children.
		// If any is a drone, the track title is taken in its drone form.
		if (gameSetup.advanced_scenarios[actual_scenario].gameModes[actual_gameMode].tracks != null && gameSetup.advanced_scenarios[actual_scenario].gameModes[actual_gameMode].tracks.Length > 0)
		{
			GameObject heli_resource_obj= Resources.Load("Vehicles/" + persis.vehicle_resource) as GameObject;
			
			Component[] helicopterControllers = heli_resource_obj.GetComponentsInChildren(typeof(PlaneController), true);
			
			bool is_drone= false;
			
			for (int cnt=0; cnt< helicopterControllers.Length; cnt++)
			{	
					
					PlaneController control= helicopterControllers[cnt] as PlaneController;
					
					if (control.isDrone)
					{
						is_drone= true;
						break;
					}
			}			
			
			
			persis.actual_trackName = gameSetup.advanced_scenarios[actual_scenario].gameModes[actual_gameMode].tracks[actual_track].GetTitle(is_drone);
			
		}
		
		// The lock is released only for multiplayer runs.
		if (multiplayer_on)
			multiplayerController.general_lock = false;
		else
			multiplayerController.general_lock = true;
		
		ClearReferences();
		
		yield return null;
		
		persis.chosen_gameMode = main_game_mode_id;
		
		persis.nextScene= persis.scenario_resource;
		
		
		Application.LoadLevel(3);
	
		
	}
	
	
	/// <summary>
	/// Writes fixed indices into the scenario and game mode keys so the next read of those keys
	/// picks them, and locks the multiplayer controller.
	/// </summary>
	public virtual void SelectTraining ()
	{
		
		newsPanel.Disable();
		
		PlayerPrefs.SetInt(scenario_panel.save_name, 1);
		PlayerPrefs.SetInt(gameMode_panel.save_name, 8);
		PlayerPrefs.SetInt(gameMode_panel.main_gameMode_save_name, 8);
		
		
		multiplayerController.general_lock = true;
		
	}
	
	
	
	/// <summary>
	/// Sends DeAssignReferences to the multiplayer and music controllers, with no error if nothing
	/// handles it. It then drops this component's scene object references before a scene load.
	/// </summary>
	public virtual void ClearReferences ()
	{
		
		if (multiplayerController)
			multiplayerController.gameObject.SendMessage("DeAssignReferences", SendMessageOptions.DontRequireReceiver);
		
		if (musicController)
			musicController.gameObject.SendMessage("DeAssignReferences", SendMessageOptions.DontRequireReceiver);
		
		this.mainStaticRoot= null;
		
		this.multiplayerSelectionScreen= null;
		
		this.waiting_other_player_screen= null;
		
		this.multiplayerSelectionScreen=null;
		
		this.multiplayerController_prefab=null;
		
		this.stageCamera=null;
		
		this.mainPanel= null;
		
		this.persis_obj= null;
		
		this.persis_pref=null;
		
		
		
		this.importantInfoWindow= null;
		
		this.newsPanel=null;
		
		this.touchOrbit= null;
		
		this.uiManager=null;
		
		this.panelManager=null;
		
		this.mainPanel=null;
		
		this.stageCamera=null;
	}
	
		
	
	/// <summary>
	/// Fills persis for the tutorial from fixed values instead of PlayerPrefs. Scenario, track and
	/// vehicle are index 0, and game mode index 5 is used directly on the scenario's mode list. The
	/// track title comes from the tutorial's first lesson. Unlike StartGame, it loads the scene
	/// without waiting a frame.
	/// </summary>
	public virtual void StartTraining ()
	{
		loadingScreen.gameObject.SetActiveRecursively(true);
		
		
		this.actual_scenario= 0;
		
		this.actual_gameMode= 0;
		
		this.actual_track= 0;
		
		this.fixed_game_mode = 5;
		
		this.actual_heli= 0;
		
		Debug.Log("actual_heli = " + actual_heli);
		
		
		persis.scenario_resource = scenarios[actual_scenario].resource_name;
		
		persis.gameMode_resource = "House_training";
		
		persis.vehicle_resource = helis[actual_heli].resource_name;
		
		persis.scenario_saveName = scenario_panel.save_name;
		
		
		persis.track_saveName = "tutorial_house_heli";
		
		
		persis.gameMode_saveName = "tutorial_house_heli" + "_fix";
		
		PlayerPrefs.SetInt(persis.gameMode_saveName, fixed_game_mode);
		
		
		persis.vehicle_saveName = "training_heli";
		
		persis.actual_levelUnlock_saveName = gameSetup.advanced_scenarios[actual_scenario].gameModes[fixed_game_mode].unlock_level_save_name;
		
		persis.game_sceneName = gameSetup.scenarios[actual_scenario].resource_name;
		persis.actual_trackName = gameSetup.advanced_scenarios[actual_scenario].tutorial.lessons[actual_track].title;
		
		
		if (multiplayerController)
			multiplayerController.general_lock = true;
		
		persis.nextScene= persis.scenario_resource;
		
		ClearReferences();
		
		Application.LoadLevel(3);
		
		
	}
	
	
	/// <summary>
	/// The restore coroutine runs on this component, so it stops if this object is destroyed.
	/// </summary>
	public virtual void RestoreTransactions ()
	{
		StartCoroutine_Auto(dlcManager.RestoreCompletedTransactionsProcedure());
	}
	
	
	public virtual void Multiplayer_StartGame ()
	{
		
	}
	
	
	public virtual void MultiplayerOn ()
	{
		
		multiplayer_on=true;
	}
	
	
	/// <summary>
	/// Joins the text forms of the scenario's and game mode's group ids and parses the result. For
	/// example, group ids 12 and 3 give "123", which parses to 123. uint.Parse throws if the joined
	/// text is not digits or exceeds uint range. As a side effect it resets the selection fields
	/// from PlayerPrefs.
	/// </summary>
	public virtual uint GetGCMatchId ()
	{
		// get stuff from PlayerPrefs
		actual_scenario = PlayerPrefs.GetInt(scenario_panel.save_name);
		
		actual_gameMode= PlayerPrefs.GetInt(gameMode_panel.save_name);
		
		main_game_mode_id= PlayerPrefs.GetInt(gameMode_panel.main_gameMode_save_name);

		for (i=0; i < gameSetup.advanced_scenarios[actual_scenario].gameModes.Length; i++)
			if (gameSetup.advanced_scenarios[actual_scenario].gameModes[i].main_game_mode_id == main_game_mode_id)
				actual_gameMode = i;
		
		gcMatch = String.Empty + gameSetup.scenarios[actual_scenario].gameCenter_group_id + "" + gameSetup.gameModes[main_game_mode_id].gameCenter_group_id;

		return uint.Parse(gcMatch);
	}
	
	
	/// <summary>
	/// Applies a match's scenario, mode and track to PlayerPrefs before calling CheckStuff, which
	/// reads those keys. It then hides the back button and opens the heli selection panel, so only
	/// the vehicle is left to pick.
	/// </summary>
	public virtual void SetSelectionBasedOnMatchInfo (MatchData md)
	{
		multiplayer_on= true;
		
		Debug.Log("SceneController_menu   SetSelectionBasedOnMatchInfo(md : MatchData)         md.scenario= " + md.scenario + "    gameModeId = " + md.gameMode_id );
		
		// An unknown scenario name resolves to index 0 (see FindScenarioBasedOnName).
		PlayerPrefs.SetInt(scenario_panel.save_name, FindScenarioBasedOnName(md.scenario) );
		
		Debug.Log("SceneController_menu   SetSelectionBasedOnMatchInfo(md : MatchData)         FindScenarioBasedOnName(md.scenario) =" + FindScenarioBasedOnName(md.scenario));
		
		PlayerPrefs.SetInt(gameMode_panel.main_gameMode_save_name, md.gameMode_id);	
		
		PlayerPrefs.SetInt(track_panel.save_name, md.track);
		
		heli_panel.disable_back_button = true;
		
		Debug.Log("SceneController_menu   SetSelectionBasedOnMatchInfo(md : MatchData)        set up done,  now bringin in heliselect panel ");
		
		if (!panelManager)
			panelManager= (UIPanelManager) FindObjectOfType(typeof(UIPanelManager));
		
		CheckStuff();
		newsPanel.Disable();
		panelManager.BringIn("HeliSelect");
	}
	
	
	/// <summary>
	/// Returns the first scenario whose resource_name equals nm, or 0 when none matches.
	/// </summary>
	public virtual int FindScenarioBasedOnName (string nm)
	{
		for (var i=0; i< gameSetup.scenarios.Length; i++)
			if (gameSetup.scenarios[i].resource_name == nm)
				return i;
		
		return 0;
	}
	
	
	public virtual void FindGameModeBasedOnName (int scen, string nm)
	{
		
	}
	
	
	/// <summary>
	/// Drops the reference to the multiplayer controller when this component is destroyed.
	/// </summary>
	public virtual void OnDestroy ()
	{
		multiplayerController = null;
	}
	
	
	public virtual void Main ()
	{
		
	}
}
