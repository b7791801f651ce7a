/******************************************
*
*	GameButtonPlacer.cs
*	Place gui object according to GameButtonPositioner.button_positions parameters.
*
*	C# script + class assign
*
*******************************************/
using UnityEngine;
using System.Collections;

public class GameButtonPlacer : MonoBehaviour {

	public int button_position;
	public bool isLeft;
	public GameButtonPositioner button_positioner;

	public SceneController_game sceneController;

	private bool setted_up = false;

	/// <summary>
	/// Runs as a coroutine and waits one frame at a time until the scene controller reports start1,
	/// then places the button.
	/// </summary>
	public virtual IEnumerator Start(){
		sceneController = (SceneController_game)FindObjectOfType(typeof(SceneController_game));
		while(!sceneController.start1) yield return null;
		Setup();
	}

	public virtual void Setup(){
		// setted_up limits Setup to a single run, even if other code calls it later.
		if(!setted_up){
			setted_up = true;
			button_positioner = (GameButtonPositioner)FindObjectOfType(typeof(GameButtonPositioner));
			Debug.Log("GameButtonPlacer   Setup()  gameObject.name = " +gameObject.name +"  ");
			// button_position picks an entry in the positioner's table, and isLeft picks the stick
			// it is placed next to and whether the offset is mirrored.
			transform.position = button_positioner.PositionButtonRelativeToStick(button_position, isLeft);
			Debug.Log("GameButtonPlacer   Setup()  gameObject.name = " +gameObject.name +" this.transform.position =  " +this.transform.position);
		}
	}
}
