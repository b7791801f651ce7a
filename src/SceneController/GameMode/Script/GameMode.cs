/*
 * Serializable record describing one game mode: its name, description strings, integer type codes,
 * boolean mode flags and an int array of supported maps.
 */
using System;

[Serializable]
public class GameMode
{
	public string game_mode_name;

	public int game_type;

	public string[] descritpion;

	public int info_panel_type;

	public int score_bar;

	public bool requires_arrow;

	public bool combat_mode;

	public bool firefighter_mode;

	public bool race_mode;

	public bool coin_frenzy_mode;

	public int[] supported_maps;
}
