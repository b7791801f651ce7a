/*
 * Serializable counters for matches played, won and lost, plus kills and deaths.
 */
using UnityEngine;

[System.Serializable]
public class GameSessionInfo {
	public int total_matches;
	
	public int total_matches_won;
	public int total_matches_lost;
	
	public int total_kills;
	public int total_deaths;
	
}
