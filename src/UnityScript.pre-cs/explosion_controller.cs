using System;
using System.Collections;
using UnityEngine;

// The plane's explosion: a burst of fire, then a burst of smoke (the caller plays the explosion sound)
[Serializable]
public class explosion_controller : MonoBehaviour
{
	public ParticleEmitter fire_emitter;

	public ParticleEmitter smoke_emitter;

	public int fire_particles;

	public int smoke_particles;

	public float smoke_delay;

	public virtual IEnumerator Explode()
	{
		fire_emitter.Emit(fire_particles);
		yield return new WaitForSeconds(smoke_delay);
		smoke_emitter.Emit(smoke_particles);
	}
}
