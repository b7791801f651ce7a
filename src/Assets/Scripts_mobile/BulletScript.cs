/*
 * Moves the object forward at speed units per second and destroys it after life_time seconds.
 */
using System;
using UnityEngine;

[Serializable]
public class BulletScript : MonoBehaviour
{
	public float life_time;
	public float speed;
	
	public virtual System.Collections.IEnumerator Start ()
	{
		yield return new WaitForSeconds (life_time);
		Destroy(gameObject);
	}
	
	public virtual void Update ()
	{
		transform.Translate(Vector3.forward * speed * Time.deltaTime);
	}
}
