/*
 * Serializable data pairing an integer id with a float time amount.
 */
using System;

[Serializable]
public class AirstripGameInfo
{
	public int id;

	public float time_to_add;
}
