/*
 * On mouse release, plays a sound, reports the button id to the settings controller and shows a
 * pressed mesh for 0.15 seconds, ignoring releases until it reverts.
 */
using System;
using UnityEngine;
using System.Collections;
[System.Serializable]
public class Settings_button : MonoBehaviour
{
public int button_id;
public int sound_id;
public SettingsController settingsController;
public GameObject clickSound;
public MeshFilter button_mesh;
public Mesh buttonPressed;
public Mesh buttonRegular;
private bool check = false;
private float press_time;
public SceneController_game sceneController;
	public virtual  void  Start ()
	{
		// FingerEnd uses this controller's audio, so Start must find the object named
		// SceneController first.
		sceneController = ((SceneController_game)(GameObject.Find ("SceneController").GetComponent (typeof(SceneController_game))));
	}
	
	public virtual IEnumerator  FingerEnd ()
	{
		if (! check) {
			press_time = Time.realtimeSinceStartup;
			check = true;
			button_mesh.mesh = buttonPressed;
			sceneController.gui_audio.PlaySound (sound_id);
			settingsController.ButtonPress (button_id);
			// Real time keeps the wait running even when timeScale is zero.
			while (Time.realtimeSinceStartup < (press_time + 0.15f)) {
				yield return null;
			}
			button_mesh.mesh = buttonRegular;
			check = false;
		}
		yield break;
	}
	public virtual  void OnMouseUp(){
			StartCoroutine_Auto (FingerEnd());
	}
	public virtual  void  Main ()
	{
	}
}
