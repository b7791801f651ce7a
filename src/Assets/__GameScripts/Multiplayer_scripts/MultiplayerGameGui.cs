/*
 * Wires the in-game multiplayer GUI to the network controller and relays its button presses.
 * OnEnable finds the scene controller and the network controller in the scene, then gives the
 * network controller's gameGui references to this GUI's windows, texts and buttons so it can
 * toggle them itself. OnEnable also hides every panel and places the mic and find-match buttons by
 * device resolution. The find-match button is left visible only when general_lock is false. The
 * button handlers forward to the network controller, and OnDisable clears both references so they
 * are looked up again on the next enable.
 */
using UnityEngine;

public class MultiplayerGameGui : MonoBehaviour {

	public GameObject connection_window;
	public MultiplayerSelector connection_window_controller;
	public TextMesh multiplayer_message;
	public TextMesh wait_screen_text;
	public GameObject setup_wait_screen;
	public GameObject voiceChat_ask;
	public GameObject find_match_button;
	
	public MultiplayerInviteGUI inviteInfo_window;
	
	public Vector3[] find_match_button_pos;
	public Vector3[] find_match_button_scale;
	
	public GameObject micButton;
	public Vector3[] micButton_pos;
	public Vector3[] micButton_scale;
	public bool micOn;
	
	public MultiplayerNetworkController multiplayerController;
	public SceneController_game sceneController;
	
	public GameObject duel_end_screen;
	
	public MultiplayerMatchEndScreen duel_end_screen_controller;



	public virtual void OnEnable()
	{
		// Both controllers must exist in the scene when this enables, because the lines below use
		// them without null checks.
		sceneController = (SceneController_game)FindObjectOfType(typeof(SceneController_game));
		multiplayerController =  (MultiplayerNetworkController)FindObjectOfType(typeof(MultiplayerNetworkController));
		
		duel_end_screen_controller.multiplayerController = multiplayerController;
		
		connection_window_controller.main_controller = multiplayerController;	
		multiplayerController.gameGui.connection_selector_window = connection_window;
		multiplayerController.gameGui.connection_selector_controller = connection_window_controller;
		// Passes this object's own MultiplayerGameGui component, so the network controller can
		// call back into this GUI.
		multiplayerController.gameGui.guiController = (MultiplayerGameGui)GetComponent(typeof(MultiplayerGameGui));
		multiplayerController.gameGui.find_game_button = find_match_button;
		multiplayerController.gameGui.message_text = multiplayer_message;
		
		multiplayerController.gameGui.setup_wait_screen = setup_wait_screen;
		
		// Panels are reset to hidden on every enable, whatever state they were left in.
		setup_wait_screen.SetActiveRecursively(false);
		connection_window.SetActiveRecursively(false);
		
		duel_end_screen.SetActiveRecursively(false);
		
		if (!multiplayerController.general_lock)
			find_match_button.SetActiveRecursively(true);
		else
			find_match_button.SetActiveRecursively(false);
		
		voiceChat_ask.SetActiveRecursively(false);
		
		// actual_device_res indexes the position and scale arrays, so each array needs an entry
		// for every value it can take. For example, index 2 needs a length of at least 3.
		micButton.transform.localPosition = micButton_pos[sceneController.actual_device_res];
		micButton.transform.localScale = micButton_scale[sceneController.actual_device_res];
		// The mic button is positioned now but stays hidden here.
		micButton.SetActiveRecursively(false);
		
		inviteInfo_window.gameObject.SetActiveRecursively(false);
		
		find_match_button.transform.localPosition = find_match_button_pos[sceneController.actual_device_res];
		find_match_button.transform.localScale = find_match_button_scale[sceneController.actual_device_res];
	}
	
	
	public virtual void OnDisable()
	{
		// Once these are cleared, handlers called while disabled have no controller until OnEnable
		// runs again.
		multiplayerController = null;
		sceneController = null;
	}
	
	
	public virtual void FindMatch()
	{
		multiplayerController.FindMatchButton();
	}
	
	
	/// <summary>
	/// Only forwards the request; the micOn field is not read or changed here.
	/// </summary>
	public virtual void HandleMic(bool on)
	{
		multiplayerController.HandleMic(on);
	}
	
	/// <summary>
	/// Hides the voice-chat prompt after forwarding the choice, as DontAllowVoiceChat does.
	/// </summary>
	public virtual void AllowVoiceChat()
	{
		multiplayerController.AllowVoiceChat();
		voiceChat_ask.SetActiveRecursively(false);
	}
	
	public virtual void DontAllowVoiceChat()
	{
		multiplayerController.DontAllowVoiceChat();
		voiceChat_ask.SetActiveRecursively(false);
	}


}
