/*
 * Serializable record of one match's scenario, game mode and its id, track and two extra strings,
 * all strings starting empty.
 */
using UnityEngine;

[System.Serializable]
public class MatchData  {
	public string scenario;
	public string gameMode;
	public int gameMode_id;
	public int track;
	public string other_1;
	public string other_2;
	public MatchData()
	{
		scenario = string.Empty;
		gameMode = string.Empty;
		other_1  = string.Empty;
		other_2  = string.Empty;
	}
}
