/*
 * Turns this object smoothly toward a target and shows or hides its child arrow mesh. SetTarget
 * must be called before MyUpdate, because it caches this transform and finds the child named
 * arrow_mesh. MyUpdate is called from outside rather than by Unity. It scales the turn by
 * Time.deltaTime, so it is meant to run each frame.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
[System.Serializable]
public class ArrowController : MonoBehaviour
{
    public Transform target;
    public float damping = 6f;
    public bool smooth = true;
    public int start = 0;
    public Renderer arrow_mesh;
    Quaternion rotation;
    /// <summary>
    /// Records whether the minimum-distance rule hid the mesh, so the mesh is only switched when
    /// the state changes.
    /// </summary>
    bool disable_render = false;
    public bool enable_min_distance = false;
    public float min_distance = 0f;
    public float dist = 0f;
    Transform thisTransform;
    public virtual void  SetTarget ( Transform trgt )  
    {
        this.thisTransform = this.transform;
        this.target = trgt;
        this.arrow_mesh = (Renderer) this.transform.Find("arrow_mesh").GetComponent(typeof(Renderer));
    }
    public virtual void  SetupMinimumDistance ( float dst )  
    {
        this.enable_min_distance = true;
        this.min_distance = dst;
    }
    public virtual void  MyUpdate ( )  
    {
        if ( (bool) this.target )          {
            // With no minimum distance set, a hidden mesh is shown again whenever a target exists.
            if ( (bool) this.arrow_mesh && ! this.arrow_mesh.enabled && ! this.enable_min_distance )              this.EnableRender();
            rotation = Quaternion.LookRotation(this.target.position - this.transform.position);
            // The Slerp fraction is deltaTime times damping; at 60 fps with damping 6, each frame
            // covers a tenth of the remaining angle.
            this.transform.rotation = Quaternion.Slerp(this.transform.rotation, this.rotation, Time.deltaTime * this.damping);
            if ( this.enable_min_distance )  
            {
                this.dist = Vector3.Distance(this.thisTransform.position, this.target.position);
                // With min_distance 5, a distance of 4 hides the mesh and a distance of 6 shows it
                // again. At exactly 5 the current state is kept.
                if ( this.dist < this.min_distance && ! this.disable_render )                  this.DisableRender();
                else 
if ( this.dist > this.min_distance && this.disable_render )                     this.EnableRender();
            }
        }
        else 
            if ( (bool) this.arrow_mesh && this.arrow_mesh.enabled )          this.DisableRender();
    }
    public virtual void  DisableRender ( )  
    {
        this.disable_render = true;
        this.arrow_mesh.enabled = false;
    }
    public virtual void  EnableRender ( )  
    {
        this.disable_render = false;
        this.arrow_mesh.enabled = true;
    }
    public virtual void  Main ( )  {
    }
}
