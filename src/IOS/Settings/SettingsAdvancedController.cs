/*
 * Lets the player tune a helicopter's flight parameters with sliders and writes the slider levels
 * into the helicopter controller every frame. Start finds the scene controller, waits for its
 * start0 flag, then runs Setup, which picks the vehicle by v_type and sets main_setup_done.
 * LigthSetup runs from Start and on every enable; it waits for that flag before rebuilding the
 * visible slider areas. Slider positions live in PlayerPrefs under keys built from v_name, and a
 * per-vehicle "_hasAdvSetup1" flag decides between loading them and applying defaults.
 */
using System;
using UnityEngine;
using System.Collections;
[System.Serializable]
public class SettingsAdvancedController : MonoBehaviour
{
public HeliController2 heliController;
public PlaneController planeController;
public SceneController_game sceneController;
public bool cantSetup = false;
public int v_type;
public string v_name;
/// <summary>
/// Slots 0 to 3 are tied by index to the pitch-turn stabilizer, forward rotor torque multiplier,
/// max tail rotor force and sideways rotor torque multiplier, so a helicopter scene needs at least
/// four entries.
/// </summary>
public SettingArea[] setting;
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
		StartCoroutine_Auto (LigthSetup ());
	}
	
	/// <summary>
	/// Unity calls OnEnable before Start, so this first run waits inside LigthSetup for
	/// main_setup_done instead of using the scene controller before Setup has run.
	/// </summary>
	public virtual  void  OnEnable ()
	{
		StartCoroutine_Auto (LigthSetup ());
	}
	
	public virtual  void  FirstSetup ()
	{
		sceneController = ((SceneController_game)(GameObject.Find ("SceneController").GetComponent (typeof(SceneController_game))));
	}
	
	public virtual IEnumerator  Setup ()
	{
		ready = false;
		v_type = sceneController.v_type;
		message_displayer.gameObject.active = false;
		// A missing helicopter controller, or one with canSetup false, sets cantSetup; LigthSetup
		// then shows the no-setup message and Update stops writing values.
		if (v_type == 2) {
			heliController = sceneController.heliScript2;
			if (heliController && heliController.canSetup) {
				HeliValueSetup ();
			} else {
				cantSetup = true;
			}
		} else if (v_type == 1) {
			planeController = sceneController.planeScript;
			PlaneValueSetup ();
		}
		// Yields one frame before setting main_setup_done, so a LigthSetup waiting since OnEnable
		// resumes no earlier than the next frame.
		yield return null;
		main_setup_done = true;
		ready = true;
		yield break;
	}
	
	public virtual IEnumerator  LigthSetup ()
	{
		while (! main_setup_done) {
			yield return null;
		}
		// Every area is hidden first, and HeliValueSetup then shows only those whose helicopter
		// setting is active, so SetHeliValues writes only to parameters that have a visible area.
		for (i = 0; i < setting.Length; i++) {
			setting[i].obj.SetActiveRecursively (false);
		}
		ready = false;
		if (! cantSetup) {
			message_displayer.gameObject.active = false;
			if (v_type == 2) {
				HeliValueSetup ();
			} else if (v_type == 1) {
				PlaneValueSetup ();
			}
			SliderSaveNameSetup ();
		} else {
			message_displayer.gameObject.active = true;
			message_displayer.text = TextHandler.Wrap (no_setup_available_message, message_line_length, 0);
		}
		ready = true;
		yield break;
	}
	
	public virtual  void  SliderSaveNameSetup ()
	{
		if (Debug.isDebugBuild) {
			Debug.Log ("this vehicle has advanced setup saved : " + PlayerPrefs.GetInt ((v_name + "_hasAdvSetup1")));
		}
		// With no saved flag, the first pass sets the flag and restores defaults, and later passes
		// in the same loop see the flag and load each slider from its saved key.
		for (i = 0; i < setting.Length; i++) {
			setting[i].slider.slider_save_name = ((v_name + "_") + setting[i].name);
			if (PlayerPrefs.GetInt ((v_name + "_hasAdvSetup1")) > 0) {
				setting[i].slider.OverridedSaveNameLoad ();
			} else {
				PlayerPrefs.SetInt ((v_name + "_hasAdvSetup1"), 1);
				RestoreDefaults ();
			}
		}
	}
	
	public virtual  void  HeliValueSetup ()
	{
		v_name = heliController.heliName;
		// hasSaved is read once, before the loop, so every slider gets its save name before
		// defaults are applied and the flag is stored.
		hasSaved = PlayerPrefs.GetInt ((v_name + "_hasAdvSetup1"));
		if (heliController.pitchTurnStabylizer_settings.active) {
			setting[0].obj.SetActiveRecursively (true);
		}
		if (heliController.forward_Rotor_Torque_Multiplier_settings.active) {
			setting[1].obj.SetActiveRecursively (true);
		}
		if (heliController.max_tail_Rotor_Force_settings.active) {
			setting[2].obj.SetActiveRecursively (true);
		}
		if (heliController.sideways_Rotor_Torque_Multiplier_settings.active) {
			setting[3].obj.SetActiveRecursively (true);
		}
		for (i = 0; i < setting.Length; i++) {
			setting[i].slider.slider_save_name = ((v_name + "_") + setting[i].name);
			if (hasSaved > 0) {
				setting[i].slider.OverridedSaveNameLoad ();
			}
		}
		if (hasSaved == 0) {
			PlayerPrefs.SetInt ((v_name + "_hasAdvSetup1"), 1);
			RestoreDefaults ();
		}
	}
	
	public virtual  void  PlaneValueSetup ()
	{
	}
	
	public virtual  void  Update ()
	{
		if (ready && ! cantSetup) {
			if (v_type == 2) {
				SetHeliValues ();
			} else if (v_type == 1) {
			}
		}
	}
	
	public virtual  void  SetHeliValues ()
	{
		if (heliController.canSetup) {
			if (setting[0].obj.active) {
				// Maps the slider level onto the parameter range: with min 0.5, maxVar 1.5 and
				// actual_level 0.4, the stabilizer becomes 0.5 + 1.5 * 0.4 = 1.1.
				heliController.pitchTurnStabylizer = heliController.pitchTurnStabylizer_settings.min + (heliController.pitchTurnStabylizer_settings.maxVar * setting[0].slider.actual_level);
			}
			if (setting[1].obj.active) {
				heliController.forward_Rotor_Torque_Multiplier = heliController.forward_Rotor_Torque_Multiplier_settings.min + (heliController.forward_Rotor_Torque_Multiplier_settings.maxVar * setting[1].slider.actual_level);
			}
			if (setting[2].obj.active) {
				heliController.max_tail_Rotor_Force = heliController.max_tail_Rotor_Force_settings.min + (heliController.max_tail_Rotor_Force_settings.maxVar * setting[2].slider.actual_level);
			}
			if (setting[3].obj.active) {
				heliController.sideways_Rotor_Torque_Multiplier = heliController.sideways_Rotor_Torque_Multiplier_settings.min + (heliController.sideways_Rotor_Torque_Multiplier_settings.maxVar * setting[3].slider.actual_level);
			}
		}
	}
	
	public virtual  void  RestoreDefaults ()
	{
		if (v_type == 1) {
		} else if (v_type == 2) {
			HeliValueDefault ();
		}
	}
	
	public virtual  void  HeliValueDefault ()
	{
		if (heliController.pitchTurnStabylizer_settings.active) {
			// default_norm is passed as a slider position, and SetHeliValues later turns that
			// position into min + maxVar * level.
			setting[0].slider.SetSliderPos (heliController.pitchTurnStabylizer_settings.default_norm);
		}
		if (heliController.forward_Rotor_Torque_Multiplier_settings.active) {
			setting[1].slider.SetSliderPos (heliController.forward_Rotor_Torque_Multiplier_settings.default_norm);
		}
		if (heliController.max_tail_Rotor_Force_settings.active) {
			setting[2].slider.SetSliderPos (heliController.max_tail_Rotor_Force_settings.default_norm);
		}
		if (heliController.sideways_Rotor_Torque_Multiplier_settings.active) {
			setting[3].slider.SetSliderPos (heliController.sideways_Rotor_Torque_Multiplier_settings.default_norm);
		}
	}
	
	public virtual  void  Back ()
	{
	}
	
	public virtual  void  Main ()
	{
	}
}
