/*
 * Plain data for one cargo door: transform, starting rotation, open and closed positions,
 * rotVector and opening speed.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;

[Serializable]
public class CargoDoor
{
	public float open_pos;
	public float closed_pos;
	public Vector3 rotVector;
	public Transform tr;
	public Quaternion start_rot;
	public float open_speed;
}
