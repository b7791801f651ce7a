/*
 * Waits in proportion to the shot distance, then raycasts up to the weapon range and sends a Hit
 * message carrying a Damage to whatever collider it struck.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ShotInfo
{
    public Vector3 pos;

    public Vector3 dir;

    public float dist;

    public float wpRange;

    public RaycastHit hit;

    public int pl_id;

    public Damage tmp_dmg;

    public ShotInfo(Vector3 p, Vector3 dr, float d, float wpr, int pi)
    {
        this.pos = p;
        this.dir = dr;
        this.dist = d;
        this.wpRange = wpr;
        this.pl_id = pi;
    }

    public virtual IEnumerator Shot()
    {
        // The wait is 1 s per 100 units, e.g. dist 50 waits 0.5 s.
        yield return new WaitForSeconds(this.dist * 0.01f);
        // Mask ~1024 tests every layer except layer 10.
        Physics.Raycast(this.pos, this.dir, out this.hit, this.wpRange, ~1024);
        if (this.hit.collider)
        {
            this.tmp_dmg = new Damage(this.pl_id, this.wpRange, this.hit.normal, this.hit.point);
            this.hit.collider.gameObject.SendMessage("Hit", this.tmp_dmg, SendMessageOptions.DontRequireReceiver);
        }
    }
}
