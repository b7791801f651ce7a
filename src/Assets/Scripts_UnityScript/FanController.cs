/*
 * Drives a fan model: while the ms flag is set, each frame it swings the top part about its local
 * y axis, spins the blades about z and keeps the attached audio playing. FanOn and FanOff set ms,
 * start or stop the audio and toggle the particle object. Awake calls FanOff, so a fan starts
 * stopped. A FanWindTrigger reads bladesOn and ms to decide whether to push the player.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
[System.Serializable]
public class FanController : MonoBehaviour
{
    public bool mainSwitch = false;
    public bool rotationOn = false;
    public float rotationSpeed = 0f;
    public float bladesSpeed = 720f;
    public bool useParticles = false;
    public GameObject particleObj;
    public bool bladesOn = false;
    public FanWindTrigger windTrigger;
    public float windPower = 0f;
    public Vector3 windTorque;
    float rotVar;
    public Transform topPart;
    public Transform blades;
    bool on = false;
    public bool ms = false;
    public virtual void  Update ( )  
    {
        if ( this.ms )  
        {
            if ( this.rotationOn )              {
                // The angles are copied out, edited and written back because a component of the
                // returned Vector3 cannot be assigned in place.
                Vector3 v = this.topPart.localEulerAngles;
                v.y = this.topPart.localEulerAngles.y + this.rotationSpeed * Time.deltaTime;
                this.topPart.localEulerAngles = v;
            }
            if ( this.bladesOn )              {
                Vector3 v = this.blades.localEulerAngles;
                v.z = this.blades.localEulerAngles.z + this.bladesSpeed * Time.deltaTime;
                this.blades.localEulerAngles = v;
                // Restarts the clip whenever it has stopped, so the sound lasts as long as the
                // blades spin.
                if ( ! this.audio.isPlaying )                  this.audio.Play();
            }
        }
        else 
            if ( this.particleObj && this.particleObj.active )          this.particleObj.active = false;
    }
    public virtual void  Awake ( )  
    {
        this.FanOff();
    }
    public virtual void  LateSetup ( )  
    {
        // Starts the fan only when both on and mainSwitch are true, and stops it otherwise.
        if ( this.on && this.mainSwitch )          this.FanOn();
        else 
if ( ! this.on || ! this.mainSwitch )          this.FanOff();
    }
    public virtual void  OnEnable ( )  
    {
    }
    public virtual void  SimpleEnable ( )  
    {
        this.on = true;
        if ( this.mainSwitch )          this.FanOn();
    }
    public virtual void  SimpleDisable ( )  
    {
        this.on = false;
        this.FanOff();
    }
    public virtual void  LateUpdate ( )  
    {
        if ( this.rotationOn && this.ms )  
        {
            // localEulerAngles.y comes back in the 0 to 360 range, so these bounds apply to that
            // wrapped value. For example, at y = 300 the first check reverses rotationSpeed and
            // the second does not, because 300 is not below 250.
            if ( this.topPart.localEulerAngles.y >= 310 )                  {
            }
            else 
if ( this.topPart.localEulerAngles.y > 100 )                  this.rotationSpeed *= -1;
            if ( this.topPart.localEulerAngles.y <= 50 )                  {
            }
            else 
if ( this.topPart.localEulerAngles.y < 250 )                  this.rotationSpeed *= -1;
        }
    }
    public virtual void  FanOn ( )  
    {
        this.ms = true;
        this.audio.Play();
        // Particles appear only when useParticles is set, but FanOff hides them either way.
        if ( this.useParticles && this.particleObj )          this.particleObj.active = true;
    }
    public virtual void  FanOff ( )  
    {
        this.ms = false;
        this.audio.Stop();
        if ( this.particleObj )          this.particleObj.active = false;
    }
    public virtual void  Main ( )  {
    }
}
