using UnityEngine;

[System.Serializable]
public class VtolDestination
{
	public float time_to_add;
	public float score;
	public GameObject landingArea; //VtolLandingArea script attached	
}

[System.Serializable]
public class VtolTrackPlane
{
	public string track_name;
	public SimpleInfo[] tips;//these will be used in the main_gui tip window
	public string desc_title;
	public string track_descritpion;//what to print in the end screen (lose/win)
	public int track_start_airstrip;
	public int track_start_pos;
	public GameObject root_obj;//object which turns on when track is loaded & has all the arrows, landmarks, etc.
	
	/// <summary>
	/// Each destination carries its own landing area object plus time_to_add and score values.
	/// </summary>
	public VtolDestination[] destinations;
	
	public float start_time;
	
	/* this selects if there should be different kind of info board*/
	public int board_id;
}
