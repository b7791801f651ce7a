/*
 * Serializable holder of references to the multiplayer in-game GUI objects, the connection
 * selector window and its flags, and a message text.
 */
using UnityEngine;

[System.Serializable]
public class MultiplayerInGameGui  {
	public GameObject gui_prefab;
	public GameObject gui_obj;
	public Vector3 gui_obj_pos;
	public MultiplayerGameGui guiController;
	public GameObject connection_selector_window;
	public GameObject setup_wait_screen;
	public MultiplayerSelector connection_selector_controller;
	public bool	 connection_selector_on;
	public bool  connection_decision_made;
	public GameObject find_game_button;
	public TextMesh	message_text; 
	/// <summary>
	/// Clears only the two controller references; the GameObjects and other fields stay set.
	/// </summary>
	public virtual void Dispose() 
	{
		connection_selector_controller = null;
		guiController = null;
	}
}
