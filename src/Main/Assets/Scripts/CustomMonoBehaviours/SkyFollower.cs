/*
 * Keeps this object horizontally on top of the camera by copying the camera's x and z every frame
 * while leaving its own height alone; ResizeMe sets a uniform scale.
 */
using UnityEngine;

[System.Serializable]
public class SkyFollower : MonoBehaviour {
	public Transform camera_t;
	public Transform flare_pos;
	public Transform sun_pos;
	private Vector3 wanted_pos;
	public virtual void ResizeMe(int Scale)
	{
		transform.localScale = new Vector3(Scale,Scale,Scale);
	}

	public void LateUpdate(){
		Vector3 pos = transform.position;
		pos.x = camera_t.position.x;
		transform.position = pos;
		pos = transform.position;
		pos.z = camera_t.position.z;
		transform.position = pos;
	}
}
