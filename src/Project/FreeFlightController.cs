/*
 * Runs free flight: Start calls Setup to find the scene controller and end window and place the
 * aircraft, then starts the shuffled in-game playlist once start1 is raised, runs the countdown
 * and waits for start2. The scoring and level hooks are empty, so the mode has no goal, and a
 * crash shows the end window and pauses the game.
 */
using UnityEngine;
using UnityScript.Lang;
using Object = UnityEngine.Object;

[System.Serializable]
public class FreeFlightController : MonoBehaviour
{
	public string saveName;

	public bool hasMenuMusic;

	public int music_id;

	public AudioClip[] audioFiles;

	public int start_pos;

	public SceneController_game sceneController;

	public string[] backgroundMusic;

	public float music_wait_time = 5f;

	public MusicController musicController;

	private int i;

	public GameEndWindow gameEnd_window;

	public virtual void SetupMusic()
	{
		musicController = (MusicController)FindObjectOfType(typeof(MusicController));
		musicController.SetupTrackList(backgroundMusic, music_wait_time);
		musicController.in_game_menu_music = 0;
		// Shuffles the playlist before StartMusic(0) plays its first entry.
		musicController.RandomizeBuiltinArray(musicController.actual_inGame_playlist);
	}

	public virtual System.Collections.IEnumerator Start()
	{
		Setup();
		SetupMusic();
		while (!sceneController.start1)
		{
			yield return null;
		}
		musicController.StartMusic(0);
		StartCoroutine_Auto(sceneController.StartCountdown(4));
		while (!sceneController.start2)
		{
			yield return null;
		}
		GameStart();
	}

	public virtual void Setup()
	{
		sceneController = (SceneController_game)GameObject.Find("SceneController").GetComponent(typeof(SceneController_game));
		gameEnd_window = (GameEndWindow)GameObject.Find("gameEnd_window").GetComponent(typeof(GameEndWindow));
		gameEnd_window.gameObject.SetActiveRecursively(false);
		// With a plane script present, the airstrip manager places the plane at start_pos;
		// otherwise the scene controller receives SetupStartPosition as a message.
		if (sceneController.planeScript)
		sceneController.airstripManager.SetStartPosition(start_pos, 0, sceneController.planeScript.gameObject, true);
		else sceneController.gameObject.SendMessage("SetupStartPosition", start_pos); // a helicopter starts on its pad, as in the heli modes
		if (hasMenuMusic)
		{
			// When hasMenuMusic is set, music_id must be a valid index into audioFiles.
			sceneController.menuMusic = audioFiles[music_id];
		}
	}

	public virtual void GameStart()
	{
	}

	/// <summary>
	/// Reshuffles the playlist and restarts it 0.3 seconds later.
	/// </summary>
	public virtual System.Collections.IEnumerator FastRestart()
	{
		musicController.RandomizeBuiltinArray(musicController.actual_inGame_playlist);
		yield return new WaitForSeconds(0.3f);
		musicController.StartMusic(0);
	}

	/// <summary>
	/// Left empty, so calls to it have no effect in this mode.
	/// </summary>
	public virtual void AddScore(bool imp, int sc)
	{
	}

	/// <summary>
	/// Fills the end panel and sets its buttons two seconds after the crash, then pauses the game
	/// 0.1 seconds later.
	/// </summary>
	public virtual System.Collections.IEnumerator Crash()
	{
		yield return new WaitForSeconds(2);
		sceneController.main_gui.gameEnd_window.UpdatePanel("You crashed your plane.... better luck next time :) ", string.Empty);
		sceneController.main_gui.gameEnd_window.SetupButtons(0);
		yield return new WaitForSeconds(0.1f);
		sceneController.guiController.PauseGame();
	}

	public virtual void NextLevel(int lvl)
	{
	}

	// the pause menu's next button: free flight has no next track, back to the menu
	public virtual void Next()
	{
		gameEnd_window.gameObject.SetActiveRecursively(false);
		StartCoroutine_Auto(sceneController.main_gui.LoadMenu());
	}

	public virtual void KillTarget(int lvl)
	{
	}
}
