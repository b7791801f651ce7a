/*
 * Plain serializable record of one track's settings: tips, start airfield and runway position,
 * score per landing, start time and airstrips.
 */
using System;

[Serializable]
public class AirbusModeTrack
{
	public SimpleInfo[] tips;

	public string track_name;

	public int board_id;

	public int start_airfield;

	public int start_runway_pos;

	public float score_per_landing;

	public float start_time;

	public AirstripGameInfo[] airstrip_list;
}
