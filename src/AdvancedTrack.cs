/*
 * Serializable per-track settings and vehicle id lists; DeAssign drops the display prefab
 * reference and GetTitle picks the shown name.
 */
using System;
using UnityEngine;

[Serializable]
public class AdvancedTrack
{
	public string title;

	public string droneTitle;

	public string description;

	public bool locked;

	public int unlock_level;

	public int board_id;

	public string gameCenter_id;

	public GameObject display_prefab;

	public int id;

	public bool isTime;

	public int[] vehicles;

	public int[] additionalTianVehicles;

	public int[] multiplayer_vehicles;

	public virtual void DeAssign()
	{
		display_prefab = null;
	}

	/// <summary>
	/// Drone mode falls back to title when droneTitle is null or empty.
	/// </summary>
	public virtual string GetTitle(bool isDrone)
	{
		return (isDrone && !string.IsNullOrEmpty(droneTitle)) ? droneTitle : title;
	}
}
