/*
 * Plays an explosion. It emits explosionPower fire particles, truncated to an int, and plays an
 * optional sound at once, then emits the same number of smoke particles half a second later.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class ExplosionEffect : MonoBehaviour
{
	public ParticleEmitter fire_emitter;

	public ParticleEmitter smoke_emitter;

	public float explosionPower;

	public virtual IEnumerator Explode()
	{
		fire_emitter.Emit((int)explosionPower);
		if (audio)
		{
			audio.Play();
		}
		yield return new WaitForSeconds(0.5f);
		smoke_emitter.Emit((int)explosionPower);
	}

	public virtual void Main()
	{
	}
}
