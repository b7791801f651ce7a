/*
 * Holds one numeric setting that is shown in a TextMesh and changed in steps of modifier. Setup
 * must run first, because ButtonPress only logs a message until setupped is set. Setup stores the
 * value, the step and the object to notify, and works out positions beside the left and right GUI
 * sticks. EnableSetup then places the control next to one of the sticks.
 */
using UnityEngine;

public class PlusMinusController : MonoBehaviour {
	
	public bool isHorizontal = false;
	
	public bool usesRemotePos = false;
	
	public float[] remotePos;
	public float[] dist_from_remote;
	public float[] obj_scale;
	
	public GameObject control_obj;
	public int id;
	
	public TextMesh disp_text;
	
	public float actual_value;
	public float modifier = 0;
	public float max_value = 1;
	
	private string print_string;
	private bool setupped = false;
	
	private Vector3 left_stick_pos;
	private Vector3 right_stick_pos;
	
	public SceneController_game sceneController;
	
	private int device;
	
	private float tmp_val;
	
	public void OnEnable () {
		if (sceneController == null)
			sceneController = (SceneController_game)FindObjectOfType(typeof(SceneController_game));
		if (setupped)
			EnableSetup ();
	}
	
	public void EnableSetup () {
		if (usesRemotePos) {
			// remote_mode is 1-based. A remotePos entry of 0 puts the control by the left stick;
			// any other value puts it by the right stick.
			if (remotePos[(sceneController.inputController.remote_mode)-1] == 0)
				transform.position = left_stick_pos;
			else
				transform.position = right_stick_pos;
		}
	}
	
	public void Setup (float actual, float mod, GameObject obj) {
		if (sceneController == null)
			sceneController = (SceneController_game)FindObjectOfType(typeof(SceneController_game));
		
		device = sceneController.actual_device_res;
		
		if (!isHorizontal) {
			left_stick_pos = sceneController.main_gui.left_stick.position - transform.TransformDirection(dist_from_remote[device],0,0);
			right_stick_pos = sceneController.main_gui.right_stick.position + transform.TransformDirection(dist_from_remote[device],0,0);
		}
		else {
			left_stick_pos = sceneController.main_gui.left_stick.position + transform.TransformDirection(0,dist_from_remote[device],0);
			right_stick_pos = sceneController.main_gui.right_stick.position + transform.TransformDirection(0,dist_from_remote[device],0);
		}
		
		actual_value = actual;
		modifier = mod;
		control_obj = obj;
		print_string = actual_value.ToString();
		if (print_string.Length >= 3)
			disp_text.text = print_string.Substring(0,3);
		else
			disp_text.text = print_string;
		
		setupped = true;
		
	}
	
	public void ButtonPress (float val) {
		if (setupped) {
			tmp_val = actual_value + (modifier * val);
			// A step is accepted if it lands no more than half a step above max_value. For
			// example, with max 1 and step 0.3, going from 0.9 to 1.2 is rejected, while 0.8 to
			// 1.1 is accepted and then clamped to 1.
			if (tmp_val <= max_value + (modifier/2) && tmp_val >=0) {
				
				actual_value += (modifier * val);
				
				if (actual_value > max_value)
					actual_value = max_value;
				
				if (actual_value < modifier/2)
					actual_value = 0;
				
				print_string = actual_value.ToString();
				if (print_string.Length >= 3)
					disp_text.text = print_string.Substring(0,3);
				else
					disp_text.text = print_string;
				// Passes id so that the receiver can tell which control changed.
				control_obj.SendMessage("PlusMinusUpdate", id, SendMessageOptions.DontRequireReceiver);
				
			}
		}
		else {
			Debug.Log ( "PlusMinusController   id : "+id+" not setupped !!! ");
		}
	}
	
	public void OnDisable () {
	}
	
	
}
