/*
 * Projectile that destroys itself after life_time seconds or on its first collision; on collision,
 * unless isRemote is set, it spawns the hit effect and sends Hit with its damage to the struck
 * object.
 */
using System;
using UnityEngine;

[Serializable]
public class BulletScript_rigid : MonoBehaviour
{
	public float life_time;
	public float damage;
	public bool isRemote;
	public GameObject hit_effect;
	public bool isExplosive;
	public bool ignore_root;
	private Damage tmp_dmg;
	private GameObject tmp_obj;
	private Transform tmp_tr;
	private HitEffect hit_effect_controller;
	private GameObject hit1;
	public AudioClip hit_sound_target;
	
	public virtual System.Collections.IEnumerator Start ()
	{
		yield return new WaitForSeconds (life_time);
		Destroy(gameObject);
	}
	
	public virtual void OnCollisionEnter ( Collision other  )
	{
		if (!isRemote)
		{
			if (hit_effect)
			{
				hit1= Instantiate(hit_effect,transform.position,Quaternion.identity) as GameObject;
				hit_effect_controller= (HitEffect)hit1.GetComponent(typeof(HitEffect));
			}
			// Unless ignore_root is set or the hit object is on layer 20, damage goes to the hit
			// object if it has a rigidbody, otherwise to its parent if it has one.
			if (!ignore_root && other.gameObject.layer != 20)
			{
				if (other.gameObject.rigidbody)
				{
					tmp_obj= other.gameObject;
				}
				else
				{
					tmp_tr= other.gameObject.transform.parent;
					tmp_obj= tmp_tr ? tmp_tr.gameObject : other.gameObject;
				}
			}
			else
			{
				tmp_obj= other.gameObject;
			}
			// On layer 20 or 21 the spawned effect plays hit_sound_target.
			if (tmp_obj.layer == 20 || tmp_obj.layer == 21)
			{
				if (hit_effect)
				{
					hit_effect_controller.sound_effect= hit_sound_target;
				}
			}
			tmp_obj.SendMessage("Hit",damage,SendMessageOptions.DontRequireReceiver);
		}
		Destroy(gameObject);
	}
}
