/*
 * Provides an in-game tuning panel for network send rate and remote-plane damping. Setup finds the
 * MultiplayerModeController, takes its network controller and reads the current values. Each step
 * method adjusts a value and calls UpdateValues, which writes the values back and shows them on
 * three TextMesh displays.
 */
using UnityEngine;

[System.Serializable]
public class Multiplayer_DebugController : MonoBehaviour
{
	public MultiplayerNetworkController multiplayerController;
	public MultiplayerModeController multiplayerModeController;
	public float actual_sendRate;
	public float actual_rot_damp;
	public float actual_pos_damp;
	
	public TextMesh disp_1,disp_2,disp_3;
	public GameObject gui_obj;
	
	
	/// <summary>
	/// With these references cleared, UpdateValues and the step methods fail until Setup runs again
	/// and finds the controllers.
	/// </summary>
	public void OnDisable ()
	{
		multiplayerController=null;
		multiplayerModeController=null;
	}
	
	/// <summary>
	/// Send rate moves in steps of 0.05 and damping in steps of 0.5, with no clamping, and each
	/// change is applied at once. For example, a send rate of 0.1 becomes 0.15, and disp_1 shows
	/// 0.15.
	/// </summary>
	public void IncreaseSendRate ()
	{
		actual_sendRate+=0.05f;
		UpdateValues();
	}
	
	public void DecreaseSendRate ()
	{
		actual_sendRate-=0.05f;
		UpdateValues();
	}
	
	public void IncreasePosDamp ()
	{
		actual_pos_damp+=0.5f;
		UpdateValues();
	}
	
	public void DecreasePosDamp ()
	{
		actual_pos_damp-=0.5f;
		UpdateValues();
	}
	
	public void IncreaseRotDamp ()
	{
		actual_rot_damp+=0.5f;
		UpdateValues();
	}

	public void DecreaseRotDamp()
	{
		actual_rot_damp-=0.5f;
		UpdateValues();
	}
	
	
	public void Setup ()
	{
		Debug.Log("Multiplayer_DebugController    >>>> Setup() <<<<<<< ");
		// Setup must run before any step method or UpdateValues, since they dereference these
		// references.
		multiplayerModeController=(MultiplayerModeController)FindObjectOfType(typeof(MultiplayerModeController));
		multiplayerController=multiplayerModeController.multiplayerController;
		
		gui_obj.SetActiveRecursively(true);		
		Debug.Log("Multiplayer_DebugController    >>>> Setup() <<<<<<<    2 ");
		
		actual_sendRate=multiplayerController.send_rate;
		// The loop overwrites on each match, so the starting damping comes from the last remote
		// player that has a controller.
		for(var i=0;i<multiplayerModeController.players.Length;i++)
		{
			Debug.Log("Multiplayer_DebugController    >>>> Setup() <<<<<<<    2.5   inside for   i= "+i+"multiplayerModeController.players[i].isLocal = "+multiplayerModeController.players[i].isLocal);
		
			if(!multiplayerModeController.players[i].isLocal)
			{
				if(multiplayerModeController.players[i].remote_planeController)
				{
					actual_pos_damp=multiplayerModeController.players[i].remote_planeController.damping;
					actual_rot_damp=multiplayerModeController.players[i].remote_planeController.rotationDamping;
				}
				else
				{
					Debug.Log("Multiplayer_DebugController    >>>> Setup() <<<<<<<    2.5    ERROR   remote_planeController not assigned,   will try to re-obtain it");
					// As a fallback, the controller is fetched from the player's root object and
					// cached on that player entry.
					if(multiplayerModeController.players[i].root_obj){
						multiplayerModeController.players[i].remote_planeController= (MultiplayerPlaneController) multiplayerModeController.players[i].root_obj.GetComponent(typeof(MultiplayerPlaneController));
				
						actual_pos_damp=multiplayerModeController.players[i].remote_planeController.damping;
						actual_rot_damp=multiplayerModeController.players[i].remote_planeController.rotationDamping;
					}
					else Debug.Log("Multiplayer_DebugController    >>>> Setup() <<<<<<<    2.5    ERROR   root_obj   not assigned,   WHAT THE F#@K  !  MOre time on code required !!!");
				}
			}
		}
		
		Debug.Log("Multiplayer_DebugController    >>>> Setup() <<<<<<<    3 ");
		UpdateValues();
	}
	
	/// <summary>
	/// Writes the send rate to the network controller and the same damping pair to every remote
	/// player that has a controller, then refreshes the three displays. Local players are not
	/// changed.
	/// </summary>
	public void UpdateValues (){
		
		multiplayerController.send_rate=actual_sendRate;
		
		for(var i=0;i<multiplayerModeController.players.Length;i++)
			if(!multiplayerModeController.players[i].isLocal && multiplayerModeController.players[i].remote_planeController){
				multiplayerModeController.players[i].remote_planeController.damping=actual_pos_damp;
				multiplayerModeController.players[i].remote_planeController.rotationDamping=actual_rot_damp;
			}
		
		disp_1.text=actual_sendRate.ToString();
		disp_2.text=actual_pos_damp.ToString();
		disp_3.text=actual_rot_damp.ToString();
		
	}
	
	public void Main (){}
}
