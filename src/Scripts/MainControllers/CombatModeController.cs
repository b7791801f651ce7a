/*
 * Runs one combat mission from setup to result. Start steps through the scene controller's start0,
 * start1 and start2 flags in that order, running FirstSetup, then Setup for the track chosen in
 * PlayerPrefs, then any tips, the countdown and GameStart. During play AddScore counts important
 * kills, and once all are counted ObjectiveCompleted sets objective_completed. Landed needs that
 * flag before it adds the time bonus, saves progress and shows the victory window. TimeEnd shows
 * the defeat window, and Next picks the following track or returns to the menu.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityScript.Lang;
using Boo.Lang.Runtime;
[Serializable]
public class CombatModeController : MonoBehaviour
{
	public CombatTrack[] tracks;
	public bool hasMenuMusic;
	public int music_id;
	public bool objective_completed;
	public string saveName;
	public AudioClip[] audioFiles;
	public bool startFromLastLevel;
	public GameObject[] turrets_prefab;
	public int actual_level;
	public int chosen_track;
	public int actual_score;
	public float target_kill_time;
	public int total_important;
	public int killed_important;
	public SceneController_game sceneController;
	public int time_left;
	public string gameOver_txt;
	public string victory_txt;
	public string button_text_victory;
	public string button_text_defeat;
	public InGameInfoWindow infoWindow;
	public GameEndWindow gameEnd_window;
	/// <summary>
	/// Loop counter kept as a field and shared by FirstSetup, SetupTurrets and SetupFans;
	/// SetupTurrets holds it across frames while it yields.
	/// </summary>
	private int i;
	private string[] tmp_string_array;
	/// <summary>
	/// Index of the tip on screen; info_check stays true while the tip panel is up, and Start waits
	/// on it.
	/// </summary>
	private int actual_info;
	private bool info_check;
	/// <summary>
	/// Always recomputed as important minus killed_important, then shown as "TARGETS".
	/// </summary>
	private int missing_targets;
	/// <summary>
	/// Set by ObjectiveCompleted so AddScore starts that coroutine only once.
	/// </summary>
	private bool obj_disp_check;
	public bool finished;
	public string tmp_end_string;
	public int actual_board;
	private bool isHighScore;
	public virtual IEnumerator Start()
	{
		FirstSetup();
		while (!sceneController.start0)
		{
			yield return null;
		}
		// Setup is started but not awaited; Start moves on only when the scene controller raises
		// start1.
		StartCoroutine_Auto(Setup());
		while (!sceneController.start1)
		{
			yield return null;
		}
		if (Extensions.get_length(tracks[chosen_track].tips) > 0)
		{
			yield return new WaitForSeconds(0.1f);
			// The info window gets this object as its control object before the first tip is
			// shown.
			infoWindow.control_obj = gameObject;
			TrackDescription(0);
			yield return new WaitForSeconds(0.1f);
			// Held until NextInfo runs past the last tip and clears info_check.
			while (info_check)
			{
				yield return null;
			}
		}
		if (Debug.isDebugBuild)
		{
			Debug.Log("CobatModeController.js    ----- sceneController.StartCountdown(4); ------- ");
		}
		StartCoroutine_Auto(sceneController.StartCountdown(4));
		while (!sceneController.start2)
		{
			yield return null;
		}
		GameStart();
	}
	public virtual void FirstSetup()
	{
		// GameObject.Find returns null for a missing name, so these lookups throw if either object
		// is absent.
		sceneController = (((SceneController_game)(GameObject.Find("SceneController").GetComponent(typeof(SceneController_game)))));
		gameEnd_window = (((GameEndWindow)(GameObject.Find("gameEnd_window").GetComponent(typeof(GameEndWindow)))));
		this.gameEnd_window.gameObject.SetActiveRecursively(false);
		infoWindow = sceneController.main_gui.inGameInfo;
		// Every track is switched off here, and Setup switches on only the chosen one.
		for (i = 0; i < Extensions.get_length(tracks); i++)
		{
			tracks[i].root_obj.SetActiveRecursively(false);
		}
	}
	public virtual IEnumerator Setup()
	{
		if (hasMenuMusic)
		{
			sceneController.menuMusic = audioFiles[music_id];
		}
		// GetInt gives 0 for a missing key, so the first track is used when nothing is saved.
		chosen_track = PlayerPrefs.GetInt(sceneController.persis.track_saveName);
		tracks[chosen_track].root_obj.SetActiveRecursively(true);
		// Waits one frame after activating the track before turrets are built.
		yield return null;
		if (tracks[chosen_track].hasTurrets)
		{
			yield return StartCoroutine_Auto(SetupTurrets());
		}
		sceneController.main_gui.UpdateScore(1, "SCORE : ", actual_score.ToString());
		TrackSetup(chosen_track);
		SetupFans();
		sceneController.main_gui.UpdateScore(2, "TIME LEFT: ", RuntimeServices.op_Addition(string.Empty, tracks[chosen_track].start_time));
		sceneController.main_gui.SetupCountdownTimer(1);
		missing_targets = (tracks[chosen_track].important - killed_important);
		sceneController.main_gui.UpdateInfo(2, "TARGETS : ", missing_targets.ToString(), false);
		sceneController.main_gui.SetupArrow();
	}
	public virtual IEnumerator SetupTurrets()
	{
		// Builds one turret per frame. The prefab is picked by t_type as an index into
		// turrets_prefab, and a standard turret gets the track's default_turret setup instead of
		// its own.
		for (i = 0; i < Extensions.get_length(tracks[chosen_track].turrets); i++)
		{
			tracks[chosen_track].turrets[i].obj = ((GameObject)(UnityEngine.Object.Instantiate(turrets_prefab[tracks[chosen_track].turrets[i].t_type], tracks[chosen_track].turrets[i].pos.position, tracks[chosen_track].turrets[i].pos.rotation)));
			tracks[chosen_track].turrets[i].turretController = (((UsbTurretController)(tracks[chosen_track].turrets[i].obj.GetComponent(typeof(UsbTurretController)))));
			if (tracks[chosen_track].turrets[i].isStandard)
			{
				tracks[chosen_track].turrets[i].turretController.ExternalSetup(tracks[chosen_track].default_turret);
			}
			else
			{
				tracks[chosen_track].turrets[i].turretController.ExternalSetup(tracks[chosen_track].turrets[i].setup);
			}
			yield return null;
		}
	}
	public virtual void TrackSetup(int id)
	{
		this.sceneController.gameObject.SendMessage("SetupStartPosition", tracks[id].track_start_pos);
	}
	public virtual void SetupFans()
	{
		// With no fan setup the scene's fans stay as they are; otherwise entry i drives fans[i],
		// so fans needs at least as many entries.
		if (tracks[chosen_track].fanSetup == null)
		{
			return;
		}
		for (i = 0; i < Extensions.get_length(tracks[chosen_track].fanSetup); i++)
		{
			sceneController.fansHandler.fans[i].mainSwitch = tracks[chosen_track].fanSetup[i].on;
			this.sceneController.fansHandler.fans[i].rotationOn = tracks[chosen_track].fanSetup[i].locked;
			this.sceneController.fansHandler.fans[i].LateSetup();
		}
	}
	public virtual void TrackDescription(int id)
	{
		info_check = true;
		this.infoWindow.gameObject.SetActiveRecursively(true);
		infoWindow.ClearPanel();
		actual_info = id;
		this.infoWindow.UpdatePanel(tracks[chosen_track].tips[id].title, tracks[chosen_track].tips[id].content);
	}
	/// <summary>
	/// Example with two tips: the index goes 0 to 1 and tip 1 is shown, then 1 to 2, the panel
	/// hides, and info_check clears 0.2 s later.
	/// </summary>
	public virtual IEnumerator NextInfo()
	{
		actual_info++;
		if (actual_info >= Extensions.get_length(tracks[chosen_track].tips))
		{
			this.infoWindow.gameObject.SetActiveRecursively(false);
			yield return new WaitForSeconds(0.2f);
			info_check = false;
		}
		else
		{
			TrackDescription(actual_info);
		}
	}
	public virtual void GameStart()
	{
		// Kill count is reset here, after Setup already showed the missing targets from the old
		// count.
		killed_important = 0;
		sceneController.main_gui.arrowController.SetTarget(tracks[chosen_track].arrow_target.transform);
		// The arrow keeps pointing at the target's transform while its own renderer is hidden.
		if (tracks[chosen_track].arrow_target.renderer.enabled)
		{
			tracks[chosen_track].arrow_target.renderer.enabled = false;
		}
		sceneController.main_gui.StartCountdownTimer(tracks[chosen_track].start_time);
	}
	/// <summary>
	/// Example: important 3, killed_important 2, AddScore(true, 100) gives killed_important 3 and
	/// missing_targets 0, so ObjectiveCompleted starts.
	/// </summary>
	public virtual void AddScore(bool imp, int sc)
	{
		if (imp)
		{
			killed_important++;
		}
		if (Debug.isDebugBuild)
		{
			Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("COMBAT MODE CONTROLLER ---- AddScore(", imp), ", "), sc), ")"));
		}
		actual_score += sc;
		sceneController.main_gui.UpdateScore(1, "SCORE : ", actual_score.ToString());
		sceneController.main_gui.OnScreenMessageDisplay(RuntimeServices.op_Addition("+", sc), 0, true);
		missing_targets = (tracks[chosen_track].important - killed_important);
		sceneController.main_gui.UpdateInfo(2, "TARGETS : ", missing_targets.ToString(), false);
		if (killed_important == tracks[chosen_track].important && !obj_disp_check)
		{
			StartCoroutine_Auto(ObjectiveCompleted());
		}
	}
	public virtual void SaveLevel()
	{
		// Stores the next track index as the unlock level.
		PlayerPrefs.SetInt(sceneController.persis.actual_levelUnlock_saveName, chosen_track + 1);
	}
	/// <summary>
	/// objective_completed is set only after about 1 s of messages, so a landing before then does
	/// not finish the mission.
	/// </summary>
	public virtual IEnumerator ObjectiveCompleted()
	{
		obj_disp_check = true;
		yield return new WaitForSeconds(0.3f);
		sceneController.main_gui.OnScreenMessageDisplay("MAIN TARGETS DESTROYED", 0, true);
		yield return new WaitForSeconds(0.7f);
		sceneController.main_gui.OnScreenMessageDisplay("LAND ON A HELIPAD TO COMPLETE THE MISSION", 0, true);
		objective_completed = true;
	}
	public virtual void Crash()
	{
		sceneController.mainAudio.PlayAudio(audioFiles[0]);
		sceneController.inputController.control_mode = 3;
	}
	public virtual IEnumerator Landed()
	{
		// finished keeps a second landing from scoring again.
		if (objective_completed && !finished)
		{
			isHighScore = false;
			finished = true;
			sceneController.inputController.control_mode = 3;
			sceneController.main_gui.StopCountdownTimer();
			time_left = ((int)sceneController.main_gui.countdownTimer.time_left);
			// The timer value is cut to whole seconds first. Example: score 500, 40 s left and a
			// modifier of 2 gives 500 + 80 = 580.
			actual_score = ((int)(actual_score + time_left * tracks[chosen_track].time_left_bonusMod));
			PlayerPrefs.SetInt(saveName, chosen_track);
			// Raises the unlock only: stored 2 with chosen_track 2 becomes 3, while stored 5 stays
			// 5.
			if (PlayerPrefs.GetInt(sceneController.persis.actual_levelUnlock_saveName) <= chosen_track)
			{
				SaveLevel();
			}
			sceneController.mainAudio.PlayAudio(audioFiles[1]);
			sceneController.main_gui.OnScreenMessageDisplay("CONGRATULATIONS!", 0, true);
			yield return new WaitForSeconds(0.3f);
			sceneController.main_gui.OnScreenMessageDisplay("MISSION ACCOMPLISHED", 0, true);
			yield return new WaitForSeconds(0.5f);
			sceneController.main_gui.OnScreenMessageDisplay(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("TIME BONUS : ", time_left), " X "), tracks[chosen_track].time_left_bonusMod), " = "), actual_score), 0, true);
			this.actual_board = sceneController.scoreSubmit.FindBoard(tracks[chosen_track].board_id);
			// Decided before the 2 s pause; the local score is written only outside the editor.
			if (sceneController.scoreSubmit.IsHighScore(actual_board, actual_score))
			{
				isHighScore = true;
			}
			yield return new WaitForSeconds(2);
			sceneController.guiController.PauseGame();
			tmp_end_string = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(victory_txt, "\n"), " FINAL SCORE : "), actual_score);
			gameEnd_window.UpdatePanel(tmp_end_string, string.Empty);
			gameEnd_window.ButtonCheck(button_text_victory);
			if (isHighScore)
			{
				this.gameEnd_window.IsHighScore();
				this.gameEnd_window.IsHighScore();
				if (!Application.isEditor)
				{
					yield return StartCoroutine_Auto(sceneController.scoreSubmit.AddLocalScore(actual_board, actual_score));
				}
			}
			// Button set 1 when a later track exists, 0 on the last track.
			if (Extensions.get_length(tracks) > chosen_track + 1)
			{
				this.gameEnd_window.SetupButtons(1);
			}
			else
			{
				this.gameEnd_window.SetupButtons(0);
			}
		}
	}
	public virtual IEnumerator TimeEnd()
	{
		sceneController.mainAudio.PlayAudio(audioFiles[0]);
		// Control mode 3 is the same value Crash and Landed set when play stops.
		sceneController.inputController.control_mode = 3;
		sceneController.main_gui.OnScreenMessageDisplay("Time Over !!!", 0, true);
		yield return new WaitForSeconds(2);
		gameEnd_window.UpdatePanel(gameOver_txt, string.Empty);
		gameEnd_window.ButtonCheck(button_text_defeat);
		this.gameEnd_window.SetupButtons(0);
		sceneController.guiController.PauseGame();
	}
	public virtual void Next()
	{
		if (Extensions.get_length(tracks) > chosen_track + 1)
		{
			sceneController.persis.actual_trackName = tracks[chosen_track + 1].track_name;
			// Setup reads this key to choose the track after the reload started by Retry.
			PlayerPrefs.SetInt(sceneController.persis.track_saveName, chosen_track + 1);
			this.gameEnd_window.gameObject.SetActiveRecursively(false);
			StartCoroutine_Auto(sceneController.main_gui.Retry());
		}
		else
		{
			this.gameEnd_window.gameObject.SetActiveRecursively(false);
			StartCoroutine_Auto(sceneController.main_gui.LoadMenu());
		}
	}
	public virtual void Main()
	{
	}
}
