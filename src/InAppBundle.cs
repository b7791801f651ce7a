/*
 * Serializable record pairing a bundle id and name with item strings.
 */
using System;

[Serializable]
public class InAppBundle
{
	public int id;

	public string name;

	public string[] items;
}
