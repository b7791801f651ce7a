/*
 * Flies a missile that burns for thrust_time seconds after launch, can steer toward its target,
 * and explodes on contact or within detect_range. Fire detaches it from its parent, makes it a
 * gravity-free physics body, shows the warning, plays the launch sound, and arms it after 0.1
 * seconds. Update and OnTriggerEnter do nothing until the missile is armed. Detonate runs once and
 * hits every collider with a Rigidbody inside explosion_range, then removes its own physics parts
 * and destroys the object two seconds later.
 */
using System;

[System.Serializable]
public class UsbMissile : UnityEngine.MonoBehaviour
{
    public bool isHoming;
    public float homing_speed;
    public float power;
    public float detect_range;
    public float explosion_range;
    public UnityEngine.Transform target;
    public UnityEngine.ParticleEmitter tail_particles;
    public UnityEngine.ParticleEmitter explosion;
    public SceneController_game sceneController;
    public bool armed;
    public float dist;
    public float thrust_power;
    public float thrust_time;
    private float thrust_endTime;
    public bool exploded;
    private UnityEngine.Quaternion wantedRotation;
    public float power_2;
    private UnityEngine.Collider[] colliders;
    private int i;
    private Damage dmg_info;

    public virtual void Start()
    {
        // Start looks up the scene controller even when one is already assigned, replacing it.
        this.sceneController = (SceneController_game)UnityEngine.GameObject.Find("SceneController").GetComponent(typeof(SceneController_game));
    }

    public virtual void OnEnable()
    {
        if (!this.sceneController)
        {
            this.sceneController = (SceneController_game)UnityEngine.GameObject.Find("SceneController").GetComponent(typeof(SceneController_game));
        }
    }

    public virtual System.Collections.IEnumerator Fire(UnityEngine.Transform tgt)
    {
        if (!this.sceneController)
        {
            this.sceneController = (SceneController_game)UnityEngine.GameObject.Find("SceneController").GetComponent(typeof(SceneController_game));
        }

        this.target = tgt;
        this.transform.parent = null;
        // As a trigger, the collider lets the missile pass through objects and reports contact
        // through OnTriggerEnter instead of a bounce.
        base.collider.isTrigger = true;
        this.thrust_endTime = UnityEngine.Time.time + this.thrust_time;
        base.rigidbody.isKinematic = false;
        base.rigidbody.useGravity = false;
        // The launch kick is twice the per-frame thrust force, applied once before arming.
        base.rigidbody.AddRelativeForce(0, 0, this.thrust_power * 2);
        this.tail_particles.emit = true;
        StartCoroutine_Auto(this.sceneController.main_gui.OnScreenMessageRedDisplay("Missile Warning !! ", 2));
        this.audio.volume = 3;
        this.audio.PlayOneShot(this.sceneController.stuffHolder.missile_start);
        // During this first 0.1 seconds, contact and range are ignored and no further thrust is
        // added.
        yield return new UnityEngine.WaitForSeconds(0.1F);
        this.armed = true;
        // Waits out the rest of the launch clip, minus the 0.1 seconds already spent, before
        // switching to the looping engine sound.
        yield return new UnityEngine.WaitForSeconds(this.sceneController.stuffHolder.missile_start.length - 0.1F);
        this.audio.clip = this.sceneController.stuffHolder.missile_loop;
        this.audio.loop = true;
        this.audio.Play();
    }

    public virtual void Update()
    {
        if (this.armed && !this.exploded)
        {
            // Thrust is added on each frame until thrust_endTime, so the total push depends on
            // frame rate. After that, the useGravity check makes the switch to gravity and the
            // stop of the tail particles happen only once.
            if ((UnityEngine.Time.time < this.thrust_endTime))
            {
                base.rigidbody.AddRelativeForce(0, 0, this.thrust_power);
            }
            else
                if ((base.rigidbody.useGravity == false))
                {
                    base.rigidbody.useGravity = true;
                    this.tail_particles.emit = false;
                }

            if (this.isHoming)
            {
                // Lerp by deltaTime times homing_speed turns the nose gradually. Only the rotation
                // changes here, and the path bends only through the relative thrust.
                this.wantedRotation = UnityEngine.Quaternion.LookRotation(this.target.position - this.transform.position, UnityEngine.Vector3.up);
                this.transform.rotation = UnityEngine.Quaternion.Lerp(this.transform.rotation, this.wantedRotation, UnityEngine.Time.deltaTime * this.homing_speed);
            }

            // target is read on every armed frame, so Fire needs a target that exists for the
            // whole flight.
            this.dist = UnityEngine.Vector3.Distance(this.transform.position, this.target.position);
            if ((this.dist <= this.detect_range))
            {
                StartCoroutine_Auto(this.Detonate());
            }
        }
    }

    public virtual void OnTriggerEnter()
    {
        if (this.armed && !this.exploded)
        {
            StartCoroutine_Auto(this.Detonate());
        }
    }

    public virtual System.Collections.IEnumerator Detonate()
    {
        if ((this.exploded == false))
        {
            // exploded is set first, so the range check and trigger contact, which both call
            // Detonate, cannot set it off twice.
            this.exploded = true;
            this.tail_particles.emit = false;
            this.audio.PlayOneShot(this.sceneController.stuffHolder.explosion);
            if ((this.explosion))
            {
                this.explosion.Emit(60);
            }

            UnityEngine.Debug.Log("Missile DETONATE !!!! ");
            this.colliders = UnityEngine.Physics.OverlapSphere(this.transform.position, this.explosion_range);
            // The body is frozen and hidden so that only the particles and sound remain during the
            // two-second wait.
            base.rigidbody.isKinematic = true;
            base.renderer.enabled = false;
            base.collider.isTrigger = true;
            for (this.i = 0; (this.i < this.colliders.Length); this.i = (this.i + 1))
            {
                if ((!((this.colliders[this.i]))))
                {
                    continue;
                }

                if (this.colliders[this.i].rigidbody)
                {
                    this.dmg_info = new Damage(this.power);
                    this.colliders[this.i].rigidbody.AddExplosionForce(this.power_2, this.transform.position, this.explosion_range, 3.0F);
                    // An object with several colliders in range receives the force and the Hit
                    // message once per collider, and objects without a Hit receiver are skipped
                    // silently.
                    this.colliders[this.i].gameObject.SendMessage("Hit", this.dmg_info, UnityEngine.SendMessageOptions.DontRequireReceiver);
                }
            }

            UnityEngine.Debug.Log("Missile DETONATE !!!!  ALL DONE ");
            UnityEngine.Object.Destroy(base.rigidbody);
            UnityEngine.Object.Destroy(base.collider);
            yield return new UnityEngine.WaitForSeconds(2);
            UnityEngine.Object.Destroy(this.gameObject);
        }
    }
}
