/*
 * Keeps this object alive across scene loads from its first Start onward.
 */
using System;
using UnityEngine;

[Serializable]
public class SimpleDontDestroyOnLoad : MonoBehaviour
{
	public virtual void Start()
	{
		UnityEngine.Object.DontDestroyOnLoad(gameObject);
	}

	public virtual void Main()
	{
	}
}
