/*
 * Maps the Vertical_2 axis to this object's audio every frame. For example, with throttle 0.5 and
 * audio_max_pitch 0.4, pitch becomes 1.2 and volume becomes half of audio_max_vol.
 */
using System;
using UnityEngine;

[Serializable]
public class SoundTester : MonoBehaviour
{
	public float audio_max_pitch;

	public float audio_max_vol;

	public float throttle;

	public virtual void Update()
	{
		throttle = Input.GetAxis("Vertical_2");
		audio.pitch = 1f + (audio_max_pitch * throttle);
		audio.volume = audio_max_vol * throttle;
	}

	public virtual void Main()
	{
	}
}
