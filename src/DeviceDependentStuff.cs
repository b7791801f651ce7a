/*
 * Serializable holder for an array of DeviceDependentInfo entries.
 */
using System;

[Serializable]
public class DeviceDependentStuff
{
	public DeviceDependentInfo[] stuff_to_switch_off;
}
