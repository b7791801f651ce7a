/*
 * Runs one flight session. Start waits on the scene controller's start0, start1 and start2 flags,
 * and between them sets up the GUI, the plane and its start position, the music, any track tips
 * and a countdown. GameStart then points the arrow and map at the chosen track's first airstrip
 * and starts the timers. Each accepted Landed call moves along the track's airstrip list and adds
 * time, and after the last airstrip Finished runs. TimeEnd, Crash and Finished share endStatus, so
 * only the first ending to run shows the end window, and Next loads the following track or the
 * menu.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AirbusModeController : MonoBehaviour
{

	public AirbusModeTrack[] tracks;
	
	public string victory_txt, gameOver_txt, button_text_defeat;

	public SceneController_game sceneController;
	
	public float actual_score, score_per_sec; 
	
	public int next_airstrip, next_airstrip_id;
	
	public PlaneController plane_c;
	public GameObject plane_o, plane_s_o;
	public PlaneSmoother plane_s;
	
	public bool canStart, debug;
	
	public int level, actual_track;
	
	public InGameInfoWindow infoWindow;
	
	public AudioClip[] audioFiles;
	private bool info_check;
	private int actual_info;
	
	public float standarGameTime;
	
	public AirstripManager airstripsController;
	
	private bool land_check;
	
	public GameEndWindow gameEnd_window;
	
	public string[] backgroundMusic;
	
	public MusicController musicController;
	
	private bool isHighScore;
	
	public int actual_board;
	
	public int endStatus;
	
	private bool crashed;
	private bool finished;



	
	/// <summary>
	/// Finds the scene's MusicController, hands it backgroundMusic as the track list and shuffles
	/// its in-game playlist.
	/// </summary>
	public virtual void SetupMusic(){
	
		musicController = (MusicController) FindObjectOfType(typeof(MusicController));
		musicController.SetupTrackList(backgroundMusic);
		musicController.in_game_menu_music = 0;
		musicController.RandomizeBuiltinArray(musicController.actual_inGame_playlist);
		
	}

	
	/// <summary>
	/// Unity runs an IEnumerator Start as a coroutine, so each while loop holds setup until the
	/// scene controller raises the matching flag.
	/// </summary>
	public virtual IEnumerator Start () 
	{
	
		sceneController = (SceneController_game) GameObject.Find("SceneController").GetComponent(typeof(SceneController_game));

		SetupMusic();
		
		while(!sceneController.start0){ yield return null; }
		
		 // GuiSetup must come first, because it fills infoWindow, which TrackDescription uses
		 // further down.
		 GuiSetup();
		 
		 MainSetup();
		 
		 while(!sceneController.start1){ yield return null; }
		 
		 musicController.StartMusic(0);
		 
		 // tips are shown only if the track has any. TrackDescription sets info_check and NextInfo
		 // clears it after the last tip, so this branch blocks until the player has paged through
		 // all of them.
		 if(tracks[actual_track].tips.Length > 0){
		 
		 yield return new WaitForSeconds(0.1f);
		 
		 infoWindow.control_obj = gameObject;
		 
		 TrackDescription(0);
		 
		 yield return new WaitForSeconds(0.1f);
		 
		 while(info_check){ yield return null; }

		 }
		 
		 // GameStart runs only after the countdown coroutine leads to start2 being set.
		 StartCoroutine(sceneController.StartCountdown(4));
		 
		 while(!sceneController.start2){ yield return null; }
		 
		 GameStart();	
		
	
	}


	
	/// <summary>
	/// Reads the track index that was saved in PlayerPrefs, so it must run before any use of
	/// tracks[actual_track]. It also registers this object as the airstrip manager's game mode and
	/// places the plane at the track's start airfield and runway position.
	/// </summary>
	public virtual void MainSetup(){
	
		actual_track = PlayerPrefs.GetInt(sceneController.persis.track_saveName);
	
	
		plane_c = sceneController.planeScript;
		plane_o = plane_c.gameObject;
		
					
		plane_s = plane_c.planeSmoother;
		plane_s_o = plane_c.smoothedPlane.gameObject;
		
		
		airstripsController = sceneController.airstripManager;
		
		
		airstripsController.gameModeObj = gameObject;
	
		airstripsController.SetStartPosition(tracks[actual_track].start_airfield, tracks[actual_track].start_runway_pos, plane_o.gameObject, true);
		
		
	
	}
	
	
	public virtual void GameStart () 
	{
	

	// next_airstrip is still 0 here, so the first target is entry 0 of the list. Its id indexes
	// the manager's airstrips, and start_pos[0] of that airstrip is the point the arrow aims at.
	next_airstrip_id = tracks[actual_track].airstrip_list[next_airstrip].id;
		
	sceneController.main_gui.arrowController.SetTarget(airstripsController.airstrips[tracks[actual_track].airstrip_list[next_airstrip].id].start_pos[0]);
	if(sceneController.guiController.hasMap)
	 sceneController.guiController.mapController.SetTarget(airstripsController.airstrips[tracks[actual_track].airstrip_list[next_airstrip].id].start_pos[0]);
	
	 sceneController.main_gui.StartCountdownTimer(tracks[actual_track].start_time);
	 sceneController.main_gui.StartGameTimer();
	
	// Landed ignores every landing until this flag is set.
	canStart = true;

	}
	
	/// <summary>
	/// Hides the end window if one exists and labels GUI slots 1 and 2. It then assigns the
	/// countdown timer to slot 0 and the game timer to slot 1.
	/// </summary>
	public virtual void GuiSetup(){
	
		 if(GameEndWindow.FindObjectOfType(typeof(GameEndWindow)) != null){
		 	gameEnd_window = (GameEndWindow) FindObjectOfType(typeof(GameEndWindow));
		 	gameEnd_window.gameObject.SetActiveRecursively(false);
		}
		

		infoWindow = sceneController.main_gui.inGameInfo;
		
		sceneController.main_gui.UpdateScore(1, "TIME LEFT : ","0");
		sceneController.main_gui.UpdateScore(2, "TIME : ","00 : 00 : 00");
		sceneController.main_gui.SetupCountdownTimer(0);
		sceneController.main_gui.SetupGameTimer(1);
		sceneController.main_gui.SetupArrow();
		
	}
	
	/// <summary>
	/// id must be below the track's tips length. actual_info keeps the shown index so that NextInfo
	/// can step from it.
	/// </summary>
	public virtual void TrackDescription(int id){
	
		info_check = true;
		infoWindow.gameObject.SetActiveRecursively(true);
		infoWindow.ClearPanel();
		actual_info = id;
		infoWindow.UpdatePanel(tracks[actual_track].tips[id].title,tracks[actual_track].tips[id].content);
		
	
	}
	
	
	
	
	
	/// <summary>
	/// With 2 tips, after tip 0 this shows tip 1. The next call gives 2 &gt;= 2, so the window is
	/// hidden and, after 0.2 s, info_check clears and Start continues.
	/// </summary>
	public virtual IEnumerator NextInfo(){
	
		
		
		actual_info = actual_info + 1;
		
		if(actual_info >= tracks[actual_track].tips.Length){
		
		infoWindow.gameObject.SetActiveRecursively(false);
		yield return new WaitForSeconds(0.2f);	
		info_check = false;
		
		}else{
		
		TrackDescription(actual_info);
		
		}

	
	}
	
	
	
	/// <summary>
	/// A landing counts only on the expected airstrip, after GameStart, and while land_check is
	/// false. land_check stops repeated calls for the same touchdown and is reset only when another
	/// airstrip follows.
	/// </summary>
	public virtual void Landed(int id){
	
		if(id == next_airstrip_id && land_check == false && canStart == true){
		
		
		land_check = true;
	

		NextAirstrip();
		
		
		} else {
		
		Debug.Log(" <<<<<<<<<<<< Wrong Airstrip >>>>>>>>>>> ");
		
		}
	
	
	
	}
	
	/// <summary>
	/// With a 3-entry list, landing on entry 0 raises next_airstrip to 1. It then adds entry 0's
	/// time_to_add (index next_airstrip - 1) and retargets to entry 1. After landing on entry 2 the
	/// index is 3, which is not below 3, so Finished starts.
	/// </summary>
	public virtual void NextAirstrip(){
		
		next_airstrip++;
		
		if( next_airstrip < tracks[actual_track].airstrip_list.Length ){
		
		next_airstrip_id = tracks[actual_track].airstrip_list[next_airstrip].id;
		
		sceneController.main_gui.OnScreenMessageDisplay( "SUCCESSFULL LANDING !  \n NEW DESTINATION \n   + " + tracks[actual_track].airstrip_list[next_airstrip -1].time_to_add + " SECONDS", 0, true);
		
		sceneController.main_gui.CountdownTimerAdd(tracks[actual_track].airstrip_list[next_airstrip -1].time_to_add);
		
		sceneController.main_gui.arrowController.SetTarget(airstripsController.airstrips[tracks[actual_track].airstrip_list[next_airstrip].id].start_pos[0]);
		
		if(sceneController.guiController.hasMap)
		sceneController.guiController.mapController.SetTarget(airstripsController.airstrips[tracks[actual_track].airstrip_list[next_airstrip].id].start_pos[0]);
		
	
		
		land_check = false;
		
		} else {
		
		StartCoroutine(Finished());
		
		}
	
	}
	
	/// <summary>
	/// Writes into GUI slot 1, the same slot that GuiSetup labels with the time left.
	/// </summary>
	public virtual void UpdateScore () 
	{
	
	
	sceneController.main_gui.UpdateScore(1, "SCORE : ",actual_score.ToString());
	
	
	}
	
	public virtual void AddTime (float tm) 
	{

		sceneController.main_gui.CountdownTimerAdd(tm);

	}
	
	/// <summary>
	/// Runs only while no ending has claimed endStatus. It sets the input control mode to 3, as the
	/// other endings do, and waits 2 s before showing the defeat panel and pausing.
	/// </summary>
	public virtual IEnumerator TimeEnd () 
	{
		
			if(endStatus == 0){ 
			
			endStatus++;
			
			sceneController.mainAudio.PlayAudio(audioFiles[0]);
		
			sceneController.inputController.control_mode = 3;
			
			sceneController.main_gui.OnScreenMessageDisplay("Time Over !!!", 0, true);
			
			yield return new WaitForSeconds(2);
			
			gameEnd_window.UpdatePanel("TIME OVER", string.Empty);
				
			gameEnd_window.ButtonCheck("defeat");
			gameEnd_window.SetupButtons(0);
			sceneController.guiController.PauseGame();
			
			}
	}
	
	
	/// <summary>
	/// Setting crashed also blocks Finished. After 4 s the game pauses and the game-over panel is
	/// shown.
	/// </summary>
	public virtual IEnumerator Crash () 
	{
			if(endStatus == 0){ 
			
			endStatus++;
			
			sceneController.mainAudio.PlayAudio(audioFiles[0]);
		
			crashed = true;
			
			sceneController.inputController.control_mode = 3;
			
			yield return new WaitForSeconds(4);
			sceneController.guiController.PauseGame();
			gameEnd_window.UpdatePanel(gameOver_txt, string.Empty);
			
			gameEnd_window.SetupButtons(0);
			}
	
	}
	
	/// <summary>
	/// Stops both timers before reading gameTime.intTime for the high-score check. If the stored
	/// unlock value is 2 while on track 2, SaveLevel writes 3. A high score is saved locally before
	/// the buttons are set, and button set 1 is used only when a further track exists.
	/// </summary>
	public virtual IEnumerator Finished(){
	
	if(finished == false &&  crashed == false && endStatus == 0){
	
	endStatus++;
	
	isHighScore = false;

	sceneController.main_gui.StopGameTimer();
	
	finished = true;
	
	sceneController.inputController.control_mode = 3;
				
	sceneController.main_gui.StopCountdownTimer();
	
	sceneController.main_gui.OnScreenMessageDisplay("FLIGHT COMPLETED !!!", 0, true);
	
	if(PlayerPrefs.GetInt(sceneController.persis.actual_levelUnlock_saveName) <= actual_track )
	SaveLevel();
		
	
	sceneController.mainAudio.PlayAudio(audioFiles[0]);
			
	yield return new WaitForSeconds(0.5f);
	
	actual_board = sceneController.scoreSubmit.FindBoard(tracks[actual_track].board_id);
		
	if(sceneController.scoreSubmit.IsHighScore(actual_board,sceneController.main_gui.gameTime.intTime))
	isHighScore = true;
	
	yield return new WaitForSeconds(2);
		
	sceneController.guiController.PauseGame();
	
	gameEnd_window.UpdatePanel(victory_txt, string.Empty);
			
	if(isHighScore){
	
	gameEnd_window.IsHighScore();
	gameEnd_window.IsHighScore();
	
	yield return StartCoroutine(sceneController.scoreSubmit.AddLocalScore(actual_board,sceneController.main_gui.gameTime.intTime));
	
	}
	
	if(tracks.Length > actual_track + 1)gameEnd_window.SetupButtons(1);
	else gameEnd_window.SetupButtons(0);
	
	}
	
	}
	
	
	/// <summary>
	/// Unlocks the track after the current one.
	/// </summary>
	public virtual void SaveLevel(){
	
	PlayerPrefs.SetInt(sceneController.persis.actual_levelUnlock_saveName, (actual_track + 1) );
	
	
	}
	
	
	/// <summary>
	/// Saves the next track's name and index. MainSetup reads that index back when Retry reloads
	/// the scene, and without a next track the menu is loaded instead.
	/// </summary>
	public virtual void Next() 
	{
	
	if(tracks.Length > actual_track + 1)
	{
	
	sceneController.persis.actual_trackName = tracks[actual_track + 1].track_name;
	
	PlayerPrefs.SetInt(sceneController.persis.track_saveName, (actual_track + 1));
		
	gameEnd_window.gameObject.SetActiveRecursively(false);
	StartCoroutine(sceneController.main_gui.Retry());
	
	} else {
	
	gameEnd_window.gameObject.SetActiveRecursively(false);
	StartCoroutine(sceneController.main_gui.LoadMenu());
	
	}
	
	}


}

/// <summary>
/// Holds extra time, score, position and scale. The four-argument CoinInfo fills all of them, and
/// the parameterless one leaves the defaults.
/// </summary>
[System.Serializable]
public class BirdCoinInfo {
	
	public int extra_time,score;
	
	public Vector3 pos,local_scale;

	public virtual void CoinInfo (int et, int sc, Vector3 ps, Vector3 ls) 
	{
		
		local_scale = ls;
		extra_time = et;
		score = sc;
		pos = ps;

	}
	
	
	public virtual void CoinInfo () 
	{
		
		

	}
	

}
