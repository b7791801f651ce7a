using UnityEngine;

// One axis of an analog stick's visual: the stick model that AnalogStick tilts, and its tilt limits in degrees
[System.Serializable]
public  class SingleStick{
public	Transform stick ; 
public	float max_rot ; 
public	float min_rot ; 
}
