/*
 * Runs a training lesson: it hides every track's objects, reads the chosen track index from
 * PlayerPrefs, shows that track's intro info windows while the game is paused, then starts a
 * countdown and leads the plane through the track's triggers in order. Each trigger calls
 * NextTrigger, which can pause to show that trigger's own info windows and then arms the next
 * trigger. After the last trigger, the lesson ends at once, or once the plane lands on the finish
 * airstrip. LessonEnd, TimeEnd and Crash all end in the gameEnd_window, and a crash blocks the two
 * victory paths.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TrainingTrack
{
	public string track_name;
	public string track_descritpion;
	public int track_start_airstrip;
	public int track_start_pos;
	public string start_input_mess;
	/// <summary>
	/// When true, reaching the last trigger does not end the lesson; Landed must then report
	/// finish_airstrip.
	/// </summary>
	public bool requires_finish_airstrip;
	public int finish_airstrip;
	public InfoWindow2[] infoWindows;
	/// <summary>
	/// SecondSetup copies this array over infoWindows on every track when the plane is a drone.
	/// </summary>
	public InfoWindow2[] droneInfoWindows;
	public GameObject root_obj;
	public TrainingTrigger2[] triggers;
	
	public float start_time;
	public string special_message_obj_name;
	public string special_message_message;
	
	public bool easy_rudder_off;
	
	public int board_id;
	
	/// <summary>
	/// Entry i configures sceneController.fansHandler.fans[i], so the scene needs at least as many
	/// fans as entries; null leaves the fans alone.
	/// </summary>
	public FanInfo[] fanSetup;
	
	public Achievement[] achievements;
}

[System.Serializable]
public class TrainingModeController : MonoBehaviour
{
	public int actual_score;
	
	public TrainingTrack[] tracks;
	public int chosen_track;
	public int actual_coin;
	public AudioClip[] audioFiles;
	
	public string releaseAreaTag;//this is a cargo area (loading or off-loading) a Plane object shall be checked for;
	public SceneController_game sceneController;
	public AirstripManager airstripsController;
	public GameObject hook_prefab;
	public GameObject hook;
	public CargoHookController hookController;
	public PlaneController planeController;
	
	public float time_left;
	
	public string gameOver_txt;
	public string victory_txt;
	public string button_text_victory;
	public string button_text_defeat;
	public InfoWindow infoWindow;//simple information window prefab
	public GameObject tmp_obj;
	
	public GameEndWindow gameEnd_window;
	
	/// <summary>
	/// Index of the trigger the player must reach next; it starts at 0 and only NextTrigger
	/// advances it.
	/// </summary>
	public int actual_trigger;
	/// <summary>
	/// Shared loop counter used by several methods, so a method called from inside another's loop
	/// over i would change that loop's position.
	/// </summary>
	private int i;
	/// <summary>
	/// Set by NextInfo after the last intro window, which lets Start leave its wait and unpause.
	/// </summary>
	private bool infoStart;
	
	private int actual_info;
	
	//music stuff
	public string[] backgroundMusic;
	public MusicController musicController;
	
	/// <summary>
	/// True while a trigger's own info windows are shown; it decides which window list DisplayInfo,
	/// NextInfo and ClearInfoPrefabs use.
	/// </summary>
	private bool trigger_info;
	private bool landing_required;
	
	private int actual_board;
	
	public bool crashed;

	private int actual_trigger_info;
	private int j;
	
	public virtual void  SetupMusic ()
	{
		musicController = (MusicController)(FindObjectOfType(typeof(MusicController)));
		musicController.in_game_menu_music = 0;
		musicController.SetupTrackList(backgroundMusic);
	}
	
	/// <summary>
	/// SecondSetup and TrackSetup both read chosen_track, so it is loaded before them. Start then
	/// waits three times: for start1, for infoStart (all intro windows dismissed), and for start2
	/// after the four-second countdown. Only after that does it send the track's start message and
	/// call RaceStart.
	/// </summary>
	public virtual IEnumerator Start ()
	{
		Setup();
		SetupMusic();
		chosen_track = PlayerPrefs.GetInt(sceneController.persis.track_saveName);
		
		while(!sceneController.start1)
			yield return null;
			
		SecondSetup();
		
		musicController.StartMusic(0);
		
		sceneController.PauseGame();
		
		TrackSetup(chosen_track);
		
		SetupFans();
		
		while(!infoStart)
			yield return null;
			
		sceneController.UnPauseGame();
		
		StartCoroutine(sceneController.StartCountdown(4));
		
		while(!sceneController.start2)
			yield return null;
		
		if(!string.IsNullOrEmpty(tracks[chosen_track].start_input_mess))
			sceneController.inputController.gameObject.SendMessage(tracks[chosen_track].start_input_mess, SendMessageOptions.DontRequireReceiver);
			
		RaceStart();
	}
	
	public virtual void  SetupFans ()
	{
		// A null fanSetup leaves the scene's fans as they are.
		if(tracks[chosen_track].fanSetup==null)
			return;
			
		
		for(i=0; i<tracks[chosen_track].fanSetup.Length; i++)
		{
			sceneController.fansHandler.fans[i].mainSwitch = tracks[chosen_track].fanSetup[i].on;
			sceneController.fansHandler.fans[i].rotationOn = tracks[chosen_track].fanSetup[i].locked;
			sceneController.fansHandler.fans[i].LateSetup();
		}
	}
	

	
	public virtual void  Setup ()
	{
		// Every track root is turned off first, so only the one that TrackSetup turns on is
		// visible.
		for (i=0; i<tracks.Length; i++)
		{
			tracks[i].root_obj.SetActiveRecursively(false);
		}
		
		sceneController = (SceneController_game)GameObject.Find("SceneController").GetComponent(typeof(SceneController_game));
		gameEnd_window = (GameEndWindow)GameObject.Find("gameEnd_window").GetComponent(typeof(GameEndWindow));
		gameEnd_window.gameObject.SetActiveRecursively(false);
		
		infoWindow = sceneController.main_gui.infoWindow;
		infoWindow.control_obj = gameObject;
	}
		
	public virtual void  SecondSetup ()//set second airstrip 
	{
		PlayerPrefs.SetInt("RemoteMode", 2);
		sceneController.inputController.remote_mode = 2;
		// Puts the plane at the start slot before the track objects are active; TrackSetup places
		// it again with the last argument set to true.
		sceneController.airstripManager.SetStartPosition(tracks[chosen_track].track_start_airstrip,tracks[chosen_track].track_start_pos,sceneController.planeScript.gameObject, false);
		sceneController.airstripManager.gameModeObj = gameObject;
		
		infoWindow.gameObject.SetActiveRecursively(true);
		
		sceneController.main_gui.SetupArrow();
		planeController = (PlaneController)FindObjectOfType(typeof(PlaneController));
		
		sceneController.main_gui.arrowController.SetTarget(tracks[chosen_track].triggers[actual_trigger].obj.transform);
		
		if(sceneController.guiController.hasMap)
			sceneController.guiController.mapController.SetTarget(tracks[chosen_track].triggers[actual_trigger].obj.transform);		
		
		infoWindow.control_obj = gameObject;
		
		// The drone swap happens before DisplayInfo(0), so the first intro window already comes
		// from the drone list.
		for(i=0; i<tracks.Length; i++)
		{
			if(planeController.isDrone)
				tracks[i].infoWindows = tracks[i].droneInfoWindows;
		}
		
		DisplayInfo(0);
	}
	
	public virtual void  TrackSetup ( int id  )
	{
		tracks[id].root_obj.SetActiveRecursively(true);

		//separate - set up triggers (coins)
		for(i=1; i<tracks[chosen_track].triggers.Length; i++)
			tracks[chosen_track].triggers[i].obj.SetActiveRecursively(false);
		
		if(tracks[id].easy_rudder_off)
			sceneController.planeScript.EasyRudderOff();
		else
			sceneController.planeScript.EasyRudderOn();
		
		sceneController.disableVehicleOpts = true;
		
		//setup achievements;
		sceneController.achievementManager.StartSetup(tracks[id].achievements);
		
		airstripsController = sceneController.airstripManager;
		airstripsController.gameModeObj = gameObject;
		airstripsController.SetStartPosition(tracks[id].track_start_airstrip,tracks[id].track_start_pos,sceneController.planeScript.gameObject, true);
	}

	public virtual void  RaceStart ()
	{
	}
	
	/// <summary>
	/// Unlocks the next track only if it is not unlocked yet. For example, with a saved value of 2
	/// and chosen_track 2 it stores 3; with chosen_track 1 it leaves 2.
	/// </summary>
	public virtual void  SaveLevel ()
	{
		if(PlayerPrefs.GetInt(sceneController.persis.actual_levelUnlock_saveName) <= chosen_track)
		PlayerPrefs.SetInt(sceneController.persis.actual_levelUnlock_saveName,chosen_track+1);
	}
	
	/// <summary>
	/// Started by a trigger when the plane reaches it. If the trigger has info windows, the
	/// coroutine pauses the game and freezes time, then waits frame by frame until NextInfo clears
	/// trigger_info. After that it sends the trigger's input message, advances actual_trigger and
	/// aims the arrow and map at the next trigger. After the last trigger it either waits for a
	/// landing or ends the lesson.
	/// </summary>
	public virtual IEnumerator NextTrigger ()
	{
		
		if(tracks[chosen_track].triggers[actual_trigger].infoWindow.Length>0)
		{
			trigger_info = true;
			sceneController.PauseGame();
			actual_trigger_info = 0;
			infoWindow.gameObject.SetActiveRecursively(true);
			TriggerPause();
			DisplayInfo(0);
		}
		
		while(trigger_info)
		{
			yield return null;
		}		
		
		sceneController.UnPauseGame();
		
		if (Debug.isDebugBuild)
			Debug.Log("NextTrigger after while");
		if(!string.IsNullOrEmpty(tracks[chosen_track].triggers[actual_trigger].input_mess))
			sceneController.inputController.gameObject.SendMessage(tracks[chosen_track].triggers[actual_trigger].input_mess, SendMessageOptions.DontRequireReceiver);
		
		actual_trigger++;
		
		// With 5 triggers, reaching index 4 moves actual_trigger to 5, which fails this test and
		// leads to the end branch.
		if(actual_trigger<tracks[chosen_track].triggers.Length)
		{
			tracks[chosen_track].triggers[actual_trigger].obj.SetActiveRecursively(true);
			sceneController.main_gui.arrowController.SetTarget(tracks[chosen_track].triggers[actual_trigger].obj.transform);
			
			if(sceneController.guiController.hasMap)
				sceneController.guiController.mapController.SetTarget(tracks[chosen_track].triggers[actual_trigger].obj.transform);
		}
		else
		{
			if(tracks[chosen_track].requires_finish_airstrip)
			{
				landing_required = true;
				sceneController.main_gui.arrowController.gameObject.active = false;
			}
			else
				StartCoroutine(LessonEnd());
		}
	}
	
	/// <summary>
	/// Does nothing unless the last trigger has already set landing_required and the reported
	/// airstrip id matches the track's finish_airstrip.
	/// </summary>
	public virtual void  Landed ( int id  )
	{
		if(landing_required && id==tracks[chosen_track].finish_airstrip)
		{
			StartCoroutine(LessonEnd());
		}
	}
	
	/// <summary>
	/// Time is restored to 1 in NextInfo once the last trigger window is dismissed.
	/// </summary>
	public virtual void  TriggerPause ()
	{
		Time.timeScale = 0;
	}
	
	
	/// <summary>
	/// Skipped once Crash has set crashed, so a crash before time runs out does not also show a
	/// victory.
	/// </summary>
	public virtual IEnumerator  TimeEnd ()
	{
		if(!crashed)
		{
			sceneController.mainAudio.PlayAudio( audioFiles[1] );
			
			sceneController.main_gui.OnScreenMessageDisplay("Time Over !!!",0, true);
			SaveLevel();
				
			yield return new WaitForSeconds( 2 );
			
			gameEnd_window.UpdatePanel(victory_txt,string.Empty);
			
			// A next-track button is offered only when another track exists. With 4 tracks and
			// chosen_track 3, 4 > 4 is false, so it calls SetupButtons(0).
			if(tracks.Length>chosen_track+1)
				gameEnd_window.SetupButtons(1);
			else
				gameEnd_window.SetupButtons(0);
		}
	}
	
	/// <summary>
	/// Setting crashed first stops a later LessonEnd or TimeEnd from showing a victory; the defeat
	/// panel follows four seconds later.
	/// </summary>
	public virtual IEnumerator  Crash ()
	{
		crashed = true;
		
		yield return new WaitForSeconds(4);
		
		gameEnd_window.UpdatePanel(gameOver_txt,string.Empty);
		gameEnd_window.SetupButtons(0);
	}
	
	public virtual IEnumerator LessonEnd ()
	{
		if(!crashed)
		{
			sceneController.main_gui.StopGameTimer();
			
			sceneController.main_gui.OnScreenMessageDisplay("LESSON COMPLETED !!!",0, true);
			
			CheckTrackAchievements();
			
			SaveLevel();
			
			yield return new WaitForSeconds( 2 );
			
			gameEnd_window.UpdatePanel(victory_txt,string.Empty);
			
			if(tracks.Length>chosen_track+1)
				gameEnd_window.SetupButtons(1);
			else
				gameEnd_window.SetupButtons(0);
		}
		
	}
	
	public virtual void  CheckTrackAchievements ()
	{
		sceneController.achievementManager.CheckLoginAndConnection();
		
		// Each achievement uses the first flag that is set: time achievements get the game timer,
		// score achievements get actual_score, and fixed-percentage ones are completed outright.
		for(i=0; i<tracks[chosen_track].achievements.Length; i++)
		{
			if(tracks[chosen_track].achievements[i].isTime)
				tracks[chosen_track].achievements[i].CheckTimeScore( sceneController.main_gui.gameTime.intTime );
			else if(tracks[chosen_track].achievements[i].isScore)
				tracks[chosen_track].achievements[i].CheckTimeScore( actual_score );
			else if(tracks[chosen_track].achievements[i].isFixedPercentage)
				tracks[chosen_track].achievements[i].Completed();
		}
	}
	
	/// <summary>
	/// Stores the next index under the key that Start reads, then runs main_gui.Retry; on the last
	/// track it loads the menu instead.
	/// </summary>
	public virtual void  Next ()
	{
		if(tracks.Length > chosen_track+1)
		{
			PlayerPrefs.SetInt(sceneController.persis.track_saveName,chosen_track+1);
			gameEnd_window.gameObject.SetActiveRecursively(false);
			StartCoroutine(sceneController.main_gui.Retry());
		}
		else
		{
			gameEnd_window.gameObject.SetActiveRecursively(false);
			StartCoroutine(sceneController.main_gui.LoadMenu());
		}
	}
	
	/// <summary>
	/// Advances whichever window list is active. For example, with 3 intro windows and actual_info
	/// at 2, it becomes 3 and is not below 3, so the window closes and infoStart releases Start.
	/// The trigger branch also sets time back to 1.
	/// </summary>
	public virtual void  NextInfo ()
	{
		if(!trigger_info)
		{
			actual_info++;
			
			if(actual_info<tracks[chosen_track].infoWindows.Length)
				DisplayInfo(actual_info);
			else
			{
				ClearInfoPrefabs();
				infoWindow.gameObject.SetActiveRecursively(false);
				infoStart = true;
			}
		}
		else
		{
			actual_trigger_info++;
			
			if(actual_trigger_info<tracks[chosen_track].triggers[actual_trigger].infoWindow.Length)
				DisplayInfo(actual_trigger_info);
			else
			{
				ClearInfoPrefabs();
				infoWindow.gameObject.SetActiveRecursively(false);
				trigger_info = false;
				Time.timeScale = 1;
			}
		}
	}

	/// <summary>
	/// Destroys the instances that DisplayInfoPrefabs stored in loaded_prefab, for every window in
	/// the active list and not only the current one.
	/// </summary>
	public virtual void  ClearInfoPrefabs ()
	{
		InfoWindow2[] windows = trigger_info ? tracks[chosen_track].triggers[actual_trigger].infoWindow : tracks[chosen_track].infoWindows;
		for(i=0;i<windows.Length; i++)
		{
			if(windows[i].display_prefabs!=null)
			{
				if(windows[i].display_prefabs.Length>0)
				{
					for(j=0; j<windows[i].display_prefabs.Length; j++)
					{
						if(windows[i].display_prefabs[j].loaded_prefab)
						{
							DestroyImmediate( windows[i].display_prefabs[j].loaded_prefab );
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// When prefab_parent names an object, it is found by name each time. Without a parent, the
	/// local position and rotation act as world values. The instance is kept in loaded_prefab so
	/// ClearInfoPrefabs can destroy it later.
	/// </summary>
	public virtual void  DisplayInfoPrefabs ( DisplayPrefab obj  )
	{
		
		if(!string.IsNullOrEmpty( obj.prefab_parent ))
			obj.prefab_parent_obj = GameObject.Find( obj.prefab_parent );
		
		obj.loaded_prefab = (GameObject)Instantiate( obj.prefab_to_load );
		
		if(obj.prefab_parent_obj)
			obj.loaded_prefab.transform.parent = obj.prefab_parent_obj.transform;
			
		obj.loaded_prefab.transform.localPosition = obj.prefab_local_pos;
		obj.loaded_prefab.transform.localEulerAngles = obj.prefab_local_rot;
	}
	
	public virtual void  DisplayInfo ( int id  )								//displays the popup info window
	{
		// Previous panel content and spawned prefabs are cleared first, so only the requested
		// window's prefabs exist at a time.
		infoWindow.ClearPanel();
		
		ClearInfoPrefabs();//clears previous prefabs
		
		if(!trigger_info)
		{
			if(id< tracks[chosen_track].infoWindows.Length)
			{
				infoWindow.UpdatePanel
					(
							tracks[chosen_track].infoWindows[id].title,
							tracks[chosen_track].infoWindows[id].content_txt,
							tracks[chosen_track].infoWindows[id].content_img
					);
				
				if(tracks[chosen_track].infoWindows[id].display_prefabs.Length>0)
				{
					for(i=0; i<tracks[chosen_track].infoWindows[id].display_prefabs.Length; i++)
						DisplayInfoPrefabs( tracks[chosen_track].infoWindows[id].display_prefabs[i] );
				}
					
			}
			else
				Debug.Log("TrainingModeController.js     DisplayInfo(id : " + id + " ) ERROR, id more than array length!!!!!! ");
		}
		else
		{
			infoWindow.UpdatePanel
					(
						tracks[chosen_track].triggers[actual_trigger].infoWindow[id].title,
						tracks[chosen_track].triggers[actual_trigger].infoWindow[id].content_txt,
						tracks[chosen_track].triggers[actual_trigger].infoWindow[id].content_img
					);
			
			if(tracks[chosen_track].triggers[actual_trigger].infoWindow[id].display_prefabs.Length>0)
			{
				for(i=0; i<tracks[chosen_track].triggers[actual_trigger].infoWindow[id].display_prefabs.Length; i++)
					DisplayInfoPrefabs(tracks[chosen_track].triggers[actual_trigger].infoWindow[id].display_prefabs[i] );
			}
		}
	}
	
	public virtual void  Main ()
	{
	}
}
