/*
 * A road runner coin that spins while on screen and, once touched, adds its extra_time to the
 * controller's clock, then hides itself behind a particle burst.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class RoadRunnerCoin : MonoBehaviour
{
	public float extra_time;
	public float rot_speed;
	public RoadRunnerController roadRunnerController;
	public bool on;
	public ParticleEmitter particle_effect;
	private bool triggered;

	public virtual void Start()
	{
		if (!roadRunnerController)
		{
			roadRunnerController = (RoadRunnerController)UnityEngine.Object.FindObjectOfType(typeof(RoadRunnerController));
		}
	}

	public virtual void OnBecameVisible()
	{
		on = true;
	}

	public virtual void OnBecameInvisible()
	{
		on = false;
	}

	public virtual void Update()
	{
		if (on)
		{
			float newY = transform.localEulerAngles.y + rot_speed * Time.deltaTime;
			Vector3 angles = transform.localEulerAngles;
			angles.y = newY;
			transform.localEulerAngles = angles;
		}
	}

	public virtual void OnTriggerEnter(Collider coll)
	{
		// Touches in the first 3 s after level load are ignored, and triggered stops a second time
		// grant.
		if (!(Time.timeSinceLevelLoad <= 3) && !triggered)
		{
			roadRunnerController.AddTime(extra_time);
			StartCoroutine_Auto(Triggered());
		}
	}

	public virtual IEnumerator Triggered()
	{
		if (!triggered)
		{
			triggered = true;
			renderer.enabled = false;
			particle_effect.Emit(80);
			// The object stays active 1.5 s after the renderer is hidden so the particles can
			// play.
			yield return new WaitForSeconds(1.5f);
			gameObject.SetActiveRecursively(false);
		}
		yield break;
	}

	public virtual void Main()
	{
	}
}
