/*
 * DisableAlLights is a static helper that turns off each Light component returned by
 * FindObjectsOfType.
 */
using System;
using UnityEngine;

[Serializable]
public class MyToolsController : MonoBehaviour
{
	public static void DisableAlLights()
	{
		Light[] lights = (Light[])UnityEngine.Object.FindObjectsOfType(typeof(Light));
		foreach (Light light in lights)
		{
			light.enabled = false;
		}
	}

	public virtual void Main()
	{
	}
}
