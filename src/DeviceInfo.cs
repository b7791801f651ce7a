/*
 * A serializable record of per-device settings used by ResolutionController; framePerSecond starts
 * at 30.
 */
using System;
using UnityEngine;

[Serializable]
public class DeviceInfo
{
	public string name;

	public int res_setup;

	public int device_id;

	public QualityLevel graphics_quality;

	public iPhoneGeneration iphoneGeneration;

	public int framePerSecond;

	public bool resolutionReduce;

	public float resolutionReduceFactor;

	public DeviceInfo()
	{
		framePerSecond = 30;
	}
}
