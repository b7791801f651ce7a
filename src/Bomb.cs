/*
 * A droppable bomb. Setup records the carrier's rigidbody and must run before Drop, which reads
 * it. Drop releases the bomb with a Rigidbody of its own that copies the carrier's motion, then
 * arms it after 0.1 seconds. On the first collision after arming, the bomb hides itself, plays its
 * sound and optional explosion effect, and removes its physics body. It then sends each collider
 * within explosion_range on layerMask either Hit with a Damage of power or WaterHit with power,
 * depending on notWater, and destroys itself three seconds later.
 */
using System;
using System.Collections;
using UnityScript.Lang;
using UnityEngine;

[Serializable]
public class Bomb : MonoBehaviour
{
	public ParticleEmitter emitter;

	public int power;

	public float explosion_range;

	public bool notWater;

	public FixedJoint joint;

	public bool activated;

	public Rigidbody origin_rigidbody;

	public ExplosionEffect explosion_effect;

	public LayerMask layerMask;

	private Collider[] colliders;

	private int i;

	public virtual void Setup(Rigidbody rigid)
	{
		Debug.Log("Bomb        Setup()");
		origin_rigidbody = rigid;
	}

	public virtual IEnumerator Drop()
	{
		gameObject.AddComponent(typeof(Rigidbody));
		rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
		rigidbody.velocity = origin_rigidbody.velocity;
		rigidbody.angularVelocity = origin_rigidbody.angularVelocity;
		rigidbody.AddForce(origin_rigidbody.velocity);
		gameObject.transform.parent = null;
		rigidbody.mass = 1f;
		rigidbody.drag = 0f;
		rigidbody.angularDrag = 1f;
		collider.isTrigger = false;
		if (emitter)
		{
			emitter.emit = true;
		}
		// A collision in the first 0.1 seconds after release cannot detonate, because activated is
		// still false until this wait ends.
		yield return new WaitForSeconds(0.1f);
		activated = true;
	}

	public virtual void FixedUpdate()
	{
	}

	public virtual IEnumerator OnCollisionEnter(Collision collider)
	{
		if (activated)
		{
			// Cleared first so that any further collisions during the three-second wait do
			// nothing.
			activated = false;
			if (renderer)
			{
				renderer.enabled = false;
			}
			if (audio)
			{
				audio.Play();
			}
			this.collider.isTrigger = true;
			if (explosion_effect)
			{
				StartCoroutine(explosion_effect.Explode());
			}
			Destroy(rigidbody);
			colliders = Physics.OverlapSphere(transform.position, explosion_range, layerMask);
			for (i = 0; i < colliders.Length; i++)
			{
				if (notWater)
				{
					colliders[i].gameObject.SendMessage("Hit", new Damage(power), SendMessageOptions.DontRequireReceiver);
				}
				else
				{
					colliders[i].gameObject.SendMessage("WaterHit", power, SendMessageOptions.DontRequireReceiver);
				}
			}
			yield return new WaitForSeconds(3f);
			Destroy(gameObject);
		}
	}

	public virtual void Main()
	{
	}
}
