/*
 * Serializable record of display text, lock and purchase flags, ids, id arrays and two prefab
 * references, with no behaviour beyond DeAssign.
 */
using UnityEngine;

[System.Serializable]
public class SelectionContent {

	public string	title;
	public bool 	off;
	public bool		pro;
	public int		real_id;
	public string	description;
	public string	prePurchase_desc;
	public string	price;
	public bool 	isGameLocked;
	public string 	gameLock_pref;

	public bool		locked;
	public int		levelToUnlock;
	
	public bool		isPurchasable;
	public bool 	purchased;
	public int 		dlc_id;
	
	public bool		isBundle;
	public int		bundle_id;

	public int 		gameMode_id;
	public int 		main_gameMode_id;

	public string	resource_name;
	public GameObject display_prefab;
	public GameObject gameLocked_display_prefab;

	public int 		gameCenter_group_id;
	public int[] 	game_modes;
	public int[] 	multiplayer_gameModes;
	public int[] 	vehicles;
	public int[] 	multiplayer_vehicles;

	public string	nextPanel;

	/// <summary>
	/// Drops both prefab references; every other field, resource_name included, keeps its value,
	/// and the method can be overridden.
	/// </summary>
	public virtual void DeAssign() 
	{ 
		gameLocked_display_prefab = null; 
		display_prefab = null; 
	}
}
