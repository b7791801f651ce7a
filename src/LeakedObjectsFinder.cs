/*
 * An empty component with no behaviour beyond its empty Main.
 */
using System;
using UnityEngine;

[Serializable]
public class LeakedObjectsFinder : MonoBehaviour
{
	public virtual void Main()
	{
	}
}
