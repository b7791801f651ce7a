/*
 * Mounts the hook rig under the helicopter given to Setup. The first bone goes to the helicopter's
 * hook holder, offset 0.9 back along local z, and its CharacterJoint is connected to the
 * helicopter rigidbody. The magnet is then armed. actual_status tracks the magnet state: 1 means
 * armed, 0 means released through UnHook, and 2 means holding cargo, which CargoHook sets on a
 * catch. Setup must run before HandleMagnet, which reads the scene controller that Setup stores.
 */
using System;
using System.Collections;
using UnityScript.Lang;
using UnityEngine;

[Serializable]
public class CargoHookController : MonoBehaviour
{
	public GameObject bone1;

	public GameObject hook_end;

	public CargoHook hook;

	public SceneController_game sceneController;

	public HeliController2 heliController;

	private FixedJoint heliJoint;

	private CharacterJoint firstJoint;

	public bool hookActive;

	private int i;

	public int actual_status;

	public virtual void Setup(HeliController2 HC)
	{
		heliController = HC;
		sceneController = heliController.sceneController;
		gameObject.transform.parent = heliController.gameObject.transform;
		bone1.transform.position = heliController.hook_holder.position;
		Vector3 tmp_localpos = bone1.transform.localPosition;
		tmp_localpos.z = bone1.transform.localPosition.z - 0.9f;
		bone1.transform.localPosition = tmp_localpos;
		firstJoint = (CharacterJoint)bone1.GetComponent(typeof(CharacterJoint));
		firstJoint.connectedBody = heliController.rigidbody;
		ActivateHook();
		HandleMagnet(1);
	}

	public virtual void ActivateHook()
	{
		hook.MagnetOn();
	}

	public virtual void UnHook()
	{
		hook.MagnetOff();
	}

	public virtual void MagnetButton()
	{
		// Toggles the state. From 0 it goes to 1 and arms the magnet; from 1 or 2 it wraps to 0
		// and calls UnHook, which drops any cargo being held.
		actual_status++;
		if (actual_status > 1)
		{
			actual_status = 0;
		}
		if (actual_status == 1)
		{
			ActivateHook();
		}
		else
		{
			UnHook();
		}
		HandleMagnet(actual_status);
	}

	public virtual void HandleMagnet(int stat)
	{
		actual_status = stat;
		// The magnet buttons are shown, reset to status 0, only while cargo is held; in states 0
		// and 1 they are hidden.
		if (stat == 2)
		{
			for (i = 0; i < sceneController.main_gui.magnet_buttons.Length; i++)
			{
				sceneController.main_gui.magnet_buttons[i].SetStatus(0);
				sceneController.main_gui.magnet_buttons[i].gameObject.active = true;
			}
		}
		else
		{
			for (i = 0; i < sceneController.main_gui.magnet_buttons.Length; i++)
			{
				sceneController.main_gui.magnet_buttons[i].gameObject.active = false;
			}
		}
	}

	public virtual IEnumerator ResetMagnet()
	{
		// Re-arming only after two seconds means a crate still touching the sensor right after
		// release is not caught again at once.
		yield return new WaitForSeconds(2f);
		ActivateHook();
		HandleMagnet(1);
	}

	public virtual void Main()
	{
	}
}
