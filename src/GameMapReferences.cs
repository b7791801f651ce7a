/*
 * Holds the map camera, player and target markers and scalable objects that GameMapController
 * copies in its Awake.
 */
using System;
using UnityEngine;

[Serializable]
public class GameMapReferences : MonoBehaviour
{
	public Camera map_cam;

	public Transform player_disp;

	public Transform target_disp;

	public ScalableObject[] scalableObjects;
}
