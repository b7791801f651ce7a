/*
 * Holds serializable per-player match data: identity, team, kills, deaths, score, global score and
 * rank, and start position ids. It also holds references to the player's scene objects and plane
 * controllers. StartPositionInfo pairs an airstrip id with a direction id.
 */
using UnityEngine;

[System.Serializable]
public class MultiplayerPlayerInfo
{
	public string 	player_name;
	public int 		team_id;
	
	public int 		kills;
	public int 		deaths;
	public float 	score;
	
	public int		global_score;
	public bool		global_score_received;
	public int		global_rank;
	
	public int 		start_pos_id;
	public int 		start_dir_id;
	
	public MultiplayerObjectData multiplayer_obj;
	
	public int player_id;
	public string gc_id;
	
	// plane controller
	public string vehicle_name;
	public GameObject plane_prefab;
	
	
	public GameObject root_obj;
	public bool isLocal;
	
		
	public MultiplayerPlaneController remote_planeController;
	public PlaneSmoother local_planeController;
	
	
	public MultiplayerPlayerInfo() {
	}
	
	/// <summary>
	/// Only id, name, local flag and multiplayer object are set, and the rest stay at zero, null or
	/// false.
	/// </summary>
	public MultiplayerPlayerInfo (int id, string name1, bool isLoc, MultiplayerObjectData mult_obj)	{
		player_name = name1;
		isLocal = isLoc;
		multiplayer_obj = mult_obj;
		player_id = id;
	}
	
	// clone 
	public MultiplayerPlayerInfo( MultiplayerPlayerInfo pl ) {
		player_name 	= pl.player_name;
		team_id 		= pl.team_id;
		kills			= pl.kills;
		deaths			= pl.deaths;
		score			= pl.score;
		global_score	= pl.global_score;
		global_score_received = pl.global_score_received;
		global_rank		= pl.global_rank;

		start_pos_id	= pl.start_pos_id;
		start_dir_id	= pl.start_dir_id;
		
		multiplayer_obj = pl.multiplayer_obj;
		player_id		= pl.player_id;
		gc_id			= pl.gc_id;
		plane_prefab	= pl.plane_prefab;
		
		root_obj		= pl.root_obj;
		isLocal			= pl.isLocal;
		
		remote_planeController = pl.remote_planeController;
		local_planeController = pl.local_planeController;
		vehicle_name = pl.vehicle_name;
	}
	
}

[System.Serializable]
public class StartPositionInfo
{
	public int	airstrip_id;
	public int	direction_id;
}
