/*
 * Serializable pairing of a device id with a graphics quality level.
 */
using System;
using Boo.Lang.Runtime;
using Boo.Lang;
using UnityEngine;
using UnityScript;
using UnityScript.Lang;

[Serializable]
public class SpecialDeviceSetting
{
	public int dev_id;

	public QualityLevel graphics_quality;
}
