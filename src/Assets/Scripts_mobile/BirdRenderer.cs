/*
 * Forwards this object's visibility callbacks to the assigned BirdAi.
 */
using System;
using UnityEngine;

[Serializable]
public class BirdRenderer : MonoBehaviour
{
	public BirdAi birdController;
	
	public virtual void OnBecameVisible ()
	{
		birdController.MyBecameVisible();
	}
	
	public virtual void OnBecameInvisible ()
	{
		birdController.MyBecameInvisible();
	}
}
