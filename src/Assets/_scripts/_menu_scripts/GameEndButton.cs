/******************************************
*
*	GameEndButton
*	Send message to GameEndWindow.CS for managing end of game events.
*
*	C# script + class assign
*
*	[ REQUIRE ]: GameEndWindow
*				 GameEndButton_retry
*				 GameEndButton_Menu
*
*******************************************/
using UnityEngine;

public class GameEndButton : MonoBehaviour {

	public GameEndWindow window_controller;

	public virtual void FingerEnd(){
		window_controller.ButtonPress();
	}

	public virtual void OnMouseUp(){
		window_controller.ButtonPress();
	}
}
