/*
 * The end of a cargo hook. While the magnet is on and nothing is held, it latches onto an object
 * tagged Cargo that touches hook_sensor_coll, pinning it with a FixedJoint to this rigidbody.
 * HookObject tells the object to Hook and to ignore both hook colliders, then sets the controller
 * to state 2. MagnetOff acts only when both hooked and magnetOn are set; it removes the joint,
 * releases the crate and asks the controller to re-arm after its delay.
 */
using System;
using UnityScript.Lang;
using UnityEngine;

[Serializable]
public class CargoHook : MonoBehaviour
{
	public CargoHookController hookController;

	public bool magnetOn;

	public bool hooked;

	private FixedJoint obj_joint;

	public GameObject hook_sensor_coll;

	public GameObject hookedCrate;

	public virtual void OnCollisionEnter(Collision collision)
	{
		// Contacts are read at index 0 below, so a collision with no contact points is skipped.
		if (collision.contacts.Length < 1)
		{
			return;
		}
		if (magnetOn && !hooked && collision.contacts[0].thisCollider.gameObject == hook_sensor_coll && collision.collider.gameObject.CompareTag("Cargo"))
		{
			HookObject(collision.collider.gameObject);
		}
	}

	public virtual void HookObject(GameObject obj)
	{
		hookedCrate = obj;
		obj.AddComponent(typeof(FixedJoint));
		obj_joint = (FixedJoint)obj.GetComponent(typeof(FixedJoint));
		obj_joint.connectedBody = gameObject.rigidbody;
		hooked = true;
		obj.SendMessage("Hook", hookController, SendMessageOptions.DontRequireReceiver);
		obj.SendMessage("IgnoreCol", hook_sensor_coll.collider, SendMessageOptions.DontRequireReceiver);
		obj.SendMessage("IgnoreCol", collider, SendMessageOptions.DontRequireReceiver);
		hookController.HandleMagnet(2);
	}

	public virtual void MagnetOn()
	{
		magnetOn = true;
	}

	public virtual void MagnetOff()
	{
		if (hooked && magnetOn)
		{
			if (obj_joint)
			{
				Destroy(obj_joint);
				if (hookedCrate)
				{
					hookedCrate.SendMessage("ReleaseCrate");
				}
			}
			else
			{
				Debug.Log("CargoHook.js     ERROR, cargo hooked object doesn't have fixedJoint !!! ");
			}
			hooked = false;
			magnetOn = false;
			StartCoroutine(hookController.ResetMagnet());
		}
	}

	public virtual void Main()
	{
	}
}
