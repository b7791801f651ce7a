using System;
using UnityEngine;

// The menu's stage camera orbit: while enabled (SceneController_menu.EnableTouchOrbit, once the
// camera has moved in to a panel that shows a vehicle), a one-finger drag sideways turns the
// camera around the target, the vehicle on show, about the world's up axis.
[Serializable]
public class TouchOrbit : MonoBehaviour
{
	// the point the camera turns around (the vehicle display position on the stage)
	public Transform target;
	
	// degrees turned for each pixel the finger moves
	public float speed = 0.3f;
	
	public virtual void Update()
	{
		if (Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Moved)
		{
			transform.RotateAround(target.position, Vector3.up, Input.GetTouch(0).deltaPosition.x * speed);
		}
	}
}
