/*
 * Shows on/off toggles for plane features, stores their states in PlayerPrefs and sends each state
 * by method name to the plane's GameObject through SendMessage. Start finds the scene controller,
 * waits for start0 and runs Setup, which waits for the plane's v_setup_ready, applies saved
 * toggles and then deactivates this object. Each later enable runs LigthSetup, which waits for
 * main_setup_done, reapplies saved states and fills the labels. Helicopter scenes get only the
 * no-setup message.
 */
using System;
using UnityEngine;
using System.Collections;
[System.Serializable]
public class VehicleSettingArea
{
public string name;
public string description;
public int desc_line_length;
public TextMesh name_disp;
public TextMesh content_disp;
public TextMesh status_display;
/// <summary>
/// Name of the method invoked on the plane object with the on state as its argument;
/// DontRequireReceiver lets a missing method pass without error.
/// </summary>
public string function_to_call;
public bool on;
/// <summary>
/// Built by SliderSaveNameSetup as v_name + "_" + name, and holds 1 for on and 0 for off.
/// </summary>
public string save_name;
public GameObject obj;
}
[System.Serializable]
public class SettingsVehicleController : MonoBehaviour
{
public HeliController2 heliController;
public PlaneController planeController;
public GameObject controlled_obj;
public SceneController_game sceneController;
public bool cantSetup = false;
public int v_type;
public string v_name;
public VehicleSettingArea[] setting;
public bool ready = false;

public TextMesh message_displayer;
public int message_line_length;
public string no_setup_available_message;
public bool main_setup_done = false;
private int i;
public int hasSaved;
	public virtual IEnumerator Start ()
	{
		FirstSetup ();
		while (! sceneController.start0) {
			yield return null;
		}
		StartCoroutine_Auto (Setup ());
	}
	
	public virtual  void  OnEnable ()
	{
		StartCoroutine_Auto (LigthSetup ());
	}
	
	public virtual  void  FirstSetup ()
	{
		sceneController = ((SceneController_game)(GameObject.Find ("SceneController").GetComponent (typeof(SceneController_game))));
	}
	
	/// <summary>
	/// Reactivates this object and its children and reruns Setup, which ends by deactivating the
	/// object again.
	/// </summary>
	public virtual  void  FastRestart ()
	{
		gameObject.SetActiveRecursively (true);
		StartCoroutine_Auto (Setup ());
		Debug.Log ("SettingVehicleController    >>>>>>>>>>>>     FastRestart()   <<<<<<<<<<<<< ");
	}
	
	public virtual IEnumerator  Setup ()
	{
		Debug.Log ("SettingVehicleController      Setup()");
		ready = false;
		v_type = sceneController.v_type;
		message_displayer.gameObject.active = false;
		if (v_type == 2) {
			cantSetup = true;
		} else if (v_type == 1) {
			planeController = sceneController.planeScript;
			controlled_obj = planeController.gameObject;
			PlaneValueSetup ();
		}
		// Saved states are sent only after the plane reports v_setup_ready, and with no plane
		// controller the loop ends at once.
		while (planeController && ! planeController.v_setup_ready) {
			yield return null;
		}
		SliderSaveNameSetup ();
		main_setup_done = true;
		ready = true;
		gameObject.SetActive (false);
		yield break;
	}
	
	public virtual  void  PlaneValueSetup ()
	{
		// The save key prefix comes from the persisted vehicle resource name, not from the plane
		// controller.
		v_name = sceneController.persis.vehicle_resource;
	}
	
	public virtual IEnumerator  LigthSetup ()
	{
		while (! main_setup_done) {
			yield return null;
		}
		// Fetches the plane again when none is held and the scene allows setup.
		if (! controlled_obj && (! planeController) && ! cantSetup) {
			planeController = sceneController.planeScript;
			controlled_obj = planeController.gameObject;
			PlaneValueSetup ();
		}
		while (planeController && ! planeController.v_setup_ready) {
			yield return null;
		}
		SliderSaveNameSetup ();
		ready = false;
		if (! cantSetup) {
			message_displayer.gameObject.active = false;
			if (v_type == 2) {
			} else if (v_type == 1) {
				PlaneValueSetup ();
			}
			SliderSaveNameSetup ();
		} else {
			message_displayer.gameObject.active = true;
			message_displayer.text = TextHandler.Wrap (no_setup_available_message, message_line_length, 0);
		}
		for (i = 0; i < setting.Length; i++) {
			setting[i].name_disp.text = setting[i].name;
			setting[i].content_disp.text = TextHandler.Wrap (setting[i].description, setting[i].desc_line_length, 0);
		}
		ready = true;
		yield break;
	}
	
	public virtual  void  SliderSaveNameSetup ()
	{
		if (Debug.isDebugBuild) {
			Debug.Log ("this vehicle has advanced setup saved : " + PlayerPrefs.GetInt ((v_name + "_hasAdvSetup1")));
		}
		for (i = 0; i < setting.Length; i++) {
			setting[i].save_name = ((v_name + "_") + setting[i].name);
			// A saved state is applied only if the vehicle has the "_hasVehicleSetup1" flag, which
			// SettingButtonPressed sets, and the key exists. Otherwise the toggle keeps its
			// current state and nothing is sent.
			if (PlayerPrefs.GetInt ((v_name + "_hasVehicleSetup1")) > 0 && PlayerPrefs.HasKey (setting[i].save_name)) {
				if (PlayerPrefs.GetInt (setting[i].save_name) > 0) {
					setting[i].on = true;
					setting[i].status_display.text = "ON";
					controlled_obj.SendMessage (setting[i].function_to_call, setting[i].on, SendMessageOptions.DontRequireReceiver);
				} else {
					setting[i].on = false;
					setting[i].status_display.text = "OFF";
					controlled_obj.SendMessage (setting[i].function_to_call, setting[i].on, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}
	
	/// <summary>
	/// Changes only the stored state and its label; it neither saves nor notifies the plane.
	/// </summary>
	public virtual  void  SetupField (int id, bool stat)
	{
		setting[id].on = stat;
		if (setting[id].on) {
			setting[id].status_display.text = "ON";
		} else {
			setting[id].status_display.text = "OFF";
		}
	}
	
	public virtual  void  SettingButtonPressed (int id)
	{
		if (setting[id].on) {
			setting[id].on = false;
			setting[id].status_display.text = "OFF";
			PlayerPrefs.SetInt (setting[id].save_name, 0);
		} else {
			setting[id].on = true;
			setting[id].status_display.text = "ON";
			PlayerPrefs.SetInt (setting[id].save_name, 1);
		}
		Debug.Log ("SettingVechicleController.js    >>>> SettingButtonPressed(" + id + ")         on = " + setting[id].on);
		controlled_obj.SendMessage (setting[id].function_to_call, setting[id].on, SendMessageOptions.DontRequireReceiver);
		// A single press marks the vehicle as customised, so later loads read the saved key of
		// every setting that has one.
		PlayerPrefs.SetInt ((v_name + "_hasVehicleSetup1"), 1);
	}
	
	public virtual  void  RestoreDefaults ()
	{
		// Defaults turn every feature on, so each is shown ON, saved as 1 and sent to the plane,
		// while helicopters get nothing.
		if (v_type == 1) {
			for (i = 0; i < setting.Length; i++) {
				SetupField (i, true);
				PlayerPrefs.SetInt (setting[i].save_name, 1);
				controlled_obj.SendMessage (setting[i].function_to_call, setting[i].on, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	public virtual  void  Main ()
	{
	}
}
