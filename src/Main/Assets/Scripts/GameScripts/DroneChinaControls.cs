/*
 * Passes menu choices for go-home and flight mode on to the scene controller. On Awake it finds
 * that controller in the scene and the PlaneController among the children.
 */
using UnityEngine;

[System.Serializable]
public class DroneChinaControls : MonoBehaviour{
	private SceneController_game sceneControllerGame;
	private PlaneController planeController;
	bool prevGoHome=true;
	
	public virtual void Awake(){
		sceneControllerGame = (SceneController_game)FindObjectOfType(typeof(SceneController_game));
		planeController = (PlaneController)GetComponentInChildren(typeof(PlaneController));
	}
	//MENU INPUT
	public void SetGoHome(bool goHome){
		// Only a toggle exists, so it is called just when the wanted state differs from the
		// plane's current droneGoHome.
		if(goHome!=planeController.droneGoHome)
				sceneControllerGame.Drone_ToggleGoHome();
	}
	public void SetFlightMode(int mode){ 
		if(sceneControllerGame.drone_flightMode != mode)sceneControllerGame.Drone_SetFlightMode(mode);
		
	}
	
	
	
}
