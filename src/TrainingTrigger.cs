/*
 * Marks one training checkpoint, which may spin as a coin. An untimed trigger fires as soon as the
 * plane enters it. A timed trigger fires only after the plane stays inside for timer seconds
 * without leaving. Firing happens once: the trigger hides itself, emits particles, and starts the
 * controller's NextTrigger.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TrainingTrigger : MonoBehaviour
{
	public bool isCoin;
	public bool isTimed;
	public float timer;
	public float rot_speed;
	
	public TrainingModeController trainingController;
	
	public ParticleEmitter particle_effect;
	public bool triggered;
	
	public float trig_start_time;
	public float trig_end_time;
	
	public float trigTime;
	
	public bool triggerOn;
	
	public virtual void  Start ()
	{
		trainingController = (TrainingModeController)(FindObjectOfType(typeof(TrainingModeController)));
	}
	
	public virtual void OnTriggerEnter ( Collider coll  )
	{
		//for pilots to work!
		if(Time.timeSinceLevelLoad<=3)
			return;
			
		// A timed trigger opens a window that ends timer seconds from now. Re-entering restarts
		// the window, and leaving clears triggerOn so Update will not fire it.
		if(!isTimed)
			StartCoroutine(Triggered());
		else
		{
			trig_start_time = Time.time;
			trig_end_time = Time.time + timer;
			triggerOn = true;
		}
	}
	
	public virtual void  OnTriggerExit ( Collider coll  )
	{
		if(isTimed)
			triggerOn = false;
	}
	
	public virtual void  Update ()
	{
		if(isCoin)
		{
			Vector3 rot = transform.localEulerAngles;
			rot.y += rot_speed * Time.deltaTime;
			transform.localEulerAngles = rot;
		}
		
		if(!triggered)
			if(triggerOn)
				if(Time.time > trig_end_time)
					StartCoroutine(Triggered());
	}
	
	/// <summary>
	/// The triggered flag makes this run once, even if entry and Update both start it. The object
	/// is turned off 1.5 seconds after firing.
	/// </summary>
	public virtual IEnumerator Triggered ()
	{
		if(!triggered)
		{
			triggered = true;
			
			renderer.enabled = false;
			
			particle_effect.Emit(80);
			
			StartCoroutine( trainingController.NextTrigger() );
			
			yield return new WaitForSeconds(1);
		
			yield return new WaitForSeconds(0.5f);
			gameObject.SetActiveRecursively(false);
		}
	}
	
	public virtual void  Main ()
	{
	}
}
