/*
 * Runs one race on a chosen track. The player flies through coins in order: each collected coin
 * adds countdown time and reveals the next one, and the race ends when the last coin is taken,
 * time runs out or the plane crashes. Start drives the setup: it hides every track, readies music
 * and HUD, activates the chosen track and spawns its coins, waits for the scene controller's start
 * flags and any tip panels, then starts the timers. NextCoin, TimeEnd, Crash and RaceEnd are
 * called from outside as the run goes on, and finish_status lets only the first ending take
 * effect.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class RaceModeController : MonoBehaviour
{
	private bool autoWin;
	public Achievement[] achievements;
	public RaceTrack[] tracks;
	public bool hasMenuMusic;
	public int music_id;
	public int chosen_track;
	/// <summary>
	/// Index of the coin currently targeted; it starts at 0, and NextCoin moves it forward one coin
	/// at a time.
	/// </summary>
	public int actual_coin;
	public AudioClip[] audioFiles;
	public string[] backgroundMusic;
	public MusicController musicController;
	public SceneController_game sceneController;
	public Transform actual_start_pos;
	public GameObject gold_coin_prefab;
	public GameObject red_coin_prefab;
	public string gameOver_txt;
	public string victory_txt;
	public string button_text_victory;
	public string button_text_defeat;
	public InGameInfoWindow infoWindow;
	public GameEndWindow gameEnd_window;
	public int actual_score;
	/// <summary>
	/// Loop counters shared as fields by several methods, rather than declared locally in each.
	/// </summary>
	private int i;
	/// <summary>
	/// True while tip panels are showing; Start waits until NextInfo clears it after the last tip.
	/// </summary>
	private bool info_check;
	private int j;
	private int k;
	private int actual_info;
	private int wt;
	/// <summary>
	/// 0 while racing; each ending raises it before acting, so any later ending call does nothing.
	/// </summary>
	private int finish_status;
	public bool crashed;
	private int actual_board;

	/// <summary>
	/// Finds the scene's MusicController, loads backgroundMusic as its track list and shuffles the
	/// in-game playlist.
	/// </summary>
	public virtual void SetupMusic()
	{
		musicController = (MusicController)UnityEngine.Object.FindObjectOfType(typeof(MusicController));
		musicController.SetupTrackList(backgroundMusic);
		musicController.in_game_menu_music = 0;
		musicController.RandomizeBuiltinArray(musicController.actual_inGame_playlist);
	}

	/// <summary>
	/// For each track, sizes coins_real and advanced_coin_info to match the editor-placed coins and
	/// records each coin's bonus time, position and scale, so TrackSetup can spawn runtime coins
	/// from this data alone.
	/// </summary>
	public virtual void SetCoinInfoAndPosition()
	{
		for (i = 0; i < UnityScript.Lang.Extensions.get_length(tracks); i++)
		{
			tracks[i].coins_real = new GameObject[UnityScript.Lang.Extensions.get_length(tracks[i].coins)];
			tracks[i].advanced_coin_info = new CoinInfo[UnityScript.Lang.Extensions.get_length(tracks[i].coins)];
			for (j = 0; j < UnityScript.Lang.Extensions.get_length(tracks[i].coins); j++)
			{
				RaceCoinTrigger raceCoinTrigger = (RaceCoinTrigger)tracks[i].coins[j].gameObject.GetComponent("RaceCoinTrigger");
				// extra_time is cast to int, so a bonus of 2.7 is stored as 2.
				tracks[i].advanced_coin_info[j] = new CoinInfo((int)raceCoinTrigger.extra_time, 0, tracks[i].coins[j].transform.position, tracks[i].coins[j].transform.localScale);
			}
		}
	}

	/// <summary>
	/// Destroys every editor-placed coin on every track; the CoinInfo records keep what TrackSetup
	/// needs.
	/// </summary>
	public virtual void DeleteEditorCoins()
	{
		for (i = 0; i < UnityScript.Lang.Extensions.get_length(tracks); i++)
		{
			for (j = 0; j < UnityScript.Lang.Extensions.get_length(tracks[i].coins); j++)
			{
				UnityEngine.Object.DestroyImmediate(tracks[i].coins[j]);
			}
		}
	}

	public virtual IEnumerator Start()
	{
		Setup();
		SetupMusic();
		yield return new WaitForSeconds(0.2f);
		chosen_track = PlayerPrefs.GetInt(sceneController.persis.track_saveName);
		TrackSetup(chosen_track);
		while (RuntimeServices.EqualityOperator(sceneController.start1, false))
		{
			yield return null;
		}
		// Tips are only shown when the chosen track has any, and they hold back the countdown
		// until they are dismissed.
		if (UnityScript.Lang.Extensions.get_length(tracks[chosen_track].tips) > 0)
		{
			yield return new WaitForSeconds(0.1f);
			infoWindow.control_obj = gameObject;
			TrackDescription(0);
			yield return new WaitForSeconds(0.1f);
			while (RuntimeServices.EqualityOperator(info_check, true))
			{
				yield return null;
			}
		}
		musicController.StartMusic(0);
		StartCoroutine_Auto(sceneController.StartCountdown(4));
		while (RuntimeServices.EqualityOperator(sceneController.start2, false))
		{
			yield return null;
		}
		RaceStart();
		yield break;
	}

	/// <summary>
	/// Hides all tracks so that only the one TrackSetup activates is visible, then looks up the
	/// scene controller and end window and resets HUD text and timers.
	/// </summary>
	public virtual void Setup()
	{
		for (i = 0; i < UnityScript.Lang.Extensions.get_length(tracks); i++)
		{
			tracks[i].root_obj.SetActiveRecursively(false);
		}
		sceneController = (SceneController_game)UnityEngine.GameObject.Find("SceneController").GetComponent(typeof(SceneController_game));
		gameEnd_window = (GameEndWindow)UnityEngine.GameObject.Find("gameEnd_window").GetComponent(typeof(GameEndWindow));
		gameEnd_window.gameObject.SetActiveRecursively(false);
		infoWindow = sceneController.main_gui.inGameInfo;
		if (hasMenuMusic)
		{
			// music_id indexes audioFiles and is only read when hasMenuMusic is set.
			sceneController.menuMusic = audioFiles[music_id];
		}
		sceneController.main_gui.UpdateScore(1, "TIME LEFT : ", "0");
		sceneController.main_gui.UpdateScore(2, "TIME : ", "00 : 00 : 00");
		sceneController.main_gui.SetupCountdownTimer(0);
		sceneController.main_gui.SetupGameTimer(1);
		sceneController.main_gui.SetupArrow();
	}

	public virtual void TrackDescription(int id)
	{
		info_check = true;
		infoWindow.gameObject.SetActiveRecursively(true);
		infoWindow.ClearPanel();
		actual_info = id;
		infoWindow.UpdatePanel(tracks[chosen_track].tips[id].title, tracks[chosen_track].tips[id].content);
	}

	/// <summary>
	/// Moves to the next tip. Past the last tip it hides the panel and clears info_check 0.2 s
	/// later, which lets Start continue.
	/// </summary>
	public virtual IEnumerator NextInfo()
	{
		actual_info++;
		if (actual_info >= UnityScript.Lang.Extensions.get_length(tracks[chosen_track].tips))
		{
			infoWindow.gameObject.SetActiveRecursively(false);
			yield return new WaitForSeconds(0.2f);
			info_check = false;
		}
		else
		{
			TrackDescription(actual_info);
		}
		yield break;
	}

	/// <summary>
	/// Activates the track and spawns its coins from advanced_coin_info: gold for every coin except
	/// the last, red for the last. A track with 3 coins gives gold, gold, red.
	/// </summary>
	public virtual void TrackSetup(int id)
	{
		tracks[id].root_obj.SetActiveRecursively(true);
		for (i = 0; i < UnityScript.Lang.Extensions.get_length(tracks[id].advanced_coin_info); i++)
		{
			// The bonus is scaled by the plane's timed-mode multiplier, e.g. 5 × 1.5 = 7.5 s, and
			// is passed to the coin's Setup handler if it has one.
			float extraTime = tracks[id].advanced_coin_info[i].extra_time * sceneController.planeScript.timedModeMultiplier;
			if (i < UnityScript.Lang.Extensions.get_length(tracks[id].advanced_coin_info) - 1)
			{
				tracks[id].coins_real[i] = (GameObject)UnityEngine.Object.Instantiate(gold_coin_prefab, tracks[id].advanced_coin_info[i].pos, Quaternion.identity);
			}
			else
			{
				tracks[id].coins_real[i] = (GameObject)UnityEngine.Object.Instantiate(red_coin_prefab, tracks[id].advanced_coin_info[i].pos, Quaternion.identity);
			}
			tracks[id].coins_real[i].SendMessage("Setup", extraTime, SendMessageOptions.DontRequireReceiver);
			tracks[id].coins_real[i].transform.parent = tracks[id].root_obj.transform;
			tracks[id].coins_real[i].transform.localScale = tracks[id].advanced_coin_info[i].local_scale;
		}
		// Only coin 0 starts active; NextCoin reveals the rest one at a time.
		for (i = 1; i < UnityScript.Lang.Extensions.get_length(tracks[id].coins_real); i++)
		{
			tracks[id].coins_real[i].active = false;
		}
		sceneController.achievementManager.StartSetup(tracks[id].achievements);
		sceneController.airstripManager.SetStartPosition(tracks[id].track_start_airstrip, tracks[id].track_start_runway_pos, sceneController.planeScript.gameObject, true);
	}

	/// <summary>
	/// Points the arrow at the current coin, starts the elapsed-time timer, and starts the
	/// countdown from the track's start_time scaled by the multiplier.
	/// </summary>
	public virtual void RaceStart()
	{
		sceneController.main_gui.arrowController.SetTarget(tracks[chosen_track].coins_real[actual_coin].transform);
		sceneController.main_gui.StartGameTimer();
		sceneController.main_gui.StartCountdownTimer(tracks[chosen_track].start_time*sceneController.planeScript.timedModeMultiplier);
	}

	/// <summary>
	/// Adds tm seconds to the countdown and activates the next coin. With 3 coins, collecting coin
	/// 0 sets actual_coin to 1 and reveals it; after coin 2, actual_coin is 3, equal to the length,
	/// so RaceEnd runs instead.
	/// </summary>
	public virtual void NextCoin(float tm, int sc)
	{
		if (RuntimeServices.EqualityOperator(autoWin, true))
		{
			StartCoroutine_Auto(RaceEnd());
			return;
		}
		actual_coin++;
		if (actual_coin < UnityScript.Lang.Extensions.get_length(tracks[chosen_track].coins_real))
		{
			sceneController.mainAudio.PlayAudio(audioFiles[0]);
			tracks[chosen_track].coins_real[actual_coin].active = true;
			sceneController.main_gui.OnScreenMessageDisplay(RuntimeServices.op_Addition(RuntimeServices.op_Addition("+ ", tm), " SECONDS"), 0, true);
			sceneController.main_gui.CountdownTimerAdd(tm);
			sceneController.main_gui.arrowController.SetTarget(tracks[chosen_track].coins_real[actual_coin].transform);
		}
		else
		{
			StartCoroutine_Auto(RaceEnd());
		}
	}

	/// <summary>
	/// The countdown ran out, so the race ends in defeat unless another ending has already run.
	/// </summary>
	public virtual void TimeEnd()
	{
		if (RuntimeServices.EqualityOperator(finish_status, 0))
		{
			finish_status++;
			sceneController.main_gui.StopGameTimer();
			crashed = true;
			gameEnd_window.UpdatePanel(gameOver_txt, string.Empty);
			gameEnd_window.SetupButtons(0);
			sceneController.guiController.PauseGame();
		}
	}

	/// <summary>
	/// Stores chosen_track + 1 as the unlock level.
	/// </summary>
	public virtual void SaveLevel()
	{
		PlayerPrefs.SetInt(sceneController.persis.actual_levelUnlock_saveName, chosen_track + 1);
	}

	/// <summary>
	/// Crash ending: it waits 4 s before showing the defeat panel and pausing.
	/// </summary>
	public virtual IEnumerator Crash()
	{
		if (RuntimeServices.EqualityOperator(finish_status, 0))
		{
			finish_status++;
			crashed = true;
			yield return new WaitForSeconds(4);
			sceneController.main_gui.gameEnd_window.UpdatePanel("You crashed your plane.... better luck next time :) ", string.Empty);
			sceneController.main_gui.gameEnd_window.SetupButtons(0);
			yield return new WaitForSeconds(0.1f);
			sceneController.guiController.PauseGame();
		}
		yield break;
	}

	public virtual IEnumerator RaceEnd()
	{
		if (RuntimeServices.EqualityOperator(finish_status, 0))
		{
			finish_status++;
			sceneController.main_gui.StopGameTimer();
			sceneController.main_gui.StopCountdownTimer();
			sceneController.main_gui.OnScreenMessageDisplay("TRACK COMPLETED !!!", 0, true);
			// Only raises the saved unlock value. With 1 stored and chosen_track 2 it saves 3; a
			// stored 5 is left unchanged.
			if (PlayerPrefs.GetInt(sceneController.persis.actual_levelUnlock_saveName) <= chosen_track)
			{
				SaveLevel();
			}
			yield return new WaitForSeconds(2);
			CheckTrackAchievements();
			sceneController.guiController.PauseGame();
			gameEnd_window.UpdatePanel(victory_txt, string.Empty);
			actual_board = sceneController.scoreSubmit.FindBoard(tracks[chosen_track].board_id);
			if (sceneController.scoreSubmit.IsHighScore(actual_board, sceneController.main_gui.gameTime.intTime))
			{
				gameEnd_window.IsHighScore();
				yield return null;
				// Local score submission is skipped when running inside the editor.
				if (!Application.isEditor)
				{
					yield return StartCoroutine_Auto(sceneController.scoreSubmit.AddLocalScore(actual_board, sceneController.main_gui.gameTime.intTime));
				}
			}
			// Uses button set 1 when a further track exists, otherwise 0; Next makes the same
			// check.
			if (UnityScript.Lang.Extensions.get_length(tracks) > chosen_track + 1)
			{
				gameEnd_window.SetupButtons(1);
			}
			else
			{
				gameEnd_window.SetupButtons(0);
			}
		}
		yield break;
	}

	/// <summary>
	/// For each achievement the first set flag decides the check: isTime uses game time, isScore
	/// uses actual_score, isFixedPercentage completes it outright, and one with no flag set is
	/// skipped.
	/// </summary>
	public virtual void CheckTrackAchievements()
	{
		sceneController.achievementManager.CheckLoginAndConnection();
		for (i = 0; i < UnityScript.Lang.Extensions.get_length(tracks[chosen_track].achievements); i++)
		{
			if (RuntimeServices.EqualityOperator(tracks[chosen_track].achievements[i].isTime, true))
			{
				tracks[chosen_track].achievements[i].CheckTimeScore(sceneController.main_gui.gameTime.intTime);
			}
			else if (RuntimeServices.EqualityOperator(tracks[chosen_track].achievements[i].isScore, true))
			{
				tracks[chosen_track].achievements[i].CheckTimeScore(actual_score);
			}
			else if (RuntimeServices.EqualityOperator(tracks[chosen_track].achievements[i].isFixedPercentage, true))
			{
				tracks[chosen_track].achievements[i].Completed();
			}
		}
	}

	/// <summary>
	/// Saves the next track's index and name and reloads the scene through Retry, or returns to the
	/// menu after the last track.
	/// </summary>
	public virtual void Next()
	{
		if (UnityScript.Lang.Extensions.get_length(tracks) > chosen_track + 1)
		{
			sceneController.persis.actual_trackName = tracks[chosen_track + 1].track_name;
			PlayerPrefs.SetInt(sceneController.persis.track_saveName, chosen_track + 1);
			gameEnd_window.gameObject.SetActiveRecursively(false);
			StartCoroutine_Auto(sceneController.main_gui.Retry());
		}
		else
		{
			gameEnd_window.gameObject.SetActiveRecursively(false);
			StartCoroutine_Auto(sceneController.main_gui.LoadMenu());
		}
	}

	public virtual void Main()
	{
	}
}
