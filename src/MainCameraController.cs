using System;
using UnityEngine;

// The camera rig on the scene's main camera ("Main Camera"). Three views, cycled by ChangeCamera():
// 0 follow (FollowCam behind the target), 1 inside (at the vehicle's inside target),
// 2 fixed (FixedCam: standing at the area's fixed holder, looking at the target; the drone's
// easy mode flies relative to this camera). Crashed() holds the camera where it is, looking at the target.
[Serializable]
public class MainCameraController : MonoBehaviour
{
	public int cameraMode;

	public FollowCam followScript;

	public FixedCam fixedScript;

	public ArrowController arrowController;

	// far clip plane for each device (SceneController_game.actual_device_real)
	public float[] view_dist;

	public Transform target;

	public Transform insideTarget;

	public bool crashed;

	public virtual void Awake()
	{
		followScript = (FollowCam)GetComponent(typeof(FollowCam));
		fixedScript = (FixedCam)GetComponent(typeof(FixedCam));
	}

	public virtual void Start()
	{
		Setup();
	}

	// puts the rig back in its current view, out of the crash view
	public virtual void Setup()
	{
		crashed = false;
		// Any mode other than 0 or 1 falls to the fixed view, and FixedCamera then stores it as 2.
		if (cameraMode == 0)
		{
			FollowCamera();
		}
		else if (cameraMode == 1)
		{
			InsideCamera();
		}
		else
		{
			// The camera is moved to the holder before FixedCam is enabled, so the fixed view
			// starts there.
			fixedScript.ToHolder();
			FixedCamera();
		}
	}

	public virtual void SetupCameraViewDist(int device)
	{
		// device indexes view_dist, so it must be below the array's length.
		camera.farClipPlane = view_dist[device];
	}

	public virtual void SetTarget(Transform target_, Transform insideTarget_)
	{
		target = target_;
		insideTarget = insideTarget_;
		// The inside target is kept here only; LateUpdate copies its pose in mode 1.
		followScript.target = target;
		fixedScript.target = target;
	}

	public virtual void SetFollowCam(CameraFollowInfo info)
	{
		followScript.distance = info.distance;
		followScript.height = info.height;
	}

	public virtual void ChangeCamera()
	{
		// Wraps 2 back to 0; Setup also leaves the crash view.
		cameraMode = (cameraMode + 1) % 3;
		Setup();
	}

	public virtual void ChangeFixedHolder(Transform holder)
	{
		fixedScript.holder = holder;
		// While crashed the camera stays put; the new holder is only stored, and the next Setup
		// moves the camera to it.
		if (cameraMode == 2 && !crashed)
		{
			fixedScript.ToHolder();
		}
	}

	public virtual void FollowCamera()
	{
		cameraMode = 0;
		fixedScript.enabled = false;
		followScript.enabled = true;
	}

	private void InsideCamera()
	{
		cameraMode = 1;
		followScript.enabled = false;
		fixedScript.enabled = false;
	}

	// the fixed view starts where the camera stands (RocketModeController places it first)
	public virtual void FixedCamera()
	{
		cameraMode = 2;
		followScript.enabled = false;
		fixedScript.enabled = true;
	}

	public virtual void Crashed()
	{
		crashed = true;
		followScript.enabled = false;
		fixedScript.enabled = false;
	}

	// key "c" (InputController.KeyboardControl): the follow view looks back at the vehicle from the front
	public virtual void InvertView()
	{
		followScript.inverted = !followScript.inverted;
	}

	public virtual void LateUpdate()
	{
		// In the crash view only the rotation follows the target, since both scripts are disabled.
		if (crashed)
		{
			if (target)
			{
				transform.LookAt(target);
			}
		}
		else if (cameraMode == 1 && insideTarget)
		{
			transform.position = insideTarget.position;
			transform.rotation = insideTarget.rotation;
		}
	}
}
