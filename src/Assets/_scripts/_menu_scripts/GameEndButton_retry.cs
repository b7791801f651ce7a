/******************************************
*
*	GameEndButton_retry
*	Send message to GameEndWindow.CS called RetryButtonPres.
*
*	C# script + class assign
*
*	[ REQUIRE ]: GameEndWindow.CS
*				 GameEndButton.CS
*				 GameEndButton_Menu.CS
*
*******************************************/
using UnityEngine;

public class GameEndButton_retry : MonoBehaviour {

	public GameEndWindow window_controller;

	public virtual void FingerEnd(){
		StartCoroutine(window_controller.RetryButtonPres());
	}

	public virtual void OnMouseUp(){
		StartCoroutine(window_controller.RetryButtonPres());
	}
}
