/*
 * A short-lived effect that starts when it is spawned. It plays sound_effect if one is set, emits
 * particles for the first half of life_time, stops emitting for the second half, then destroys its
 * object.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class HitEffect : MonoBehaviour
{
	public AudioClip sound_effect;

	public ParticleEmitter emitter;

	public float life_time;

	public virtual IEnumerator Start()
	{
		if (sound_effect)
		{
			audio.PlayOneShot(sound_effect);
		}
		emitter.emit = true;
		yield return new WaitForSeconds(life_time / 2f);
		emitter.emit = false;
		yield return new WaitForSeconds(life_time / 2f);
		DestroyImmediate(gameObject);
	}

	public virtual void Main()
	{
	}
}
