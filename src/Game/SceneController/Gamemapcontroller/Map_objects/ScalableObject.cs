/*
 * Serializable data pairing a root Transform with minimum and maximum scale floats.
 */
using System;
using UnityEngine;

[Serializable]
public class ScalableObject
{
	public Transform root_tr;

	public float min_scale;

	public float max_scale;
}
