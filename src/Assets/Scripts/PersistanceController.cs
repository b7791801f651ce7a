/*
 * Carries menu choices and leaderboard settings from the menus into the game scene. Start marks
 * the object to survive scene loads. After each load, OnLevelWasLoaded calls Setup. When the
 * loaded scene's name equals game_sceneName, Setup finds the SubmitLocalScore component and gives
 * it this object's boards array.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;

[Serializable]
public class VehicleTrackInfo
{
	public int chosen_v;
	public string[] easy_vehicles;
	public string[] pro_vehicles;
}

[Serializable]
public class PersistanceController : MonoBehaviour
{
	public int chosen_scenario;
	public int chosen_gameMode;
	public int chosen_track;
	public int chosen_vehicle;
	public string nextScene;
	public string scenario_saveName;
	public string gameMode_saveName;
	public string track_saveName;
	public string actual_trackName;
	public string vehicle_saveName;
	public int actual_boardId;
	public string game_sceneName;
	public bool pro_vehicle_chosen;
	public VehicleTrackInfo[] tracks_vehicles;
	public uint gc_match_id;
	public string actual_levelUnlock_saveName;
	public int[] actual_tracks_boards;
	public scoreBoard[] boards;
	public string main_menu_sceneName;
	public string scenario_resource;
	public string gameMode_resource;
	public string vehicle_resource;
	private SubmitLocalScore actual_submitScore;

	public virtual void Start()
	{
		UnityEngine.Object.DontDestroyOnLoad(this.gameObject);
	}

	public virtual void OnLevelWasLoaded()
	{
		Setup();
	}

	public virtual void Setup()
	{
		// Other scenes leave actual_submitScore and the boards untouched.
		if (Application.loadedLevelName == game_sceneName)
		{
			actual_submitScore = (SubmitLocalScore)global::UnityEngine.Object.FindObjectOfType(typeof(SubmitLocalScore));
			actual_submitScore.boards = boards;
		}
	}

	public virtual void Main()
	{
		return;
	}
}
