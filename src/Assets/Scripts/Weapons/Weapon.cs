/*
 * Serializable data holder for one weapon's name, damage, range, fire timing, burst settings,
 * ammunition and display objects; it has no methods, so every value is set and read by other
 * classes.
 */
using Boo.Lang;
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Weapon
{
    public string weapon_name;

    public bool is_active;

    public bool isBomb;

    public bool isWater;

    public float range;

    public float damage;

    public int type_;

    public bool burstMode;

    public float burst_ratio;

    public float burst_shots;

    public float fire_ratio;

    public bool range_affected;

    public int bullets;

    public int bullets_left;

    public int max_bullets;

    public int water_tank;

    public bool handleFireButtons;

    public GameObject weapon_disp;

    public bool isRigid_bullet;

    public float shoot_force;

    public GameObject bullet_disp;

    public GameObject water_disp;

    public GameObject active_bullet;

    public bool autoFire;
}
