/******************************************
*
*	GameEndButton_Menu
*	Send message to GameEndWindow.CS called MenuButtonPress.
*
*	C# script + class assign
*
*	[ REQUIRE ]: GameEndWindow.CS
*				 GameEndButton.CS
*				 GameEndButton_retry.CS
*
*******************************************/
using UnityEngine;

public class GameEndButton_Menu : MonoBehaviour {

	public GameEndWindow window_controller;

	public virtual void FingerEnd(){
		window_controller.MenuButtonPress();
	}

	public virtual void OnMouseUp(){
		window_controller.MenuButtonPress();
	}
}
