/*
 * Drives a PlusMinusController as a plus or minus button. Start sets mod to +1 or -1. A press
 * swaps in the pressed mesh and steps the controller. While the button is held it keeps stepping,
 * but no more than once every update_time seconds.
 */
using UnityEngine;

public class PlusMinusButton : MonoBehaviour {
	
	public PlusMinusController thisController;
	public bool isPlus = false;
	public MeshFilter this_mesh;
	public Mesh reg_mesh;
	public Mesh press_mesh;
	public bool pressed = false;
	public float update_time;
	
	public float mod = 0;
	
	private float next_update_time;
	private bool mouseCheck;
	
	// Use this for initialization
	public void Start () {
		if (isPlus)
			mod = 1;
		else
			mod = -1;
	}
	
	public void FingerBegin (Touch evt) {
		pressed = true;
		this_mesh.mesh = press_mesh;
		UpdateController();
	}
	
	
	public void FingerStatic (Touch evt) {
		if (pressed)
			UpdateController();
	}
	
	public void FingerEnd (Touch evt) {
		if (pressed)
			this_mesh.mesh = reg_mesh;
		pressed = false;
	}
	
	
	public void UpdateController () {
		if (Time.time > next_update_time) {
			next_update_time = Time.time + update_time;
			thisController.ButtonPress (mod);
		}
	}
	
	/// <summary>
	/// The first call begins the press. Any later call before OnMouseUp counts as holding the
	/// button and goes through FingerStatic.
	/// </summary>
	public void OnMouseDown () {
		if (!mouseCheck) {
		FingerBegin (new Touch());
		mouseCheck = true;
		}
		else FingerStatic (new Touch());
	}
	
	public void OnMouseUp () {
		FingerEnd (new Touch());
		mouseCheck = false;
	}

}
