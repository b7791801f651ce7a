using UnityEngine;

[System.Serializable]
public class SettingArea  {
	
	public string name;
	public TextMesh level_display;
	public generic_slider slider;
	// an object which acts as a container for all the elements owned by this SA
	public GameObject obj;
	
}
