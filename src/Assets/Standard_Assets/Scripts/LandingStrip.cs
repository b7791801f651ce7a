/*
 * Tracks one airstrip's landed state and its saved total landing count, and places the airstrip's
 * arrow marker on the map. Start finds the scene controller and waits for its start0 flag; then
 * Setup builds the PlayerPrefs key and loads the total. Landed counts a landing once, saves the
 * total and reports to the AirstripManager. TakeOff clears the flag so the next landing counts
 * again.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class LandingStrip  : MonoBehaviour {
public GameObject root_obj;
public int id;
public string strip_name;
public string save_suffix;

public RunwayInfo runway;

public bool landed;

public int score;
public SceneController_game sceneController;

public Transform[] start_pos;

public float landing_time_check;
public Transform fixedCameraPos;
float next_landing_time=0;

public int lod_area;
public AirstripManager airstripManager;
public GameObject map_runway_arrows;
	
public virtual void  SetupLodArea ( int ar  ){
		lod_area = ar;
	}
	
public virtual IEnumerator  Start (){
		
		sceneController= (SceneController_game)FindObjectOfType(typeof(SceneController_game));
		
		if (!root_obj)
		root_obj = gameObject;
		
		//bisogna attendere che siano stati controllati tutti gli script SetupLod() di tutti gli aereoporti per essere sicuri che non ne siano attivi 2 vicini
		while(!sceneController.start0)
		yield return null;
		// Setup reads sceneController.persis, so it must run only after the wait above.
		Setup();
		
	}
	
/// <summary>
/// Any earlier marker is destroyed first, so repeated calls leave a single copy under the map_gui
/// object.
/// </summary>
public virtual void  SetupMapRunwayArrows (){
		if(map_runway_arrows)
		DestroyImmediate(map_runway_arrows);
		
		if(!airstripManager)
		airstripManager =(AirstripManager) FindObjectOfType(typeof(AirstripManager));
		
		map_runway_arrows = (GameObject)Instantiate(airstripManager.airstripMapSetup.runway_signs_preMade,
													transform.position+transform.TransformDirection(airstripManager.airstripMapSetup.runway_signs_offset),
													transform.rotation);
													
		GameObject map_gui = GameObject.Find("map_gui");
		map_runway_arrows.transform.parent=map_gui.transform;
		
		map_runway_arrows.transform.localScale = new Vector3(0.45f,0.45f,0.45f);
		// The y value is read back after x is set, so the added 90 degrees applies to the angle
		// Unity reports after the x change.
		float tmp_angle = -90;
		Vector3 tmp_eulAngl  = map_runway_arrows.transform.eulerAngles;
		tmp_eulAngl.x = tmp_angle;
		map_runway_arrows.transform.eulerAngles = tmp_eulAngl;
		float tmp_angl = map_runway_arrows.transform.eulerAngles.y+90;
		tmp_eulAngl  = map_runway_arrows.transform.eulerAngles;
		tmp_eulAngl.y = tmp_angl;
		map_runway_arrows.transform.eulerAngles = tmp_eulAngl;
	}
	
	public virtual void  Setup (){
		// For example, scenario_resource "s1" and strip_name "north" give the prefix "s1_/north_/"
		// and the key "s1_/north_/_total_landings".
		save_suffix = sceneController.persis.scenario_resource+"_/"+strip_name+"_/";
		// GetInt returns 0 when nothing has been saved under this key yet.
		runway.total_landing_counter = PlayerPrefs.GetInt(save_suffix+"_total_landings");
	}

	public virtual void  Landed (){
		
		// Calls made while landed do nothing until TakeOff resets the flag.
		if(!landed){
			
			landed=true;
			AddLandingCounter();
			Debug.Log("Airstrip : "+strip_name+" >>>>> PLANE LANDED <<<<<<  landing counter : "+runway.landing_counter);
			
			airstripManager.Landed(runway,start_pos,id);
		}
		
		
	}
	
	public virtual void  TakeOff (){
		landed = false;
		airstripManager.TakeOff();
		Debug.Log("Airstrip : "+strip_name+" >>>>> PLANE TOOK OFF <<<<<<  landing counter : "+runway.landing_counter);
	}
	
	public virtual void  AddLandingCounter (){
		runway.landing_counter ++;
		runway.total_landing_counter++;
		//la total si salva in database
		PlayerPrefs.SetInt(save_suffix+"_total_landings",runway.total_landing_counter);
	}
	
	public virtual void  OnTriggerEnter (){}
	
	public virtual void  Main (){}
}
