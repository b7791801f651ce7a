/*
 * Serializable holder of turret tuning values: life, score, start delay, fire rate, speeds, range,
 * ammo and reload settings.
 */
using System;

[System.Serializable]
public class UsbTurretSetup
{
    public float life;
    public int score;
    public int start_time;
    public int fire_rate;
    public UnityEngine.Vector2 turret_speed;
    public float attack_range;
    public float shootAngleDistance;
    public int gameArea;
    public bool isImportant;
    public int ammo_type;
    public bool canReload;
    public float reloadTime;
}
