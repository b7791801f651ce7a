/*
 * Relays events from a child collider to its immediate parent object by message: touching a
 * Water-tagged trigger sends WaterEnter with part_type, and Hit passes damage upward.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;

[Serializable]
public class PartCollider : MonoBehaviour
{
	public int v_type;
	public GameObject root_obj;
	public int part_type;

	public virtual void Start()
	{
		root_obj = this.transform.parent.gameObject;
	}

	public virtual void OnTriggerEnter(Collider collision)
	{
		Debug.Log("Plane Part trigger enter ! ");
		if (collision.gameObject.CompareTag("Water"))
		{
			Debug.Log("Plane Part             >>>>>>>>>>>>>>>WATER ! ");
			// No error is raised if the parent has no WaterEnter receiver.
			root_obj.SendMessage("WaterEnter", part_type, SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual void Hit(float dmg)
	{
		root_obj.SendMessage("Hit", dmg, SendMessageOptions.DontRequireReceiver);
	}

	public virtual void Main()
	{
	}
}
