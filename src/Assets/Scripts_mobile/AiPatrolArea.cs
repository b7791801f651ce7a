/*
 * Component that only stores an array of Transform references, with no behaviour.
 */
using System;
using UnityEngine;

[Serializable]
public class AiPatrolArea : MonoBehaviour
{
	
	public Transform[] trgts;
	
}
