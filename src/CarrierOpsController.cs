/*
 * Runs a carrier-operations level in which the plane must land on a sequence of airstrips,
 * sometimes flying through that airstrip's coins first. Start is a coroutine that waits on the
 * scene controller's start0, start1 and start2 flags in turn, with GUI and track setup, tips and
 * the countdown between them. After that, the public Landed, CoinReached, TimeEnd and Crash
 * methods drive progress. They share next_airstrip, actual_coin and each entry's can_land to
 * decide what the guidance arrow points at. endStatus lets only the first of TimeEnd, Crash or
 * Finished carry on.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CarrierOpsController : MonoBehaviour {
	
	/// <summary>
	/// Indexed by actual_track; each track's airstrip_list gives the landing order, and its entries
	/// carry coins, can_land, id and time_to_add.
	/// </summary>
	public CarrierModeTrack[] tracks;
	public string victory_txt;
	public string gameOver_txt;
	public string button_text_defeat;
	public SceneController_game sceneController;
	
	public float actual_score;
	/// <summary>
	/// Index into the current track's airstrip_list; next_airstrip_id is that entry's id, which
	/// Landed compares against.
	/// </summary>
	public int next_airstrip;
	public int next_airstrip_id;
	
	public PlaneController plane_c;
	public GameObject plane_o;
	public GameObject plane_s_o;
	public PlaneSmoother plane_s;
	
	public float score_per_sec;
	public bool canStart;
	public bool debug;
	public int level;
	public int actual_track;
	public InGameInfoWindow infoWindow;
	public AudioClip[] audioFiles;
	
	public float standarGameTime;
	
	public AirstripManager airstripsController;
	
	public GameEndWindow gameEnd_window;
	public string[] backgroundMusic;
	public MusicController musicController;
	
	private bool instantWin;
	
	/// <summary>
	/// Loop counters used by DisableCoins.
	/// </summary>
	private int i;
	private int j;
	private int k;
	
	/// <summary>
	/// True while the tip panel is showing; Start waits for NextInfo to clear it.
	/// </summary>
	private bool info_check;
	private int actual_info;
	
	/// <summary>
	/// Set by an accepted landing so a repeated Landed call cannot advance twice before
	/// NextAirstrip has set up the next target.
	/// </summary>
	private bool land_check;
	
	private bool crashed;
	private bool finished;
	


        public IEnumerator Start()
        {
    	// Looked up by object name, so the scene needs an object named SceneController carrying
    	// this component; every later step reads through it.
    	sceneController = (SceneController_game)GameObject.Find("SceneController").GetComponent(typeof(SceneController_game));
    
    	SetupMusic();
    	
    	while(sceneController.start0 == false){
    		yield return null;
    	} 
    	
    	// GuiSetup fills infoWindow and MainSetup loads actual_track; both are needed before the
    	// tip check below.
    	GuiSetup();
    	MainSetup();
    	
    	    	
       	while(sceneController.start1 == false){
    		yield return null;
    	} 
    	   // Only tracks with tips open the info panel; otherwise the countdown starts straight
    	   // away.
    	   if(tracks[actual_track].tips.Length > 0){	
    	   	  yield return new WaitForSeconds(0.1f);
    	   	   infoWindow.control_obj = gameObject;
    	   	  TrackDescription(0); 
    	   	   yield return new WaitForSeconds(0.1f);
    	   	   
    		// Holds here until NextInfo has gone past the last tip and cleared info_check.
    		while(info_check == true){
    		yield return null;
    		} 
    		
    	}
    	
    	 	musicController.StartMusic(0);
      	StartCoroutine(sceneController.StartCountdown(4)); //Time to start level
      	while(sceneController.start2 == false){
    		yield return null;
    	} 
      	
      	// GameStart sets canStart, so Landed ignores every landing before start2.
      	GameStart();	
      	
      	if(instantWin == true){
      	yield return new WaitForSeconds(2);
       	StartCoroutine(Finished()); 
      	}
        }
	
	
	public virtual void SetupMusic(){
		musicController = (MusicController)FindObjectOfType(typeof(MusicController));
		musicController.SetupTrackList(backgroundMusic);
		musicController.in_game_menu_music = 0;
	}
	
	/// <summary>
	/// Hides every coin on every airstrip of every track, skipping null or empty coin arrays, so
	/// that GameStart, CoinReached and NextAirstrip can reveal them one at a time.
	/// </summary>
	public virtual void DisableCoins()
	{
		i = 0;
		while(i < tracks.Length){
				
			j = 0;
			while(j < tracks[i].airstrip_list.Length){
				
				if(tracks[i].airstrip_list[j].coins != null && tracks[i].airstrip_list[j].coins.Length > 0 ){
					k = 0;
					while(k < tracks[i].airstrip_list[j].coins.Length){
						
						tracks[i].airstrip_list[j].coins[k].SetActiveRecursively(false);
					
					k++;
					}
				}
			j++;
			}
		i++;
		}
	}
	
	public virtual void MainSetup(){
		// Saved index of the chosen track; PlayerPrefs.GetInt returns 0 when the key is absent,
		// giving the first track.
		actual_track = PlayerPrefs.GetInt(sceneController.persis.track_saveName); 
		
		
		//PLANE 
		plane_c = sceneController.planeScript;
		plane_o = plane_c.gameObject;
		plane_s = plane_c.planeSmoother;
		plane_s_o = plane_c.smoothedPlane.gameObject;

		//get airstrips container for start setup
		airstripsController = sceneController.airstripManager;
		airstripsController.gameModeObj = this.gameObject;
		
		DisableCoins();
		// Places the plane at the track's start airfield and runway position before the game
		// begins.
		airstripsController.SetStartPosition(tracks[actual_track].start_airfield,tracks[actual_track].start_runway_pos,plane_o.gameObject, true);
		
	

	} 
	
/// <summary>
/// Sets up the first target. An airstrip with coins stays closed to landing and shows coin
/// actual_coin. One without coins opens at once, and the arrow and map point at its first start
/// position.
/// </summary>
public virtual void GameStart(){
	next_airstrip_id = tracks[actual_track].airstrip_list[next_airstrip].id;
	
	
	if(tracks[actual_track].airstrip_list[next_airstrip].coins != null && tracks[actual_track].airstrip_list[next_airstrip].coins.Length > 0){			
			 tracks[actual_track].airstrip_list[next_airstrip].can_land = false;
			 tracks[actual_track].airstrip_list[next_airstrip].coins[actual_coin].SetActiveRecursively(true);
			 sceneController.main_gui.arrowController.SetTarget(tracks[actual_track].airstrip_list[next_airstrip].coins[actual_coin].transform);
			 if(sceneController.guiController.hasMap)
			 sceneController.guiController.mapController.SetTarget(tracks[actual_track].airstrip_list[next_airstrip].coins[actual_coin].transform);
			
	} else { 
			tracks[actual_track].airstrip_list[next_airstrip].can_land = true;
		 	// airstrips is indexed by the entry's id, not by next_airstrip, so each id must be a
		 	// valid index into airstripsController.airstrips.
		 	sceneController.main_gui.arrowController.SetTarget(airstripsController.airstrips[tracks[actual_track].airstrip_list[next_airstrip].id].start_pos[0].transform);
		 	if(sceneController.guiController.hasMap)
		 	sceneController.guiController.mapController.SetTarget(airstripsController.airstrips[tracks[actual_track].airstrip_list[next_airstrip].id].start_pos[0].transform);
	 
		}
	 	
	 	sceneController.main_gui.StartGameTimer();
		
		canStart = true;
}	

	

/// <summary>
/// Hides the game-end window until an end coroutine needs it, takes the info window and sets up the
/// score rows, timer and arrow.
/// </summary>
public virtual void GuiSetup() {
		
	//Setup FlightEnd_window
	if((GameEndWindow)FindObjectOfType(typeof(GameEndWindow)) != null){ 
		 gameEnd_window = (GameEndWindow)FindObjectOfType(typeof(GameEndWindow));
		 gameEnd_window.gameObject.SetActiveRecursively(false);
		
	}	
	
	infoWindow = sceneController.main_gui.inGameInfo;
	
	
	sceneController.main_gui.UpdateScore(1, "CARRIER OPS ","");	
	sceneController.main_gui.UpdateScore(2, "TIME : ","00 : 00 : 00");
	
	    	sceneController.main_gui.SetupGameTimer(1);
		sceneController.main_gui.SetupArrow();
		
		
}
	


/// <summary>
/// Marks the panel as open, shows the tip and records id so NextInfo knows which tip follows.
/// </summary>
public virtual void TrackDescription(int id){
			
			info_check = true;
			infoWindow.gameObject.SetActiveRecursively(true);
			infoWindow.ClearPanel();
			actual_info = id;
			infoWindow.UpdatePanel(tracks[actual_track].tips[id].title, tracks[actual_track].tips[id].content );
					
}


/// <summary>
/// Steps through the tips. With 3 tips, calls move actual_info to 1 and then 2 and show them. The
/// next call reaches 3, which equals Length, so the panel hides and info_check clears 0.2 s later,
/// which releases Start.
/// </summary>
public virtual IEnumerator NextInfo(){

actual_info = actual_info + 1;


		if(actual_info < tracks[actual_track].tips.Length) {		
			TrackDescription(actual_info);
			
		} else 	{
			
			infoWindow.gameObject.SetActiveRecursively(false);
			yield return new WaitForSeconds(0.2f);
			info_check = false;
			
		}
			 
		

}

/// <summary>
/// Accepts a landing only when the id matches, no landing is pending, the game has started and the
/// entry's coins are all collected (can_land).
/// </summary>
public virtual void Landed(int id){
	if(id == next_airstrip_id && land_check == false && canStart == true && tracks[actual_track].airstrip_list[next_airstrip].can_land == true){
				land_check = true;
				NextAirstrip();	}		else	{
			Debug.Log(" <<<<<<<<<<<< Wrong Airstrip >>>>>>>>>>> ");}
}

/// <summary>
/// With 3 coins, the first two calls raise actual_coin to 1 and 2 and reveal the next coin. The
/// third reaches 3 &gt;= Length, unlocks landing and points the arrow at the airstrip.
/// </summary>
public virtual void CoinReached(){
	sceneController.mainAudio.PlayAudio(audioFiles[2]);
actual_coin = actual_coin + 1;
		if(actual_coin >= tracks[actual_track].airstrip_list[next_airstrip].coins.Length){
			
			tracks[actual_track].airstrip_list[next_airstrip].can_land = true;
			sceneController.main_gui.arrowController.SetTarget(airstripsController.airstrips[tracks[actual_track].airstrip_list[next_airstrip].id].start_pos[0]);
			if(sceneController.guiController.hasMap)
			sceneController.guiController.mapController.SetTarget(airstripsController.airstrips[tracks[actual_track].airstrip_list[next_airstrip].id].start_pos[0]);
		} else{
	
		tracks[actual_track].airstrip_list[next_airstrip].coins[actual_coin].SetActiveRecursively(true);
		sceneController.main_gui.arrowController.SetTarget(tracks[actual_track].airstrip_list[next_airstrip].coins[actual_coin].transform);
		if(sceneController.guiController.hasMap)
		sceneController.guiController.mapController.SetTarget(tracks[actual_track].airstrip_list[next_airstrip].coins[actual_coin].transform);
	}
	
}

/// <summary>
/// Moves to the next entry and resets actual_coin before it is used as an index. Going past the
/// last entry calls Finished instead.
/// </summary>
public virtual void NextAirstrip(){
	
	next_airstrip = next_airstrip +1;

	actual_coin = 0;
	
	if(next_airstrip < tracks[actual_track].airstrip_list.Length){
		
		sceneController.mainAudio.PlayAudio(audioFiles[2]);
		
		// The bonus time comes from the entry being entered, not the one just landed on.
		AddTime(tracks[actual_track].airstrip_list[next_airstrip].time_to_add);	
		
		next_airstrip_id = tracks[actual_track].airstrip_list[next_airstrip].id;
			
		sceneController.main_gui.OnScreenMessageDisplay("SUCCESSFULL LANDING !   BUT IS NOT OVER ",0, true);
		
		
		if(tracks[actual_track].airstrip_list[next_airstrip].coins != null && tracks[actual_track].airstrip_list[next_airstrip].coins.Length > 0){			
			 tracks[actual_track].airstrip_list[next_airstrip].can_land = false;
			 tracks[actual_track].airstrip_list[next_airstrip].coins[actual_coin].SetActiveRecursively(true);
			 sceneController.main_gui.arrowController.SetTarget(tracks[actual_track].airstrip_list[next_airstrip].coins[actual_coin].transform);
			 if(sceneController.guiController.hasMap)
			 sceneController.guiController.mapController.SetTarget(tracks[actual_track].airstrip_list[next_airstrip].coins[actual_coin].transform);
			
		} else { 
			tracks[actual_track].airstrip_list[next_airstrip].can_land = true;
		 	sceneController.main_gui.arrowController.SetTarget(airstripsController.airstrips[tracks[actual_track].airstrip_list[next_airstrip].id].start_pos[0].transform);
		 	if(sceneController.guiController.hasMap)
		 	sceneController.guiController.mapController.SetTarget(airstripsController.airstrips[tracks[actual_track].airstrip_list[next_airstrip].id].start_pos[0].transform);
	 
		}
	 	
		// Reset only when another airstrip remains; after the last landing it stays true, so later
		// landings are ignored.
		land_check = false; 
	} else StartCoroutine(Finished());

}


public virtual void UpdateScore(){
	sceneController.main_gui.UpdateScore(1, "SCORE : ", actual_score.ToString());


}

public virtual void AddTime(float tm){
	sceneController.main_gui.CountdownTimerAdd(tm);
}

/// <summary>
/// Index of the coin now shown on the current airstrip; it is reset to 0 by NextAirstrip.
/// </summary>
public int actual_coin;

/// <summary>
/// Runs only when no other end has started. It sets control_mode 3 like Crash and Finished, shows
/// the defeat panel after 2 s and then pauses.
/// </summary>
public virtual IEnumerator TimeEnd(){
if(endStatus == 0) {
	endStatus = endStatus +1;
		sceneController.mainAudio.PlayAudio(audioFiles[0]);
		sceneController.inputController.control_mode = 3; 
		 
			
			sceneController.main_gui.OnScreenMessageDisplay("Time Over !!!",0, true);
			yield return new WaitForSeconds(2);
			gameEnd_window.UpdatePanel("TIME OVER","");
			gameEnd_window.ButtonCheck("defeat");
			gameEnd_window.SetupButtons(0);
			sceneController.guiController.PauseGame();
			

		}
}

/// <summary>
/// Sets crashed so Finished cannot run later, and waits 4 s before the sound and the pause.
/// </summary>
public virtual IEnumerator Crash(){
if(endStatus == 0) {
	endStatus = endStatus +1;
		sceneController.inputController.control_mode = 3; 
	 	crashed = true;
		yield return new WaitForSeconds(4);
		sceneController.mainAudio.PlayAudio(audioFiles[0]);

			yield return new WaitForSeconds(0.1f);
			sceneController.guiController.PauseGame();
			gameEnd_window.UpdatePanel(gameOver_txt, "");
			gameEnd_window.SetupButtons(0);

		}
}

private bool isHighScore;
public int actual_board;

/// <summary>
/// 0 while playing; the first end coroutine raises it to 1 and the other two then do nothing.
/// </summary>
public int endStatus;

public virtual IEnumerator Finished(){
if(finished == false && crashed == false && endStatus == 0) {
	endStatus = endStatus +1;
	isHighScore = false;
	sceneController.main_gui.StopGameTimer();	
	finished = true;
	sceneController.inputController.control_mode = 3; 
	sceneController.main_gui.StopCountdownTimer();
	sceneController.main_gui.OnScreenMessageDisplay("FLIGHT COMPLETED !!!",0, true);	
			
	
	// Saves only if the stored unlock is at most this track. With unlock 1 on track 1 it saves 2,
	// and with unlock 2 on track 1 it saves nothing, so replaying never lowers it.
	if(PlayerPrefs.GetInt(sceneController.persis.actual_levelUnlock_saveName) <= actual_track) SaveLevel();
	sceneController.mainAudio.PlayAudio(audioFiles[1]);
	yield return new WaitForSeconds(0.5f); 
	actual_board = sceneController.scoreSubmit.FindBoard(tracks[actual_track].board_id);
	//check if its a high score
	if(sceneController.scoreSubmit.IsHighScore(actual_board,sceneController.main_gui.gameTime.intTime)) isHighScore = true;
	yield return new WaitForSeconds(2);
	
	sceneController.guiController.PauseGame();
	gameEnd_window.UpdatePanel(victory_txt, "");
	if(isHighScore){
	gameEnd_window.IsHighScore();
	gameEnd_window.IsHighScore();
    // Waits for the local score to be stored before the buttons are set up.
    yield return StartCoroutine(sceneController.scoreSubmit.AddLocalScore(actual_board,sceneController.main_gui.gameTime.intTime));
    } 
    // Button set 1 when a further track exists, otherwise 0.
    if(tracks.Length > actual_track + 1)  gameEnd_window.SetupButtons(1);else  	gameEnd_window.SetupButtons(0);
	
	
	}
}

public virtual void SaveLevel(){
PlayerPrefs.SetInt(sceneController.persis.actual_levelUnlock_saveName, actual_track+1);
}

/// <summary>
/// With 5 tracks and actual_track 4, 5 &gt; 5 fails and the menu loads. Otherwise the next index is
/// saved, and MainSetup reads that saved index on its next run.
/// </summary>
public virtual void Next(){
		if(tracks.Length > actual_track +1) {
			sceneController.persis.actual_trackName = tracks[actual_track+1].track_name; 
			PlayerPrefs.SetInt(sceneController.persis.track_saveName,actual_track+1); 
			gameEnd_window.gameObject.SetActiveRecursively(false);
			StartCoroutine(sceneController.main_gui.Retry());
		}else {
		gameEnd_window.gameObject.SetActiveRecursively(false);
		StartCoroutine(sceneController.main_gui.LoadMenu());
	}
		


}
              



}
