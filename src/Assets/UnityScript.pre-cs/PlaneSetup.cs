/*
 * Holds serialized plane tuning values and plane part references for the Inspector; only the
 * constructor sets defaults, and nothing in this class reads them.
 */
using System;
using Boo.Lang.Runtime;
using Boo.Lang;
using UnityEngine;
using UnityScript;
using UnityScript.Lang;

[Serializable]
public class PlaneSetup : MonoBehaviour
{
	public float elevatorCenterSetting;

	public float engineForce;

	public float elevator;

	public float rudder;

	public float ailerons;

	public Vector3 glideDrag;

	public Vector3 regDrag;

	public Transform[] propellers;

	public Transform left_aileron_obj;

	public Transform right_aileron_obj;

	public Transform rudder_obj;

	public Transform elevator_obj;

	public Transform[] tires;

	public Transform left_flap_obj;

	public Transform right_flap_obj;

	public PlaneSetup()
	{
		// Inspector values saved with the component replace these constructor defaults.
		elevatorCenterSetting = -0.1f;
		engineForce = 23;
		elevator = 2.3f;
		rudder = 6.5f;
		ailerons = 3.7f;
	}

	public virtual void Main()
	{
	}
}
