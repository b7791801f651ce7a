using UnityEngine;
using System.Collections;

public class MiniMap : MonoBehaviour {
	
	public bool miniMap_active = true;
	
	public GameObject map_display;
	public GameObject pointer_display;
	public Vector2 centerOfMap;	// center of the map display alpha-numeric units
	public Vector2 mapSize;		// side of the map display square in alpha-numeric units
	
	public Transform target;	// the target
	
	public Vector3 centerOfRealScenario;	// center of the scenario in scene units measures
	public Vector2 realScenarioSide;		// size of the representative square of the scenario in scene units measures (?)
	
	public Transform pointer;	// the transform corresponding to the object pointer
	public SceneController_game sceneController;
	
	// Use this for initialization
	public IEnumerator Start () {
		if (miniMap_active) {
			while (!sceneController.start1)
				yield return null;
			target = sceneController.smoothedTarget;
		}
	}
	
	public void OnEnable() {
		StartCoroutine(Setup());
	}
	
	public IEnumerator Setup () {
		yield return new WaitForSeconds(0.1f);
		
		if (!miniMap_active) {
			map_display.active = false;
			pointer_display.active = false;
		}
		
		if (miniMap_active && target)
			SetPosition();
	}
	
	// while it shows, the pointer follows the target
	public void Update() {
		if (miniMap_active && target)
			SetPosition();
	}
	
	public void SetPosition() {
		
		float z_pos = centerOfMap.y + ((target.position.z - (centerOfRealScenario.z * -1)) * (mapSize.y / realScenarioSide.y) * -1);	
		pointer.transform.localPosition = new Vector3 (pointer.transform.localPosition.x,
					z_pos,
					pointer.transform.localPosition.z);
		
		float x_pos = centerOfMap.x + ((target.position.x - (centerOfRealScenario.x * -1)) * (mapSize.x / realScenarioSide.x) * -1);
		pointer.transform.localPosition = new Vector3 (x_pos,
					pointer.transform.localPosition.y,
					pointer.transform.localPosition.z);	
	}
}
