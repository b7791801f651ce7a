/*
 * Plays GUI sound effects through two audio sources that are found by name in Awake, using the
 * first source that is idle.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Gui_Audio_Controller : MonoBehaviour
{
  public AudioSource[] audio_sources;

  public AudioClip[] audio_effects;

  private int i;

  public void Awake()
  {
    // The assigned array needs at least two slots, because these assignments fill existing slots
    // and never resize it.
    audio_sources[0] = (AudioSource)GameObject.Find("AudioSource_1").GetComponent(typeof(AudioSource));
    audio_sources[1] = (AudioSource)GameObject.Find("AudioSource_2").GetComponent(typeof(AudioSource));
  }

  public void PlaySound(int id)
  {
    i = 0;
    // If every source is busy, the loop ends without playing anything; id indexes audio_effects
    // directly.
    while (i < audio_sources.get_length())
    {
      if (!audio_sources[i].isPlaying)
      {
        audio_sources[i].PlayOneShot(audio_effects[id]);
        break;
      }

      i++;
    }
  }

  public void Main()
  {
  }
}
