/*
 * Holds a VTOL engine value clamped to minVal..maxVal, shows it rounded on a text mesh, and passes
 * the value and range to the plane controller whenever it changes. Start waits for the scene's
 * start1 flag, then positions itself from the GUI left stick using a per-resolution offset and
 * scale, tilts back 90 degrees on X and applies startRotation. Buttons change the value through
 * UpdateVectorSingle for one-off steps and through UpdateVector for frame-rate-scaled holds.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using Boo.Lang;
using UnityEngine;
using UnityScript;
using UnityScript.Lang;

[Serializable]
public class VtolInputController : MonoBehaviour
{
	public PlaneController planeController;

	public SceneController_game sceneController;

	public Vector3[] gui_offset;

	public Vector3[] gui_scales;

	public TextMesh text_display;

	public float startRotation;

	public VtolSoundController vtolSoundController;

	public bool hasStarted;

	public float actualVal;

	public float maxVal;

	public float minVal;

	public float updateSpeed;

	public virtual IEnumerator Start()
	{
		sceneController = (SceneController_game) UnityEngine.Object.FindObjectOfType(typeof(SceneController_game));
		while (!sceneController.start1)
		{
			yield return null;
		}
		// gui_offset needs an entry for actual_device_res; a scale is applied only when one
		// exists, with its x component used as a uniform factor.
		transform.position = sceneController.main_gui.left_stick.TransformPoint(gui_offset[sceneController.actual_device_res] * 0.1f);
		if (gui_scales.Length > sceneController.actual_device_res)
		{
			transform.localScale = transform.localScale * gui_scales[sceneController.actual_device_res].x;
		}
		transform.rotation = sceneController.main_gui.left_stick.rotation;
		float tiltedX = transform.localEulerAngles.x - 90;
		Vector3 tiltedAngles = transform.localEulerAngles;
		tiltedAngles.x = tiltedX;
		transform.localEulerAngles = tiltedAngles;
		actualVal = startRotation;
		planeController.HandleVtolEngines(actualVal, maxVal, minVal);
		text_display.text = RuntimeServices.op_Addition(string.Empty, Mathf.RoundToInt(actualVal));
		hasStarted = true;
		yield return null;
	}

	public virtual void Update()
	{
	}

	/// <summary>
	/// Reruns setup when the object is enabled again before setup finished, provided the scene
	/// controller was already found.
	/// </summary>
	public virtual void OnEnable()
	{
		if (!hasStarted && sceneController)
		{
			StartCoroutine(Start());
		}
	}

	public virtual void UpdateVectorSingle(float vl)
	{
		actualVal += vl;
		if (!(actualVal <= maxVal))
		{
			actualVal = maxVal;
		}
		else if (!(actualVal >= minVal))
		{
			actualVal = minVal;
		}
		if (planeController)
		{
			planeController.HandleVtolEngines(actualVal, maxVal, minVal);
		}
		text_display.text = RuntimeServices.op_Addition(string.Empty, Mathf.RoundToInt(actualVal));
	}

	public virtual void UpdateVector(float vl)
	{
		// Example: vl 1 with updateSpeed 30 at 60 fps adds 0.5 per call before clamping.
		actualVal += vl * (Time.deltaTime * updateSpeed);
		if (!(actualVal <= maxVal))
		{
			actualVal = maxVal;
		}
		else if (!(actualVal >= minVal))
		{
			actualVal = minVal;
		}
		if (planeController)
		{
			planeController.HandleVtolEngines(actualVal, maxVal, minVal);
		}
		text_display.text = RuntimeServices.op_Addition(string.Empty, Mathf.RoundToInt(actualVal));
	}

	public virtual void Main()
	{
	}
}
