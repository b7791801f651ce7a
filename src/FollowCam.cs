using System;
using UnityEngine;

// MainCameraController's follow view: behind the target at distance / height (the vehicle's
// CameraFollowInfo), turning and rising after it with damping, never above max_height (the
// ceiling of the floor the player is on, from SceneController_game.FloorSetup).
[Serializable]
public class FollowCam : MonoBehaviour
{
	public Transform target;

	public float distance;

	public float height;

	public float max_height;

	public float heightDamping;

	public float rotationDamping;

	public bool inverted;

	public FollowCam()
	{
		max_height = Mathf.Infinity;
		heightDamping = 2f;
		rotationDamping = 3f;
	}

	public virtual void LateUpdate()
	{
		if (!target)
		{
			return;
		}
		float wantedAngle = target.eulerAngles.y;
		if (inverted)
		{
			// Places the camera in front of the target, looking back at it.
			wantedAngle += 180;
		}
		// The damping is per second. At 60 fps, rotationDamping 3 covers 5% of the remaining angle
		// each frame, and LerpAngle takes the short way round.
		float angle = Mathf.LerpAngle(transform.eulerAngles.y, wantedAngle, rotationDamping * Time.deltaTime);
		float h = Mathf.Lerp(transform.position.y, target.position.y + height, heightDamping * Time.deltaTime);
		Vector3 pos = target.position - Quaternion.Euler(0, angle, 0) * Vector3.forward * distance;
		// The cap is applied after the damping, so the camera stops at max_height and does not
		// ease toward it.
		pos.y = Mathf.Min(h, max_height);
		transform.position = pos;
		transform.LookAt(target);
	}
}
