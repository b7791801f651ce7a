/*
 * Plain serializable data holders for a combat track and its targets, with no behaviour beyond
 * field storage. TargetInfo describes one target's timing bonus, score, health, placement and mood
 * flags, and PlaneCombatTrack groups a track's text, music, start and landing airstrips, scene
 * objects, timing, leaderboard id, achievements and unlockable item.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class TargetInfo 
{
	public bool is_group;
	public int extra_time;
	public int score;
	public float life;
	public int max_life;
	public Vector3 pos;
	public Vector3 local_scale;
	public bool has_mood;
	public int mood;
	/// <summary>
	/// Sets only extra_time, score, pos and local_scale; is_group, life, max_life, has_mood and
	/// mood keep their defaults of false or 0.
	/// </summary>
	public TargetInfo ( int et, int sc, Vector3 ps, Vector3 ls)
	{
		this.local_scale = ls;
		this.extra_time = et;
		this.score = sc;
		this.pos = ps;
	}
	public TargetInfo()
	{}
}

[Serializable]
public class PlaneCombatTrack
{
	public string track_name;
	public SimpleInfo[] tips;
	public string desc_title;
	public string track_description;
	public bool track_handles_music;
	public string[] backgroundMusic;
	public int track_start_airstrip;
	public int track_start_runway_pos;
	public bool requires_landing;
	public int landing_aristrip;
	public int land_time_add;
	public GameObject root_obj;
	public GameObject[] turret_objs;
	public GameObject[] targets;
	public GameObject[] targets_real;
	public TargetInfo[] advanced_target_info;
	public float start_time;
	public int board_id;
	public Achievement[] achievements;
	public bool hasUnlockable_item;
	public string unlockable_item_pref;
}
