/*
 * Carries one hit's shooter id, amount, surface normal and point to a Hit receiver; the
 * one-argument constructor sets only damage.
 */
using System;
using UnityEngine;

[Serializable]
public class Damage
{
    public int player_id;

    public float damage;

    public Vector3 hit_normal;

    public Vector3 hit_point;

    public Damage(int pl, float dmg, Vector3 hn, Vector3 hp)
    {
        this.player_id = pl;
        this.damage = dmg;
        this.hit_normal = hn;
        this.hit_point = hp;
    }

    public Damage(float dmg)
    {
        this.damage = dmg;
    }
}
