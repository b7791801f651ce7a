/*
 * Drives a rigidbody in one of two modes. Once setMe marks it as the local object, FixedUpdate
 * pushes it with a force taken from device tilt. Otherwise it eases the transform toward
 * wanted_position (set to the start position in Start) and, if handle_rotation is true, toward
 * wanted_rotation.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Controller : MonoBehaviour
{
	public float force;
	public bool thisIsMe;
	public Vector3 wanted_position;
	public bool handle_rotation;
	public Quaternion wanted_rotation;
	public float pos_smoothing;
	public float rot_smoothing;
	public Vector3 dir;

	public Controller ()
	{
		force = 1f;
	}

	public virtual void Start ()
	{
		wanted_position = transform.position;
		pos_smoothing = 2;
	}

	public virtual void FixedUpdate ()
	{
		if (thisIsMe) {
			dir = Vector3.zero;
			dir.z = Input.acceleration.y;
			dir.x = Input.acceleration.x;
			// Longer tilt vectors are cut to unit length, so force is the most thrust ever
			// applied; for example, (0.9, 0, 0.9) has sqrMagnitude 1.62 and becomes about (0.71,
			// 0, 0.71).
			if (!(dir.sqrMagnitude <= 1))
				dir.Normalize ();
			rigidbody.AddForce (dir * force);
		} else {
			// With a 0.02 s step and pos_smoothing 2, each step covers about 4% of the remaining
			// gap.
			transform.position = Vector3.Slerp (transform.position, wanted_position, Time.deltaTime * pos_smoothing);
			if (handle_rotation)
				transform.rotation = Quaternion.Slerp (transform.rotation, wanted_rotation, Time.deltaTime * rot_smoothing);
		}
	}

	/// <summary>
	/// Switches FixedUpdate to tilt-driven forces for this object.
	/// </summary>
	public virtual void setMe (string param)
	{
		Debug.Log ("Set me: " + name);
		thisIsMe = true;
	}

	public virtual void Main ()
	{
	}
}
