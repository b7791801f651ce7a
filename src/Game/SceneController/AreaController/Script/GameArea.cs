/*
 * Serializable plain data: a name, two GameObject arrays and a camera Transform, with no logic.
 */
using System;
using UnityEngine;

[Serializable]
public class GameArea
{
	public string name;

	public GameObject[] stuff;

	public Transform fixed_cam_pos;

	public GameObject[] simple_disable;
}
