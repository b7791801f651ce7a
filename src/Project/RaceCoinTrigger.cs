/*
 * A race-mode pickup that spins on its y axis and, when first entered, reports its score and extra
 * time to the RaceModeController, then hides, bursts particles and deactivates itself.
 */
using UnityEngine;

[System.Serializable]
public class RaceCoinTrigger : MonoBehaviour
{
	public int score;

	public float extra_time;

	public float rot_speed;

	public RaceModeController raceModeController;

	public ParticleEmitter particle_effect;

	private bool triggered;

	public virtual void Setup(float tm)
	{
		Debug.Log(((Boo.Lang.Runtime.RuntimeServices.op_Addition("COin Setup function   tm = ", tm))));
		// Overwrites extra_time, the value later passed to NextCoin.
		extra_time = tm;
	}

	public virtual void Start()
	{
		raceModeController = (RaceModeController)FindObjectOfType(typeof(RaceModeController));
	}

	public virtual void Update()
	{
		// Turns rot_speed degrees per second around the local y axis, independent of frame rate.
		float angle_y = transform.localEulerAngles.y + rot_speed * Time.deltaTime;
		Vector3 angles = transform.localEulerAngles;
		angles.y = angle_y;
		transform.localEulerAngles = angles;
	}

	public virtual void OnTriggerEnter(Collider coll)
	{
		// Contacts in the first 3 seconds after level load are ignored, and triggered stops a
		// second report.
		if (!(Time.timeSinceLevelLoad <= 3) && !triggered)
		{
			raceModeController.NextCoin(extra_time, score);
			StartCoroutine_Auto(Triggered());
			Debug.Log(Boo.Lang.Runtime.RuntimeServices.op_Addition("RaceCoinTrigger.js     OnTriggerEnter()         now triggering NextCoin() function from obj : ", gameObject.name));
		}
	}

	public virtual System.Collections.IEnumerator Triggered()
	{
		if (!triggered)
		{
			triggered = true;
			renderer.enabled = false;
			particle_effect.Emit(80);
			// The 1.5 second wait lets the particles play before the object is deactivated.
			yield return new WaitForSeconds(1.5f);
			gameObject.SetActiveRecursively(false);
		}
	}
}
