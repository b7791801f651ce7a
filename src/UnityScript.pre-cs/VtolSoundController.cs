/*
 * Plays a three-part servo sound. ServoOn plays the start clip once, waits until 0.05 s before it
 * ends and then loops the middle clip; calling it while already started goes straight to the loop.
 * ServoOff plays the end clip and clears started.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using Boo.Lang;
using UnityEngine;
using UnityScript;
using UnityScript.Lang;

[Serializable]
public class VtolSoundController : MonoBehaviour
{
	public AudioClip step1;

	public AudioClip step2;

	public AudioClip step3;

	public bool started;

	public virtual IEnumerator ServoOn()
	{
		if (!started)
		{
			started = true;
			audio.loop = false;
			audio.clip = step1;
			audio.Play();
			yield return new WaitForSeconds(step1.length - 0.05f);
			audio.Stop();
		}
		if (started)
		{
			audio.loop = true;
			audio.clip = step2;
			audio.Play();
		}
		else
		{
			audio.Stop();
			audio.clip = step3;
			audio.loop = false;
			audio.Play();
			started = false;
		}
	}

	public virtual void ServoOff()
	{
		if (started)
		{
			audio.Stop();
			audio.clip = step3;
			audio.Play();
			audio.loop = false;
			started = false;
		}
	}

	public virtual void Main()
	{
	}
}
