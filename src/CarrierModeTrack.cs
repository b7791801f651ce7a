using System;

// One track (level) of the carrier ops mode: the airstrips to land on, in order
[Serializable]
public class CarrierModeTrack
{
	/// <summary>
	/// Shown in order before the countdown; an empty array skips them.
	/// </summary>
	public SimpleInfo[] tips;

	public string track_name;

	/// <summary>
	/// Passed to scoreSubmit.FindBoard for the high score.
	/// </summary>
	public int board_id;

	/// <summary>
	/// These two are passed to AirstripManager.SetStartPosition.
	/// </summary>
	public int start_airfield;

	public int start_runway_pos;

	public CarrierAirstripInfo[] airstrip_list;
}
