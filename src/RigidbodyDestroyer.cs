/*
 * Each time the object is enabled, waits wait_time seconds and then removes its Rigidbody, leaving
 * the object without physics. Debug builds log the rigidbody first.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class RigidbodyDestroyer : MonoBehaviour
{
	public float wait_time;

	public virtual void OnEnable()
	{
		StartCoroutine(MyStart());
	}

	public virtual IEnumerator MyStart()
	{
		if (Debug.isDebugBuild)
		{
			Debug.Log(RuntimeServices.op_Addition("[Rigidbody Destroyer]  this.gameObject.rigidbody : ", gameObject.rigidbody));
		}
		yield return new WaitForSeconds(wait_time);
		Destroy(gameObject.rigidbody);
	}

	public virtual void Main()
	{
	}
}
