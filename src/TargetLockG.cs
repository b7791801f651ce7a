/*
 * Turns its object to face the camera passed to Setup each frame; Setup must run before the first
 * Update.
 */
using UnityEngine;

public class TargetLockG : MonoBehaviour {
	
	public bool blink;
	
	public Transform target;
	
	private Transform this_transform;
	
	public Transform mainCam;
	
	
	public void Setup(Transform mc, Transform trgt) {
		mainCam = mc;
		target = trgt;
		
		this_transform = transform;
	}
	
	// Update is called once per frame
	void Update () {
		
		this_transform.LookAt(mainCam);
		
	}
}
