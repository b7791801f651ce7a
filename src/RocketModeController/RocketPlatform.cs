/*
 * Holds the rocket on the pad: Setup snaps it to rocketHolder and sets each hook's local x angle
 * to hookedRot. Ignition starts the rocket's own ignition coroutine and swings the hooks toward
 * downRot each frame until any hook gets within 0.1 degrees.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class RocketHook{
	public Transform tr;
	public float hookedRot;
	public float downRot;
	public bool status;
}

public class RocketPlatform : MonoBehaviour {
	public RocketHook[] hoooks;
	public Transform rocketHolder;
	public RocketController rocketController;
	private bool rotating = false;
	
	public void Setup(RocketController rC){
		rocketController = rC;
		rocketController.transform.position = rocketHolder.position;
		rocketController.transform.rotation = rocketHolder.rotation;
		for (int i = 0; i < hoooks.Length; i++){
			Vector3 hookedAngles = hoooks[i].tr.localEulerAngles;
			hookedAngles.x = hoooks[i].hookedRot;
			hoooks[i].tr.localEulerAngles = hookedAngles;
		}
		rotating = false;
	}
	
	public IEnumerator Ignition () {
		StartCoroutine(rocketController.Ignition());
		rotating = true;
		while(rotating){
			for (int i = 0; i < hoooks.Length; i++){
				// LerpAngle handles the wrap across 0/360; at 60 fps each hook closes about a
				// sixth of its remaining angle per frame.
				float myNewRotationX = Mathf.LerpAngle(hoooks[i].tr.localEulerAngles.x,hoooks[i].downRot,Time.deltaTime * 10);
				Vector3 hookAngles = hoooks[i].tr.localEulerAngles;
				hookAngles.x = myNewRotationX;
				hoooks[i].tr.localEulerAngles = hookAngles;
				// Checked after every hook has moved this frame, so a single hook that arrives
				// ends the loop on the next check.
				if (Mathf.Abs(Mathf.DeltaAngle(hoooks[i].tr.localEulerAngles.x, hoooks[i].downRot)) < 0.1f)	rotating = false;
			}
			yield return null;
		}
	}
}
