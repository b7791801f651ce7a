/*
 * Holds one player's name, kill and rank displays. UpdateStatsDisplay stores the values and writes
 * them to whichever meshes are assigned, while DisplayNothing blanks the texts and hides the
 * descriptions.
 */
using UnityEngine;

[System.Serializable]
public class PlayerStatDisplay
{
	public string actual_pl_name;
	public TextMesh pl_name_display;
	
	public int actual_pl_kills;
	public TextMesh pl_kills_display;
	public TextMesh pl_kills_desc;
	
	public int actual_pl_rank;
	public TextMesh pl_rank_display;
	public TextMesh pl_rank_desc;
	
	
	public virtual void UpdateStatsDisplay(string nm, int score, int rnk)
	{
		actual_pl_kills = score;
		if (pl_kills_display)
			pl_kills_display.text = ""+actual_pl_kills;
		
		actual_pl_rank = rnk;
		if (pl_rank_display)
			pl_rank_display.text = ""+actual_pl_rank;

		actual_pl_name = nm;
		if (pl_name_display)
			pl_name_display.text = actual_pl_name;
	}
	
	
	public virtual void DisplayNothing()
	{
		if (pl_kills_display)
			pl_kills_display.text = "";
		if (pl_rank_display)
			pl_rank_display.text = "";
		if (pl_name_display)
			pl_name_display.text = "";
		
		// The stored actual_ values are left as they were, and UpdateStatsDisplay does not
		// reactivate these descriptions.
		if (pl_kills_desc)
			pl_kills_desc.gameObject.active = false;
		if (pl_rank_desc)
			pl_rank_desc.gameObject.active = false;
			
	}
	
}
