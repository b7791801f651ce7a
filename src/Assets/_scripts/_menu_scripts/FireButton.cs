/******************************************
*
*	FireButton.cs
*	Launch weapon on special event.
*
*	C# script + class assign
*
*******************************************/
using UnityEngine;
using System.Collections;

public class FireButton : MonoBehaviour {

	/// <summary>
	/// Stays false until Setup supplies weaponController, so touches that come earlier are ignored.
	/// </summary>
	public bool ready = false;
	public WeaponController weaponController;
	public bool chinaControllerCameraButton = true; 
	public bool chinaControllerMicrophoneButton = true;

	public virtual void Setup(WeaponController reference){
	 	// Get Reference to Weapon Controller
	 	weaponController = reference;
	 	ready = true;
	}

	public virtual IEnumerator CheckChinaController(){
		yield break;
	}

	public virtual void FingerBegin(Touch evt){
		if(ready){
			// firing remains true from finger down until FingerEnd clears it, so it follows how
			// long the button is held.
			weaponController.firing = true;
		}
	}

	public virtual void FingerEnd(Touch evt){
		if(ready){
			weaponController.firing = false;
		}
	}
}
