/*
 * Serializable settings for one road runner track: start, timing, scoring and tips.
 */
using System;

[Serializable]
public class RoadRunnerTrack
{
	public int start_airfield;
	public int start_runway_pos;
	public int board_id;
	public float sens_range;
	public float score_per_sec;
	public float start_time;
	public SimpleInfo[] tips;
}
