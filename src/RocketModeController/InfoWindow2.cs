/*
 * Plain serializable records with no methods, so Unity can edit and save them: a trigger holds
 * info windows, each with a title, text lines, positioned images and prefab entries carrying a
 * parent plus local position and rotation.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ContentImage{
	public int pos; 
	public GameObject img;
}

[System.Serializable]
public class DisplayPrefab{
	public GameObject prefab_to_load;
	public GameObject loaded_prefab;
	public string prefab_parent;
	public GameObject prefab_parent_obj;
	public Vector3 prefab_local_pos;
	public Vector3 prefab_local_rot;
}

[System.Serializable]
public class InfoWindow2 {
	public string title;
	public string[] content_txt;
	public ContentImage[] content_img;
	public DisplayPrefab[] display_prefabs;
}

[System.Serializable]
public class TrainingTrigger2{
	public GameObject obj;
	public bool hasInfo;
	public string input_mess;
	public InfoWindow2[] infoWindow;
}
