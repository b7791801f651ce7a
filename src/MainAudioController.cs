/*
 * Plays a clip one-shot on the first idle source in audioSources; if every source is busy, the
 * clip is dropped.
 */
using System;
using UnityEngine;

[Serializable]
public class MainAudioController : MonoBehaviour
{
	public AudioSource[] audioSources;

	private int i;

	public virtual void PlayAudio(AudioClip clp)
	{
		for (i = 0; i < audioSources.Length; i++)
		{
			if (!audioSources[i].isPlaying)
			{
				audioSources[i].PlayOneShot(clp);
				break;
			}
		}
	}

	public virtual void Main()
	{
	}
}
