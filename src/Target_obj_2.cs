/*
 * Tracks the hit points of a destructible target and turns it into a falling physics object when
 * they run out. Damage arrives either as a plain amount through the coroutine overload or as a
 * Damage record with a hit point and normal. On death, a group member reports its id to group_root
 * through a TargetDestroyed message. A standalone target may start a music mood change and then
 * calls NextTarget on the combat controller, which OnEnable finds when none is assigned.
 */
using System;

[System.Serializable]
public class Target_obj_2 : UnityEngine.MonoBehaviour
{
    public int id;
    public bool is_group_member;
    public UnityEngine.GameObject group_root;
    public CombatModeController_plane combatModeController;
    public bool has_music_mood;
    public int music_mood;
    public UnityEngine.ParticleEmitter explosionEffect;
    public UnityEngine.ParticleEmitter smokeEffect;
    public bool isImportant;
    public int life;
    public int max_life;
    public int score;
    public bool dead;
    public float dieTime;
    public int time_to_add;

    public virtual void Start()
    {
    }

    public virtual void OnEnable()
    {
        if (!this.combatModeController)
        {
            this.combatModeController = (CombatModeController_plane)UnityEngine.Object.FindObjectOfType(typeof(CombatModeController_plane));
        }
    }

    public virtual System.Collections.IEnumerator Hit(float dmg)
    {
        if (!this.dead)
        {
            // Float damage is subtracted and the result truncated toward zero, so life 10 hit for
            // 2.7 becomes 7.
            this.life = (int)(this.life - dmg);
            if (this.life <= 0)
            {
                this.dead = true;
                // This overload expects an existing Rigidbody, switches it from kinematic to
                // gravity-driven, and gives it a small upward push and spin.
                base.rigidbody.isKinematic = false;
                base.rigidbody.useGravity = true;
                this.gameObject.rigidbody.AddForce(0, 10, 0);
                this.gameObject.rigidbody.AddTorque(80, 60, 80);
                if (this.explosionEffect)
                {
                    this.explosionEffect.Emit(30);
                    if (base.audio) { base.audio.Play(); }
                }

                if (this.is_group_member)
                {
                    this.group_root.SendMessage("TargetDestroyed", this.id, UnityEngine.SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    if (this.has_music_mood) { StartCoroutine_Auto(this.combatModeController.musicController.ChangeMood(this.music_mood, 10)); }
                    this.combatModeController.NextTarget(this.time_to_add, this.score);
                }

                // The wreck stays for dieTime seconds so the effects and tumble can play before
                // the object is destroyed.
                yield return new UnityEngine.WaitForSeconds(this.dieTime);
                UnityEngine.Object.Destroy(this.gameObject);
            }
            else
                if ((this.life <= this.max_life * 0.75f) && this.smokeEffect)
                {
                    // Smoke starts once life falls to three quarters of max_life, for example 75
                    // or less when max_life is 100, and this method does not turn it off.
                    this.smokeEffect.emit = true;
                }
        }
    }

    public virtual void Hit(Damage dmg_info)
    {
        if (!this.dead)
        {
            this.life = (int)(this.life - dmg_info.damage);
            if (this.life <= 0)
            {
                this.dead = true;
                // This overload adds a fresh Rigidbody and pushes it away from the struck surface
                // at the hit point by negating the hit normal.
                this.gameObject.AddComponent(typeof(UnityEngine.Rigidbody));
                this.gameObject.rigidbody.mass = 0.2F;
                this.gameObject.rigidbody.AddForceAtPosition(-dmg_info.hit_normal * 80, dmg_info.hit_point);
                this.gameObject.rigidbody.AddTorque(80, 60, 80);
                if (this.is_group_member)
                {
                    this.group_root.SendMessage("TargetDestroyed", this.id, UnityEngine.SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    if (this.has_music_mood) { StartCoroutine_Auto(this.combatModeController.musicController.ChangeMood(this.music_mood, 10)); }
                    this.combatModeController.NextTarget(this.time_to_add, this.score);
                }
            }

        }
        else
            if (this.gameObject.rigidbody)
            {
                // Once dead, further hits only knock the wreck around when it has a Rigidbody,
                // without changing life or reporting the kill again.
                this.gameObject.rigidbody.mass = 0.2F;
                this.gameObject.rigidbody.AddForceAtPosition(-dmg_info.hit_normal * 80, dmg_info.hit_point);
                this.gameObject.rigidbody.AddTorque(80, 60, 80);
            }
    }
}
