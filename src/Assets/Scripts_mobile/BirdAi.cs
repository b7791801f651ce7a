/*
 * Steers a flying creature along groups of waypoints from the nearest AiTargetController, dodges
 * obstacles with raycast sensors, and takes collision damage until it falls under gravity. Start
 * waits for the controller to be ready and then enters safe flight, which picks a random group and
 * a random safe waypoint. Update then flies toward that waypoint or toward an emergency avoidance
 * point, and moves through the group on arrival. ReactiveDetect, ReactiveDetectAdvanced,
 * ReactiveThink and ReactiveSetTarget run in that order on a timer. They share sensor states and
 * the emergency and climbing flags, which MoveBird and Flight read each frame. The timer
 * coroutines zero a counter when they start, so they can tell whether any target change happened
 * while they waited.
 */
using System;
using UnityEngine;

[Serializable]
public class ReactiveBrain
{
	public float sensor_range;
	public float update_time;
	/// <summary>
	/// ReactiveDetect casts index 1 as the centre ray; ReactiveThink tries index 0 when the target
	/// lies to the left and index 2 when it lies to the right; every ray runs along the sensor's
	/// local right axis.
	/// </summary>
	public ReactiveSensor[] sensors;
	public float reactive_trgt_dist;
	public float reactive_tgt_time;
}

[Serializable]
public class ReactiveSensor
{
	public Transform pos;
	/// <summary>
	/// Set to 1 when the sensor's last ray hit something within sensor_range and to 0 when it was
	/// clear; written by ReactiveDetectAdvanced.
	/// </summary>
	public int state;
}

[Serializable]
public class BirdAi : MonoBehaviour
{
	public int bird_id;
	public ReactiveBrain reactive_brain;
	private float reactive_timer;
	public float flight_speed;
	public float glide_speed;
	public float climb_speed;
	public float life;
	public bool aggressive_behaviour;
	
	public Vector2 sound_time_range;
	private float sound_timer;
	private float sound_time_next;
	public ParticleEmitter plume_emitter;
	public LayerMask collMask;
	public bool canDie;
	public float rot_speed;
	public AiTargetInfo trgt;
	public AiTargetGroup actual_trgt_group;
	public int next_group;
	public AiTargetController target_controller;
	public int trgt_area;
	public int ai_type= 1;
	public bool dead;
	public Vector3 emergency_target_pos;
	public Renderer this_renderer;
	public bool emergency;
	public float min_trgt_dist;
	public float actual_dist;
	public Transform this_transform;
	public Vector3 real_tgt_pos;
	private Transform prev_trgt;
	private Transform next_trgt;
	public bool glideOn;
	public bool regOn;
	public bool safe_fligth_mode;
	private float wanted_climb_speed;
	private Vector3 heading;
	private Vector3 xz;
	private Vector3 groundHeading;
	private Quaternion wantedRotation;
	private int dice1;
	private float mindShuffler_next_time;
	public Vector2 mind_shuffler_times;
	/// <summary>
	/// Incremented by ChangeTarget and zeroed when RegFlightTimer starts, so a nonzero value when
	/// the timer ends means the target changed in the meantime.
	/// </summary>
	private int reg_target_check;
	/// <summary>
	/// Incremented by safe-mode ChangeTarget and zeroed when SafeFlightTimer starts.
	/// </summary>
	private int safe_flight_check;
	private bool climbing;
	public float wanted_speed;
	public float prev_speed;
	private int trgt_dice;
	private int next_safe_dice;
	private Vector3 fwd;
	private int i;
	private RaycastHit hit;
	private bool detect_check;
	private int reactive_counter;
	/// <summary>
	/// Time, cut to whole seconds, after which an emergency with no new centre hit may be cleared.
	/// </summary>
	private int reactive_tgt_realTime;
	public int emergency_level;
	/// <summary>
	/// Ray directions cached per sensor by ReactiveDetectAdvanced.
	/// </summary>
	public Vector3[] fwds= new Vector3[3];
	private float angle;
	private Vector3 fwd2;
	public GameObject emrg_trgt;
	
	public virtual System.Collections.IEnumerator Start ()
	{
		life= 10.0f;
		// With no controller assigned, the nearest one is chosen by squared distance, which ranks
		// the same as true distance without square roots.
		if (!target_controller)
		{
			AiTargetController[] gos = null;
			gos = (AiTargetController[])FindObjectsOfType(typeof(AiTargetController));
			AiTargetController closest = null;
			float distance = Mathf.Infinity;
			Vector3 position = transform.position;
			Vector3 diff;
			float curDistance;
			foreach (AiTargetController go in gos)
			{
				diff = go.transform.position - position;
				curDistance = diff.sqrMagnitude;
				if (curDistance < distance)
				{
					closest = go;
					distance = curDistance;
				}
			}
			target_controller= closest;
		}
		this_transform= transform;
		// Yields one frame at a time until the controller is ready, because NewTargetGroup reads
		// its target lists.
		while (!target_controller.ready)
		{
			yield return null;
		}
		animation.wrapMode= WrapMode.Loop;
		animation["idle"].speed= 0.6f;
		animation["glide"].speed= 0.06f;
		SafeFligth();
	}
	
	public virtual void PlaySound ()
	{
		sound_time_next= Time.time + UnityEngine.Random.Range(sound_time_range.x,sound_time_range.y);
		audio.Play();
	}
	
	public virtual void Update ()
	{
		if (dead)
		{
			return;
		}
		// Nothing moves until a target with a transform exists; NewTargetGroup sets the first one.
		if (trgt.pos)
		{
			reactive_timer += 1 * Time.deltaTime;
			if (Time.time > mindShuffler_next_time)
			{
				MindShuffler();
			}
			if (reactive_timer > reactive_brain.update_time)
			{
				reactive_timer = 0;
				ReactiveDetect();
			}
			// During an emergency the avoidance point from ReactiveSetTarget replaces the
			// waypoint.
			if (!emergency)
			{
				real_tgt_pos= trgt.pos.position;
			}
			else
			{
				real_tgt_pos= emergency_target_pos;
			}
			if (sound_time_next < Time.time)
			{
				PlaySound();
				sound_timer= 0;
			}
			actual_dist= Vector3.Distance(this_transform.position,real_tgt_pos);
			// Arrival within min_trgt_dist, which MindShuffler rerolls as an integer from 2 to 13,
			// either ends the emergency or moves on to the next waypoint.
			if (actual_dist > min_trgt_dist)
			{
				Flight();
			}
			else
			{
				if (emergency)
				{
					emergency= false;
				}
				else
				{
					ChangeTarget(trgt);
				}
			}
			MoveBird();
		}
	}
	
	public virtual void MyBecameVisible ()
	{
		animation.Play();
	}
	
	public virtual void MyBecameInvisible ()
	{
		animation.Stop();
	}
	
	public virtual void MoveBird ()
	{
		// While climbing out of an emergency and still below the avoidance point, vertical speed
		// is set to climb_speed.
		if (emergency && climbing)
		{ 
			if (this_transform.position.y < real_tgt_pos.y)
			{
				wanted_climb_speed= climb_speed;
			}
		}
		if (climbing)
		{
			// Reaching the avoidance point's height ends both the climb and the emergency.
			if (this_transform.position.y >= real_tgt_pos.y)
			{
				wanted_climb_speed= 0;
				if (climbing)
				{
					climbing= false;
				}
				emergency= false;
				animation["idle"].speed= 0.6f;
			}
		}
		heading= real_tgt_pos - this_transform.position;
		// The sum is (1,1,1), so the scale keeps every component of heading, height included.
		xz= Vector3.up + Vector3.forward + Vector3.right;
		groundHeading= Vector3.Scale(heading,xz);
		wantedRotation= Quaternion.LookRotation(groundHeading);
		Vector3 debug_drw = reactive_brain.sensors[1].pos.TransformDirection(Vector3.right);
		Debug.DrawLine(transform.position,real_tgt_pos,Color.red);
		Debug.DrawRay(reactive_brain.sensors[1].pos.position,debug_drw,Color.green);
		// Turning is frozen while climbing, so the bird keeps its facing as it rises.
		if (!climbing)
		{
			this_transform.rotation= Quaternion.Lerp(this_transform.rotation,wantedRotation,Time.deltaTime * rot_speed);
		}
		// Translate works in local space: y carries the climb and z carries the forward speed.
		this_transform.Translate(0,wanted_climb_speed * Time.deltaTime,wanted_speed * Time.deltaTime);
	}
	
	public virtual void ChangeTarget ( AiTargetInfo actual  )
	{
		// After a safe waypoint is reached, flight resumes at the group's first waypoint.
		if (safe_fligth_mode)
		{
			safe_flight_check++;
			reg_target_check++;
			safe_fligth_mode= false;
			trgt= actual_trgt_group.trgts[0];
		}
		else
		{
			// Past the group's last waypoint, a new group is chosen and a 15-second check is
			// started.
			if (actual.id >= actual_trgt_group.trgts.Length - 1)
			{
				StartCoroutine_Auto(SafeFlightTimer());
				reg_target_check++;
				SafeFligth();
			}
			else
			{
				reg_target_check++;
				trgt= actual_trgt_group.trgts[actual.id + 1];
				// If no target change happens within 10 seconds, RegFlightTimer forces the move to
				// the next waypoint.
				StartCoroutine_Auto(RegFlightTimer());
			}
		}
	}
	
	public virtual void MindShuffler ()
	{
		mindShuffler_next_time= Time.time + UnityEngine.Random.Range(mind_shuffler_times.x,mind_shuffler_times.y);
		rot_speed= UnityEngine.Random.Range(0.2f,1.3f);
		// dice1 ranges from 0 to 9, so about one call in ten also changes target.
		dice1= UnityEngine.Random.Range(0,10);
		min_trgt_dist= UnityEngine.Random.Range(2,14);
		if (dice1 == 5)
		{
			ChangeTarget(trgt);
		}
	}
	
	public virtual System.Collections.IEnumerator SafeFlightTimer ()
	{
		safe_flight_check= 0;
		yield return new WaitForSeconds (15);
		// Picks another group only if no safe-mode target change happened during the wait and the
		// bird is still in safe mode.
		if (safe_flight_check == 0 && safe_fligth_mode)
		{
			StartCoroutine_Auto(NewTargetGroup());
		}
	}
	
	public virtual System.Collections.IEnumerator RegFlightTimer ()
	{
		reg_target_check= 0;
		yield return new WaitForSeconds (10);
		if (reg_target_check == 0)
		{
			ChangeTarget(trgt);
		}
	}
	
	public virtual void Flight ()
	{
		prev_speed= wanted_speed;
		// Above the current waypoint the bird glides, easing toward glide_speed; a Lerp with
		// Time.deltaTime closes about 1/60 of the gap per frame at 60 fps.
		if (this_transform.position.y > trgt.pos.position.y && !climbing)
		{
			if (!glideOn)
			{
				ActivateGlide();
			}
			wanted_speed= Mathf.Lerp(prev_speed,glide_speed,Time.deltaTime);
		}
		else
		{
			if (!climbing)
			{
				if (!regOn)
				{
					ActivateRegFlight();
				}
				animation["idle"].speed= 0.6f;
				wanted_speed= Mathf.Lerp(prev_speed,flight_speed,Time.deltaTime);
			}
			else
			{
				if (climbing)
				{
					if (!regOn)
					{
						ActivateRegFlight();
					}
					// Climbing uses a ninth of flight_speed, for example 18 becomes 2, with faster
					// wing animation.
					wanted_speed= Mathf.Lerp(prev_speed,flight_speed / 9,Time.deltaTime);
					animation["idle"].speed= 1.0f;
				}
			}
		}
	}
	
	public virtual void ActivateRegFlight ()
	{
		glideOn= false;
		regOn= true;
		animation.clip = animation["idle"].clip;
	}
	
	public virtual void ActivateGlide ()
	{
		glideOn= true;
		regOn= false;
		animation.clip = animation["glide"].clip;
	}
	
	public virtual void SafeFligth ()
	{
		safe_fligth_mode= true;
		StartCoroutine_Auto(NewTargetGroup());
	}
	
	public virtual System.Collections.IEnumerator NewTargetGroup ()
	{
		// Rerolls once per frame until the index differs from the current group's id.
		while (trgt_dice == actual_trgt_group.id)
		{
			trgt_dice= UnityEngine.Random.Range(0,target_controller.targets[trgt_area].groups.Length);
			yield return null;
		}
		next_group= trgt_dice;
		actual_trgt_group= target_controller.targets[trgt_area].groups[next_group];
		// Flight starts at a random safe waypoint of the area; ChangeTarget later moves to the
		// group's first waypoint.
		next_safe_dice= UnityEngine.Random.Range(0,target_controller.targets[trgt_area].safe_trgts.Length);
		trgt= target_controller.targets[trgt_area].safe_trgts[next_safe_dice];
	}
	
	public virtual void ReactiveDetect ()
	{
		fwd= reactive_brain.sensors[1].pos.TransformDirection(Vector3.right);
		// Only the centre sensor is cast each tick; the other sensors are cast only after it hits
		// something.
		if (Physics.Raycast(reactive_brain.sensors[1].pos.position,fwd,reactive_brain.sensor_range,collMask))
		{
			Debug.DrawRay(reactive_brain.sensors[1].pos.position,fwd,Color.red);
			ReactiveDetectAdvanced();
			emergency= true;
			reactive_counter= 0;
			// Each hit moves the emergency deadline reactive_tgt_time seconds ahead.
			reactive_tgt_realTime= (int)(Time.time + reactive_brain.reactive_tgt_time);
			ReactiveThink();
		}
		else
		{
			// Without a hit, an expired emergency is cleared, and detect_check then blocks this
			// branch for 2 seconds.
			if (!detect_check)
			{
				if (emergency)
				{
					if (Time.time > reactive_tgt_realTime)
					{
						emergency= false;
						climbing= false;
						StartCoroutine_Auto(RecheckDetect());
					}
				}
			}
		}
	}
	
	public virtual System.Collections.IEnumerator RecheckDetect ()
	{
		detect_check= true;
		yield return new WaitForSeconds (2);
		detect_check= false;
	}
	
	public virtual void ReactiveDetectAdvanced ()
	{
		// emergency_level counts how many sensors hit.
		emergency_level= 0;
		for (i = 0; i < reactive_brain.sensors.Length; i++)
		{
			fwds[i]= reactive_brain.sensors[i].pos.TransformDirection(Vector3.right);
			if (Physics.Raycast(reactive_brain.sensors[i].pos.position,fwds[i],reactive_brain.sensor_range,collMask))
			{
				reactive_brain.sensors[i].state= 1;
				emergency_level++;
			}
			else
			{
				reactive_brain.sensors[i].state= 0;
			}
		}
	}
	
	public virtual void ReactiveThink ()
	{
		// When every sensor is blocked, the bird climbs over using the centre sensor.
		if (emergency_level >= reactive_brain.sensors.Length)
		{
			climbing= true;
			animation["idle"].speed= 1.0f;
			ReactiveSetTarget(1);
		}
		else
		{
			angle= Vector3.Angle(transform.forward,trgt.pos.position - transform.position);
			// The sign of the cross product's y makes the angle negative for a target on the left;
			// for example, a target 30 degrees left gives -30 and tries sensor 0.
			if (Vector3.Cross(transform.forward,trgt.pos.position - transform.position).y < 0) angle= -angle;
			if (angle < 3 && angle > -3)
			{
				ReactiveSetTarget(1);
			}
			else
			{
				if (angle < -3)
				{
					if (reactive_brain.sensors[0].state == 0)
					{
						ReactiveSetTarget(0);
						return;
					}
				}
				else
				{
					if (reactive_brain.sensors[2].state == 0)
					{
						ReactiveSetTarget(2);
						return;
					}
				}
			}
			// Reached when the preferred side sensor is blocked, so the bird falls back to
			// climbing over the centre.
			animation["idle"].speed= 1.5f;
			climbing= true;
			ReactiveSetTarget(1);
		}
	}
	
	public virtual void ReactiveSetTarget ( int id  )
	{
		// When climbing, the point is reactive_trgt_dist above the centre sensor plus 5 units
		// along its ray; otherwise it lies reactive_trgt_dist along the chosen sensor's ray, for
		// example 10 units out from sensor 2.
		if (id == 1 && climbing)
		{
			fwd2= reactive_brain.sensors[id].pos.TransformDirection(Vector3.right) * 5;
			emergency_target_pos= reactive_brain.sensors[id].pos.position + new Vector3(0,reactive_brain.reactive_trgt_dist,0) + fwd2;
		}
		else
		{
			fwd2= reactive_brain.sensors[id].pos.TransformDirection(Vector3.right) * reactive_brain.reactive_trgt_dist;
			emergency_target_pos= reactive_brain.sensors[id].pos.position + fwd2;
		}
	}
	
	public virtual void OnCollisionEnter ( Collision other  )
	{
		if (!dead)
		{
			// Damage equals the impact's relative speed, and plumes emit for 3 seconds.
			Hit(other.relativeVelocity.magnitude);
			plume_emitter.emit= true;
			StartCoroutine_Auto(DeactivatePlumes());
		}
	}
	
	public virtual void Hit ( float dmg  )
	{
		// life starts at 10 in Start, so a 12-unit/s impact, for example, leaves -2 and kills.
		life -= dmg;
		PlaySound();
		if (life <= 0)
		{
			Die();
		}
	}
	
	public virtual void Die ()
	{
		dead= true;
		// Handing the body to physics lets it fall, and Update returns early once dead is set.
		rigidbody.useGravity= true;
		rigidbody.isKinematic= false;
	}
	
	public virtual System.Collections.IEnumerator DeactivatePlumes ()
	{
		yield return new WaitForSeconds (3);
		plume_emitter.emit= false;
	}
}
