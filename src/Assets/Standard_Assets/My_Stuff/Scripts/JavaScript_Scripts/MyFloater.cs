/*
 * Applies buoyancy to this Rigidbody while it stays inside a Water or Landing_zone_water trigger.
 * Start sizes the per-point arrays from action_points_pos, so that array must be set before Start
 * runs. Each OnTriggerStay blends drag, angular drag and mass toward their in-water values, then
 * MyFloat pushes upward at each point lower than floatHeight above the surface. Leaving the
 * trigger zeroes drag and sets a tiny mass.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;

[Serializable]
public class MyFloater : MonoBehaviour
{
	public float waterLevel;
	public float floatHeight;
	public float bounceDamp;
	public bool onWaterRunway;
	public float zDrag;
	public Vector3[] action_points_pos;
	public float simple_force;
	private Vector3[] actionPoints;
	private float[] forceFactor;
	private Vector3[] uplift;
	public bool isSimple;
	public bool floating;
	public float forceLerp;
	public float sea_height_mod;
	public LandingStrip runwayInfo;
	public float orig_mass;
	private bool gotStrip;
	private int i;

	public MyFloater()
	{
		simple_force = 1;
		forceLerp = 1;
	}

	public virtual void Start()
	{
		// All three arrays share action_points_pos.Length, and MyFloat indexes them in step.
		actionPoints = new Vector3[action_points_pos.Length];
		forceFactor = new float[action_points_pos.Length];
		uplift = new Vector3[action_points_pos.Length];
		// Stored so that mass can be restored in water after OnTriggerExit shrinks it.
		orig_mass = this.GetComponent<Rigidbody>().mass;
	}

	public virtual void OnTriggerEnter(Collider collider)
	{
		if (collider.gameObject.CompareTag("Water") || collider.gameObject.CompareTag("Landing_zone_water"))
		{
			floating = true;
		}
	}

	public virtual void OnTriggerStay(Collider collider)
	{
		if (collider.CompareTag("Water") || collider.gameObject.CompareTag("Landing_zone_water"))
		{
			floating = true;
			// Lerp clamps Time.time to 1, so after the first second of play each value is set
			// straight to its target.
			this.GetComponent<Rigidbody>().drag = Mathf.Lerp(this.GetComponent<Rigidbody>().drag, zDrag, Time.time);
			this.GetComponent<Rigidbody>().angularDrag = Mathf.Lerp(this.GetComponent<Rigidbody>().angularDrag, zDrag, Time.time);
			this.GetComponent<Rigidbody>().mass = Mathf.Lerp(this.GetComponent<Rigidbody>().mass, orig_mass, Time.time);
			if (this.GetComponent<Rigidbody>().isKinematic)
			{
				this.GetComponent<Rigidbody>().isKinematic = false;
			}
			MyFloat(collider.transform);
			if (collider.gameObject.CompareTag("Landing_zone_water"))
			{
				onWaterRunway = true;
				if (!gotStrip)
				{
					// Read only once per runway visit, because gotStrip is cleared on exit.
					runwayInfo = (LandingStrip)collider.gameObject.GetComponent(typeof(LandingStrip));
					gotStrip = true;
				}
			}
		}
	}

	public virtual void OnCollisionStay()
	{
	}

	public virtual void OnCollisionExit()
	{
	}

	public virtual void OnTriggerExit(Collider collider)
	{
		if (collider.CompareTag("Water") || collider.gameObject.CompareTag("Landing_zone_water"))
		{
			floating = false;
			while (this.GetComponent<Rigidbody>().drag != 0)
			{
				this.GetComponent<Rigidbody>().drag = Mathf.Lerp(this.GetComponent<Rigidbody>().drag, 0, Time.time);
			}
			// Near-zero mass while out of water, blended back toward orig_mass by OnTriggerStay.
			this.GetComponent<Rigidbody>().mass = 0.01f;
			while (this.GetComponent<Rigidbody>().angularDrag != 0)
			{
				this.GetComponent<Rigidbody>().angularDrag = Mathf.Lerp(this.GetComponent<Rigidbody>().angularDrag, 0, Time.time);
			}
			if (collider.gameObject.CompareTag("Landing_zone_water"))
			{
				onWaterRunway = false;
				gotStrip = false;
			}
		}
	}

	public virtual void MyFloat(Transform water)
	{
		// Surface height is the water centre plus half its world height, minus sea_height_mod; for
		// example, y 0, scale y 2, parent scale 1 and mod 0 give 1.
		waterLevel = water.position.y + water.localScale.y * water.parent.localScale.y / 2 - sea_height_mod;
		if (!isSimple)
		{
			for (i = 0; i < action_points_pos.Length; i++)
			{
				actionPoints[i] = transform.position + transform.TransformDirection(action_points_pos[i]);
				// Equals 1 at the surface, 0 at floatHeight above it, and more than 1 when
				// submerged; for example, floatHeight 2 with the point 1 below the surface gives
				// 1.5.
				forceFactor[i] = 1 - (actionPoints[i].y - waterLevel) / floatHeight;
			}
			for (i = 0; i < action_points_pos.Length; i++)
			{
				if (forceFactor[i] > 0)
				{
					// Force opposing gravity, reduced by upward velocity times bounceDamp to damp
					// bobbing.
					uplift[i] = -Physics.gravity * (forceFactor[i] - (this.GetComponent<Rigidbody>().velocity.y * bounceDamp)) * simple_force;
					Debug.DrawRay(actionPoints[i], uplift[i], Color.red);
					// Slerp from zero eases the force in by Time.time*forceLerp, reaching full
					// force once that product is 1.
					this.GetComponent<Rigidbody>().AddForceAtPosition(Vector3.Slerp(new Vector3(0, 0, 0), uplift[i], Time.time * forceLerp), actionPoints[i]);
				}
			}
		}
		else
		{
			// Simple mode uses only the first point, so it needs at least one entry, and it
			// applies the force even when forceFactor is negative.
			actionPoints[0] = transform.position + transform.TransformDirection(action_points_pos[0]);
			forceFactor[0] = 1 - (actionPoints[0].y - waterLevel) / floatHeight;
			uplift[0] = -Physics.gravity * (forceFactor[0] - (this.GetComponent<Rigidbody>().velocity.y * bounceDamp)) * simple_force;
			this.GetComponent<Rigidbody>().AddForceAtPosition(uplift[0], actionPoints[0]);
		}
	}

	public virtual void Main()
	{
	}
}
