/******************************************
*
*	ButtonPosition.cs
*	Button offsets per device resolution, used by GameButtonPositioner.
*
*******************************************/
using UnityEngine;

[System.Serializable]
public class ButtonPosition {
	public string 		name;
	public Vector3[] 	pos;
	public Vector3 		no_stick_pos;
}
