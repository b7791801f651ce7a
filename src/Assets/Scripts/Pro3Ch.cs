/*
 * Serializable settings: an on flag and a starting turn-roll value.
 */
using System;

[Serializable]
public class Pro3Ch {

	public bool on;
	public float turn_roll_start = 0;

}
