/*
 * Drives one plane combat track from scene start to result. Start finds the scene objects, reads
 * the chosen track from PlayerPrefs, shows that track's tips and waits for the player to page
 * through them, then runs the countdown and points turrets at the player's plane. NextTarget
 * enables the chosen track's targets one at a time, steers the GUI arrow and may add countdown
 * time. Clearing the last target either ends the race at once or waits for a landing on the
 * track's landing airstrip, reported through Landed. RaceEnd, TimeEnd and Crash share
 * finish_status, so only the first of them to run produces an end screen.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class CombatModeController_plane : MonoBehaviour
{
	public Achievement[] achievements;
	public PlaneCombatTrack[] tracks;
	public bool hasMenuMusic;
	public int music_id;
	public int chosen_track;
	public int actual_target;
	public bool enable_arrow_min_distance;
	public float arrow_min_distance;
	public Transform common_target;
	public string[] gameMode_sound_path;
	public AudioClip[] audioFiles;
	public string[] backgroundMusic;
	public MusicController musicController;
	public AirstripManager airstripController;
	/// <summary>
	/// Blocks Landed from the start of Start until ten seconds after RaceStart, so touching down
	/// during that time neither adds time nor ends the race.
	/// </summary>
	private bool land_lock;
	public SceneController_game sceneController;
	public GameObject smoke_damage_effect;
	public Transform actual_start_pos;
	public float time_left;
	public GameObject[] target_prefabs;
	public GameObject gold_target_prefab;
	public GameObject red_target_prefab;
	public string gameOver_txt;
	public string victory_txt;
	public string button_text_victory;
	public string button_text_defeat;
	public InGameInfoWindow infoWindow;
	public GameEndWindow gameEnd_window;
	public int actual_score;
	public PlaneSmoother planeSmoother;
	/// <summary>
	/// The loop counters i and j are fields shared by the looping methods, so calling one of those
	/// methods from inside another's loop would overwrite the counter.
	/// </summary>
	private int i;
	private bool info_check;
	private int j;
	private int k;
	private int actual_info;
	private SimpleInfo[] actual_info_set;
	private bool general_info_check;
	/// <summary>
	/// Set once the last target is cleared on a track that requires landing; Landed only ends the
	/// race while it is true.
	/// </summary>
	private bool waitForLanding;
	/// <summary>
	/// Zero until the first of RaceEnd, TimeEnd or Crash runs; each of them increments it and does
	/// nothing when it is already non-zero.
	/// </summary>
	private int finish_status;
	public bool crashed;
	private int actual_board;

	public virtual void SetupMusic()
	{
		musicController = (MusicController)FindObjectOfType(typeof(MusicController));
		musicController.in_game_menu_music = 1;
		// Reads chosen_track, so it must run after Start has loaded the track index from
		// PlayerPrefs.
		if (tracks[chosen_track].track_handles_music)
		{
			musicController.SetupTrackList(tracks[chosen_track].backgroundMusic);
		}
		else
		{
			musicController.SetupTrackList(backgroundMusic);
		}
	}
	
	public virtual void SetCoinInfoAndPosition()
	{
		for (i = 0; i < tracks.Length; i++)
		{
			tracks[i].targets_real = new GameObject[tracks[i].targets.Length];
			tracks[i].advanced_target_info = new TargetInfo[tracks[i].targets.Length];
			for (j = 0; j < tracks[i].targets.Length; j++)
			{
				RaceCoinTrigger raceCoinTrigger = (RaceCoinTrigger)tracks[i].targets[j].gameObject.GetComponent("RaceCoinTrigger");
				// Each target gets a TargetInfo built from its trigger's extra_time cast to int
				// (7.9 becomes 7), zero, and its current position and scale; every target needs a
				// RaceCoinTrigger component.
				tracks[i].advanced_target_info[j] = new TargetInfo((int)raceCoinTrigger.extra_time, 0, tracks[i].targets[j].transform.position, tracks[i].targets[j].transform.localScale);
			}
		}
	}
	
	public virtual void DeleteEditorCoins()
	{
	}
	
	public virtual void LoadModeSounds()
	{
		sceneController.stuffHolder.air_shot = (AudioClip)Resources.Load("SoundFx/" + gameMode_sound_path[0]);
	}

	public virtual IEnumerator Start()
	{
		land_lock = true;
		Setup();
		LoadModeSounds();
		yield return new WaitForSeconds(0.2f);
		// The track index is read after the short delay and before SetupMusic and TrackSetup,
		// which both index tracks with it.
		chosen_track = PlayerPrefs.GetInt(sceneController.persis.track_saveName);
		SetupMusic();
		TrackSetup(chosen_track);
		while (!sceneController.start1)
		{
			yield return null;
		}
		if (tracks[chosen_track].tips.Length > 0)
		{
			yield return new WaitForSeconds(0.1f);
			infoWindow.control_obj = gameObject;
			TrackDescription(0);
			yield return new WaitForSeconds(0.1f);
			// NextInfo clears info_check once the last tip is dismissed, and only then does the
			// race setup continue.
			while (info_check)
			{
				yield return null;
			}
		}
		airstripController = sceneController.airstripManager;
		airstripController.gameModeObj = gameObject;
		musicController.actual_mood = 0;
		musicController.trackChangeLock = true;
		musicController.StartMusic(0);
		PlayerSetup();
		StartCoroutine(sceneController.StartCountdown(4));
		while (!sceneController.start2)
		{
			yield return null;
		}
		// The player's plane becomes the turret target only after start2; until then
		// SetupTrackTurrets does nothing because common_target is unset.
		common_target = planeSmoother.plane.planeController.gameObject.transform;
		SetupTrackTurrets(chosen_track);
		StartCoroutine(RaceStart());
	}

	public virtual void PlayerSetup()
	{
		planeSmoother = (PlaneSmoother)sceneController.smoothedTarget.GetComponent(typeof(PlaneSmoother));
		planeSmoother.smoke_damage_effect = smoke_damage_effect;
	}

	public virtual void Setup()
	{
		for (i = 0; i < tracks.Length; i++)
		{
			// Every track root is hidden first, and TrackSetup later shows only the chosen one.
			tracks[i].root_obj.SetActiveRecursively(false);
		}
		sceneController = (SceneController_game)GameObject.Find("SceneController").GetComponent(typeof(SceneController_game));
		gameEnd_window = (GameEndWindow)GameObject.Find("gameEnd_window").GetComponent(typeof(GameEndWindow));
		gameEnd_window.gameObject.SetActiveRecursively(false);
		infoWindow = sceneController.main_gui.inGameInfo;
		if (hasMenuMusic)
		{
			sceneController.menuMusic = audioFiles[music_id];
		}
		sceneController.main_gui.UpdateScore(1, "TIME LEFT : ", "0");
		sceneController.main_gui.UpdateScore(2, "TIME : ", "00 : 00 : 00");
		sceneController.main_gui.SetupCountdownTimer(0);
		sceneController.main_gui.SetupGameTimer(1);
		sceneController.main_gui.SetupArrow();
		if (enable_arrow_min_distance)
		{
			sceneController.main_gui.arrowController.SetupMinimumDistance(arrow_min_distance);
		}
	}

	public virtual void TrackDescription(int id)
	{
		// Marks tip paging as active, so NextInfo walks the track's tips and Start waits until the
		// last one is closed.
		info_check = true;
		infoWindow.gameObject.SetActiveRecursively(true);
		infoWindow.ClearPanel();
		actual_info = id;
		infoWindow.UpdatePanel(tracks[chosen_track].tips[id].title, tracks[chosen_track].tips[id].content);
	}

	public virtual void SetupGeneralInfo(SimpleInfo[] info_set)
	{
		Debug.Log("CombatModeController_plane     SetupGeneralInfo() ");
		actual_info_set = info_set;
		infoWindow.control_obj = gameObject;
		// Pauses the game while the info set is shown; NextInfo restores time scale 1 after the
		// last entry.
		Time.timeScale = 0f;
		GeneralInfoDisplay(0);
	}

	public virtual void GeneralInfoDisplay(int id)
	{
		Debug.Log("CombatModeController_plane     GeneralInfoDisplay(id = " + id + ") ");
		general_info_check = true;
		infoWindow.gameObject.SetActiveRecursively(true);
		infoWindow.ClearPanel();
		actual_info = id;
		infoWindow.UpdatePanel(actual_info_set[id].title, actual_info_set[id].content);
	}

	public virtual void DisplaySimpleInfo(string info)
	{
		StartCoroutine(sceneController.main_gui.OnScreenMessageRedDisplay(info, 3f));
	}

	public virtual void RamainingTargets(int nmb)
	{
		StartCoroutine(sceneController.main_gui.OnScreenMessageRedDisplay("TARGET DESTROYED \n" + nmb + " LEFT", 3f));
	}

	public virtual void NextInfo()
	{
		Debug.Log("CombatModeController_plane     NextInfo(i)     ");
		// Example with two entries: while entry 0 is shown, the first call moves to 1 and shows
		// it. The second call reaches 2, which is past the end, so the window closes and the
		// active flag is cleared.
		actual_info++;
		if (!general_info_check)
		{
			if (actual_info >= tracks[chosen_track].tips.Length)
			{
				Debug.Log("CombatModeController_plane     NextInfo(i)    	if (!general_info_check)     ");
				Time.timeScale = 1f;
				infoWindow.gameObject.SetActiveRecursively(false);
				info_check = false;
			}
			else
			{
				TrackDescription(actual_info);
			}
		}
		else if (actual_info >= actual_info_set.Length)
		{
			Debug.Log("CombatModeController_plane     NextInfo(i) ");
			Time.timeScale = 1f;
			infoWindow.gameObject.SetActiveRecursively(false);
			general_info_check = false;
		}
		else
		{
			Debug.Log("CombatModeController_plane     NextInfo(i)  second or more info window will be calleds");
			GeneralInfoDisplay(actual_info);
		}
	}

	public virtual void SetupTrackTurrets(int id)
	{
		if (tracks[id].turret_objs != null && common_target)
		{
			for (i = 0; i < tracks[id].turret_objs.Length; i++)
			{
				if (tracks[id].turret_objs[i])
				{
					// Every turret gets the target on each call, including ones activated along
					// with a new target; turrets without a SetTarget receiver are skipped
					// silently.
					tracks[id].turret_objs[i].SendMessage("SetTarget", common_target, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}

	public virtual void TrackSetup(int id)
	{
		tracks[id].root_obj.SetActiveRecursively(true);
		// The loop starts at 1, so only the first target stays visible; NextTarget enables the
		// rest one by one.
		for (i = 1; i < tracks[id].targets_real.Length; i++)
		{
			tracks[id].targets_real[i].SetActiveRecursively(false);
		}
		sceneController.achievementManager.StartSetup(tracks[id].achievements);
		sceneController.airstripManager.SetStartPosition(tracks[id].track_start_airstrip, tracks[id].track_start_runway_pos, sceneController.planeScript.gameObject, true);
	}

	public virtual IEnumerator RaceStart()
	{
		sceneController.main_gui.arrowController.SetTarget(tracks[chosen_track].targets_real[actual_target].transform);
		sceneController.main_gui.StartGameTimer();
		sceneController.main_gui.StartCountdownTimer(tracks[chosen_track].start_time);
		// Landings are ignored for the first ten seconds of the race.
		yield return new WaitForSeconds(10f);
		land_lock = false;
	}

	public virtual void AddScore(int sc, int pl_id)
	{
	}

	public virtual void TargetDestroyed()
	{
	}

	public virtual void Landed(int id)
	{
		if (!land_lock)
		{
			// The landing time bonus applies only before all targets are cleared and only on the
			// track's landing airstrip, and it is granted again on each such landing.
			if (tracks[chosen_track].land_time_add > 0 && !waitForLanding && id == tracks[chosen_track].landing_aristrip)
			{
				sceneController.main_gui.OnScreenMessageDisplay("+ " + tracks[chosen_track].land_time_add + " SECONDS", 0, true);
				sceneController.main_gui.CountdownTimerAdd(tracks[chosen_track].land_time_add);
			}
			if (waitForLanding && id == tracks[chosen_track].landing_aristrip)
			{
				StartCoroutine(RaceEnd());
			}
			else
			{
				Debug.Log(" <<<<<<<<<<<< Wrong Airstrip >>>>>>>>>>> ");
			}
		}
	}

	public virtual void NextTarget(float tm, int sc)
	{
		actual_score += sc;
		actual_target++;
		// Example with three targets: clearing target 2 moves actual_target to 3, which is not
		// below 3. The race then ends, or on a landing track the arrow switches to the landing
		// airstrip's first start position.
		if (actual_target < tracks[chosen_track].targets_real.Length)
		{
			tracks[chosen_track].targets_real[actual_target].SetActiveRecursively(true);
			SetupTrackTurrets(chosen_track);
			if (tm > 0f)
			{
				sceneController.main_gui.OnScreenMessageDisplay("+ " + tm + " SECONDS", 0, true);
				sceneController.main_gui.CountdownTimerAdd(tm);
			}
			sceneController.main_gui.arrowController.SetTarget(tracks[chosen_track].targets_real[actual_target].transform);
		}
		else if (!tracks[chosen_track].requires_landing)
		{
			StartCoroutine(RaceEnd());
		}
		else
		{
			waitForLanding = true;
			sceneController.main_gui.arrowController.SetTarget(airstripController.airstrips[tracks[chosen_track].landing_aristrip].start_pos[0]);
		}
	}

	public virtual void TimeEnd()
	{
		// Running out of time is flagged as crashed and shows the game-over text with button set
		// 0.
		if (finish_status == 0)
		{
			finish_status++;
			sceneController.main_gui.StopGameTimer();
			crashed = true;
			gameEnd_window.UpdatePanel(gameOver_txt, string.Empty);
			gameEnd_window.SetupButtons(0);
			sceneController.guiController.PauseGame();
		}
	}

	public virtual void SaveLevel()
	{
		// Stores the index of the following track under the level-unlock key.
		PlayerPrefs.SetInt(sceneController.persis.actual_levelUnlock_saveName, chosen_track + 1);
	}

	public virtual IEnumerator Crash()
	{
		if (finish_status == 0)
		{
			finish_status++;
			crashed = true;
			// The end panel appears four seconds after the crash, and the game pauses a moment
			// later.
			yield return new WaitForSeconds(4f);
			sceneController.main_gui.gameEnd_window.UpdatePanel("You crashed your plane.... better luck next time :) ", string.Empty);
			sceneController.main_gui.gameEnd_window.SetupButtons(0);
			yield return new WaitForSeconds(0.1f);
			sceneController.guiController.PauseGame();
		}
	}

	public virtual IEnumerator RaceEnd()
	{
		if (finish_status == 0)
		{
			finish_status++;
			sceneController.main_gui.StopGameTimer();
			sceneController.main_gui.StopCountdownTimer();
			sceneController.main_gui.OnScreenMessageDisplay("TRACK COMPLETED !!!", 0, true);
			// The unlock value only grows: with a stored 2, finishing track 1 leaves it at 2,
			// while finishing track 2 stores 3.
			if (PlayerPrefs.GetInt(sceneController.persis.actual_levelUnlock_saveName) <= chosen_track)
			{
				SaveLevel();
			}
			yield return new WaitForSeconds(2f);
			CheckTrackAchievements();
			if (tracks[chosen_track].hasUnlockable_item)
			{
				PlayerPrefs.SetInt(tracks[chosen_track].unlockable_item_pref, 1);
			}
			sceneController.guiController.PauseGame();
			gameEnd_window.UpdatePanel(victory_txt, string.Empty);
			actual_board = sceneController.scoreSubmit.FindBoard(tracks[chosen_track].board_id);
			if (sceneController.scoreSubmit.IsHighScore(actual_board, sceneController.main_gui.gameTime.intTime))
			{
				gameEnd_window.IsHighScore();
				yield return null;
				// In the editor the high score is flagged on the panel but not added to the local
				// board.
				if (!Application.isEditor)
				{
					yield return StartCoroutine(sceneController.scoreSubmit.AddLocalScore(actual_board, sceneController.main_gui.gameTime.intTime));
				}
			}
			// Button set 1 is offered only when another track follows this one.
			if (tracks.Length > chosen_track + 1)
			{
				gameEnd_window.SetupButtons(1);
			}
			else
			{
				gameEnd_window.SetupButtons(0);
			}
		}
	}

	public virtual void CheckTrackAchievements()
	{
		sceneController.achievementManager.CheckLoginAndConnection();
		for (i = 0; i < tracks[chosen_track].achievements.Length; i++)
		{
			// Each achievement is checked by the first flag it has set. Time achievements get the
			// game time, score ones get the summed score, and fixed-percentage ones complete
			// outright; one with no flag is left alone.
			if (tracks[chosen_track].achievements[i].isTime)
			{
				tracks[chosen_track].achievements[i].CheckTimeScore(sceneController.main_gui.gameTime.intTime);
			}
			else if (tracks[chosen_track].achievements[i].isScore)
			{
				tracks[chosen_track].achievements[i].CheckTimeScore(actual_score);
			}
			else if (tracks[chosen_track].achievements[i].isFixedPercentage)
			{
				tracks[chosen_track].achievements[i].Completed();
			}
		}
	}

	public virtual void Next()
	{
		if (tracks.Length > chosen_track + 1)
		{
			sceneController.persis.actual_trackName = tracks[chosen_track + 1].track_name;
			// Start reads this key when the scene reloads, so the retry opens the next track.
			PlayerPrefs.SetInt(sceneController.persis.track_saveName, chosen_track + 1);
			gameEnd_window.gameObject.SetActiveRecursively(false);
			StartCoroutine(sceneController.main_gui.Retry());
		}
		else
		{
			gameEnd_window.gameObject.SetActiveRecursively(false);
			StartCoroutine(sceneController.main_gui.LoadMenu());
		}
	}
}
