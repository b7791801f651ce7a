/*
 * Each frame, after movement, places a shadow transform straight below target on the first surface
 * hit by a downward ray, turned to follow target's yaw.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;

[Serializable]
public class MyShadow : MonoBehaviour
{
	public Transform target;
	public float groundHeight;
	public RaycastHit hit;
	public Transform shadow;

	public virtual void LateUpdate()
	{
		groundHeight = target.position.y;
		if (Physics.Raycast(target.position, Vector3.down, out hit))
		{
			// Distance to the hit minus 0.015, so the shadow sits just above the surface; if
			// nothing is hit, the shadow stays where it was.
			groundHeight = target.position.y - hit.point.y - 0.015f;
			shadow.position = target.position + (Vector3.down * groundHeight);
			float angle = target.eulerAngles.y - 180;
			Vector3 rot = shadow.eulerAngles;
			rot.y = angle;
			shadow.eulerAngles = rot;
		}
	}

	public virtual void Main()
	{
	}
}
