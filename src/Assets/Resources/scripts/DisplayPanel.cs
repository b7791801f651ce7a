/*
 * Serializable pair of a prefab and its holder Transform; Dispose clears only the prefab.
 */
using UnityEngine;

[System.Serializable]
public class DisplayPanel {

	public GameObject 	actual_prefab;
	public Transform	central_holder;

	public virtual void Dispose() { actual_prefab = null; }

}
