/*
 * Holds one inspector entry pairing a runtime platform with a control mode number and an
 * ignore_setup flag.
 */
using UnityEngine;

[System.Serializable]
public  class PlatformControls{
public	RuntimePlatform platform_name ; 
public	int control_mode ; 
public bool ignore_setup; 
}
