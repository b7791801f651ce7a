/*
 * Runs a timed firefighting mode: fires appear one at a time at preset positions, and putting one
 * out adds points scaled by the time left and lights the next. Start waits for the scene
 * controller's start0, start1 and start2 flags in that order, setting up music, the GUI, optional
 * track tips and a countdown between them, and then GameStart lights the first fire. FireOff,
 * NextFire and InstantiateFire form the loop and share level, actual_fire, fire_rd and each
 * position's instantiated object. TimeEnd or Crash leads into Finished, which checks the
 * high-score board and shows the end window.
 */
using Boo.Lang.Runtime;
using UnityEngine;
using Object = UnityEngine.Object;
using UnityScript.Lang;

[System.Serializable]
public class Firefighter_gameMode : MonoBehaviour
{
	public int board_id;

	public bool debug;

	public int level;

	public GameObject fire_wood;

	public GameObject fire_simple;

	/// <summary>
	/// Each entry holds its spawned fire in instantiated; a non-null value marks the slot as busy,
	/// so NextFire skips it until TimeredDestroy clears it.
	/// </summary>
	public FirePos[] fire_positions;

	public FirefighterTrack[] tracks;

	public AudioClip[] audioFiles;

	/// <summary>
	/// FireOff indexes this from 0 to 3 by difficulty band, so it needs four entries once level
	/// reaches survival_mode_level.
	/// </summary>
	public int[] scores;

	/// <summary>
	/// med_id and hard_id are index bounds into fire_positions, while med_start, hard_start and
	/// survival_mode_level are thresholds compared against level.
	/// </summary>
	public int med_id;

	public int med_start;

	public int hard_id;

	public int hard_start;

	public int survival_mode_level;

	public int startAirstrip = 2;

	public int fire_last_time;

	public int actual_fire;

	private int actual_track;

	public int actual_score;

	public InGameInfoWindow infoWindow;

	public SceneController_game sceneController;

	public GameEndWindow gameEnd_window;

	public float standard_fire_time;

	private float corrected_fire_time;

	private float next_fire_time;

	public string[] backgroundMusic;

	public MusicController musicController;

	private bool info_check;

	private int actual_info;

	private float time_left;

	private float time_score_mult;

	private float score_to_add;

	private int fire_rd;

	/// <summary>
	/// NextFire sets this and only FireOff clears it, so one extinguished fire lets only one
	/// NextFire run spawn a new fire.
	/// </summary>
	private bool nextFire_lock;

	private bool isHighScore;

	/// <summary>
	/// Shared by TimeEnd and Crash, so only the first of them to run goes on to Finished.
	/// </summary>
	private int finish_status;

	private bool finished;

	private int actual_board;

	public virtual void SetupMusic()
	{
		musicController = (MusicController)FindObjectOfType(typeof(MusicController));
		musicController.SetupTrackList(backgroundMusic);
		musicController.in_game_menu_music = 0;
	}

	public virtual System.Collections.IEnumerator Start()
	{
		sceneController = (SceneController_game)GameObject.Find("SceneController").GetComponent(typeof(SceneController_game));
		SetupMusic();
		while (!sceneController.start0)
		{
			yield return null;
		}
		GuiSetup();
		while (!sceneController.start1)
		{
			yield return null;
		}
		musicController.StartMusic(0);
		// Tips appear only when the current track has any; TrackDescription sets info_check, and
		// NextInfo clears it after the last tip, which releases the wait loop below.
		if (tracks[actual_track].tips.Length > 0)
		{
			yield return new WaitForSeconds(0.1f);
			infoWindow.control_obj = gameObject;
			TrackDescription(0);
			yield return new WaitForSeconds(0.1f);
			while (info_check)
			{
				yield return null;
			}
		}
		// The countdown coroutine is expected to raise start2, which the following loop waits for.
		StartCoroutine_Auto(sceneController.StartCountdown(4));
		while (!sceneController.start2)
		{
			yield return null;
		}
		GameStart();
	}

	public virtual void GuiSetup()
	{
		if (FindObjectOfType(typeof(GameEndWindow)) != null)
		{
			gameEnd_window = (GameEndWindow)FindObjectOfType(typeof(GameEndWindow));
			gameEnd_window.gameObject.SetActiveRecursively(false);
		}
		infoWindow = sceneController.main_gui.inGameInfo;
		sceneController.main_gui.UpdateScore(1, "SCORE : ", actual_score.ToString());
		sceneController.main_gui.UpdateScore(2, "TIME LEFT : ", "000");
		sceneController.main_gui.SetupCountdownTimer(1);
		sceneController.main_gui.SetupArrow();
		sceneController.airstripManager.SetStartPosition(startAirstrip, 0, sceneController.planeScript.gameObject, true);
	}

	public virtual void GameStart()
	{
		sceneController.main_gui.StartCountdownTimer(standard_fire_time);
		next_fire_time = Time.time + standard_fire_time;
		FirstFire();
	}

	public virtual void TrackDescription(int id)
	{
		info_check = true;
		infoWindow.gameObject.SetActiveRecursively(true);
		infoWindow.ClearPanel();
		actual_info = id;
		infoWindow.UpdatePanel(tracks[actual_track].tips[id].title, tracks[actual_track].tips[id].content);
	}

	/// <summary>
	/// Moves to the next tip, or after the last one hides the window and clears info_check 0.2
	/// seconds later.
	/// </summary>
	public virtual System.Collections.IEnumerator NextInfo()
	{
		actual_info++;
		if (actual_info >= tracks[actual_track].tips.Length)
		{
			infoWindow.gameObject.SetActiveRecursively(false);
			yield return new WaitForSeconds(0.2f);
			info_check = false;
		}
		else
		{
			TrackDescription(actual_info);
		}
	}

	public virtual void FirstFire()
	{
		InstantiateFire(fire_rd);
	}

	public virtual void FireOff(int id_)
	{
		// Example: with standard_fire_time 30 and 15 seconds left, 15 / 30 * 2 = 1.0, so a scores
		// entry of 100 adds 100 points; a full 30 seconds doubles it, and an overdue fire with
		// negative time left is clamped to 0.1.
		time_left = next_fire_time - Time.time;
		time_score_mult = time_left / standard_fire_time * 2;
		if (time_score_mult < 0.1f)
		{
			time_score_mult = 0.1f;
		}
		if (level < med_start)
		{
			score_to_add = scores[0] * time_score_mult;
			corrected_fire_time = standard_fire_time;
		}
		else if (level < hard_start)
		{
			score_to_add = scores[1] * time_score_mult;
			corrected_fire_time = standard_fire_time * 0.9f;
		}
		else if (level < survival_mode_level)
		{
			score_to_add = scores[2] * time_score_mult;
			corrected_fire_time = standard_fire_time * 0.7f;
		}
		else
		{
			// At survival level corrected_fire_time is not set here, so it keeps the value it last
			// held.
			score_to_add = scores[3] * time_score_mult;
		}
		actual_score += Mathf.RoundToInt(score_to_add);
		// Cleared before NextFire starts below so that run can take the lock.
		nextFire_lock = false;
		sceneController.main_gui.UpdateScore(1, "SCORE : ", actual_score.ToString());
		sceneController.main_gui.OnScreenMessageDisplay(RuntimeServices.op_Addition(RuntimeServices.op_Addition("FIRE OFF !!! \n + ", Mathf.RoundToInt(score_to_add)), " POINTS "), 0, true);
		StartCoroutine_Auto(TimeredDestroy(id_));
		StartCoroutine_Auto(NextFire());
		// The time is added to the on-screen countdown rather than replacing it, and
		// next_fire_time is measured from now for the next fire's score.
		sceneController.main_gui.CountdownTimerAdd(corrected_fire_time);
		next_fire_time = Time.time + corrected_fire_time;
	}

	public virtual System.Collections.IEnumerator NextFire()
	{
		if (!nextFire_lock)
		{
			nextFire_lock = true;
			// level rises before the band checks, so the fire that follows level med_start-1
			// already comes from the medium range.
			level++;
			if (level < med_start)
			{
				// Draws again until the index differs from the fire just lit and its slot is
				// empty, waiting a frame between tries; if fire_rd already qualifies, no draw
				// happens. Integer Random.Range excludes its maximum, so this band uses indices 0
				// to med_id-1.
				while (fire_rd == actual_fire || fire_positions[fire_rd].instantiated != null)
				{
					fire_rd = Random.Range(0, med_id);
					yield return null;
				}
				InstantiateFire(fire_rd);
			}
			else if (level < hard_start)
			{
				while (fire_rd == actual_fire || fire_positions[fire_rd].instantiated != null)
				{
					// The medium band draws indices med_id to hard_id-1.
					fire_rd = Random.Range(med_id, hard_id);
					yield return null;
				}
				InstantiateFire(fire_rd);
			}
			else if (level < survival_mode_level || fire_positions[fire_rd].instantiated != null)
			{
				while (fire_rd == actual_fire || fire_positions[fire_rd].instantiated != null)
				{
					fire_rd = Random.Range(0, fire_positions.Length);
					yield return null;
				}
				InstantiateFire(fire_rd);
			}
		}
	}

	public virtual void InstantiateFire(int fire_)
	{
		// Kind 0 spawns fire_simple and kind 1 spawns fire_wood; any other kind spawns nothing but
		// still becomes actual_fire and the arrow target.
		if (fire_positions[fire_].kind == 0)
		{
			fire_positions[fire_].instantiated = (GameObject)Instantiate(fire_simple, fire_positions[fire_].ref_pos.transform.position, fire_positions[fire_].ref_pos.transform.rotation);
			fire_positions[fire_].instantiated.SendMessage("SetId", fire_, SendMessageOptions.DontRequireReceiver);
		}
		else if (fire_positions[fire_].kind == 1)
		{
			fire_positions[fire_].instantiated = (GameObject)Instantiate(fire_wood, fire_positions[fire_].ref_pos.transform.position, fire_positions[fire_].ref_pos.transform.rotation);
			fire_positions[fire_].instantiated.SendMessage("SetId", fire_, SendMessageOptions.DontRequireReceiver);
		}
		actual_fire = fire_;
		sceneController.main_gui.arrowController.SetTarget(fire_positions[fire_].ref_pos.transform);
		if (sceneController.guiController.hasMap)
		{
			sceneController.guiController.mapController.SetTarget(fire_positions[fire_].ref_pos.transform);
		}
	}

	/// <summary>
	/// Waits fire_last_time seconds, then frees the slot so NextFire may pick this position again.
	/// </summary>
	public virtual System.Collections.IEnumerator TimeredDestroy(int id_)
	{
		yield return new WaitForSeconds(fire_last_time);
		Object.Destroy(fire_positions[id_].instantiated);
		fire_positions[id_].instantiated = null;
	}

	// the pause menu's next button: the firefighter has one track, back to the menu
	public virtual void Next()
	{
		gameEnd_window.gameObject.SetActiveRecursively(false);
		StartCoroutine_Auto(sceneController.main_gui.LoadMenu());
	}

	public virtual System.Collections.IEnumerator TimeEnd()
	{
		if (finish_status == 0)
		{
			finish_status++;
			sceneController.mainAudio.PlayAudio(audioFiles[0]);
			sceneController.inputController.control_mode = 3;
			sceneController.main_gui.OnScreenMessageDisplay("Time Over !!!", 0, true);
			yield return new WaitForSeconds(2);
			StartCoroutine_Auto(Finished());
		}
	}

	public virtual System.Collections.IEnumerator Crash()
	{
		if (finish_status == 0)
		{
			finish_status++;
			sceneController.inputController.control_mode = 3;
			yield return new WaitForSeconds(2);
			sceneController.mainAudio.PlayAudio(audioFiles[0]);
			StartCoroutine_Auto(Finished());
		}
	}

	/// <summary>
	/// The finished flag stops this from running twice; input is locked and the timer stopped, then
	/// the high score is checked before the game is paused and the end window filled.
	/// </summary>
	public virtual System.Collections.IEnumerator Finished()
	{
		if (!finished)
		{
			isHighScore = false;
			finished = true;
			sceneController.inputController.control_mode = 3;
			sceneController.main_gui.StopCountdownTimer();
			yield return new WaitForSeconds(0.3f);
			actual_board = sceneController.scoreSubmit.FindBoard(board_id);
			if (sceneController.scoreSubmit.IsHighScore(actual_board, actual_score))
			{
				isHighScore = true;
			}
			yield return new WaitForSeconds(2);
			sceneController.guiController.PauseGame();
			gameEnd_window.UpdatePanel("Session Completed, was it good ? ", string.Empty);
			if (isHighScore)
			{
				gameEnd_window.IsHighScore();
				gameEnd_window.IsHighScore();
				if (!Application.isEditor)
				{
					// The local score is saved only outside the editor, and the buttons are set up
					// after the save finishes.
					yield return StartCoroutine_Auto(sceneController.scoreSubmit.AddLocalScore(actual_board, actual_score));
				}
			}
			gameEnd_window.SetupButtons(0);
		}
	}
}
