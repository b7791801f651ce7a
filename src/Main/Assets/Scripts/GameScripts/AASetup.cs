/*
 * Sets Unity's quality level from the device's graphics_quality and logs the chosen level.
 */
using UnityEngine;



[System.Serializable]
public class AASetup : MonoBehaviour {
	public int[] aa_level;

	public virtual void SetupResolution(DeviceInfo dev){
		QualitySettings.currentLevel = dev.graphics_quality;
		Debug.Log("Quality Setting for dev : "+dev.graphics_quality);
	}
}
