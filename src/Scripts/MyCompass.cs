/*
 * Scrolls a compass strip texture sideways to follow the Y rotation of the scene controller's
 * smoothed target. Start waits frame by frame for the controller's start1 flag, then takes the
 * target and sets start. MyUpdate is not a Unity message, so it must be called from elsewhere.
 */
using UnityEngine;
using System.Collections;

public class MyCompass : MonoBehaviour {
	
	public Transform target;
	public Transform compassDisplay;
	public float heading = 0;
	public float offsetCalc = 0;
	public float updateFreq = 0.05f;
	public float timer = 0;
	public SceneController_game sceneController;
	public float damping;
	
	public bool start = false;
	
	// Use this for initialization
	public IEnumerator Start () {
		 sceneController = (SceneController_game)FindObjectOfType(typeof(SceneController_game));
		while (!sceneController.start1)
		  yield return null;
		target = sceneController.smoothedTarget;
		start = true;
	}
	
	public void MyUpdate () {
		if (start) {
			timer += Time.deltaTime;
			
			heading = target.eulerAngles.y;
			
			// The yaw in degrees is scaled into a texture offset; for example, a heading of 90
			// gives 0.243.
			offsetCalc = heading * 0.0027f;
			compassDisplay.renderer.material.mainTextureOffset = new Vector2( offsetCalc, compassDisplay.renderer.material.mainTextureOffset.y );
			if (timer > 1/updateFreq) {
				timer = 0;
			}
		}
	}	
}
