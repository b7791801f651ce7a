/*
 * Moves a display marker around a fixed center in step with the smoothed accelerometer values, so
 * tilt is shown on screen until stop is set.
 */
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
        // Looks the controller up again even when one was already found or set, replacing that
        // reference.
        this.accelControl = (AccelerometerController) AccelerometerController.FindObjectOfType(typeof(AccelerometerController));
    }

    // Update is called once per frame
    public virtual void  Update ( )  
    {
        if ( ! this.stop && this.display != null )          {
            Vector3 localPosition = this.display.localPosition;
            // Each axis is the center minus square_side times the reading. For example, center x
            // 0, square_side 2 and ySmooth 0.5 put the marker at x = -1.
            localPosition.x = this.center_pos.x - this.square_side * this.accelControl.ySmooth;
            localPosition.y = this.center_pos.y - this.square_side * this.accelControl.zSmooth;
            this.display.localPosition = localPosition;
        }
    }
    public virtual void  Main ( )  {
    }
}
