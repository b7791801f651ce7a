/*
 * Serializable data holders for a combat track, its targets and its turret slots. They hold no
 * behaviour of their own, only the fields that other components fill in and read.
 */
using System;
using UnityEngine;

/// <summary>
/// [Serializable] lets Unity show and save these fields in the Inspector when the class is used as
/// a field of a component.
/// </summary>
[Serializable]
public class Target
{
    public GameObject obj;

    public int important;

    public int killed_important;

    public int addTime;
}



[Serializable]
public class TurretInfo
{
    public bool isActive;

    public int t_type;

    public Transform pos;

    public bool isStandard;

    public UsbTurretController turretController;

    public UsbTurretSetup setup;

    public GameObject obj;
}



[Serializable]
public class CombatTrack
{
    public string track_name;

    public SimpleInfo[] tips;

    public string desc_title;

    public string track_description;

    public int track_start_pos;

    public bool isSurvival;

    public GameObject root_obj;

    public int important;

    public GameObject arrow_target;

    public FanInfo[] fanSetup;

    public float start_time;

    public int board_id;

    public float time_left_bonusMod;

    public bool hasTurrets;

    public UsbTurretSetup default_turret;

    public TurretInfo[] turrets;
}
