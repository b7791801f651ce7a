/*
 * Serializable data for one plus-minus setting, including its step, value and save key.
 */
using UnityEngine;

[System.Serializable]
public class PlusMinusObj {
	
	public string name;
	public int id;
	public float mod;
	public float actual_value;
	public string save_name;
	public bool hasBeenSaved;
	
}
