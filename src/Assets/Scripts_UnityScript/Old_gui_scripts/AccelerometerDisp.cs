using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
[System.Serializable]
public class AccelerometerDisp : MonoBehaviour
{
    public Transform display;
    public float square_side;
    public Vector3 center_pos;
    Vector3 moved_pos;
    public AccelerometerController accelControl;
    public bool stop = false;
    public virtual void  OnEnable ( )  
    {
        if ( ! this.accelControl )          this.accelControl = (AccelerometerController) AccelerometerController.FindObjectOfType(typeof(AccelerometerController));
    }

    // Use this for initialization
    public virtual void  Start ( )  
    {
        this.accelControl = (AccelerometerController) AccelerometerController.FindObjectOfType(typeof(AccelerometerController));
    }

    // Update is called once per frame
    public virtual void  Update ( )  
    {
        if ( ! this.stop && this.display != null )          {
            float f = this.center_pos.x - this.square_side * this.accelControl.ySmooth;
            Vector3 v = this.display.localPosition;
            float f0 = v.x = f;
            Vector3 vec_0 = ( this.display.localPosition = v );
            float f1 = this.center_pos.y - this.square_side * this.accelControl.zSmooth;
            Vector3 v0 = this.display.localPosition;
            float f2 = v0.y = f1;
            Vector3 vec_1 = ( this.display.localPosition = v0 );
        }
    }
    public virtual void  Main ( )  {
    }
}
