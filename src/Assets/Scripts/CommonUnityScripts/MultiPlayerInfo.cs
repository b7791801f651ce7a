/*
 * Serializable per-player record for multiplayer play: identifiers, skill, chosen names, a dice
 * value, and readiness, invitation and connection flags.
 */
using UnityEngine;

[System.Serializable]
public class MultiPlayerInfo{
	
	public int 	id;
	public int	gc_id;
	public string	gc_string_id;
	public int	player_skill;
	public string	pl_name;
	public string	vehicle_name;
	public string	gameMode_name;
	public string	scenario_name;
	public int	dice_decision;
	
	public bool	dice_dec_ready;
	public bool	ready_menu;
	public bool	ready_game1;
	public bool	ready_game2;
	public bool	final_connected;
	public bool	invitationStep1;
	public bool	invitationStep0;
	public bool	connected;
	
	/// <summary>
	/// Strings start empty instead of null; numbers and flags not set here keep their zero or false
	/// defaults.
	/// </summary>
	public MultiPlayerInfo()
	{
		id = 0;
		gc_id	= 0;
		pl_name = string.Empty;
		vehicle_name = string.Empty;
		gameMode_name = string.Empty;
		scenario_name = string.Empty;
		gc_string_id = string.Empty;
		connected	= false;		
	}
}
