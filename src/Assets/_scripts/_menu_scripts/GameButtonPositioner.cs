/******************************************
*
*	GameButtonPositioner.cs
*	Place gui objects depending on controller side.
*
*	C# script + class assign
*
*******************************************/
using UnityEngine;

public class GameButtonPositioner : MonoBehaviour {

	public ButtonPosition[] button_positions;
	public Transform left_stick_pos;
	public Transform right_stick_pos;

	public SceneController_game sceneController;
	public MainGui mainGui;

	/// <summary>
	/// Awake comes before Start, so the stick transforms are set before GameButtonPlacer asks for a
	/// position.
	/// </summary>
	public virtual void Awake(){
		Setup();
	}

	public virtual void Setup(){
		sceneController = (SceneController_game)FindObjectOfType(typeof(SceneController_game)); 
		mainGui			= (MainGui)FindObjectOfType(typeof(MainGui));
		left_stick_pos  = mainGui.left_stick.gameObject.transform;
		right_stick_pos = mainGui.right_stick.gameObject.transform;
	}

	/// <summary>
	/// pos indexes button_positions and actual_device_res picks that entry's offset for the current
	/// resolution. The left stick adds the offset as stored, and the right stick negates x to
	/// mirror it. Example: offset (1.5, 0.5, 0) with the left stick at (-4, -2, 0) gives (-2.5,
	/// -1.5, 0), and with the right stick at (4, -2, 0) gives (2.5, -1.5, 0).
	/// </summary>
	public virtual Vector3 PositionButtonRelativeToStick(int pos, bool isLeft){
		Vector3 V3;
		if(isLeft) V3 = left_stick_pos.position + new Vector3(button_positions[pos].pos[sceneController.actual_device_res].x, button_positions[pos].pos[sceneController.actual_device_res].y, button_positions[pos].pos[sceneController.actual_device_res].z);
		else V3 = right_stick_pos.position + new Vector3(button_positions[pos].pos[sceneController.actual_device_res].x*-1, button_positions[pos].pos[sceneController.actual_device_res].y, button_positions[pos].pos[sceneController.actual_device_res].z);
		return V3;
	}
}
