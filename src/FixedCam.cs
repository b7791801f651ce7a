using System;
using UnityEngine;

// MainCameraController's fixed view: the camera stands still (at the holder of the area the player
// is in) and turns to the target, zooming in from its normal field of view to zoom_fov as the target
// goes from min_dist to max_dist away.
[Serializable]
public class FixedCam : MonoBehaviour
{
	public Transform target;

	public Transform holder;

	public float min_dist;

	public float max_dist;

	public float zoom_fov;

	/// <summary>
	/// Taken from the inspector values in Awake, so RestoreDist can undo any SetDist.
	/// </summary>
	private float start_min_dist;

	private float start_max_dist;

	private float normal_fov;

	public FixedCam()
	{
		zoom_fov = 60f;
	}

	public virtual void Awake()
	{
		start_min_dist = min_dist;
		start_max_dist = max_dist;
		normal_fov = camera.fieldOfView;
	}

	public virtual void SetDist(int min, int max)
	{
		min_dist = min;
		max_dist = max;
	}

	public virtual void RestoreDist()
	{
		min_dist = start_min_dist;
		max_dist = start_max_dist;
	}

	// no holder until an area hands one over (GameAreaController, LodObj, SceneController_game.Area)
	public virtual void ToHolder()
	{
		if (holder)
		{
			transform.position = holder.position;
		}
	}

	public virtual void LateUpdate()
	{
		if (!target)
		{
			return;
		}
		transform.LookAt(target);
		// Example: min 10, max 50 and distance 30 give t 0.5, halfway from normal_fov to zoom_fov.
		// Closer than min gives normal_fov, and beyond max gives zoom_fov.
		camera.fieldOfView = Mathf.Lerp(normal_fov, zoom_fov, Mathf.InverseLerp(min_dist, max_dist, Vector3.Distance(transform.position, target.position)));
	}

	/// <summary>
	/// Restores the field of view so the next view does not inherit the zoom.
	/// </summary>
	public virtual void OnDisable()
	{
		camera.fieldOfView = normal_fov;
	}
}
