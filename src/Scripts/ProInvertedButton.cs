/*
 * Works as a toggle. Each touch end flips pressed, copies it to the input controller's
 * pro_inverted_button flag and shows meshes[1] when on and meshes[0] when off.
 */
using UnityEngine;

public class ProInvertedButton : MonoBehaviour {
	
	public bool ready = false;
	public InputController inputController;
	public Mesh[] meshes;
	public MeshFilter thisMesh;
	public bool pressed = false;
	public bool status = false;
	
	public void FingerBegin (Touch evt) {
		
	}
	
	public void FingerEnd (Touch evt) {
		if (!pressed) {
			pressed = true;
			inputController.pro_inverted_button = true;
		}
		else {
			pressed = false;
			inputController.pro_inverted_button = false;
		}
		CheckMesh (pressed);
	}
	
	
	public void CheckMesh (bool st) {
		
		if (st)thisMesh.mesh = meshes[1];
		else thisMesh.mesh = meshes[0];
	}
	
}
