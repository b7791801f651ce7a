/*
 * Touch toggle for automatic fire. When the finger is released, it calls the weapon controller's
 * AutoFire and shows meshes[1] if that returns true, otherwise meshes[0]. Setup must supply the
 * controller first.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
[System.Serializable]
public class AutoFireButton : MonoBehaviour
{
    public bool ready = false;
    public WeaponController weaponController;
    public Mesh[] meshes;
    public MeshFilter thisMesh;
    public bool status = false;
    public virtual void  Setup ( WeaponController reference )  {
        this.weaponController = reference;
    }
    public virtual void  FingerBegin ( Touch evt )  
    {
    }
    public virtual void  FingerEnd ( Touch evt )  
    {
        this.status = this.weaponController.AutoFire();
        this.CheckMesh(this.status);
    }
    public virtual void  CheckMesh ( bool st )  
    {
        if ( st )          this.thisMesh.mesh = this.meshes[1];
        else 
            this.thisMesh.mesh = this.meshes[0];
    }
    public virtual void  Main ( )  {
    }
}
