/*
 * Serializable pair linking a resource name to its display name.
 */
using UnityEngine;

[System.Serializable]
public class ResourceNameInfo  {
	public string res_name;
	public string display_name;
}
