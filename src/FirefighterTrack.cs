/*
 * Serializable per-track record holding a board id and the tip entries for that track.
 */
using UnityEngine;

[System.Serializable]
public class FirefighterTrack
{
	public int board_id;
	public SimpleInfo[] tips;
}
