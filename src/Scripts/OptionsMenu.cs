/*
 * Drives a sliding options panel. On enable it finds the scene controller and waits a frame. It
 * then reads the device index and vehicle type, hides buttons the current vehicle does not allow,
 * and parks the panel at the right screen edge. ShowHide moves the panel between a per-device
 * hidden x and that edge. Escape while paused hands control back to the GUI controller.
 */
using UnityEngine;
using System.Collections;

public class OptionsMenu : MonoBehaviour {
	
	public SceneController_game sceneController;
	public GameObject advanced_setup_button;
	
	public GameObject vehicle_opts_button;
	
	public int v_type;
	public HeliController2 heliController;
	public PlaneController planeController;
	/// <summary>
	/// Indexed by actual_device, so each array needs an entry for every device index the scene
	/// controller reports.
	/// </summary>
	public float[] device_hidden_pos;
	public float[] device_revealed_pos;
	public int actual_device;
	public bool hidden = false;
	public float hs_time = 1;
	
	/// <summary>
	/// Set while ShowHide runs, so a second call during a move does nothing.
	/// </summary>
	private bool sh_lock = false;
	
	public void OnEnable () {
		StartCoroutine( Setup () );
	}
	
	public void Update() {
		if (sceneController.guiController.pauseMenu && Input.GetKeyUp(KeyCode.Escape)) {
			sceneController.guiController.MoveWindow (0, false, 0);
			sceneController.guiController.GuiAction (0);
		}
		
	}
	
	public void ShowHide () {
		if (!hidden && !sh_lock) {
			sh_lock = true;
			// With hs_time at 1, SmoothStep returns the target, so the loop ends after one pass;
			// the hidden x is local, while the shown x below is world space.
			while (transform.localPosition.x != device_hidden_pos[actual_device])
				transform.localPosition = new Vector3( Mathf.SmoothStep(transform.localPosition.x, device_hidden_pos[actual_device], hs_time) , transform.localPosition.y, transform.localPosition.z);
			hidden = true;
			sh_lock = false;
		}
		else if (hidden && !sh_lock) {
			sh_lock = true;
			while (transform.position.x != GetShowXPos())
				transform.position = new Vector3( Mathf.SmoothStep(transform.position.x , GetShowXPos(), hs_time ), transform.position.y, transform.position.z);
			hidden = false;
			sh_lock = false;
		}
	}
	
	public float GetShowXPos () {
		
		Camera guiCamera = GameObject.Find("Camera_gui").camera;
		// Screen x equal to Screen.width lies on the right edge; the result is that edge's world
		// x.
		Vector3 screenVector = ( Screen.width * Vector3.right) + guiCamera.transform.forward;
		return guiCamera.ScreenToWorldPoint(screenVector).x;
		
	}
	
	public IEnumerator Setup () {
		
		sceneController = (SceneController_game)FindObjectOfType(typeof(SceneController_game));
		// Waits one frame before reading the controller's fields.
		yield return null;
		
		if (sceneController)
			actual_device = sceneController.actual_device_res;
		SetupVehicle(sceneController.v_type);
		
		// 2 takes the helicopter controller, 1 the plane; any other value sets neither.
		if (v_type == 2) {
			heliController = sceneController.heliScript2;
			if (heliController.canSetup == false)
				advanced_setup_button.SetActiveRecursively(false);
		}
		else if (v_type == 1) {
			planeController = sceneController.planeScript;
			
			if (sceneController.disableVehicleOpts && vehicle_opts_button != null)
					vehicle_opts_button.SetActiveRecursively(false);
		}
		
		transform.position = new Vector3 (GetShowXPos(), transform.position.y, transform.position.z);
		
		transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y, 1);
		
	}
	
	public void SetupVehicle (int v_) {
		v_type = v_;
	}
	
}
