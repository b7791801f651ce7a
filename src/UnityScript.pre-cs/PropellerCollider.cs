/*
 * Sends one hit of 100 with this part's type to the plane controller on first contact; hitted then
 * blocks all later reports.
 */
using System;
using Boo.Lang.Runtime;
using Boo.Lang;
using UnityEngine;
using UnityScript;
using UnityScript.Lang;

[Serializable]
public class PropellerCollider : MonoBehaviour
{
	public int partType;

	public PlaneController planeController;

	public bool hitted;

	public virtual void OnCollisionEnter(Collision collision)
	{
		if (hitted)
		{
			return;
		}
		hitted = true;
		planeController.Hit(partType, 100);
	}

	/// <summary>
	/// Stay fires on every frame of contact; the shared flag stops it from adding more hits.
	/// </summary>
	public virtual void OnCollisionStay(Collision collision)
	{
		if (hitted)
		{
			return;
		}
		hitted = true;
		planeController.Hit(partType, 100);
	}

	public virtual void Main()
	{
	}
}
