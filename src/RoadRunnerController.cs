/*
 * Runs one round of a timed scoring mode in which the player's plane earns points for flying close
 * to terrain. The Start coroutine sets up music, the GUI, the plane, a RoadRunnerSensor added to
 * the smoothed plane and the start position. It then shows the track's tips and starts the
 * countdown, waiting on the scene controller's start0, start1 and start2 flags between stages.
 * Once play begins, UpdateScore polls the sensor every 0.2 seconds to refresh the score and the
 * two corner labels. TimeEnd or Crash leads into Finished, which saves unlock progress, checks the
 * score board and offers the next track or the end of the game.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]

public class RoadRunnerController:MonoBehaviour{

	/// <summary>
	/// Shown in the top-left label whenever the sensor reports the plane as upside down.
	/// </summary>
	public string inverted_text="INVERTED";
	public string height_mod_text="SCORE MOD : ";

	/// <summary>
	/// Indexed by actual_track, so each run reads its tips, score rate, sensor range, start runway,
	/// start time and board id from one entry.
	/// </summary>
	public RoadRunnerTrack[] tracks;

	public SceneController_game sceneController;

	public AirstripManager airstripsController;

	public float actual_score=0;

	public RoadRunnerSensor roadRunner_sensor;

	public float sens_range;

	public PlaneController plane_c;
	public GameObject plane_o;
	public GameObject plane_s_o;
	public PlaneSmoother plane_s;

	public float score_per_sec;

	public bool canStart=false;

	public bool debug=false;

	public int level=0;
	public int actual_track=0;

	public AudioClip[] audioFiles;

	public float standarGameTime;

	public InGameInfoWindow infoWindow;
	
	public GameEndWindow gameEnd_window;

	public LayerMask rayMask;

	public TextMesh top_left_text;
	public TextMesh top_right_text;

	public string[] backgroundMusic;
	public MusicController musicController;

#region StartUpSection
	public virtual IEnumerator Start(){
		
		// The scene must hold an object named SceneController, because every later stage reads its
		// flags and GUI through this reference.
		sceneController=(SceneController_game)GameObject.Find("SceneController").GetComponent(typeof(SceneController_game));

		SetupMusic();

		// GuiSetup and MainSetup run only after start0 is set, so the GUI and plane they look up
		// exist by then.
		while (!sceneController.start0)
			{	
				yield return new WaitForSeconds(0.1f);
			}
		
		GuiSetup();
		MainSetup();

		while (!sceneController.start1)
			{	
				yield return new WaitForSeconds(0.1f);
			}

//	Wait for StartMessage:

		if (tracks[actual_track].tips.Length>0){
			yield return new WaitForSeconds(0.1f);
			// Tips are shown only for tracks that define some, so a track with no tips goes
			// straight to the music and countdown.
			infoWindow.control_obj=this.gameObject;
			TrackDescription(0);
			yield return new WaitForSeconds(0.1f);
			// TrackDescription sets info_check, and only NextInfo clears it after the last tip, so
			// play waits here until every tip has been paged through.
			while(info_check){yield return null;}
		}

		musicController.StartMusic(0);
		// The countdown runs at the same time, and GameStart waits for start2 to be set.
		StartCoroutine(sceneController.StartCountdown(4));
		
		while (!sceneController.start2)
			{
				yield return new WaitForSeconds(0.1f);
			}	
	
		GameStart();
	}

	public virtual void SetupMusic(){
		musicController=(MusicController)FindObjectOfType(typeof(MusicController));
		musicController.SetupTrackList(backgroundMusic);
		musicController.in_game_menu_music=0;
	}
	
	/// <summary>
	/// True while tips are on screen; actual_info is the index of the tip now shown.
	/// </summary>
	bool info_check=false;
	int actual_info=0;

//main_setup:
	public virtual void MainSetup(){

		// The track index comes from PlayerPrefs, so Next can pick the following track by writing
		// this key before the scene restarts.
		actual_track=PlayerPrefs.GetInt(sceneController.persis.track_saveName);
		plane_c=sceneController.planeScript;
		plane_o=plane_c.gameObject;
		plane_s=plane_c.planeSmoother;
		plane_s_o=plane_c.smoothedPlane.gameObject;
		
		// The sensor sits on the smoothed plane, so its rays start from that object's transform.
		roadRunner_sensor=(RoadRunnerSensor)plane_s_o.AddComponent(typeof(RoadRunnerSensor));
		// The sensor's Setup coroutine waits until canStart is set in GameStart, so no score
		// builds up before the countdown ends.
		StartCoroutine(roadRunner_sensor.Setup(plane_c,tracks[actual_track].score_per_sec,rayMask,(RoadRunnerController)gameObject.GetComponent(typeof(RoadRunnerController)),tracks[actual_track].sens_range));
		
		airstripsController=sceneController.airstripManager;
		airstripsController.gameModeObj=this.gameObject;
		airstripsController.SetStartPosition(tracks[actual_track].start_airfield,tracks[actual_track].start_runway_pos,plane_o.gameObject,true);
	}

//---GameSetup:

	public virtual void GuiSetup(){

		//Setup window:
		
		if (FindObjectsOfType(typeof(GameEndWindow)) != null)
		{
			gameEnd_window=(GameEndWindow)FindObjectOfType(typeof(GameEndWindow));
			gameEnd_window.gameObject.SetActiveRecursively(false);
		}
		
		infoWindow=sceneController.main_gui.inGameInfo;
	
		sceneController.main_gui.UpdateScore(1,"SCORE : ","000");
		sceneController.main_gui.UpdateScore(2,"TIME LEFT : ","000");
	
		top_right_text=	(TextMesh)GameObject.Find("top_right_text_0").GetComponent(typeof(TextMesh));
		top_left_text=	(TextMesh)GameObject.Find("top_left_text_0").GetComponent(typeof(TextMesh));

		top_right_text.gameObject.renderer.enabled=true;
		
		sceneController.main_gui.SetupCountdownTimer(1);
	}
#endregion

	public virtual void TrackDescription(int id){
		info_check=true;
		infoWindow.gameObject.SetActiveRecursively(true);
		infoWindow.ClearPanel();
		actual_info=id;
		infoWindow.UpdatePanel(tracks[actual_track].tips[id].title,tracks[actual_track].tips[id].content);
	}

	public virtual IEnumerator NextInfo(){
		yield return new WaitForSeconds(0.2f);
		//check next:
		actual_info=actual_info+1;
			if (actual_info>=tracks[actual_track].tips.Length){
				// end
				infoWindow.gameObject.SetActiveRecursively(false);
				yield return new WaitForSeconds(0.2f);
				info_check=false;
			}else{
				//type next:
				TrackDescription(actual_info);
			}
	}
	
	public virtual void GameStart(){
		//Start Timer:
		sceneController.main_gui.StartCountdownTimer(tracks[actual_track].start_time);
		canStart=true;
		// Starts at once and then repeats every 0.2 seconds for the rest of the scene.
		InvokeRepeating("UpdateScore",0,0.2f);
	}

//Game script:

	string tmp_sc_string;

	public virtual void UpdateScore(){
		
		// The sensor's raw score is scaled by 100 and rounded, so a raw 12.34 is shown as 1234.
		// Finished submits this displayed value.
		actual_score=Mathf.Round(roadRunner_sensor.actual_score*100);
		
		sceneController.main_gui.UpdateScore(1,"SCORE : ",actual_score.ToString());

		//Check inverted & score_mod:
		if (roadRunner_sensor.inverted){
			top_left_text.gameObject.renderer.enabled=true;
			top_left_text.text=inverted_text;
		}else{
			top_left_text.gameObject.renderer.enabled=false;
			
		}
		if (roadRunner_sensor.in_range){
			top_right_text.gameObject.renderer.enabled=true;
			// The multiplier is the sensor's 0–1 closeness times ten. For example, 0.35 becomes
			// "3.5", which is longer than two characters and is cut to "3", while 1 becomes "10"
			// and is kept whole.
			tmp_sc_string= (roadRunner_sensor.score_mod_dist*10).ToString();
			if (tmp_sc_string.Length>2) tmp_sc_string=tmp_sc_string.Substring(0,1);
			top_right_text.text=height_mod_text+tmp_sc_string+"X";
		}else{
			top_right_text.gameObject.renderer.enabled=false;
		}
	}
	
	bool isHighScore=false;
	
	//Events:
	public virtual void AddTime(float tm){
		if(debug)Debug.Log("TIME ADD");
		sceneController.main_gui.CountdownTimerAdd(tm);
	}

	public int actual_board=0;
	
	public int finish_status=0;
	bool finished=false;

	/// <summary>
	/// finish_status is shared with Crash, so whichever ending fires first runs and any later call
	/// does nothing.
	/// </summary>
	public virtual IEnumerator TimeEnd(){
		if (finish_status==0){
				finish_status+=1;
				
				sceneController.mainAudio.PlayAudio(audioFiles[0]);
				sceneController.inputController.control_mode=3;
				yield return new WaitForSeconds(1);
				sceneController.main_gui.OnScreenMessageDisplay("Time Over !!!",0, true);
				yield return new WaitForSeconds(1);
				
				StartCoroutine(Finished());
		}
	}
	
	public virtual IEnumerator Crash(){
		if (finish_status==0){
				finish_status+=1;
				// The four-second pause is left between a crash and the end screen.
				yield return new WaitForSeconds(4);
				sceneController.mainAudio.PlayAudio(audioFiles[0]);
				StartCoroutine(Finished());
		}
	}

	string tmp_end_string;

	/// <summary>
	/// The finished flag keeps the end sequence from running twice, even when it is started from
	/// more than one place.
	/// </summary>
	public virtual IEnumerator Finished(){
		if (!finished){
			isHighScore=false;
			finished=true;
			sceneController.inputController.control_mode=3;
			sceneController.main_gui.StopCountdownTimer();
			// Progress is written only when the stored unlock level is not already past this
			// track, so replaying an earlier track never lowers it. For example, track 2 with a
			// stored 1 saves 3.
			if (PlayerPrefs.GetInt(sceneController.persis.actual_levelUnlock_saveName)<=actual_track)SaveLevel();
			sceneController.mainAudio.PlayAudio(audioFiles[0]);
			sceneController.main_gui.OnScreenMessageDisplay("CONGRATULATIONS!",0, true);
			yield return new WaitForSeconds(0.3f);
			sceneController.main_gui.OnScreenMessageDisplay("MISSION ACCOMPLISHED",0, true);
			yield return new WaitForSeconds(0.5f);
			
			//Submit the Score:
			actual_board=sceneController.scoreSubmit.FindBoard(tracks[actual_track].board_id);
			// The score is cast to int for the board, which holds integer scores.
			if (sceneController.scoreSubmit.IsHighScore(actual_board,(int)actual_score)) isHighScore=true;
			yield return new WaitForSeconds(2);
			
			sceneController.guiController.PauseGame();
			tmp_end_string="Congratulations"+"\n"+" FINAL SCORE : "+actual_score;
			gameEnd_window.UpdatePanel(tmp_end_string,"");
		
			if (isHighScore){
				gameEnd_window.IsHighScore();
				// In the editor the high score is flagged on the window but not stored locally.
				if (!Application.isEditor){
					yield return StartCoroutine(sceneController.scoreSubmit.AddLocalScore(actual_board,(int)actual_score));
				}
			}
			 
			// Button set 1 offers a next track only when one exists after the current index;
			// otherwise set 0 ends the game.
			if (tracks.Length>(actual_track+1))
				gameEnd_window.SetupButtons(1);//1, Next Track
			else 
				gameEnd_window.SetupButtons(0);//0, End GAME
		}
	}

	public virtual void SaveLevel(){
		PlayerPrefs.SetInt(sceneController.persis.actual_levelUnlock_saveName,(actual_track+1));
	}

	public virtual void Next(){
		gameEnd_window.gameObject.SetActiveRecursively(false);
		if (tracks.Length>(actual_track+1)){
			// Writing the following track index here is what makes MainSetup start that track on
			// the next run.
			PlayerPrefs.SetInt(sceneController.persis.track_saveName,(actual_track+1));
			StartCoroutine(sceneController.main_gui.Retry());
		}else{
			StartCoroutine(sceneController.main_gui.LoadMenu());
		}
	}
}
