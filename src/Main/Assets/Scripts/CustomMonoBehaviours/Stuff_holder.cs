/*
 * Holds the audio clips, assigned in the Inspector, so other scripts can reach them through one
 * component.
 */
using UnityEngine;

[System.Serializable]
public class Stuff_holder : MonoBehaviour {
		public AudioClip charging_s;
	public AudioClip hit_s;
	public AudioClip start_sound;
	public AudioClip explosion;
	public AudioClip weapon_fire1;
	public AudioClip gameOver_s;
	public AudioClip beep_countdown;
	public AudioClip waterSplash_s;
	public AudioClip air_shot;
	public AudioClip coin_sound;
	public AudioClip missile_start;
	public AudioClip missile_loop;
}
