using System;
using UnityEngine;

// One landing of a carrier ops track: the airstrip (index in AirstripManager.airstrips), the coins to fly
// through before it (in order, may be none), the time it adds, and whether it may be landed on yet
[Serializable]
public class CarrierAirstripInfo
{
	/// <summary>
	/// Must match the id that Landed receives for this airstrip.
	/// </summary>
	public int id;

	public GameObject[] coins;

	public float time_to_add;

	/// <summary>
	/// Cleared while coins remain and set by CarrierOpsController after the last one.
	/// </summary>
	public bool can_land;
}
