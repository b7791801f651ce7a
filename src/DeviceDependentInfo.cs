/*
 * Serializable flag and id pairs for a scenario, game mode and vehicle.
 */
using System;

[Serializable]
public class DeviceDependentInfo
{
	public bool scenario;

	public int scenario_id;

	public bool game_mode;

	public int game_mode_id;

	public bool vehicle;

	public int vehicle_id;
}
