using System;
using System.Collections.Generic;
using UnityEngine;

// A cargo crate. In a plane's cargo bay it hangs from the bay's cargo_holder (parented, kinematic
// rigidbody) until CargoBay.ReleaseCargo lets it go; under a helicopter's magnet it hangs from the
// FixedJoint that CargoHook adds, and CargoHook removes the joint before it sends ReleaseCrate.
[Serializable]
public class CargoCratePlane : MonoBehaviour
{
	// the colliders of the hook that holds the crate, which the crate does not collide with while it hangs
	List<Collider> ignored_colliders = new List<Collider>();

	// CargoBay: the crate leaves the bay with this velocity, given in the bay's axes
	public virtual void ReleaseCrate(Vector3 release_velocity)
	{
		transform.parent = null;
		rigidbody.isKinematic = false;
		rigidbody.AddRelativeForce(release_velocity, ForceMode.VelocityChange);
	}

	// CargoHook: the magnet let go (the joint is gone already), the crate collides with the hook again
	public virtual void ReleaseCrate()
	{
		for (int i = 0; i < ignored_colliders.Count; i++)
		{
			Physics.IgnoreCollision(collider, ignored_colliders[i], false);
		}
		ignored_colliders.Clear();
	}

	public virtual void IgnoreCol(Collider col)
	{
		Physics.IgnoreCollision(collider, col);
		ignored_colliders.Add(col);
	}
}
