// Stand-in for Unity's physics, kept plain: a Rigidbody integrates its forces, torques, gravity
// and drag each fixed step; colliders are boxes or spheres (a mesh or capsule collider by its
// bounds); overlaps send OnTrigger* / OnCollision* (with relativeVelocity and contacts) and push
// bodies apart; wheels are suspension rays that rest on what they touch; Raycast, Linecast and
// OverlapSphere test those shapes with layer masks.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }
	public enum RigidbodyInterpolation { None = 0, Interpolate = 1, Extrapolate = 2 }
	public enum CollisionDetectionMode { Discrete = 0, Continuous = 1, ContinuousDynamic = 2 }
	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32,
		FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}
	public enum PhysicMaterialCombine { Average = 0, Multiply = 1, Minimum = 2, Maximum = 3 }

	public class PhysicMaterial : Object
	{
		public float dynamicFriction = 0.6f, staticFriction = 0.6f, bounciness;
		public PhysicMaterialCombine frictionCombine, bounceCombine;
		public PhysicMaterial() { }
		public PhysicMaterial(string name) { this.name = name; }
	}

	public struct LayerMask
	{
		int m_Mask;
		internal static readonly string[] names = new string[32];
		static LayerMask()
		{
			names[0] = "Default"; names[1] = "TransparentFX"; names[2] = "Ignore Raycast"; names[4] = "Water";
		}
		public int value { get { return m_Mask; } set { m_Mask = value; } }
		public static implicit operator int(LayerMask m) { return m.m_Mask; }
		public static implicit operator LayerMask(int v) { LayerMask m = new LayerMask(); m.m_Mask = v; return m; }
		public static int NameToLayer(string name) { return System.Array.IndexOf(names, name); }
		public static string LayerToName(int layer) { return layer >= 0 && layer < 32 ? names[layer] ?? "" : ""; }
		// For the host: names a user layer.
		public static void SetLayerName(int layer, string name) { names[layer] = name; }
	}

	public struct RaycastHit
	{
		internal Vector3 m_Point, m_Normal;
		internal float m_Distance;
		internal Collider m_Collider;
		public Vector3 point { get { return m_Point; } set { m_Point = value; } }
		public Vector3 normal { get { return m_Normal; } set { m_Normal = value; } }
		public float distance { get { return m_Distance; } set { m_Distance = value; } }
		public Collider collider { get { return m_Collider; } }
		public Rigidbody rigidbody { get { return m_Collider != null ? m_Collider.attachedRigidbody : null; } }
		public Transform transform { get { Rigidbody r = rigidbody; return r != null ? r.transform : m_Collider != null ? m_Collider.transform : null; } }
		/// <summary>
		/// These four give fixed values for every hit, unlike Unity, which fills them from the
		/// struck triangle when the hit collider is a mesh collider.
		/// </summary>
		public Vector3 barycentricCoordinate { get { return new Vector3(1, 0, 0); } }
		public Vector2 textureCoord { get { return Vector2.zero; } }
		public Vector2 lightmapCoord { get { return Vector2.zero; } }
		public int triangleIndex { get { return -1; } }
	}

	public struct ContactPoint
	{
		internal Vector3 m_Point, m_Normal;
		internal Collider m_This, m_Other;
		public Vector3 point { get { return m_Point; } }
		public Vector3 normal { get { return m_Normal; } }
		public Collider thisCollider { get { return m_This; } }
		public Collider otherCollider { get { return m_Other; } }
	}

	public class Collision
	{
		internal Vector3 m_RelativeVelocity;
		internal Collider m_Collider;
		internal ContactPoint[] m_Contacts;
		public Vector3 relativeVelocity { get { return m_RelativeVelocity; } }
		public Collider collider { get { return m_Collider; } }
		public Rigidbody rigidbody { get { return m_Collider.attachedRigidbody; } }
		public Transform transform { get { Rigidbody r = rigidbody; return r != null ? r.transform : m_Collider.transform; } }
		public GameObject gameObject { get { return m_Collider.gameObject; } }
		public ContactPoint[] contacts { get { return m_Contacts; } }
		public Vector3 impactForceSum { get { return m_RelativeVelocity; } }
	}

	public class Rigidbody : Component
	{
		public float mass = 1f;
		public float drag;
		public float angularDrag = 0.05f;
		public bool useGravity = true;
		public bool isKinematic;
		public bool detectCollisions = true;
		public bool freezeRotation;
		public float maxAngularVelocity = 7f;
		public float sleepVelocity = 0.14f, sleepAngularVelocity = 0.14f;
		public int solverIterationCount = 6;
		public RigidbodyInterpolation interpolation;
		public CollisionDetectionMode collisionDetectionMode;
		public RigidbodyConstraints constraints;
		public Quaternion inertiaTensorRotation = Quaternion.identity;
		[NonSerialized] internal Vector3 m_velocity, m_angularVelocity;
		[NonSerialized] internal Vector3 forceAccum, torqueAccum, dvAccum, dwAccum;
		internal Vector3 m_centerOfMass;
		internal bool customCenter;
		internal Vector3 m_inertia;
		internal bool customInertia;

		public Vector3 velocity { get { return m_velocity; } set { m_velocity = value; } }
		public Vector3 angularVelocity { get { return m_angularVelocity; } set { m_angularVelocity = value; } }
		public Vector3 centerOfMass
		{
			get { return customCenter ? m_centerOfMass : AutoCenter(); }
			set { m_centerOfMass = value; customCenter = true; }
		}
		public Vector3 worldCenterOfMass { get { return transform.TransformPoint(centerOfMass); } }
		public Vector3 inertiaTensor
		{
			get { return customInertia ? m_inertia : AutoInertia(); }
			set { m_inertia = value; customInertia = true; }
		}
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
		/// <summary>
		/// Mass comes from the density times the volume of the box around the body's colliders, so
		/// a sphere collider counts as its enclosing cube, unlike Unity, which uses the colliders'
		/// own volumes.
		/// </summary>
		public void SetDensity(float density) { Bounds b = LocalBounds(); mass = Math.Max(1e-3f, density * b.size.x * b.size.y * b.size.z); }

		Bounds LocalBounds()
		{
			bool any = false;
			Bounds b = new Bounds(Vector3.zero, Vector3.zero);
			foreach (Collider c in Physics.CollidersOf(this))
			{
				if (c is WheelCollider || c.isTrigger) continue;
				Bounds wb = c.bounds;
				foreach (Vector3 p in new Vector3[] { wb.min, wb.max, new Vector3(wb.min.x, wb.max.y, wb.min.z), new Vector3(wb.max.x, wb.min.y, wb.max.z) })
				{
					Vector3 l = transform.InverseTransformPoint(p);
					if (!any) { b = new Bounds(l, Vector3.zero); any = true; } else b.Encapsulate(l);
				}
			}
			if (!any) b = new Bounds(Vector3.zero, Vector3.one);
			return b;
		}
		Vector3 AutoCenter() { return LocalBounds().center; }
		Vector3 AutoInertia()
		{
			Vector3 s = LocalBounds().size;
			s = Vector3.Max(s, new Vector3(0.1f, 0.1f, 0.1f));
			return new Vector3(mass / 12f * (s.y * s.y + s.z * s.z), mass / 12f * (s.x * s.x + s.z * s.z), mass / 12f * (s.x * s.x + s.y * s.y));
		}

		public void AddForce(Vector3 f) { AddForce(f, ForceMode.Force); }
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z), ForceMode.Force); }
		public void AddForce(float x, float y, float z, ForceMode mode) { AddForce(new Vector3(x, y, z), mode); }
		public void AddForce(Vector3 f, ForceMode mode)
		{
			// a body held by a fixed joint moves with the body it is joined to, which takes its forces
			Rigidbody holder = Physics.FixedTo(this);
			if (holder != null) { holder.AddForceAtPosition(f, worldCenterOfMass, mode); return; }
			if (isKinematic || IsBad(f)) return;
			switch (mode)
			{
				case ForceMode.Force: forceAccum += f; break;
				case ForceMode.Acceleration: forceAccum += f * mass; break;
				case ForceMode.Impulse: dvAccum += f / mass; break;
				case ForceMode.VelocityChange: dvAccum += f; break;
			}
		}
		public void AddRelativeForce(Vector3 f) { AddForce(transform.TransformDirection(f), ForceMode.Force); }
		public void AddRelativeForce(Vector3 f, ForceMode mode) { AddForce(transform.TransformDirection(f), mode); }
		public void AddRelativeForce(float x, float y, float z) { AddRelativeForce(new Vector3(x, y, z)); }
		public void AddRelativeForce(float x, float y, float z, ForceMode mode) { AddRelativeForce(new Vector3(x, y, z), mode); }
		public void AddTorque(Vector3 t) { AddTorque(t, ForceMode.Force); }
		public void AddTorque(float x, float y, float z) { AddTorque(new Vector3(x, y, z)); }
		public void AddTorque(Vector3 t, ForceMode mode)
		{
			Rigidbody holder = Physics.FixedTo(this);
			if (holder != null) { holder.AddTorque(t, mode); return; }
			if (isKinematic || IsBad(t)) return;
			switch (mode)
			{
				case ForceMode.Force: torqueAccum += t; break;
				case ForceMode.Acceleration: dwAccum += t * Time.fixedDeltaTime; break;
				case ForceMode.Impulse: dwAccum += ApplyInverseInertia(t); break;
				case ForceMode.VelocityChange: dwAccum += t; break;
			}
		}
		public void AddRelativeTorque(Vector3 t) { AddTorque(transform.TransformDirection(t)); }
		public void AddRelativeTorque(Vector3 t, ForceMode mode) { AddTorque(transform.TransformDirection(t), mode); }
		public void AddRelativeTorque(float x, float y, float z) { AddRelativeTorque(new Vector3(x, y, z)); }
		public void AddForceAtPosition(Vector3 f, Vector3 p) { AddForceAtPosition(f, p, ForceMode.Force); }
		public void AddForceAtPosition(Vector3 f, Vector3 p, ForceMode mode)
		{
			Rigidbody holder = Physics.FixedTo(this);
			if (holder != null) { holder.AddForceAtPosition(f, p, mode); return; }
			AddForce(f, mode);
			AddTorque(Vector3.Cross(p - worldCenterOfMass, f), mode);
		}
		public void AddExplosionForce(float force, Vector3 pos, float radius) { AddExplosionForce(force, pos, radius, 0, ForceMode.Force); }
		public void AddExplosionForce(float force, Vector3 pos, float radius, float upwards) { AddExplosionForce(force, pos, radius, upwards, ForceMode.Force); }
		public void AddExplosionForce(float force, Vector3 pos, float radius, float upwards, ForceMode mode)
		{
			Vector3 d = worldCenterOfMass - (pos - Vector3.up * upwards);
			float dist = d.magnitude;
			if (radius > 0 && dist > radius) return;
			float k = radius > 0 ? 1 - dist / radius : 1;
			AddForce(d.normalized * force * k, mode);
		}
		public Vector3 GetPointVelocity(Vector3 p) { return m_velocity + Vector3.Cross(m_angularVelocity, p - worldCenterOfMass); }
		public Vector3 GetRelativePointVelocity(Vector3 p) { return GetPointVelocity(transform.TransformPoint(p)); }
		/// <summary>
		/// The transform moves at once, unlike Unity, which carries the body to the new position
		/// during the next physics step.
		/// </summary>
		public void MovePosition(Vector3 p) { transform.position = p; }
		public void MoveRotation(Quaternion q) { transform.rotation = q; }
		[NonSerialized] bool sleeping;
		/// <summary>
		/// Only WakeUp clears the flag, so a force or a contact leaves a sleeping body still while
		/// Integrate drops its forces, and a slow body never falls asleep by itself, unlike Unity,
		/// which does both.
		/// </summary>
		public void Sleep() { sleeping = true; m_velocity = Vector3.zero; m_angularVelocity = Vector3.zero; }
		public void WakeUp() { sleeping = false; }
		public bool IsSleeping() { return sleeping; }
		static bool IsBad(Vector3 v) { return float.IsNaN(v.x) || float.IsNaN(v.y) || float.IsNaN(v.z) || float.IsInfinity(v.x) || float.IsInfinity(v.y) || float.IsInfinity(v.z); }

		internal Vector3 ApplyInverseInertia(Vector3 worldTorque)
		{
			Quaternion r = transform.rotation * inertiaTensorRotation;
			Vector3 l = Quaternion.Inverse(r) * worldTorque;
			Vector3 I = inertiaTensor;
			l = new Vector3(I.x > 1e-6f ? l.x / I.x : 0, I.y > 1e-6f ? l.y / I.y : 0, I.z > 1e-6f ? l.z / I.z : 0);
			return r * l;
		}

		internal void Integrate(float dt)
		{
			if (isKinematic || sleeping)
			{
				forceAccum = torqueAccum = dvAccum = dwAccum = Vector3.zero;
				return;
			}
			Vector3 com = worldCenterOfMass;
			Vector3 a = forceAccum / Math.Max(mass, 1e-6f);
			if (useGravity) a += Physics.gravity;
			m_velocity += a * dt + dvAccum;
			m_velocity *= Math.Max(0f, 1f - drag * dt);
			if (!freezeRotation)
			{
				m_angularVelocity += ApplyInverseInertia(torqueAccum) * dt + dwAccum;
				m_angularVelocity *= Math.Max(0f, 1f - angularDrag * dt);
				if (m_angularVelocity.magnitude > maxAngularVelocity) m_angularVelocity = m_angularVelocity.normalized * maxAngularVelocity;
			}
			else m_angularVelocity = Vector3.zero;
			ApplyConstraints();
			forceAccum = torqueAccum = dvAccum = dwAccum = Vector3.zero;
			Vector3 newCom = com + m_velocity * dt;
			Quaternion rot = transform.rotation;
			float w = m_angularVelocity.magnitude;
			if (w > 1e-7f) rot = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, m_angularVelocity / w) * rot;
			transform.rotation = rot;
			transform.position = newCom - rot * Vector3.Scale(centerOfMass, transform.lossyScale);
		}

		void ApplyConstraints()
		{
			RigidbodyConstraints c = constraints;
			if ((c & RigidbodyConstraints.FreezePositionX) != 0) m_velocity.x = 0;
			if ((c & RigidbodyConstraints.FreezePositionY) != 0) m_velocity.y = 0;
			if ((c & RigidbodyConstraints.FreezePositionZ) != 0) m_velocity.z = 0;
			if ((c & RigidbodyConstraints.FreezeRotationX) != 0) m_angularVelocity.x = 0;
			if ((c & RigidbodyConstraints.FreezeRotationY) != 0) m_angularVelocity.y = 0;
			if ((c & RigidbodyConstraints.FreezeRotationZ) != 0) m_angularVelocity.z = 0;
		}
	}

	public class Collider : Component
	{
		bool m_enabled = true;
		public bool isTrigger;
		public PhysicMaterial material;
		public PhysicMaterial sharedMaterial { get { return material; } set { material = value; } }
		public bool enabled { get { return m_enabled; } set { m_enabled = value; } }
		internal override bool EnabledFlag { get { return m_enabled; } }
		internal override void AfterCopy(Component source) { m_enabled = ((Collider)source).m_enabled; }
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parentInternal)
				{
					Rigidbody r = t.gameObject.GetComponent<Rigidbody>();
					if (r != null) return r;
				}
				return null;
			}
		}
		// local box of the shape (center, half extents) before the transform
		internal virtual void LocalBox(out Vector3 center, out Vector3 half) { center = Vector3.zero; half = new Vector3(0.5f, 0.5f, 0.5f); }
		internal virtual bool IsSphere { get { return false; } }
		internal virtual float WorldRadius { get { return 0; } }
		public Bounds bounds
		{
			get
			{
				Vector3 c, h;
				LocalBox(out c, out h);
				if (IsSphere) return new Bounds(transform.TransformPoint(c), Vector3.one * WorldRadius * 2);
				Bounds b = new Bounds(transform.TransformPoint(c), Vector3.zero);
				for (int i = 0; i < 8; i++)
					b.Encapsulate(transform.TransformPoint(c + new Vector3((i & 1) != 0 ? h.x : -h.x, (i & 2) != 0 ? h.y : -h.y, (i & 4) != 0 ? h.z : -h.z)));
				return b;
			}
		}
		public Vector3 ClosestPointOnBounds(Vector3 p) { Bounds b = bounds; return Vector3.Max(b.min, Vector3.Min(b.max, p)); }
		public bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			float d; Vector3 n;
			if (!Physics.RayShape(this, ray, out d, out n) || d > distance) return false;
			hit.m_Point = ray.GetPoint(d); hit.m_Normal = n; hit.m_Distance = d; hit.m_Collider = this;
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public Vector3 extents { get { return size * 0.5f; } set { size = value * 2; } }
		internal override void LocalBox(out Vector3 c, out Vector3 h) { c = center; h = size * 0.5f; }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		internal override void LocalBox(out Vector3 c, out Vector3 h) { c = center; h = Vector3.one * radius; }
		internal override bool IsSphere { get { return true; } }
		internal override float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); } }
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float height = 2f;
		public int direction = 1;
		internal override void LocalBox(out Vector3 c, out Vector3 h)
		{
			c = center;
			h = Vector3.one * radius;
			// The capsule collides as the box around it, unlike Unity's rounded capsule: radius
			// 0.5, height 2 and direction 1 give half extents (0.5, 1, 0.5).
			h[direction] = Math.Max(radius, height / 2);
		}
	}

	public class MeshCollider : Collider
	{
		public Mesh sharedMesh;
		public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
		public bool convex;
		public bool smoothSphereCollisions;
		internal override void LocalBox(out Vector3 c, out Vector3 h)
		{
			Mesh m = sharedMesh;
			if (m == null && GetComponent<MeshFilter>() != null) m = GetComponent<MeshFilter>().sharedMesh;
			// The mesh collider collides as the box of its mesh bounds, or as a point at its
			// centre when no mesh is found, unlike Unity, which tests the mesh's triangles or its
			// convex hull.
			if (m == null) { c = Vector3.zero; h = Vector3.zero; return; }
			Bounds b = m.bounds;
			c = b.center; h = b.extents;
		}
	}

	public struct JointSpring { public float spring, damper, targetPosition; }
	public struct SoftJointLimit { public float limit, spring, damper, bounciness; }
	public struct WheelFrictionCurve { public float extremumSlip, extremumValue, asymptoteSlip, asymptoteValue, stiffness; }
	public struct WheelHit
	{
		public Vector3 point, normal, forwardDir, sidewaysDir;
		public float force, forwardSlip, sidewaysSlip;
		public Collider collider;
	}

	public class WheelCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float suspensionDistance = 0.1f;
		public JointSpring suspensionSpring = new JointSpring { spring = 5500, damper = 50, targetPosition = 0 };
		public WheelFrictionCurve forwardFriction = new WheelFrictionCurve { extremumSlip = 1, extremumValue = 20000, asymptoteSlip = 2, asymptoteValue = 10000, stiffness = 1 };
		public WheelFrictionCurve sidewaysFriction = new WheelFrictionCurve { extremumSlip = 1, extremumValue = 20000, asymptoteSlip = 2, asymptoteValue = 10000, stiffness = 1 };
		public float mass = 1f;
		public float motorTorque, brakeTorque, steerAngle;
		[NonSerialized] internal bool grounded;
		[NonSerialized] internal WheelHit lastHit;
		[NonSerialized] internal float lastCompression, m_rpm;
		public bool isGrounded { get { return grounded; } }
		public float rpm { get { return m_rpm; } }
		public bool GetGroundHit(out WheelHit hit) { hit = lastHit; return grounded; }
		internal override void LocalBox(out Vector3 c, out Vector3 h) { c = center; h = Vector3.one * radius; }
		internal override bool IsSphere { get { return true; } }
		internal override float WorldRadius { get { return radius; } }

		// suspension and tyre forces for one fixed step
		internal void Simulate(float dt)
		{
			Rigidbody rb = attachedRigidbody;
			grounded = false;
			if (rb == null || !IsLive) return;
			Vector3 up = transform.up;
			Vector3 origin = transform.TransformPoint(center);
			float length = suspensionDistance + radius;
			RaycastHit hit;
			if (!Physics.RaycastIgnoring(new Ray(origin, -up), out hit, length, -1, rb)) { lastCompression = 0; m_rpm = 0; return; }
			grounded = true;
			float compression = length - hit.distance;
			float compVel = (compression - lastCompression) / dt;
			lastCompression = compression;
			float fz = Math.Max(0f, suspensionSpring.spring * compression + suspensionSpring.damper * compVel);
			Vector3 n = hit.normal;
			Vector3 fwd = Quaternion.AngleAxis(steerAngle, up) * transform.forward;
			fwd = Vector3.ProjectOnPlane(fwd, n).normalized;
			Vector3 side = Vector3.Cross(n, fwd).normalized;
			Vector3 pv = rb.GetPointVelocity(hit.point);
			float vf = Vector3.Dot(pv, fwd), vs = Vector3.Dot(pv, side);
			int share = Math.Max(1, Physics.WheelCount(rb));
			float massShare = rb.mass / share;
			// sideways grip cancels slip, up to what the tyre can hold
			float maxSide = sidewaysFriction.extremumValue * Math.Max(0.01f, sidewaysFriction.stiffness);
			// Grip is capped by extremumValue times stiffness and by twice the load, and the
			// curves' slip values are never read, unlike Unity, whose wheel force follows the
			// curve from extremum to asymptote as slip grows.
			float fs = Mathf.Clamp(-vs * massShare / dt, -maxSide, maxSide);
			fs = Mathf.Clamp(fs, -fz * 2f * sidewaysFriction.stiffness, fz * 2f * sidewaysFriction.stiffness);
			float ff = motorTorque / Math.Max(radius, 1e-3f);
			if (brakeTorque > 0)
			{
				float stop = -vf * massShare / dt;
				float maxBrake = brakeTorque / Math.Max(radius, 1e-3f);
				ff += Mathf.Clamp(stop, -maxBrake, maxBrake);
			}
			ff -= vf * 0.02f * massShare; // rolling resistance
			Vector3 force = n * fz + fwd * ff + side * fs;
			rb.AddForceAtPosition(force, hit.point);
			m_rpm = vf / (2 * Mathf.PI * radius) * 60f;
			// forwardSlip is always 0 and sidewaysSlip holds the sideways speed of the contact
			// point, unlike Unity, which reports slip from its tyre model.
			lastHit = new WheelHit { point = hit.point, normal = n, forwardDir = fwd, sidewaysDir = side, force = fz, forwardSlip = 0, sidewaysSlip = vs, collider = hit.collider };
		}
	}

	public class Joint : Component
	{
		public Rigidbody connectedBody;
		public Vector3 anchor, axis = Vector3.right, connectedAnchor;
		public float breakForce = float.PositiveInfinity, breakTorque = float.PositiveInfinity;
	}
	public class FixedJoint : Joint { }
	public class HingeJoint : Joint
	{
		public bool useSpring, useMotor, useLimits;
		public JointSpring spring;
		public float angle, velocity;
	}
	public class SpringJoint : Joint { public float spring = 2, damper = 0.2f, minDistance, maxDistance; }
	public class CharacterJoint : Joint
	{
		public Vector3 swingAxis = Vector3.up;
		public SoftJointLimit lowTwistLimit, highTwistLimit, swing1Limit, swing2Limit;
	}
	public class ConstantForce : Component
	{
		public Vector3 force, relativeForce, torque, relativeTorque;
	}

	public static class Physics
	{
		public const int IgnoreRaycastLayer = 4;
		public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
		public const int AllLayers = -1;
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		/// <summary>
		/// bounceThreshold is never read, so slow contacts still bounce, unlike Unity, where two
		/// colliders meeting below this relative speed do not bounce.
		/// </summary>
		public static float bounceThreshold = 2, sleepVelocity = 0.15f, sleepAngularVelocity = 0.14f, maxAngularVelocity = 7, minPenetrationForPenalty = 0.01f;
		public static int solverIterationCount = 6;
		static readonly List<Collider> colliders = new List<Collider>();
		static readonly List<Rigidbody> bodies = new List<Rigidbody>();
		static readonly List<Joint> joints = new List<Joint>();
		static readonly List<ConstantForce> constantForces = new List<ConstantForce>();
		static readonly HashSet<long> ignored = new HashSet<long>();
		static readonly HashSet<int> ignoredLayers = new HashSet<int>();
		static Dictionary<long, Contact> contacts = new Dictionary<long, Contact>();

		class Contact { public Collider a, b; public bool trigger; }

		internal static void Reset()
		{
			colliders.Clear(); bodies.Clear(); joints.Clear(); constantForces.Clear();
			ignored.Clear(); ignoredLayers.Clear(); contacts.Clear(); jointRest.Clear();
			gravity = new Vector3(0, -9.81f, 0);
		}

		internal static void Register(Component c)
		{
			if (c is Collider) colliders.Add((Collider)c);
			else if (c is Rigidbody) bodies.Add((Rigidbody)c);
			else if (c is Joint) joints.Add((Joint)c);
			else if (c is ConstantForce) constantForces.Add((ConstantForce)c);
		}
		internal static void Unregister(Component c)
		{
			if (c is Collider) colliders.Remove((Collider)c);
			else if (c is Rigidbody) bodies.Remove((Rigidbody)c);
			else if (c is Joint) joints.Remove((Joint)c);
			else if (c is ConstantForce) constantForces.Remove((ConstantForce)c);
		}

		static long Key(Collider a, Collider b)
		{
			int x = a.GetInstanceID(), y = b.GetInstanceID();
			return x < y ? ((long)x << 32) | (uint)y : ((long)y << 32) | (uint)x;
		}
		public static void IgnoreCollision(Collider a, Collider b) { IgnoreCollision(a, b, true); }
		public static void IgnoreCollision(Collider a, Collider b, bool ignore)
		{
			if (a == null || b == null) return;
			if (ignore) ignored.Add(Key(a, b)); else ignored.Remove(Key(a, b));
		}
		public static void IgnoreLayerCollision(int l1, int l2) { IgnoreLayerCollision(l1, l2, true); }
		public static void IgnoreLayerCollision(int l1, int l2, bool ignore)
		{
			int k = Math.Min(l1, l2) * 32 + Math.Max(l1, l2);
			if (ignore) ignoredLayers.Add(k); else ignoredLayers.Remove(k);
		}
		public static bool GetIgnoreLayerCollision(int l1, int l2) { return ignoredLayers.Contains(Math.Min(l1, l2) * 32 + Math.Max(l1, l2)); }

		internal static IEnumerable<Collider> CollidersOf(Rigidbody rb)
		{
			foreach (Collider c in colliders.ToArray())
				if (c.IsLive && (object)c.attachedRigidbody == rb) yield return c;
		}
		internal static int WheelCount(Rigidbody rb)
		{
			int n = 0;
			foreach (Collider c in colliders) if (c is WheelCollider && ((WheelCollider)c).grounded && (object)c.attachedRigidbody == rb) n++;
			return n;
		}

		// ---- one fixed step ----
		internal static void Simulate(float dt)
		{
			foreach (ConstantForce f in constantForces.ToArray())
			{
				Rigidbody r = f.rigidbody;
				if (r == null || !f.IsLive) continue;
				r.AddForce(f.force); r.AddRelativeForce(f.relativeForce); r.AddTorque(f.torque); r.AddRelativeTorque(f.relativeTorque);
			}
			foreach (Collider c in colliders.ToArray()) if (c is WheelCollider) ((WheelCollider)c).Simulate(dt);
			// Any live joint with a connected body, not just a fixed one, keeps its body from
			// integrating, and FollowJoint then pins it rigidly, so hinge, spring and character
			// joints allow no swing, stretch or twist here and breakForce and breakTorque are
			// never tested, unlike Unity.
			foreach (Rigidbody r in bodies.ToArray()) if (r.IsLive && !IsJointed(r)) r.Integrate(dt);
			foreach (Joint j in joints.ToArray()) FollowJoint(j);
			DetectContacts();
		}

		// the body a fixed joint on r's object holds it to, if any
		internal static Rigidbody FixedTo(Rigidbody r)
		{
			foreach (Joint j in joints) if (j is FixedJoint && j.IsLive && (object)j.gameObject == r.gameObject && j.connectedBody != null && j.connectedBody != r) return j.connectedBody;
			return null;
		}

		static bool IsJointed(Rigidbody r)
		{
			foreach (Joint j in joints) if (j.IsLive && (object)j.gameObject == r.gameObject && j.connectedBody != null) return true;
			return false;
		}
		// a fixed joint holds its body where it was against the connected body
		static readonly Dictionary<Joint, KeyValuePair<Vector3, Quaternion>> jointRest = new Dictionary<Joint, KeyValuePair<Vector3, Quaternion>>();
		static void FollowJoint(Joint j)
		{
			if (!j.IsLive || j.connectedBody == null) { jointRest.Remove(j); return; }
			Transform other = j.connectedBody.transform, self = j.transform;
			KeyValuePair<Vector3, Quaternion> rest;
			if (!jointRest.TryGetValue(j, out rest))
			{
				rest = new KeyValuePair<Vector3, Quaternion>(other.InverseTransformPoint(self.position), Quaternion.Inverse(other.rotation) * self.rotation);
				jointRest[j] = rest;
			}
			self.position = other.TransformPoint(rest.Key);
			self.rotation = other.rotation * rest.Value;
			Rigidbody rb = j.GetComponent<Rigidbody>();
			if (rb != null) { rb.m_velocity = j.connectedBody.m_velocity; rb.m_angularVelocity = j.connectedBody.m_angularVelocity; }
		}

		static bool Active(Collider c) { return c.IsLive && !(c is WheelCollider); }

		static void DetectContacts()
		{
			Dictionary<long, Contact> now = new Dictionary<long, Contact>();
			// the live colliders and their bounds, once a step
			List<Collider> all = new List<Collider>();
			List<Bounds> allBounds = new List<Bounds>();
			foreach (Collider c in colliders.ToArray()) if (Active(c)) { all.Add(c); allBounds.Add(c.bounds); }
			List<Collider> moving = new List<Collider>();
			HashSet<Collider> movingSet = new HashSet<Collider>();
			foreach (Collider c in all) if (c.attachedRigidbody != null) { moving.Add(c); movingSet.Add(c); }
			foreach (Collider a in moving)
			{
				Rigidbody ra = a.attachedRigidbody;
				if (!ra.detectCollisions || !Active(a)) continue;
				Bounds ba = a.bounds;
				for (int j = 0; j < all.Count; j++)
				{
					Collider b = all[j];
					if ((object)a == b || !ba.Intersects(allBounds[j]) || !Active(b)) continue;
					Rigidbody rb = b.attachedRigidbody;
					if ((object)rb == ra) continue;
					if (rb != null && !rb.detectCollisions) continue;
					if (rb != null && movingSet.Contains(b) && a.GetInstanceID() > b.GetInstanceID()) continue; // each pair once
					long key = Key(a, b);
					if (ignored.Contains(key) || GetIgnoreLayerCollision(a.gameObject.layer, b.gameObject.layer)) continue;
					if (!ba.Intersects(b.bounds)) continue; // b may have moved since (a resolved contact)
					Vector3 normal, point; float depth;
					if (!Overlap(a, b, out normal, out point, out depth)) continue;
					bool trigger = a.isTrigger || b.isTrigger;
					if (!trigger && ra.isKinematic && (rb == null || rb.isKinematic)) continue;
					Contact ct = new Contact { a = a, b = b, trigger = trigger };
					now[key] = ct;
					bool entered = !contacts.ContainsKey(key);
					if (trigger)
					{
						SendTrigger(a, b, entered ? "OnTriggerEnter" : "OnTriggerStay");
						continue;
					}
					Vector3 rel = ra.m_velocity - (rb != null ? rb.m_velocity : Vector3.zero);
					Resolve(a, ra, b, rb, normal, depth);
					SendCollision(a, b, rel, point, normal, entered ? "OnCollisionEnter" : "OnCollisionStay");
				}
			}
			foreach (KeyValuePair<long, Contact> p in contacts)
			{
				if (now.ContainsKey(p.Key)) continue;
				Contact ct = p.Value;
				if (!ct.a || !ct.b) continue;
				if (ct.trigger) SendTrigger(ct.a, ct.b, "OnTriggerExit");
				else SendCollision(ct.a, ct.b, Vector3.zero, ct.a.transform.position, Vector3.up, "OnCollisionExit");
			}
			contacts = now;
		}

		static void SendTrigger(Collider a, Collider b, string msg)
		{
			SendBoth(a, msg, b);
			SendBoth(b, msg, a);
		}
		static void SendBoth(Collider self, string msg, object arg)
		{
			GameObject g = self.gameObject;
			Messages.SendEngine(g, msg, arg, true);
			Rigidbody r = self.attachedRigidbody;
			if (r != null && (object)r.gameObject != g) Messages.SendEngine(r.gameObject, msg, arg, true);
		}
		static void SendCollision(Collider a, Collider b, Vector3 rel, Vector3 point, Vector3 normal, string msg)
		{
			Collision ca = new Collision { m_Collider = b, m_RelativeVelocity = rel, m_Contacts = new ContactPoint[] { new ContactPoint { m_Point = point, m_Normal = normal, m_This = a, m_Other = b } } };
			Collision cb = new Collision { m_Collider = a, m_RelativeVelocity = -rel, m_Contacts = new ContactPoint[] { new ContactPoint { m_Point = point, m_Normal = -normal, m_This = b, m_Other = a } } };
			SendBoth(a, msg, ca);
			if (a && b) SendBoth(b, msg, cb);
		}

		// pushes the bodies apart along the normal (which points from b to a) and stops the approach
		static void Resolve(Collider a, Rigidbody ra, Collider b, Rigidbody rb, Vector3 n, float depth)
		{
			bool da = !ra.isKinematic, db = rb != null && !rb.isKinematic;
			float ia = da ? 1f / Math.Max(ra.mass, 1e-6f) : 0, ib = db ? 1f / Math.Max(rb.mass, 1e-6f) : 0;
			if (ia + ib == 0) return;
			float ka = ia / (ia + ib), kb = ib / (ia + ib);
			if (da) ra.transform.position += n * depth * ka;
			if (db) rb.transform.position -= n * depth * kb;
			Vector3 rel = ra.m_velocity - (rb != null ? rb.m_velocity : Vector3.zero);
			float vn = Vector3.Dot(rel, n);
			if (vn >= 0) return;
			// Bounciness takes the larger and friction the mean of the two materials whatever
			// frictionCombine and bounceCombine say, and staticFriction is not read, unlike Unity,
			// which combines by those settings and holds resting bodies with static friction.
			float bounce = Math.Max(a.material != null ? a.material.bounciness : 0, b.material != null ? b.material.bounciness : 0);
			float friction = 0.5f * ((a.material != null ? a.material.dynamicFriction : 0.6f) + (b.material != null ? b.material.dynamicFriction : 0.6f));
			float jn = -(1 + bounce) * vn;
			Vector3 vt = rel - n * vn;
			float vtm = vt.magnitude;
			Vector3 dt = vtm > 1e-6f ? -vt / vtm * Math.Min(vtm, friction * jn) : Vector3.zero;
			Vector3 dv = n * jn + dt;
			if (da) { ra.m_velocity += dv * ka; ra.m_angularVelocity *= 0.9f; }
			if (db) { rb.m_velocity -= dv * kb; rb.m_angularVelocity *= 0.9f; }
		}

		// ---- shapes ----
		struct Obb { public Vector3 c; public Vector3 h; public Vector3 x, y, z; }
		static Obb ToObb(Collider col)
		{
			Vector3 c, h;
			col.LocalBox(out c, out h);
			Transform t = col.transform;
			Vector3 s = t.lossyScale;
			Quaternion r = t.rotation;
			return new Obb
			{
				c = t.TransformPoint(c),
				h = new Vector3(Math.Abs(h.x * s.x), Math.Abs(h.y * s.y), Math.Abs(h.z * s.z)),
				x = r * Vector3.right, y = r * Vector3.up, z = r * Vector3.forward
			};
		}
		static Vector3 Axis(Obb o, int i) { return i == 0 ? o.x : i == 1 ? o.y : o.z; }
		static Vector3 ClosestOnObb(Obb o, Vector3 p)
		{
			Vector3 d = p - o.c, r = o.c;
			for (int i = 0; i < 3; i++)
			{
				Vector3 ax = Axis(o, i);
				r += ax * Mathf.Clamp(Vector3.Dot(d, ax), -o.h[i], o.h[i]);
			}
			return r;
		}
		static bool ObbContains(Obb o, Vector3 p)
		{
			Vector3 d = p - o.c;
			for (int i = 0; i < 3; i++) if (Math.Abs(Vector3.Dot(d, Axis(o, i))) > o.h[i] + 1e-5f) return false;
			return true;
		}

		// normal points from b towards a
		static bool Overlap(Collider a, Collider b, out Vector3 normal, out Vector3 point, out float depth)
		{
			normal = Vector3.up; point = Vector3.zero; depth = 0;
			if (a.IsSphere && b.IsSphere)
			{
				Vector3 ca = a.bounds.center, cb = b.bounds.center;
				float ra = a.WorldRadius, rb = b.WorldRadius, d = (ca - cb).magnitude;
				if (d > ra + rb) return false;
				normal = d > 1e-6f ? (ca - cb) / d : Vector3.up;
				depth = ra + rb - d;
				point = cb + normal * rb;
				return true;
			}
			if (a.IsSphere || b.IsSphere)
			{
				bool aSphere = a.IsSphere;
				Collider s = aSphere ? a : b, box = aSphere ? b : a;
				Vector3 c = s.bounds.center;
				float r = s.WorldRadius;
				Obb o = ToObb(box);
				Vector3 q = ClosestOnObb(o, c);
				Vector3 d = c - q;
				float dist = d.magnitude;
				if (dist > r) return false;
				Vector3 n;
				if (dist > 1e-6f) { n = d / dist; depth = r - dist; }
				else
				{
					// centre inside the box: leave through the nearest face
					Vector3 l = c - o.c; float best = float.MaxValue; n = Vector3.up;
					for (int i = 0; i < 3; i++)
					{
						float p = Vector3.Dot(l, Axis(o, i)), pen = o.h[i] - Math.Abs(p);
						if (pen < best) { best = pen; n = Axis(o, i) * (p >= 0 ? 1 : -1); }
					}
					depth = best + r;
				}
				point = q;
				normal = aSphere ? n : -n;
				return true;
			}
			Obb A = ToObb(a), B = ToObb(b);
			Vector3 t = A.c - B.c;
			float minPen = float.MaxValue;
			Vector3 best2 = Vector3.up;
			List<Vector3> axes = new List<Vector3>(15);
			for (int i = 0; i < 3; i++) { axes.Add(Axis(A, i)); axes.Add(Axis(B, i)); }
			for (int i = 0; i < 3; i++) for (int j = 0; j < 3; j++)
				{
					Vector3 c = Vector3.Cross(Axis(A, i), Axis(B, j));
					if (c.sqrMagnitude > 1e-6f) axes.Add(c.normalized);
				}
			foreach (Vector3 L in axes)
			{
				float ra = A.h.x * Math.Abs(Vector3.Dot(A.x, L)) + A.h.y * Math.Abs(Vector3.Dot(A.y, L)) + A.h.z * Math.Abs(Vector3.Dot(A.z, L));
				float rb = B.h.x * Math.Abs(Vector3.Dot(B.x, L)) + B.h.y * Math.Abs(Vector3.Dot(B.y, L)) + B.h.z * Math.Abs(Vector3.Dot(B.z, L));
				float dist = Vector3.Dot(t, L);
				float pen = ra + rb - Math.Abs(dist);
				if (pen < 0) return false;
				if (pen < minPen) { minPen = pen; best2 = dist >= 0 ? L : -L; }
			}
			normal = best2;
			depth = minPen;
			// A box pair reports a single contact point, the point of b nearest a's centre, where
			// Unity can report several.
			point = ClosestOnObb(B, A.c);
			return true;
		}

		internal static bool RayShape(Collider c, Ray ray, out float dist, out Vector3 normal)
		{
			dist = 0; normal = Vector3.up;
			if (c.IsSphere)
			{
				Vector3 cc = c.bounds.center; float r = c.WorldRadius;
				Vector3 oc = ray.origin - cc;
				float bq = Vector3.Dot(oc, ray.direction), cq = oc.sqrMagnitude - r * r;
				// a ray that starts inside a collider does not hit it
				if (cq <= 0 || bq > 0) return false;
				float disc = bq * bq - cq;
				if (disc < 0) return false;
				dist = Math.Max(0, -bq - (float)Math.Sqrt(disc));
				normal = (ray.GetPoint(dist) - cc).normalized;
				return true;
			}
			Obb o = ToObb(c);
			float tmin = 0, tmax = float.MaxValue; int axis = -1; float sign = 1;
			Vector3 d = ray.origin - o.c;
			for (int i = 0; i < 3; i++)
			{
				Vector3 ax = Axis(o, i);
				float e = Vector3.Dot(ax, d), f = Vector3.Dot(ax, ray.direction);
				if (Math.Abs(f) < 1e-9f) { if (Math.Abs(e) > o.h[i]) return false; continue; }
				float t1 = (-o.h[i] - e) / f, t2 = (o.h[i] - e) / f;
				float s = -1;
				if (t1 > t2) { float tt = t1; t1 = t2; t2 = tt; s = 1; }
				if (t1 > tmin) { tmin = t1; axis = i; sign = s; }
				if (t2 < tmax) tmax = t2;
				if (tmin > tmax) return false;
			}
			if (axis < 0) return false;
			dist = tmin;
			normal = Axis(o, axis) * sign;
			return true;
		}

		static bool InMask(Collider c, int mask) { return (mask & (1 << c.gameObject.layer)) != 0; }

		internal static bool RaycastIgnoring(Ray ray, out RaycastHit hit, float distance, int mask, Rigidbody ignore)
		{
			hit = new RaycastHit();
			bool found = false;
			float best = distance;
			foreach (Collider c in colliders.ToArray())
			{
				if (!Active(c) || !InMask(c, mask)) continue;
				if (ignore != null && (c.isTrigger || (object)c.attachedRigidbody == ignore)) continue;
				float d; Vector3 n;
				if (!RayShape(c, ray, out d, out n) || d > best) continue;
				best = d; found = true;
				hit.m_Point = ray.GetPoint(d); hit.m_Normal = n; hit.m_Distance = d; hit.m_Collider = c;
			}
			return found;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction) { RaycastHit h; return Raycast(origin, direction, out h, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance) { RaycastHit h; return Raycast(origin, direction, out h, distance, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance, int mask) { RaycastHit h; return Raycast(origin, direction, out h, distance, mask); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit) { return Raycast(origin, direction, out hit, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance) { return Raycast(origin, direction, out hit, distance, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int mask)
		{
			return RaycastIgnoring(new Ray(origin, direction), out hit, distance, mask, null);
		}
		public static bool Raycast(Ray ray) { RaycastHit h; return Raycast(ray.origin, ray.direction, out h, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, float distance) { RaycastHit h; return Raycast(ray.origin, ray.direction, out h, distance, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, float distance, int mask) { RaycastHit h; return Raycast(ray.origin, ray.direction, out h, distance, mask); }
		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray.origin, ray.direction, out hit, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance) { return Raycast(ray.origin, ray.direction, out hit, distance, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int mask) { return Raycast(ray.origin, ray.direction, out hit, distance, mask); }
		public static RaycastHit[] RaycastAll(Ray ray) { return RaycastAll(ray.origin, ray.direction, Mathf.Infinity, DefaultRaycastLayers); }
		public static RaycastHit[] RaycastAll(Ray ray, float distance) { return RaycastAll(ray.origin, ray.direction, distance, DefaultRaycastLayers); }
		public static RaycastHit[] RaycastAll(Ray ray, float distance, int mask) { return RaycastAll(ray.origin, ray.direction, distance, mask); }
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance, int mask)
		{
			Ray ray = new Ray(origin, direction);
			List<RaycastHit> l = new List<RaycastHit>();
			foreach (Collider c in colliders.ToArray())
			{
				if (!Active(c) || !InMask(c, mask)) continue;
				float d; Vector3 n;
				if (!RayShape(c, ray, out d, out n) || d > distance) continue;
				l.Add(new RaycastHit { m_Point = ray.GetPoint(d), m_Normal = n, m_Distance = d, m_Collider = c });
			}
			return l.ToArray();
		}
		public static bool Linecast(Vector3 start, Vector3 end) { RaycastHit h; return Linecast(start, end, out h, DefaultRaycastLayers); }
		public static bool Linecast(Vector3 start, Vector3 end, int mask) { RaycastHit h; return Linecast(start, end, out h, mask); }
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hit) { return Linecast(start, end, out hit, DefaultRaycastLayers); }
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hit, int mask)
		{
			Vector3 d = end - start;
			return Raycast(start, d, out hit, d.magnitude, mask);
		}
		public static Collider[] OverlapSphere(Vector3 position, float radius) { return OverlapSphere(position, radius, AllLayers); }
		public static Collider[] OverlapSphere(Vector3 position, float radius, int mask)
		{
			List<Collider> l = new List<Collider>();
			foreach (Collider c in colliders.ToArray())
			{
				if (!Active(c) || !InMask(c, mask)) continue;
				if (c.IsSphere) { if ((c.bounds.center - position).magnitude <= radius + c.WorldRadius) l.Add(c); continue; }
				if ((ClosestOnObb(ToObb(c), position) - position).magnitude <= radius) l.Add(c);
			}
			return l.ToArray();
		}
		public static bool CheckSphere(Vector3 position, float radius) { return OverlapSphere(position, radius).Length > 0; }
		public static bool CheckSphere(Vector3 position, float radius, int mask) { return OverlapSphere(position, radius, mask).Length > 0; }
		public static bool SphereCast(Ray ray, float radius, out RaycastHit hit, float distance) { return SphereCast(ray.origin, radius, ray.direction, out hit, distance, DefaultRaycastLayers); }
		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hit, float distance, int mask)
		{
			// a ray, widened: the nearest shape within radius of the ray
			hit = new RaycastHit();
			Ray ray = new Ray(origin, direction);
			bool found = false; float best = distance;
			foreach (Collider c in colliders.ToArray())
			{
				if (!Active(c) || !InMask(c, mask)) continue;
				Vector3 cc = c.bounds.center;
				float along = Vector3.Dot(cc - origin, ray.direction);
				if (along < 0 || along > best) continue;
				Vector3 q = ClosestOnObb(ToObb(c), ray.GetPoint(along));
				if ((q - ray.GetPoint(along)).magnitude > radius && !c.IsSphere) continue;
				if (c.IsSphere && (cc - ray.GetPoint(along)).magnitude > radius + c.WorldRadius) continue;
				best = along; found = true;
				// Only each collider's centre is tested, so a shape whose centre lies behind the
				// origin or past the distance is missed, the distance is the centre's along the
				// ray and the normal always faces back along the ray, unlike Unity, which reports
				// where the swept sphere first touches and the surface normal there.
				hit.m_Point = q; hit.m_Distance = along; hit.m_Collider = c; hit.m_Normal = -ray.direction;
			}
			return found;
		}
	}
}
