/*
 * findSmokeEmitters gives smoke_mat to each particle renderer found in the scene that has no
 * shared material, leaving renderers that already have one unchanged.
 */
using System;
using UnityEngine;

[Serializable]
public class SmokeResetter : MonoBehaviour
{
	public Material smoke_mat;

	public virtual void findSmokeEmitters()
	{
		ParticleRenderer[] emitters = (ParticleRenderer[])UnityEngine.Object.FindObjectsOfType(typeof(ParticleRenderer));
		foreach (ParticleRenderer particleRenderer in emitters)
		{
			if (!particleRenderer.sharedMaterial)
			{
				particleRenderer.sharedMaterial = smoke_mat;
			}
		}
	}

	public virtual void Main()
	{
	}
}
