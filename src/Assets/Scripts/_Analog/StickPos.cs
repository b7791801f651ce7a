/*
 * Holds a stick's scale and position as an inspector-editable pair of vectors.
 */
using UnityEngine;

[System.Serializable]
public  class StickPos{
public 	Vector3 stick_scale ; 
public	Vector3 stick_pos ; 
}
