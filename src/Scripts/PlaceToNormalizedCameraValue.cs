/*
 * Pins the object to a fixed viewport position of its root GUI camera once the scene has started,
 * changing only the enabled axes.
 */
using UnityEngine;

public class PlaceToNormalizedCameraValue : MonoBehaviour {

	public bool updateHorizontal = true;
	public bool updateVertical = true;
	public Vector3 normalizedPosition;		// position in normalized camera units (from 0 to 1)

	private Vector3 normalizedPositionVec3;
	private Camera guiCamera;
	private GuiController guiController;

	public void Start() {
		// Expects the root object to carry both the Camera and the GuiController.
		guiCamera = transform.root.camera;
		normalizedPositionVec3 = new Vector3(normalizedPosition.x, normalizedPosition.y, 0);
		guiController = (GuiController)guiCamera.GetComponent(typeof(GuiController));
	}

	public void Update() {
		// Before start1, viewport point (-1,-1) lies left of and below the visible area, keeping
		// the object off screen.
		if (guiController.sceneController.start1)
			SetPosition(normalizedPositionVec3);
		else
			SetPosition(-Vector3.one);
	}

	public void SetPosition(Vector3 normalizedPos) {
		Vector3 position = transform.position; 
		Vector3 worldPos;
		worldPos = guiCamera.ViewportToWorldPoint(normalizedPos);
		if (updateHorizontal) position.x = worldPos.x;
		if (updateVertical) position.y = worldPos.y;
		transform.position = position;
	}
}
