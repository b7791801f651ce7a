/*
 * Runs the end-of-match panel. Setup stores the network controller and makes this GameObject the
 * root. ShowPanel activates the root, slows time, shows the result text and fills the stat slots.
 * Each button clears the slots, calls into the controller and hides the panel. Hiding fires
 * OnDisable, which drops the controller, so Setup has to run again before the next button press.
 */
using UnityEngine;

public class MultiplayerMatchEndScreen : MonoBehaviour {
	
	public TextMesh result_text_disp;
	public string result_text_victory;
	public string result_text_loose;
	public GameObject root_obj;
	public MultiplayerNetworkController multiplayerController;
	
	public PlayerStatDisplay[] player_stats;
	
	
	public virtual void Setup(MultiplayerNetworkController mc)
	{
		root_obj = gameObject;
		multiplayerController = mc;
	}
	
	public virtual void OnDisable()
	{
		multiplayerController = null;
	}

	public virtual void DisconnectButton()
	{
		Debug.Log("MultiplayerMatchEndScreen     DisconnectButton    <<<<<<<<<<<<< START >>>>>>>>>>>>>>>>>");
		
		for (int i=0; i<player_stats.Length; i++)
			player_stats[i].DisplayNothing();

		multiplayerController.gameController.DeleteTmpPlArray();
		Debug.Log("MultiplayerMatchEndScreen     DisconnectButton    <<<<<<<<<<<<< step 1 >>>>>>>>>>>>>>>>>");
		
		multiplayerController.DisconnectFromMatch();
		Debug.Log("MultiplayerMatchEndScreen     DisconnectButton    <<<<<<<<<<<<< END >>>>>>>>>>>>>>>>>");
		
		// This has to stay last, because deactivating this object runs OnDisable, which sets
		// multiplayerController to null.
		root_obj.SetActiveRecursively(false);
	}
	
	public virtual void ReMatchButton()
	{
		Debug.Log("MultiplayerMatchEndScreen     DiscoReMatchButtonnnectButton    <<<<<<<<<<<<< START >>>>>>>>>>>>>>>>>");
		
		for (int i=0; i<player_stats.Length; i++)
			player_stats[i].DisplayNothing();

		Debug.Log("MultiplayerMatchEndScreen     DiscoReMatchButtonnnectButton    <<<<<<<<<<<<< STEP 1 >>>>>>>>>>>>>>>>>");
		
		// Unity's bool conversion is false when the controller is null or destroyed, and in that
		// case no reset is done.
		if (multiplayerController.gameController)
		{	
			// initial cleaning to "reset" the match
			multiplayerController.gameController.RemoveAllPlayers();
			multiplayerController.gameController.MultiplayerGame();
		}
		
		Debug.Log("MultiplayerMatchEndScreen     DiscoReMatchButtonnnectButton    <<<<<<<<<<<<< END 2 >>>>>>>>>>>>>>>>>");
		
		root_obj.SetActiveRecursively(false);
	}
	
	public virtual void ShowPanel(bool won, MultiplayerPlayerInfo local_pl, MultiplayerPlayerInfo[] remote_pls)
	{
		root_obj.SetActiveRecursively(true);
		// This runs the game at 1% speed while the panel is shown.
		Time.timeScale = 0.01f;
		
		if (won)
			result_text_disp.text = result_text_victory;
		else
			result_text_disp.text = result_text_loose;	
		
		// With no local player, every slot is cleared, including slot 0.
		if (local_pl!=null)
			player_stats[0].UpdateStatsDisplay("", local_pl.global_score, local_pl.global_rank);
		else
			for (int i=0; i<player_stats.Length; i++)
				player_stats[i].DisplayNothing();

		
		if (remote_pls!=null && remote_pls.Length>0)
		{
			// j is shared across slots, so each slot takes the next remote player whose id differs
			// from the local one. With remote ids [5, 7, 9] and local id 5, slot 1 gets 7 and slot
			// 2 gets 9. Slots beyond the remaining remotes keep their previous display.
			int j=0;
			for (int i=1; i<player_stats.Length; i++)
			{
				for (; j<remote_pls.Length; j++)
				{
					if (local_pl == null || remote_pls[j].player_id != local_pl.player_id)
					{
						player_stats[i].UpdateStatsDisplay(remote_pls[j].player_name, remote_pls[j].global_score, remote_pls[j].global_rank);
						// break skips the loop's own increment, so this moves j past the entry
						// just shown.
						j++;
						break;
					}
				}
			}
		}
		
	}
}
