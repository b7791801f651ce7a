/*
 * A test target that only logs collisions with it and any Hit message it receives with a float
 * damage value.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class DebugWeaponCollider : MonoBehaviour
{
	public virtual void Update()
	{
	}

	public virtual void OnCollisionEnter(Collision collision)
	{
		Debug.Log("DebugWeaponCollider          OnCollisionEnter() ");
	}

	public virtual void Hit(float dmg)
	{
		Debug.Log(RuntimeServices.op_Addition("DebugWeaponCollider          Hit()    dmg =  ", dmg));
	}

	public virtual void Main()
	{
	}
}
