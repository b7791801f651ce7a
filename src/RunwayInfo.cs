/*
 * Holds per-runway braking, score and landing-count values.
 */
using UnityEngine;
[System.Serializable]
public class RunwayInfo  
{
	public int brake_force;
	public int score;
	public int landing_counter;
	public int total_landing_counter;
}
