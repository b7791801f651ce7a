// Stand-in for Unity's audio: nothing is heard; sources keep their clip, volume and play state,
// and a playing source stops when its clip's length has passed (unless it loops).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum AudioRolloffMode { Logarithmic = 0, Linear = 1, Custom = 2 }
	public enum AudioType { UNKNOWN = 0, OGGVORBIS = 14, WAV = 20, MPEG = 13 }

	public class AudioClip : Object
	{
		/// <summary>
		/// Clips not made by Create last 60 seconds here; in Unity the length comes from the clip's
		/// audio data.
		/// </summary>
		public float length = 60f;
		public int frequency = 44100;
		public int channels = 2;
		public int samples { get { return (int)(length * frequency); } }
		public bool isReadyToPlay { get { return true; } }
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency, channels = channels, frequency = frequency };
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool mute;
		public bool playOnAwake = true;
		public bool ignoreListenerVolume, ignoreListenerPause, bypassEffects;
		public float minDistance = 1, maxDistance = 500, panLevel = 1, pan, spread, dopplerLevel = 1;
		public int priority = 128;
		public AudioRolloffMode rolloffMode;
		[NonSerialized] bool playing, paused;
		[NonSerialized] float m_time;
		[NonSerialized] public int oneShotCount;
		[NonSerialized] public AudioClip lastOneShot;
		static readonly List<AudioSource> sources = new List<AudioSource>();

		public bool isPlaying { get { return playing && !paused; } }
		public float time { get { return m_time; } set { m_time = value; } }
		public int timeSamples { get { return clip != null ? (int)(m_time * clip.frequency) : 0; } set { m_time = clip != null ? (float)value / clip.frequency : 0; } }
		public void Play() { if (!sources.Contains(this)) sources.Add(this); playing = clip != null; paused = false; m_time = 0; }
		/// <summary>
		/// The delay is ignored and play starts at once; Unity waits the delay first.
		/// </summary>
		public void Play(ulong delay) { Play(); }
		public void PlayDelayed(float delay) { Play(); }
		public void Stop() { playing = false; paused = false; m_time = 0; }
		public void Pause() { if (playing) paused = true; }
		public void UnPause() { paused = false; }
		public void PlayOneShot(AudioClip c) { PlayOneShot(c, 1f); }
		/// <summary>
		/// Only counts the call and keeps the clip; Unity plays the clip once over the source.
		/// </summary>
		public void PlayOneShot(AudioClip c, float volumeScale) { oneShotCount++; lastOneShot = c; }
		public static void PlayClipAtPoint(AudioClip c, Vector3 position) { }
		public static void PlayClipAtPoint(AudioClip c, Vector3 position, float volume) { }

		internal override void OnEngineEnable() { if (playOnAwake && clip != null && !playing) Play(); }
		internal override void OnEngineDisable() { playing = false; }

		internal static void Reset() { sources.Clear(); }

		internal static void AdvanceAll(float dt)
		{
			if (AudioListener.pause) return;
			foreach (AudioSource s in sources.ToArray())
			{
				if (s.destroyed) { sources.Remove(s); continue; }
				if (!s.playing || s.paused) continue;
				s.m_time += dt * Math.Abs(s.pitch);
				float len = s.clip != null ? s.clip.length : 0;
				if (s.m_time >= len)
				{
					if (s.loop && len > 0) s.m_time %= len;
					else { s.playing = false; s.m_time = 0; }
				}
			}
		}
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
		public static bool pause;
	}

	public class AudioReverbZone : Behaviour { }
	public class AudioLowPassFilter : Behaviour { public float cutoffFrequency = 5000; }
}
