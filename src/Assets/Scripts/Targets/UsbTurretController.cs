/*
 * Missile turret that turns toward the object tagged "PlayerS" and launches preloaded missiles
 * when it is in range, in clear sight and aimed. OnEnable starts MainSetup, which waits for
 * sceneController.start2 and then start_time seconds before setting started, the flag that gates
 * Update. ExternalSetup copies a UsbTurretSetup and fills the missile holders; used_missiles walks
 * missiles_comp as Fire launches them. Once the holders are exhausted, the turret either reloads
 * after reloadTime (canReload) or switches off. Hit lowers life and Kill, run once, reports the
 * score and turns the turret into a tumbling physics body.
 */
using Boo.Lang;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class UsbTurretController : MonoBehaviour
{
    public int gameArea;

    /// <summary>
    /// Lowered by Hit; at 0 or below the turret is killed.
    /// </summary>
    public float life = 50;

    public bool isImportant;

    public int score;

    public int start_time = 5;

    /// <summary>
    /// Index into missiles_prefabs used whenever empty holders are refilled.
    /// </summary>
    public int ammo_type;

    public GameObject[] missiles_prefabs;

    public bool canReload;

    public float reloadTime;

    public CombatModeController targetController;

    public SceneController_game sceneController;

    public Transform raycaster;

    public Transform turret_x;

    public Transform turret_y;

    public float fire_rate;

    public float attackRange = 30f;

    public float shootAngleDistance = 3f;

    public Transform target;

    public float speed_x;

    public float speed_y;

    public Transform missiles_parent;

    /// <summary>
    /// Launched in array order; used_missiles counts how many have been used.
    /// </summary>
    public MissileHolder[] missiles_comp;

    public GameObject[] missiles;

    /// <summary>
    /// Used by the line-of-sight linecast; the target must be the first thing it hits.
    /// </summary>
    public LayerMask layerMask;

    private float nextReload;

    private bool started;

    private int i;

    private bool relCheck;

    private Vector3 targetPoint;

    private Vector3 forward;

    private Vector3 targetDir;

    private Quaternion targetRotation;

    private RaycastHit hit;

    /// <summary>
    /// 2 means the turret_y aim is within shootAngleDistance and is the only value that fires; 1
    /// marks the turret_x aim and has no further effect.
    /// </summary>
    public int lock_check;

    private bool missilesFinished;

    /// <summary>
    /// Stays true for fire_rate seconds after each Fire, so overlapping Fire coroutines exit at
    /// once.
    /// </summary>
    private bool fire_check;

    public int used_missiles;

    public bool dead;

    public virtual void Start()
    {
        if (!this.sceneController)
            this.sceneController = (SceneController_game)GameObject.Find("SceneController").GetComponent(typeof(SceneController_game));
        if (!this.targetController)
            this.targetController = (CombatModeController)FindObjectOfType(typeof(CombatModeController));
        this.GetTarget();
    }

    /// <summary>
    /// Copies the setup values, with turret_speed.x and .y becoming the Slerp speed factors, then
    /// loads missiles into every empty holder.
    /// </summary>
    public virtual void ExternalSetup(UsbTurretSetup turretInfo)
    {
        this.life = turretInfo.life;
        this.score = turretInfo.score;
        this.start_time = turretInfo.start_time;
        this.canReload = turretInfo.canReload;
        this.reloadTime = turretInfo.reloadTime;
        this.fire_rate = turretInfo.fire_rate;
        this.speed_x = turretInfo.turret_speed.x;
        this.speed_y = turretInfo.turret_speed.y;
        this.attackRange = turretInfo.attack_range;
        this.shootAngleDistance = turretInfo.shootAngleDistance;
        this.gameArea = turretInfo.gameArea;
        this.isImportant = turretInfo.isImportant;
        this.ammo_type = turretInfo.ammo_type;
        this.MissilesSetup();
    }

    public virtual void OnEnable()
    {
        this.StartCoroutine_Auto(this.MainSetup());
    }

    public virtual IEnumerator MainSetup()
    {
        if (!this.sceneController)
            this.sceneController = (SceneController_game)GameObject.Find("SceneController").GetComponent(typeof(SceneController_game));
        if (!this.targetController)
            this.targetController = (CombatModeController)FindObjectOfType(typeof(CombatModeController));
        this.GetTarget();
        // Polls once per frame until the scene sets start2; the start_time wait counts only from
        // then.
        while (!this.sceneController.start2)
        {
            yield return null;
        }
        yield return new WaitForSeconds(this.start_time);
        this.started = true;
    }

    public virtual void MissilesSetup()
    {
        this.ReloadMissiles();
    }

    /// <summary>
    /// Resets the used count and creates a missile only where a holder's loaded flag is false, so
    /// missiles still in place are kept.
    /// </summary>
    public virtual void ReloadMissiles()
    {
        this.used_missiles = 0;
        Debug.Log("UsbTurretController.js        ----- RELOADING MISSILES ------ ");
        this.i = 0;
        while (this.i < Extensions.get_length(this.missiles_comp))
        {
            if (!this.missiles_comp[this.i].loaded)
            {
                this.missiles_comp[this.i].obj = (GameObject)Instantiate(this.missiles_prefabs[this.ammo_type], this.missiles_comp[this.i].holder.position, this.missiles_comp[this.i].holder.rotation);
                this.missiles_comp[this.i].obj.transform.parent = this.missiles_parent;
                this.missiles_comp[this.i].loaded = true;
            }
            this.i++;
        }
    }

    public virtual IEnumerator ReloadProcedure()
    {
        // relCheck stops Update from starting another reload, and missilesFinished stays true for
        // the 3 s wait, so Update returns early until the reload ends.
        this.relCheck = true;
        Debug.Log("UsbTurretController.js        ----- RELOAD PROCEDURE START ------ ");
        this.ReloadMissiles();
        yield return new WaitForSeconds(3);
        this.relCheck = false;
        this.missilesFinished = false;
    }

    public virtual void GetTarget()
    {
        // Looks the target up only when none is set yet.
        if (this.target == null && GameObject.FindWithTag("PlayerS"))
            this.target = GameObject.FindWithTag("PlayerS").transform;
    }

    public virtual IEnumerator TurretOff()
    {
        Debug.Log("Turret OFF");
        yield return new WaitForSeconds(2);
        this.started = false;
    }

    public virtual void Update()
    {
        if (!this.started || this.dead)
            return;
        // Without reloading, using every missile starts TurretOff, which clears started after 2 s.
        if (!this.canReload && this.used_missiles >= Extensions.get_length(this.missiles_comp))
            this.StartCoroutine_Auto(this.TurretOff());
        if (this.target == null)
            return;
        if (!this.CanSeeTarget())
            return;
        if (this.dead)
            return;
        // After the last missile the turret idles until nextReload; the frame that starts the
        // reload still goes on to aim.
        if (this.missilesFinished)
        {
            if (!(Time.time <= this.nextReload) && !this.relCheck)
                this.StartCoroutine_Auto(this.ReloadProcedure());
            else 
                return;
        }
        this.lock_check = 0;
        this.targetDir = this.target.position - this.turret_y.transform.position;
        // Zeroing y makes turret_x turn only about the vertical axis, e.g. an offset (3,5,4)
        // becomes (3,0,4).
        this.targetDir.y = 0;
        this.targetRotation = Quaternion.LookRotation(this.targetDir, Vector3.up);
        this.targetDir.y = 0;
        this.turret_x.transform.rotation = Quaternion.Slerp(this.turret_x.transform.rotation, this.targetRotation, Time.deltaTime * this.speed_x);
        this.forward = this.turret_x.transform.TransformDirection(Vector3.forward);
        this.targetPoint = this.target.position;
        // This angle uses the unflattened direction, so a target far above or below may never give
        // lock 1.
        this.targetDir = this.targetPoint - this.turret_x.transform.position;
        if (Vector3.Angle(this.forward, this.targetDir) < this.shootAngleDistance)
            this.lock_check = 1;
        this.targetPoint = this.target.position;
        this.targetDir = this.targetPoint - this.turret_y.transform.position;
        // turret_y aims along the full 3D direction, so it both turns and tilts.
        this.targetRotation = Quaternion.LookRotation(this.targetDir, Vector3.up);
        this.turret_y.transform.rotation = Quaternion.Slerp(this.turret_y.transform.rotation, this.targetRotation, Time.deltaTime * this.speed_y);
        this.forward = this.turret_y.transform.TransformDirection(Vector3.forward);
        // With shootAngleDistance 3, firing begins once turret_y points within 3° of the target.
        if (Vector3.Angle(this.forward, this.targetDir) < this.shootAngleDistance)
            this.lock_check = 2;
        if (this.lock_check == 2)
            this.StartCoroutine_Auto(this.Fire());
    }

    public virtual bool CanSeeTarget()
    {
        // The cheaper distance test runs first, so no linecast is made beyond attackRange.
        if (Vector3.Distance(this.raycaster.transform.position, this.target.position) > this.attackRange)
            return false;
        // True only when the first collider the line meets belongs to the target's own transform.
        if (Physics.Linecast(this.raycaster.transform.position, this.target.position, out hit, this.layerMask))
            if (this.hit.transform == this.target)
                return true;
        return false;
    }

    public virtual IEnumerator Fire()
    {
        if (this.fire_check || this.dead)
            yield break;
        this.fire_check = true;
        // The count goes up before the test, so with 4 holders calls 1 to 4 launch indexes 0 to 3
        // and call 5 reaches the finished branch.
        this.used_missiles = this.used_missiles + 1;
        if (this.used_missiles < Extensions.get_length(this.missiles_comp) + 1)
        {
            if (this.missiles_comp[this.used_missiles - 1] != null)
            {
                this.missiles_comp[this.used_missiles - 1].obj.SendMessage("Fire", this.target, SendMessageOptions.DontRequireReceiver);
                // Marking the holder unloaded lets the next ReloadMissiles create a new missile
                // there.
                this.missiles_comp[this.used_missiles - 1].loaded = false;
            }
        }
        else
        {
            Debug.Log("UsbTurretController.js        ----- MISSILES FINISHED ------ ");
            if (this.canReload)
            {
                Debug.Log("UsbTurretController.js        ----- CAN RELOAD ------ ");
                // Update starts ReloadProcedure once Time.time passes this value.
                this.nextReload = Time.time + this.reloadTime;
                this.missilesFinished = true;
            }
        }
        yield return new WaitForSeconds(this.fire_rate);
        this.fire_check = false;
    }

    /// <summary>
    /// Reached through the "Hit" message, for example from ShotInfo; with life 50, two hits of 30
    /// leave -10 and call Kill.
    /// </summary>
    public virtual void Hit(Damage dmg_info)
    {
        if (!this.dead)
        {
            this.life -= dmg_info.damage;
            if (this.life <= 0)
                this.Kill(dmg_info);
        }
    }

    public virtual void Kill(Damage dmg_info)
    {
        // The guard keeps the score from being added twice.
        if (this.dead)
            return;
        this.dead = true;
        this.targetController.AddScore(this.isImportant, this.score);
        // Adds a light Rigidbody, pushes it at the hit point opposite the hit normal, and adds a
        // fixed spin.
        this.gameObject.AddComponent(typeof(Rigidbody));
        this.gameObject.rigidbody.mass = 0.2f;
        this.gameObject.rigidbody.AddForceAtPosition(-dmg_info.hit_normal * 60, dmg_info.hit_point);
        this.gameObject.rigidbody.AddTorque(80, 30, 40);
    }

    public virtual void Main()
    {
    }
}
