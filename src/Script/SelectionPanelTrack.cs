/*
 * A Unity panel for choosing a track from the tracks of the saved scenario and main game mode. For
 * the chosen track it shows a display prefab, the lock state, the title and a local or online
 * score list. When enabled, it rebuilds the track list from the scene controller's game setup,
 * restores the saved index from PlayerPrefs and loads scores. Next and back wrap around the list.
 * Select pushes this panel's name onto the shared back_array and brings in common_next, while
 * Escape walks back_array backwards. Online scores come from a coroutine that uploads, then
 * downloads, polling flags on the ScoreBoardController.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class SelectionPanelTrack : MonoBehaviour
{
	public bool isTraining;
	public DisplayPanel displayPanel;
	public bool overrideNext;
	public string common_next;
	public bool move_camera;
	public int move_camera_id;
	public AdvancedTrack[] selectableItems;
	public TextMesh selector_screen_txt;
	public string[] selector_items;
	public TextMesh title_display;
	public TextMesh content_display;
	public int content_line_length;
	public TextMesh select_button_text;
	public UIScrollList screenshot_displayer;
	public MeshFilter screenshot_display;
	public TextMesh loading_txt;
	public UIScrollList scoreList;
	public TextMesh loading_disp;
	public GameObject scoreLine_prefab;
	public GameObject lock_sprite;
	public Transform vehicle_display_pos;
	public GameObject actual_vehicle;
	public string save_name;
	public GameObject arrows;
	/// <summary>
	/// Set by CheckLock: 0 means unlocked and 1 means locked; MySelect acts only on 0.
	/// </summary>
	public int actual_item_status;
	public ScoreBoardController score;
	public TextHandler textHandler;
	public SceneController_menu sceneController;
	public UIPanelManager panelManager;
	/// <summary>
	/// Index into selectableItems of the shown track; DisplayItem sets it and MyNext/MyBack wrap
	/// it.
	/// </summary>
	int actual_id;
	public GameObject gameCenter_panel;
	public Score[] localScore;
	public Score[] globalScore;
	public bool actual_isLocal;
	/// <summary>
	/// Loop counter kept as a field and reused by several methods, including the UpdateScoreList
	/// coroutine.
	/// </summary>
	int i;
	public bool gameCenterScores_submitted;
	int toCallBack_id;
	string name_str;
	string name_str2;
	bool check1;
	public int actual_sel;
	bool localOn;
	public bool gameCenter_on;
	float div;
	float inc;
	float scrollPos;
	public float selected_item_adapted;
	int actual_scen;
	int actual_gameMode;
	int actual_gameMode_main;
	/// <summary>
	/// True while GetGlobalScore runs; UpdateScoreList polls it to know when globalScore is ready.
	/// </summary>
	bool gettingGlobal;
	GameObject tmp_scoreLine;
	ScorelineController tmp_scln_controller;

	/// <summary>
	/// Waits each frame until the scene controller reports start1, since later setup reads its
	/// fields.
	/// </summary>
	public virtual IEnumerator Start ()
	{
		sceneController = (SceneController_menu)GameObject.Find ("SceneController").GetComponent (typeof(SceneController_menu));
		textHandler = (TextHandler)sceneController.gameObject.GetComponent (typeof(TextHandler));
		while (!sceneController.start1)
			yield return null;
		SetupScrollList ();
	}

	public virtual void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape))
			MyMainBack ();
	}

	public virtual void SetupScrollList ()
	{
	}

	public virtual void OnEnable ()
	{
		// Both coroutines run independently: setup after 0.01 s, camera after 0.1 s.
		StartCoroutine (CameraSetup ());
		StartCoroutine (OnEnableSetup ());
	}

	public virtual IEnumerator OnEnableSetup ()
	{
		yield return new WaitForSeconds (0.01f);
		lock_sprite.active = false;
		arrows.SetActiveRecursively (false);
		// SetupTrackList must come before Setup, because it replaces selectableItems, which Setup
		// indexes.
		SetupTrackList ();
		Setup ();
		if (gameCenter_panel) {
			// Uses actual_id, which Setup has just set; the panel is hidden unless Game Center is
			// usable and the track has a Game Center id.
			if (!GameCenterBinding.isGameCenterAvailable () || !GameCenterBinding.isPlayerAuthenticated () || string.IsNullOrEmpty (selectableItems [actual_id].gameCenter_id))
				gameCenter_panel.SetActiveRecursively (false);
		}
		// Outside training, selector entry 0 loads local scores; in training the score list is
		// emptied and disabled.
		if (!isTraining)
			SelectorScreenUpdate (0);
		else {
			if (scoreList) {
				scoreList.ClearList (true);
				scoreList.enabled = false;
			}
		}
		if (selectableItems.Length < 2)
			arrows.SetActiveRecursively (false);
		else
			arrows.SetActiveRecursively (true);
		// The submit flag is set only when Game Center was usable, so the upload is retried on
		// each enable until then.
		if (!gameCenterScores_submitted)
			SubmitAllToGameCenter ();
	}

	public virtual IEnumerator CameraSetup ()
	{
		yield return new WaitForSeconds (0.1f);
		if (move_camera)
			sceneController.MoveCamera (move_camera_id);
		else
			sceneController.StandardCamera ();
	}

	public virtual void Setup ()
	{
		// PlayerPrefs.GetInt returns 0 for a missing key; a saved index that is out of range falls
		// back to 0, e.g. saved 5 with 3 tracks shows track 0.
		if (!string.IsNullOrEmpty (save_name)) {
			if (selectableItems.Length > PlayerPrefs.GetInt (save_name))
				DisplayItem (PlayerPrefs.GetInt (save_name));
			else
				DisplayItem (0);
		} else
			DisplayItem (0);
	}

	public virtual void MyNext ()
	{
		// With 3 tracks, going from index 2 wraps to 0.
		actual_id++;
		if (actual_id >= selectableItems.Length)
			actual_id = 0;
		DisplayItem (actual_id);
	}

	public virtual void MyBack ()
	{
		// With 3 tracks, going from index 0 wraps to 2.
		actual_id--;
		if (actual_id < 0)
			actual_id = selectableItems.Length - 1;
		DisplayItem (actual_id);
	}

	public virtual void MyMainBack ()
	{
		sceneController.UpdateBackArrayDebug ();
		Debug.Log ("sceneController.lastUsedBack = " + sceneController.lastUsedBack);
		Debug.Log ("toCallBack_id = sceneController.lastUsedBack -1 ; = " + (sceneController.lastUsedBack - 1));
		// The target defaults to the last back_array entry, or to lastUsedBack - 1 when
		// lastUsedBack is not 0.
		toCallBack_id = sceneController.back_array.length - 1;
		if (sceneController.lastUsedBack != 0)
			toCallBack_id = sceneController.lastUsedBack - 1;
		i = 0;
		// Removes this panel's own name and shifts the target down for each removal at or before
		// it. Example: [A, B, Self] with lastUsedBack 0 gives target 2; Self is removed at 2, so
		// the target becomes 1, which is B.
		while (i < sceneController.back_array.length) {
			name_str2 = (string)sceneController.back_array [i];
			if (name_str2 == gameObject.name) {
				check1 = true;
				sceneController.back_array.RemoveAt (i);
				if (i <= toCallBack_id)
					toCallBack_id--;
			}
			i++;
		}
		name_str = (string)sceneController.back_array [toCallBack_id];
		sceneController.lastUsedBack = toCallBack_id;
		panelManager.BringIn (name_str, UIPanelManager.MENU_DIRECTION.Backwards);
	}

	/// <summary>
	/// Does nothing for a locked track.
	/// </summary>
	public virtual void MySelect ()
	{
		if (actual_item_status == 0) {
			// Records this panel in back_array only once, and only when it differs from the last
			// panel entered.
			if (sceneController.lastPanel != gameObject.name) {
				sceneController.lastPanel = gameObject.name;
				check1 = false;
				i = 0;
				while (i < sceneController.back_array.length) {
					name_str = (string)sceneController.back_array [i];
					if (name_str == gameObject.name)
						check1 = true;
					i++;
				}
				if (!check1)
					sceneController.back_array.Add (gameObject.name);
				sceneController.UpdateBackArrayDebug ();
				Debug.Log ("sceneController.lastUsedBack = " + sceneController.lastUsedBack);
			}
			// Each select raises lastUsedBack by one; MyMainBack goes back to the entry before it.
			sceneController.lastUsedBack += 1;
			PlayerPrefs.SetInt (save_name, actual_id);
			panelManager.BringIn (common_next);
			sceneController.CheckStuff ();
		} else {
			if (actual_item_status == 1)
				return;
		}
	}

	public virtual void SelectorButtonPress ()
	{
		// Cycles through selector_items, wrapping to 0 after the last entry.
		actual_sel++;
		if (actual_sel >= selector_items.Length)
			actual_sel = 0;
		SelectorScreenUpdate (actual_sel);
	}

	public virtual void SelectorScreenUpdate (int id)
	{
		selector_screen_txt.text = selector_items [id];
		// Entry 0 shows local scores and entry 1 online scores. Entry 2 is skipped by advancing
		// again, which with three entries wraps back to 0.
		if (id == 0) {
			localOn = true;
			gameCenter_on = false;
			StartCoroutine (UpdateScoreList (true));
		}
		if (id == 1) {
			localOn = false;
			gameCenter_on = false;
			StartCoroutine (UpdateScoreList (false));
		}
		if (id == 2) {
			SelectorButtonPress ();
		}
	}

	/// <summary>
	/// Turns an item index into a normalized 0–1 scroll position. With 5 items and dest 2: div is
	/// 4, inc is 0.25, so the result is 0.5. With 1 item, div is clamped to 1, so dest 0 gives 0.
	/// </summary>
	public virtual float Scroll (UIScrollList scrollList, int dest)
	{
		// These locals hide the fields div and inc.
		float div = Mathf.Clamp (scrollList.Count - 1, 1, scrollList.Count);
		float inc = 1 / div;
		scrollPos = inc * dest;
		scrollPos = Mathf.Clamp (scrollPos, 0, 1);
		return scrollPos;
	}

	public virtual void DisplayItem (int id)
	{
		actual_id = id;
		// The previous track's prefab is destroyed at once before the new one is created at the
		// central holder.
		if (displayPanel.actual_prefab)
			DestroyImmediate (displayPanel.actual_prefab);
		displayPanel.actual_prefab = (GameObject)Instantiate (selectableItems [id].display_prefab, displayPanel.central_holder.position, Quaternion.identity);
		displayPanel.actual_prefab.transform.parent = transform;
		displayPanel.actual_prefab.transform.localScale = gameObject.transform.localScale;
		// This assignment sets the final scale, so the prefab ends at unit scale under this panel.
		displayPanel.actual_prefab.transform.localScale = new Vector3 (1, 1, 1);
		CheckLock (id);
		title_display.text = selectableItems [id].title;
		// Only training shows the description, wrapped to content_line_length.
		if (isTraining)
			content_display.text = TextHandler.Wrap (selectableItems [id].description, content_line_length, 0);
		screenshot_displayer.PositionItems ();
		// Refreshes scores in the current local or online mode and saves the index whenever
		// save_name is set.
		if (!isTraining)
			StartCoroutine (UpdateScoreList (localOn));
		if (!string.IsNullOrEmpty (save_name))
			PlayerPrefs.SetInt (save_name, actual_id);
	}

	/// <summary>
	/// Updates the button text, lock sprite and actual_item_status from the track's locked flag.
	/// </summary>
	public virtual void CheckLock (int id)
	{
		Debug.Log ("SelectionPanelTrack.js   CheckLock(id : int)      id : " + id);
		if (selectableItems [id].locked) {
			actual_item_status = 1;
			select_button_text.text = "LOCKED";
			lock_sprite.active = true;
		} else {
			actual_item_status = 0;
			select_button_text.text = "SELECT";
			lock_sprite.active = false;
		}
	}

	public virtual void SetupTrackList ()
	{
		// Reads the saved scenario and main game mode indexes through other panels' save names.
		actual_scen = PlayerPrefs.GetInt (sceneController.scenario_panel.save_name);
		actual_gameMode = PlayerPrefs.GetInt (sceneController.gameMode_panel.save_name);
		actual_gameMode_main = PlayerPrefs.GetInt (sceneController.gameMode_panel.main_gameMode_save_name);
		Debug.Log (" SetupTrackList()  actual_scen : " + actual_scen + "  actual_gameMode : " + actual_gameMode);
		// Takes the tracks of the game mode whose main_game_mode_id matches. If several match, the
		// last one is used; if none match, selectableItems is left as it was.
		for (i = 0; i < sceneController.gameSetup.advanced_scenarios [actual_scen].gameModes.Length; i++) {
			if (sceneController.gameSetup.advanced_scenarios [actual_scen].gameModes [i].main_game_mode_id == actual_gameMode_main)
				selectableItems = sceneController.gameSetup.advanced_scenarios [actual_scen].gameModes [i].tracks;
		}
		SetupScrollList ();
	}

	public virtual void SubmitAllToGameCenter ()
	{
		if (GameCenterBinding.isGameCenterAvailable () && GameCenterBinding.isPlayerAuthenticated ()) {
			// Starts one upload coroutine per track board; they are not awaited.
			for (int i = 0; i < selectableItems.Length; i++) {
				StartCoroutine (score.UploadLocalScores (selectableItems [i].board_id, true));
			}
			gameCenterScores_submitted = true;
		}
	}

	/// <summary>
	/// Uploads this track's local scores, then opens the native all-time leaderboard for its Game
	/// Center id.
	/// </summary>
	public virtual void ActivateGameCenter ()
	{
		if (GameCenterBinding.isGameCenterAvailable () && GameCenterBinding.isPlayerAuthenticated ()) {
			score.uploadingScores = true;
			gameCenter_on = true;
			StartCoroutine (score.UploadLocalScores (selectableItems [actual_id].board_id, gameCenter_on));
			GameCenterBinding.showLeaderboardWithTimeScopeAndLeaderboard (GameCenterLeaderboardTimeScope.AllTime, selectableItems [actual_id].gameCenter_id);
		}
	}

	public virtual void GetLocalScore ()
	{
		localScore = sceneController.submitLocal.GetLocalScores2 (selectableItems [actual_id].board_id, selectableItems [actual_id].isTime);
	}

	/// <summary>
	/// Blocks UI input for the whole exchange. It first waits until the score controller clears
	/// uploadingScores, then downloads the top 10 and waits until downloading is cleared.
	/// </summary>
	public virtual IEnumerator GetGlobalScore ()
	{
		sceneController.uiManager.blockInput = true;
		gettingGlobal = true;
		loading_txt.text = "UPLOADING LOCAL HIGHSCORES...";
		score.uploadingScores = true;
		StartCoroutine (score.UploadLocalScores (selectableItems [actual_id].board_id, gameCenter_on));
		while (score.uploadingScores)
			yield return null;
		// The pause is skipped when time is stopped, since WaitForSeconds uses scaled time and
		// would not finish.
		if (Time.timeScale > 0)
			yield return new WaitForSeconds (0.2f);
		loading_txt.text = "DOWNLOADING HIGHSCORES...";
		score.downloading = true;
		StartCoroutine (score.GetOnlineScores (selectableItems [actual_id].board_id, 10, selectableItems [actual_id].isTime, gameCenter_on));
		while (score.downloading)
			yield return null;
		// The result is read from a static field on ScoreBoardController.
		globalScore = ScoreBoardController.onlineScore;
		loading_txt.text = "";
		gettingGlobal = false;
		sceneController.uiManager.blockInput = false;
	}

	public virtual IEnumerator UpdateScoreList (bool local)
	{
		loading_txt.text = "";
		scoreList.ClearList (true);
		// Local scores are read synchronously, so the list is filled within the same frame.
		if (local) {
			GetLocalScore ();
			if (localScore != null) {
				for (i = 0; i < localScore.Length; i++) {
					tmp_scoreLine = scoreList.CreateItem (scoreLine_prefab).gameObject;
					tmp_scln_controller = (ScorelineController)tmp_scoreLine.GetComponent (typeof(ScorelineController));
					// Rank labels start at "-0-" for the first entry.
					tmp_scln_controller.Setup ("-" + i + "-", localScore [i].name, localScore [i].score, localScore [i].times, selectableItems [actual_id].isTime);
				}
			} else
				print ("ERROR !! ! !    SelectionPanelTrack.js UpdateScoreList()     localScore is null ");
		} else {
			// Without an internet connection the list stays empty.
			if (!sceneController.CheckInternet ()) {
				yield break;
			}
			StartCoroutine (GetGlobalScore ());
			// Gives GetGlobalScore time to set gettingGlobal before the wait loop checks it.
			yield return new WaitForSeconds (0.05f);
			while (gettingGlobal)
				yield return null;	
		
			if (globalScore != null) {
				for (i = 0; i < globalScore.Length; i++) {
					tmp_scoreLine = scoreList.CreateItem (scoreLine_prefab).gameObject;
					tmp_scln_controller = (ScorelineController)tmp_scoreLine.GetComponent (typeof(ScorelineController));
					tmp_scln_controller.Setup ("-" + i + "-", globalScore [i].name, globalScore [i].score, globalScore [i].times, selectableItems [actual_id].isTime);
				}
			} else
				print ("ERROR !! ! !    SelectionPanelTrack.js UpdateScoreList()     globalScore is null ");
		}
	}

	/// <summary>
	/// Rebuilds the screenshot list from the track prefabs, walking the array from last to first.
	/// </summary>
	public virtual void UpdatePanel ()
	{
		screenshot_displayer.ClearList (true);
		for (i = selectableItems.Length - 1; i >= 0; i--) {
			screenshot_displayer.CreateItem (selectableItems [i].display_prefab);
		}
	}

	/// <summary>
	/// Sets the connecting flag, waits 5 seconds, then starts a top-10 download for the current
	/// track.
	/// </summary>
	public virtual IEnumerator DelayDownload ()
	{
		score.connecting = true;
		yield return new WaitForSeconds (5);
		StartCoroutine (score.GetOnlineScores (selectableItems [actual_id].board_id, 10, selectableItems [actual_id].isTime, gameCenter_on));
	}

	/// <summary>
	/// Releases references held by this panel and disposes the display panel.
	/// </summary>
	public virtual void OnDestroy ()
	{
		lock_sprite = null;
		screenshot_display = null;
		screenshot_displayer = null;
		panelManager = null;
		scoreLine_prefab = null;
		gameCenter_panel = null;
		displayPanel.Dispose ();
		lock_sprite = null;
		arrows = null;
		scoreList = null;
	}

	public virtual void Main ()
	{
	}
}
