/*
 * Serializable record linking a kind number and reference position to a fire controller and an
 * instantiated object.
 */
using UnityEngine;

[System.Serializable]
public class FirePos
{
	public int kind;
	public GameObject ref_pos;
	public MyFIreController fire_controller;
	public GameObject instantiated;
}
