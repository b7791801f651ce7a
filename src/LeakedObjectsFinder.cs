using System;
using UnityEngine;

[Serializable]
public class LeakedObjectsFinder : MonoBehaviour
{
	public LeakedObjectsFinder()
	{
	}

	public virtual void Main()
	{
	}
}
