using System;
using UnityEngine;
[System.Serializable]
public class AccelerometerController : MonoBehaviour
{
    // Is the tilt read (SettingsController.AccelOn / AccelOff)
    public bool useAccelerometer = false;
    // How fast the smoothed tilt follows the device (per frame lerp factor, the settings' sensitivity slider)
    public float accelerometerSpeed;
    // Smoothed tilt from the calibrated neutral: y is roll, z is pitch (InputController.AccelControl)
    public float ySmooth;
    public float zSmooth;
    // The neutral tilt, kept in PlayerPrefs
    float calib_y;
    float calib_z;
    public virtual void  Start ( )  
    {
        if ( PlayerPrefs.HasKey("AccelCalibY") )  
        {
            this.calib_y = PlayerPrefs.GetFloat("AccelCalibY");
            this.calib_z = PlayerPrefs.GetFloat("AccelCalibZ");
        }
        else 
            this.Calibrate();
    }
    public virtual void  Update ( )  
    {
        if ( ! this.useAccelerometer )          return ;
        this.ySmooth = Mathf.Lerp(this.ySmooth, Input.acceleration.y - this.calib_y, this.accelerometerSpeed);
        this.zSmooth = Mathf.Lerp(this.zSmooth, Input.acceleration.z - this.calib_z, this.accelerometerSpeed);
    }

    // The device's present tilt becomes the neutral
    public virtual void  Calibrate ( )  
    {
        this.calib_y = Input.acceleration.y;
        this.calib_z = Input.acceleration.z;
        PlayerPrefs.SetFloat("AccelCalibY", this.calib_y);
        PlayerPrefs.SetFloat("AccelCalibZ", this.calib_z);
        Debug.Log("[AccelerometerController] Calibrate()  neutral y : " + this.calib_y + "  z : " + this.calib_z);
    }
}
