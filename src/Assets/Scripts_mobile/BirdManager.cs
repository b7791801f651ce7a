/*
 * Tracks bird objects: FindAll rebuilds the list from the active BirdAi components in the scene,
 * and ActivateBirds switches each listed bird on.
 */
using System;
using UnityEngine;

[Serializable]
public class BirdManager : MonoBehaviour
{
	public GameObject[] birds;
	public BirdAi[] bird_controllers;
	private int i;
	
	public virtual void ActivateBirds ()
	{
		if (birds != null && birds.Length > 0)
		{
			for (int idx = 0; idx < birds.Length; idx++)
			{
				// Skips unassigned or destroyed entries.
				if (birds[idx])
				{
					birds[idx].SetActive(true);
				}
			}
		}
	}
	
	public virtual void FindAll ()
	{
		bird_controllers= (BirdAi[])FindObjectsOfType(typeof(BirdAi));
		birds= new GameObject[bird_controllers.Length];
		for (i = 0; i < bird_controllers.Length; i++)
		{
			birds[i]= bird_controllers[i].gameObject;
		}
	}
}
