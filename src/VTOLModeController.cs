/*
 * Runs one VTOL track session. Start waits on the scene controller's start0, start1 and start2
 * flags in turn: it picks the saved or debug track and places the plane, shows the track's tips,
 * then runs the countdown and starts the timers. Each landing adds time and moves on to the next
 * destination, and passing the last one completes the track. TrackCompleted, TimeEnd and Crash all
 * test and raise finish_status, so whichever ending runs first blocks the others while it stays
 * above zero. Next then either loads the following track or goes back to the menu.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class VTOLModeController : MonoBehaviour{
		public bool debug;
		public int debug_track;
		public int actual_score;
		/// <summary>
		/// Indexed by chosen_track everywhere; Setup hides every track root so that only the one
		/// TrackSetup activates is visible.
		/// </summary>
		public VtolTrackPlane [] tracks;
		
		public bool hasMenuMusic;
		public int music_id;
		public int chosen_track;
		public int actual_coin;
		public AudioClip [] audioFiles;
		public string releaseAreaTag;
		public SceneController_game sceneController;
		public int actual_destination;
		public GameObject crate_prefab;
		public GameObject crate_disp_prefab;
		public GameObject drop_zone_prefab;
		public GameObject empty_obj;
		public float time_left;
		public string gameOver_txt;
		public string victory_txt;
		public string button_text_victory;
		public string button_text_defeat;
		public CargoBay player_cargo_bay;
		public GameEndWindow gameEnd_window;
		public InGameInfoWindow infoWindow;
		
		/// <summary>
		/// True while the tips panel is open; Start polls it, and NextInfo clears it after the last
		/// tip.
		/// </summary>
		private bool info_check;
		private int i;
		public string [] backgroundMusic;
		public MusicController musicController;
		private int actual_info;
		/// <summary>
		/// Zero while the run is live; the first ending coroutine raises it to 1.
		/// </summary>
		public int finish_status;
		
		private int actual_board;
		public bool crashed;
		
		
		public virtual void  SetupMusic (){
			musicController = (MusicController)FindObjectOfType(typeof(MusicController));
			musicController.SetupTrackList(backgroundMusic);
			musicController.in_game_menu_music = 0;
		}
		
		public virtual IEnumerator  Start (){
			Setup();
			SetupMusic();
			
			while(!sceneController.start0){
				yield return null;
			}
			
			if(!debug){
				// Reads the track index that Next writes under the same save key before the scene
				// reloads.
				chosen_track = PlayerPrefs.GetInt(sceneController.persis.track_saveName);	
			} else {
				chosen_track = debug_track;	
			}
			
			TrackSetup(chosen_track);
			
			while(!sceneController.start1){
				yield return null;
			}
			
			musicController.StartMusic(0);
			
			// Tips are optional; with none, the countdown starts straight after start1.
			if(tracks[chosen_track].tips.Length > 0){	
				yield return new WaitForSeconds(0.1f);
				infoWindow.control_obj = gameObject;
				TrackDescription(0);
				yield return new WaitForSeconds(0.1f);
				
				while(info_check){
					yield return null;
				}
			}
			
			
			StartCoroutine(sceneController.StartCountdown(4));
			
			while(!sceneController.start2){
				yield return null;
			}
			
			RaceStart();
		}
		
		public virtual void  PrepareTracks (){
		}
		
		public virtual void  Setup (){
			
			// Runs before TrackSetup, so the chosen track is the only one left active.
			for(i = 0; i < tracks.Length; i++){
				tracks[i].root_obj.SetActiveRecursively(false);
			}
			
			sceneController = (SceneController_game)GameObject.Find("SceneController").GetComponent(typeof(SceneController_game));
			gameEnd_window = (GameEndWindow)GameObject.Find("gameEnd_window").GetComponent(typeof(GameEndWindow));
			gameEnd_window.gameObject.SetActiveRecursively(false);
			
			sceneController.main_gui.UpdateScore(2,"TIME : ","00:00:00");
			sceneController.main_gui.UpdateScore(1,"TIME LEFT :  ","0");
			infoWindow = sceneController.main_gui.inGameInfo;
			
			// Elsewhere audioFiles is read at index 0 for completion, 1 for time over and 2 for a
			// landing, so the array needs at least three clips.
			if(hasMenuMusic)sceneController.menuMusic = audioFiles[music_id];		
			sceneController.main_gui.SetupCountdownTimer(0);
			sceneController.main_gui.SetupGameTimer(1);
			sceneController.main_gui.SetupArrow();
		}
		
		public virtual void  TrackSetup ( int id  ){
			tracks[id].root_obj.SetActiveRecursively(true);
			// The start airstrip and position come from chosen_track rather than id; Start sets
			// chosen_track and passes that same value.
			sceneController.airstripManager.SetStartPosition(
				tracks[chosen_track].track_start_airstrip, tracks[chosen_track].track_start_pos, sceneController.planeScript.gameObject, true
				);
		}
		
		public virtual void  TrackDescription ( int id  ){
			info_check = true;
			infoWindow.gameObject.SetActiveRecursively(true);
			infoWindow.ClearPanel();
			actual_info = id;
			infoWindow.UpdatePanel(tracks[chosen_track].tips[id].title,tracks[chosen_track].tips[id].content);
		}
		
		/// <summary>
		/// With two tips, the first call shows tip 1; the second makes actual_info 2, which hides
		/// the window and releases Start after 0.2 seconds.
		/// </summary>
		public virtual IEnumerator  NextInfo (){
			actual_info++;
			if(actual_info >= tracks[chosen_track].tips.Length){
				infoWindow.gameObject.SetActiveRecursively(false);
				yield return new WaitForSeconds(0.2f);
				info_check = false;
			} else {
				TrackDescription(actual_info);	
			}
		
		}
		
		public virtual void  RaceStart (){
			actual_destination = 0;
			SetupDestination(actual_destination);
			sceneController.main_gui.StartCountdownTimer(tracks[chosen_track].start_time);
			sceneController.main_gui.StartGameTimer();
		}
		
		public virtual void  NextDestination (){
			// The bonus comes from the destination just reached, before the index moves on.
			sceneController.main_gui.CountdownTimerAdd(tracks[chosen_track].destinations[actual_destination].time_to_add);
			actual_destination++;
			// With three destinations, the third landing makes actual_destination 3, which ends
			// the track instead of indexing past the array.
			if(actual_destination >= tracks[chosen_track].destinations.Length){
				StartCoroutine(TrackCompleted());
			} else {
				SetupDestination(actual_destination);
			}
						
		}
		
		public virtual void  SetupDestination ( int id  ){
			// VtolLanded turns this area off again before the next one is set up.
			tracks[chosen_track].destinations[id].landingArea.active = true;
			
			sceneController.main_gui.arrowController.SetTarget(tracks[chosen_track].destinations[id].landingArea.transform);
			if(sceneController.guiController.hasMap){
				sceneController.guiController.mapController.SetTarget(tracks[chosen_track].destinations[id].landingArea.transform);
			}
				
		}
		
		public virtual void  VtolLanded (){
			sceneController.main_gui.OnScreenMessageDisplay("Successful Landing ! ",0,true); 
			sceneController.mainAudio.PlayAudio(audioFiles[2]);
			tracks[chosen_track].destinations[actual_destination].landingArea.active = false;
			NextDestination();
		}
		
		public virtual void  SaveLevel (){
			// Only raises the unlock value. If it is 2 and chosen_track is 2, it becomes 3;
			// replaying track 0 leaves it unchanged.
			if(PlayerPrefs.GetInt(sceneController.persis.actual_levelUnlock_saveName) <= chosen_track)
			PlayerPrefs.SetInt(sceneController.persis.actual_levelUnlock_saveName,chosen_track + 1);	
		}
		
		// EVENTS 
		public virtual IEnumerator  TrackCompleted (){
			if(finish_status == 0){
				finish_status ++;
				sceneController.main_gui.StopGameTimer();
				sceneController.main_gui.StopCountdownTimer();
				
				yield return new WaitForSeconds(0.3f);
				sceneController.mainAudio.PlayAudio(audioFiles[0]);
				sceneController.main_gui.OnScreenMessageDisplay("Track Completed  !!!",0,true);
				
				SaveLevel();
				
				yield return new WaitForSeconds(2);
				
				sceneController.guiController.PauseGame();
				gameEnd_window.UpdatePanel(victory_txt,string.Empty);
				actual_board = sceneController.scoreSubmit.FindBoard(tracks[chosen_track].board_id);
				
				// Compares the integer game time against the board found for this track's
				// board_id.
				if( sceneController.scoreSubmit.IsHighScore(actual_board,sceneController.main_gui.gameTime.intTime) ){
					
					gameEnd_window.IsHighScore();
					
					// The local score is written only in a built player, not in the editor.
					if(!Application.isEditor){
						yield return StartCoroutine(sceneController.scoreSubmit.AddLocalScore(actual_board,sceneController.main_gui.gameTime.intTime));
					}
				}
				
				// Button set 1 is used when a following track exists, and set 0 on the last track.
				if(tracks.Length > chosen_track+1)
					gameEnd_window.SetupButtons(1);
				else 
					gameEnd_window.SetupButtons(0);
			
				
			}
			
		}
		
		
		public virtual IEnumerator  TimeEnd (){
			if(finish_status == 0){
				finish_status ++;
				// Unlike TrackCompleted, this path neither stops the timers nor saves progress.
				sceneController.mainAudio.PlayAudio(audioFiles[1]);
				sceneController.main_gui.OnScreenMessageDisplay("Time Over !!!",0,true);
				yield return new WaitForSeconds(2);
				sceneController.guiController.PauseGame();
				gameEnd_window.UpdatePanel(gameOver_txt,string.Empty);
				gameEnd_window.SetupButtons(0);
				
			}
			
		}		
		
		public virtual IEnumerator  Crash (){
			if(finish_status == 0){
				finish_status ++;
				crashed = true;
				// The four-second delay comes before the panel appears. This path uses the main
				// GUI's end window rather than the gameEnd_window field.
				yield return new WaitForSeconds(4);
				sceneController.main_gui.gameEnd_window.UpdatePanel(
					"You crashed your plane.... better luck next time :) ",string.Empty
					);
				sceneController.main_gui.gameEnd_window.SetupButtons(0);
				yield return new WaitForSeconds(0.1f);
				sceneController.guiController.PauseGame();
			}
		}
		
		public virtual void  Next (){
			// Stores the next index under the track save key and its name in persis before running
			// main_gui.Retry, so the reloaded Start picks up the new track.
			if(tracks.Length > chosen_track+1){
				sceneController.persis.actual_trackName = tracks[chosen_track+1].track_name;
				PlayerPrefs.SetInt(sceneController.persis.track_saveName,chosen_track+1);
				sceneController.main_gui.loadingPanel.gameObject.SetActiveRecursively(true);
				StartCoroutine(
					sceneController.main_gui.Retry()
				);
			} else {
				sceneController.main_gui.loadingPanel.gameObject.SetActiveRecursively(true);
				StartCoroutine(
					sceneController.main_gui.LoadMenu()
				);
			}
				
		}
}
