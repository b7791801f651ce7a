/*
 * On-screen button that nudges a VTOL controller value. A press swaps in the pressed mesh, applies
 * singleMod once and starts the servo sound; while held, each static-touch call applies constMod;
 * release restores the normal mesh and stops the sound. Mouse input reuses the touch handlers with
 * a default Touch, and mouseCheck tells the first mouse-down apart from later ones until the
 * button is released.
 */
using System;
using Boo.Lang.Runtime;
using Boo.Lang;
using UnityEngine;
using UnityScript;
using UnityScript.Lang;

[Serializable]
public class VtolInputButton : MonoBehaviour
{
	public VtolInputController thisController;

	public MeshFilter this_mesh;

	public Mesh reg_mesh;

	public Mesh press_mesh;

	public bool pressed;

	public float update_time;

	public float singleMod;

	public float constMod;

	private float next_update_time;

	public VtolSoundController soundController;

	public string keyToHold;

	private bool mouseCheck;

	public virtual void Start()
	{
	}

	public virtual void FingerBegin(Touch evt)
	{
		pressed = true;
		this_mesh.mesh = press_mesh;
		thisController.UpdateVectorSingle(singleMod);
		StartCoroutine(soundController.ServoOn());
	}

	public virtual void FingerStatic(Touch evt)
	{
		if (pressed)
		{
			thisController.UpdateVector(constMod);
		}
	}

	public virtual void FingerEnd(Touch evt)
	{
		if (pressed)
		{
			this_mesh.mesh = reg_mesh;
		}
		soundController.ServoOff();
		pressed = false;
	}

	public virtual void OnMouseDown()
	{
		if (!mouseCheck)
		{
			FingerBegin(default(Touch));
			mouseCheck = true;
		}
		else
		{
			FingerStatic(default(Touch));
		}
	}

	public virtual void OnMouseUp()
	{
		FingerEnd(default(Touch));
		mouseCheck = false;
	}

	public virtual void Main()
	{
	}
}
