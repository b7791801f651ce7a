/*
 * Toggles cont's options menu on a touch start or a mouse release.
 */
using UnityEngine;

public class OptionsMenuShowHide : MonoBehaviour {
	
	public OptionsMenu cont;
	
	public void FingerBegin( Touch evt ) {
		cont.ShowHide();
	}
	
	public void OnMouseUp () {
		cont.ShowHide();
	}
}
