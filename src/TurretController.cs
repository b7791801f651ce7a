/*
 * Drives a two-axis turret that leads and shoots at a target and turns into loose debris when its
 * life runs out. Aiming waits until MainSetup has let start_time seconds pass after enabling. It
 * also needs a target that is within attackRange and is the first thing a line cast from raycaster
 * hits. Each frame the aim point comes from InterceptPoint.FirstOrderIntercept plus a random
 * offset, and turret_x and then turret_z are slerped toward it under optional angle clamps. Fire
 * starts once turret_z points close enough to the aim point, and Kill, reached once through Hit,
 * credits the score and adds a Rigidbody.
 */
using System;
using Boo.Lang.Runtime;

[System.Serializable]
public class TurretController : UnityEngine.MonoBehaviour
{
    public string turret_name;
    public bool isIndipendent;
    public float gunner_error;
    public UnityEngine.GameObject bullet_prefab;
    public float shotSpeed;
    public float target_zOffset;
    public int gameArea;
    public float life = 50;
    public bool isImportant;
    public int score;
    public int start_time = 5;
    public int ammo_type;
    public CombatModeController targetController;
    public SceneController_game sceneController;
    public UnityEngine.Transform raycaster;
    public UnityEngine.Transform turret_x;
    public bool x_limit;
    public UnityEngine.Vector2 x_limits;
    public UnityEngine.Transform turret_z;
    public bool z_limit;
    public UnityEngine.Vector2 z_limits;
    public float fire_rate;
    public float attackRange = 30.0F;
    public float shootAngleDistance = 3.0F;
    public UnityEngine.Transform target;
    public float speed_x;
    public float speed_y;
    public UnityEngine.Rigidbody main_rigidbody;
    public UnityEngine.LayerMask layerMask;
    public bool started;
    private UnityEngine.Quaternion original_rot_x;
    private int i;
    private bool relCheck;
    private UnityEngine.Vector3 targetPoint;
    private UnityEngine.Vector3 forward;
    private UnityEngine.Vector3 targetDir;
    private UnityEngine.Quaternion targetRotation;
    private UnityEngine.RaycastHit hit;
    public int lock_check;
    public float target_speed;
    public float distanceFactor = 1.0F;
    public UnityEngine.Vector3 interceptPoint;
    private float angle;
    private UnityEngine.Vector3 tmp_v;
    private UnityEngine.Vector3 r_v;
    private bool fire_check;
    private UnityEngine.GameObject actual_bullet;
    public bool dead;

    public virtual void Start()
    {
        if (!this.sceneController)
        {
            this.sceneController = (SceneController_game)UnityEngine.GameObject.Find("SceneController").GetComponent(typeof(SceneController_game));
        }
    }

    public virtual void OnEnable()
    {
        // Each enable restarts the delay but does not clear started, so a turret that had already
        // started keeps aiming during the new delay.
        StartCoroutine_Auto(this.MainSetup());
    }

    public virtual System.Collections.IEnumerator MainSetup()
    {
        if (!this.sceneController)
        {
            this.sceneController = (SceneController_game)UnityEngine.GameObject.Find("SceneController").GetComponent(typeof(SceneController_game));
        }

        // With the default start_time of 5, the turret stays idle for five seconds after enabling.
        yield return new UnityEngine.WaitForSeconds(this.start_time);
        this.started = true;
    }

    public virtual void GetTarget()
    {
        // Only fills an empty target, leaving it null when no object tagged PlayerS exists.
        if ((this.target == null) && UnityEngine.GameObject.FindWithTag("PlayerS"))
        {
            this.target = UnityEngine.GameObject.FindWithTag("PlayerS").transform;
        }
    }

    // the plane combat mode hands its turrets the player (CombatModeController_plane.SetupTrackTurrets)
    public virtual void SetTarget(UnityEngine.Transform tgt)
    {
        this.target = tgt;
    }

    /// <summary>
    /// Logs the turret name, then clears started after two seconds, and only MainSetup sets it
    /// again.
    /// </summary>
    public virtual System.Collections.IEnumerator TurretOff()
    {
        UnityEngine.Debug.Log(RuntimeServices.op_Addition(this.turret_name, "     Turret OFF"));
        yield return new UnityEngine.WaitForSeconds(2);
        this.started = false;
    }

    public virtual void Update()
    {
        if ((!this.started) || this.dead) return;
        if (this.target == null) return;
        if ((!this.CanSeeTarget())) return;
        // Shot speed is divided by distanceFactor before the lead is solved, so a factor of 2
        // makes the solver assume bullets half as fast and aim further ahead. The target needs a
        // Rigidbody for its velocity.
        this.targetPoint = InterceptPoint.FirstOrderIntercept(this.turret_z.position, this.main_rigidbody.velocity, this.shotSpeed / this.distanceFactor, this.target.position, this.target.rigidbody.velocity);
        this.lock_check = 0;
        this.targetPoint = this.AbilityAdjust(this.targetPoint);
        this.targetDir = this.targetPoint - this.turret_x.position;
        this.original_rot_x = this.turret_x.localRotation;
        this.targetRotation = UnityEngine.Quaternion.LookRotation(this.targetDir, this.turret_x.up);
        // Slerp by deltaTime times speed_x eases toward the aim: at 60 fps with speed_x 6, each
        // frame covers a tenth of the remaining rotation.
        this.turret_x.rotation = UnityEngine.Quaternion.Slerp(this.turret_x.rotation, this.targetRotation, UnityEngine.Time.deltaTime * this.speed_x);
        if (this.x_limit)
        {
            // Local Euler angles read back between 0 and 360, and both the x and z components are
            // snapped straight to x_limits whenever they fall outside that range.
            if ((!(this.turret_x.localEulerAngles.x >= this.x_limits.x)))
            {
                UnityEngine.Vector3 eulerAngles = this.turret_x.localEulerAngles;
                eulerAngles.x = this.x_limits.x;
                this.turret_x.localEulerAngles = eulerAngles;
            }

            if ((!(this.turret_x.localEulerAngles.x <= this.x_limits.y)))
            {
                UnityEngine.Vector3 eulerAngles = this.turret_x.localEulerAngles;
                eulerAngles.x = this.x_limits.y;
                this.turret_x.localEulerAngles = eulerAngles;
            }

            if ((!(this.turret_x.localEulerAngles.z >= this.x_limits.x)))
            {
                UnityEngine.Vector3 eulerAngles = this.turret_x.localEulerAngles;
                eulerAngles.z = this.x_limits.x;
                this.turret_x.localEulerAngles = eulerAngles;
            }

            if ((!(this.turret_x.localEulerAngles.z <= this.x_limits.y)))
            {
                UnityEngine.Vector3 eulerAngles = this.turret_x.localEulerAngles;
                eulerAngles.z = this.x_limits.y;
                this.turret_x.localEulerAngles = eulerAngles;
            }
        }

        this.forward = this.turret_x.TransformDirection(UnityEngine.Vector3.forward);
        this.targetDir = this.targetPoint - this.turret_z.position;
        this.targetRotation = UnityEngine.Quaternion.LookRotation(this.targetDir, this.turret_z.up);
        this.turret_z.rotation = UnityEngine.Quaternion.Slerp(this.turret_z.rotation, this.targetRotation, UnityEngine.Time.deltaTime * this.speed_y);
        if (this.z_limit)
        {
            if ((!(this.turret_z.localEulerAngles.x >= this.z_limits.x)))
            {
                // Out-of-range barrel angles move back at most 1 degree per frame, so an angle of
                // 5 with a lower limit of 10 becomes 6 this frame.
                this.angle = UnityEngine.Mathf.MoveTowardsAngle(this.turret_z.localEulerAngles.x, this.z_limits.x, 1.0F);
                UnityEngine.Vector3 eulerAngles = this.turret_z.localEulerAngles;
                eulerAngles.x = this.angle;
                this.turret_z.localEulerAngles = eulerAngles;
            }

            if ((!(this.turret_z.localEulerAngles.x <= this.z_limits.y)))
            {
                this.angle = UnityEngine.Mathf.MoveTowardsAngle(this.turret_z.localEulerAngles.x, this.z_limits.y, 1.0F);
                UnityEngine.Vector3 eulerAngles = this.turret_z.localEulerAngles;
                eulerAngles.x = this.angle;
                this.turret_z.localEulerAngles = eulerAngles;
            }
        }

        this.forward = this.turret_z.TransformDirection(UnityEngine.Vector3.forward);
        // Fire is started on every frame the barrel is within shootAngleDistance degrees of the
        // aim direction, and fire_check inside Fire limits this to one shot per fire_rate seconds.
        if ((!(UnityEngine.Vector3.Angle(this.forward, this.targetDir) >= this.shootAngleDistance)))
        {
            StartCoroutine_Auto(this.Fire());
        }
    }

    public virtual UnityEngine.Vector3 AbilityAdjust(UnityEngine.Vector3 trgt)
    {
        // Each axis gets a non-negative random offset of up to 7 times gunner_error, so a
        // gunner_error of 1 shifts the aim point by up to 7 units per axis.
        r_v.x = 0 + UnityEngine.Random.Range(0f, 7 * this.gunner_error);
        r_v.y = 0 + UnityEngine.Random.Range(0f, 7 * this.gunner_error);
        r_v.z = 0 + UnityEngine.Random.Range(0f, 7 * this.gunner_error);
        tmp_v = trgt + r_v;
        return tmp_v;
    }

    public virtual bool CanSeeTarget()
    {
        // No cast is made beyond attackRange. Inside it, the Linecast against layerMask must hit,
        // and its first hit must be the target transform itself, so a hit on a child collider
        // counts as blocked.
        return (((UnityEngine.Vector3.Distance(this.raycaster.position, this.target.position) <= this.attackRange ? UnityEngine.Physics.Linecast(this.raycaster.position, this.target.position, out this.hit, this.layerMask) && (this.hit.transform == this.target) : false)));
    }

    public virtual System.Collections.IEnumerator Fire()
    {
        if (!this.fire_check && this.dead == false)
        {
            // fire_check stays set through the fire_rate wait, so the repeated calls from Update
            // do nothing until it clears.
            this.fire_check = true;
            this.actual_bullet = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.bullet_prefab, this.turret_z.position, this.turret_z.rotation);
            this.actual_bullet.rigidbody.AddRelativeForce(0, 0, this.shotSpeed);
            if (this.audio)
            {
                this.audio.Stop();
                this.audio.PlayOneShot(this.sceneController.stuffHolder.air_shot);
            }

            yield return new UnityEngine.WaitForSeconds(this.fire_rate);
            this.fire_check = false;
        }
    }

    public virtual void Hit(Damage dmg_info)
    {
        if (this.dead == false)
        {
            this.life -= dmg_info.damage;
            if ((this.life <= 0))
            {
                this.Kill(dmg_info);
            }
        }
    }

    public virtual void Kill(Damage dmg_info)
    {
        if (this.dead == false)
        {
            this.dead = true;
            // dead is set before scoring, so a second Kill or Hit adds no score, and
            // targetController must be assigned.
            this.targetController.AddScore(this.isImportant, this.score);
            this.gameObject.AddComponent(typeof(UnityEngine.Rigidbody));
            this.gameObject.rigidbody.mass = 0.2F;
            this.gameObject.rigidbody.AddForceAtPosition(-dmg_info.hit_normal * 60, dmg_info.hit_point);
            this.gameObject.rigidbody.AddTorque(80, 30, 40);
        }
    }
}
