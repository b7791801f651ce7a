/*
 * Drives the general settings screen: it maps the chosen stick layout to label text, toggles
 * accelerometer input, and feeds accelerometer sensitivity and both volume sliders into the game
 * each frame. Setup must run first, because it finds the input, accelerometer and music
 * controllers and sets started, which OnEnable checks before reapplying the mode. The control mode
 * and the accelerometer choice persist in PlayerPrefs under "RemoteMode" and "Accel".
 */
using System;
using UnityEngine;
[System.Serializable]
public class ControlNames
{
	/// <summary>
	/// SetupControlMode reads four labels in the order left stick x, left stick y, right stick x,
	/// right stick y.
	/// </summary>
	public string[] names;
}
[System.Serializable]
public class SettingsController : MonoBehaviour
{
public InputController inputController;
public int control_mode = 0;
public TextMesh control_mode_disp;
public TextMesh left_stick_x;
public TextMesh left_stick_y;
public TextMesh right_stick_x;
public TextMesh right_stick_y;
public ControlNames[] controlNames_plane;
public ControlNames[] controlNames_heli;
public ControlNames[] controlNames_generic;
public TextMesh accel_disp;
public bool accel = false;
public AccelerometerController accelController;
public generic_slider accel_sens_slider;
public MusicController musicController;
public generic_slider music_volume_slider;
public generic_slider volume_slider;
public bool started = false;
	public virtual  void  OnEnable ()
	{
		if (started) {
			SetupControlMode (control_mode);
		}
	}
	
	public virtual  void  Setup ()
	{
		inputController = ((InputController)(GameObject.Find ("SceneController").GetComponent (typeof(InputController))));
		accelController = ((AccelerometerController)(FindObjectOfType (typeof(AccelerometerController))));
		control_mode = PlayerPrefs.GetInt ("RemoteMode");
		musicController = ((MusicController)(FindObjectOfType (typeof(MusicController))));
		volume_slider.Setup ();
		music_volume_slider.Setup ();
		if (Debug.isDebugBuild) {
			Debug.Log ("[Settings Controller]     control_mode = " + control_mode);
		}
		// An unset "RemoteMode" reads as 0, which would index entry -1 in SetupControlMode, so it
		// falls back to mode 2.
		if (control_mode == 0) {
			control_mode = 2;
		}
		if (PlayerPrefs.GetInt ("Accel") > 0) {
			AccelOn ();
		} else {
			AccelOff ();
		}
		SetupControlMode (control_mode);
		SetAccelSens ();
		SetVol ();
		SetMusicVol ();
		started = true;
	}
	
	public virtual  void  Update ()
	{
		// Sensitivity follows the slider only while the accelerometer is on, while both volumes
		// are pushed every frame so slider moves take effect at once.
		if (accel) {
			SetAccelSens ();
		}
		SetVol ();
		SetMusicVol ();
	}
	
	public virtual  void  ChangeControlMode ()
	{
		control_mode++;
		// Cycles 1, 2, 3, 4, then back to 1, and never produces 0.
		if (control_mode >= 5) {
			control_mode = 1;
		}
		SetupControlMode (control_mode);
	}
	
	/// <summary>
	/// mode_ must be 1 to 4, because mode_ - 1 indexes the control name arrays, each of which needs
	/// four entries of four names. The mode is saved and handed to the input controller before its
	/// SetupControl runs.
	/// </summary>
	public virtual  void  SetupControlMode (int mode_)
	{
		PlayerPrefs.SetInt ("RemoteMode", mode_);
		if (inputController.v_type == 1) {
			left_stick_x.text = controlNames_plane[mode_ - 1].names[0];
			left_stick_y.text = controlNames_plane[mode_ - 1].names[1];
			right_stick_x.text = controlNames_plane[mode_ - 1].names[2];
			right_stick_y.text = controlNames_plane[mode_ - 1].names[3];
		} else if (inputController.v_type == 2) {
			left_stick_x.text = controlNames_heli[mode_ - 1].names[0];
			left_stick_y.text = controlNames_heli[mode_ - 1].names[1];
			right_stick_x.text = controlNames_heli[mode_ - 1].names[2];
			right_stick_y.text = controlNames_heli[mode_ - 1].names[3];
		} else if (inputController.v_type > 2) {
			left_stick_x.text = controlNames_generic[mode_ - 1].names[0];
			left_stick_y.text = controlNames_generic[mode_ - 1].names[1];
			right_stick_x.text = controlNames_generic[mode_ - 1].names[2];
			right_stick_y.text = controlNames_generic[mode_ - 1].names[3];
		}
		inputController.remote_mode = mode_;
		inputController.SetupControl ();
		control_mode_disp.text = string.Empty + mode_;
	}
	
	public virtual  void  AccelButton ()
	{
		if (accel) {
			AccelOff ();
		} else {
			AccelOn ();
		}
	}
	
	public virtual  void  AccelOn ()
	{
		if (Debug.isDebugBuild) {
			Debug.Log ("[SETTINGS CONTROLLER] AccelOn() ");
		}
		accel = true;
		// Sets control_mode to 1 here and to 0 in AccelOff, mirroring the saved "Accel" flag, then
		// reruns SetupControl to apply it.
		inputController.control_mode = 1;
		accelController.useAccelerometer = true;
		accel_disp.text = "ON";
		PlayerPrefs.SetInt ("Accel", 1);
		inputController.SetupControl ();
	}
	
	public virtual  void  AccelOff ()
	{
		if (Debug.isDebugBuild) {
			Debug.Log ("[SETTINGS CONTROLLER] AccelOff() ");
		}
		accel = false;
		inputController.control_mode = 0;
		accelController.useAccelerometer = false;
		accel_disp.text = "OFF";
		PlayerPrefs.SetInt ("Accel", 0);
		inputController.SetupControl ();
	}
	
	public virtual  void  Calibrate ()
	{
		accelController.Calibrate ();
	}
	
	public virtual  void  SetAccelSens ()
	{
		accelController.accelerometerSpeed = accel_sens_slider.actual_level;
	}
	
	public virtual  void  SetVol ()
	{
		AudioListener.volume = volume_slider.actual_level;
	}
	
	public virtual  void  SetMusicVol ()
	{
		if (musicController) {
			musicController.SetVolume (music_volume_slider.actual_level);
		}
	}
	
	/// <summary>
	/// Button ids are 0 back, 1 next control mode, 2 accelerometer toggle and 3 calibrate; any
	/// other id does nothing.
	/// </summary>
	public virtual  void  ButtonPress (int button_id)
	{
		if (button_id == 0) {
			Back ();
		} else if (button_id == 1) {
			ChangeControlMode ();
		} else if (button_id == 2) {
			AccelButton ();
		} else if (button_id == 3) {
			Calibrate ();
		}
	}
	
	public virtual  void  Back ()
	{
	}
	
	public virtual  void  Main ()
	{
	}
}
