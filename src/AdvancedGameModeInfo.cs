/*
 * Serializable description of one game mode with its tracks; DeAssign drops its display prefab
 * reference and repeats that release on every track.
 */
using System;
using UnityEngine;

[Serializable]
public class AdvancedGameModeInfo
{
	public string title;

	public bool off;

	public string resource_name;

	public string multiplayer_resource_name;

	public GameObject display_prefab;

	public int real_id;

	public bool has_multiplayer;

	public bool is_multiplayerOnly;

	public int main_game_mode_id;

	public bool track_handles_helis;

	public int actual_unlock_level;

	public string unlock_level_save_name;

	public AdvancedTrack[] tracks;

	public virtual void DeAssign()
	{
		display_prefab = null;
		// tracks must be assigned here, since a null array throws.
		for (int i = 0; i < tracks.Length; i++)
		{
			tracks[i].DeAssign();
		}
	}
}
