/*
 * On each left mouse click, fires a copy of bullet_disp from this transform and pushes it along
 * its local z by shootForce. A click is ignored until fireRate seconds have passed since the last
 * shot.
 */
using System;
using UnityEngine;

[Serializable]
public class DebugWeapon : MonoBehaviour
{
	public GameObject actual_bullet;

	public GameObject bullet_disp;
	
	public float shootForce;

	public float fireRate;

	private float next_fireTime;

	public virtual void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			Shoot();
		}
	}

	public virtual void Shoot()
	{
		if (!(Time.time <= next_fireTime))
		{
			next_fireTime = Time.time + fireRate;
			actual_bullet = (GameObject)UnityEngine.Object.Instantiate(bullet_disp, transform.position, transform.rotation);
			actual_bullet.rigidbody.AddRelativeForce(0f, 0f, shootForce);
		}
	}

	public virtual void Main()
	{
	}
}
