/*
 * Drives an aircraft cargo bay: it creates two on-screen buttons, animates the bay doors open or
 * closed, and drops a loaded crate. Start must run Setup before SetupReleaseButton, because Setup
 * looks up the scene controller that both button builders use for the GUI stick roots and the
 * device-resolution index. ActivateDoor arms a move, and Update then calls MoveDoor every frame
 * until every door reaches its target. Only while the doors are open can ReleaseCargo hand a force
 * to the crate's own component.
 */
using UnityEngine;
[System.Serializable]
public class CargoBay  : MonoBehaviour
{
	public CargoDoor[] cargoDoors;
	public Transform cargo_holder;
	public GameObject cargo_door_button_pref;
	public Vector3[] cargo_door_button_pos;
	public string gui_root_name="RightStick";
	public string button_function_name_1;
	public GameObject cargo_release_button_pref;
	public Vector3[] cargo_release_button_pos;
	public string gui_root_name_release="RightStick";
	public string button_function_name_release;
	public bool turbolence_active;
	public float turbolence_intensity;
	public float min_speed_for_turbolence;
	public PlaneController planeController;
	public GameObject actual_cargo;
	public Vector3 cargo_release_force;
	public bool opened;
	bool lock_check;
	int status;
	int i;
	Quaternion tmp_rot;
	bool[] rot_check;
	public GameObject cg_but;
	public GameObject cgr_but;
	GameObject button_root;
	GameObject button_root_release;
	public SceneController_game sceneController;
	Button_univ cargo_b_contr;
	Button_univ release_b_contr;
	CargoCratePlane actual_crate_cont;
	public GameObject debug_crate;
	
	GameObject old_buttons_o;
	GameObject old_buttons_r;
	
	Transform stored_transform_r;
	Vector3 stored_pos_r;
	Transform stored_transform_o;
	Vector3 stored_pos_o;
	public bool move;
	

public virtual void  Start (){
		Setup();
		SetupReleaseButton();
		if(debug_crate)
		LoadCargo(debug_crate);
	}


public virtual void  Setup (){
		
		// Button copies left in the scene are found by their Instantiate clone names and
		// destroyed, so running setup again does not stack duplicate buttons.
		old_buttons_o = GameObject.Find(cargo_door_button_pref.name+"(Clone)");
		old_buttons_r = GameObject.Find(cargo_release_button_pref.name+"(Clone)");
		
		if(old_buttons_o)
		DestroyImmediate(old_buttons_o);
		if(old_buttons_r)
		DestroyImmediate(old_buttons_r);
		
		sceneController = (SceneController_game) FindObjectOfType(typeof(SceneController_game));
		
		button_root = sceneController.main_gui.right_stick.gameObject;
		
		cg_but = (GameObject) Instantiate (cargo_door_button_pref,transform.position,Quaternion.identity);
		cg_but.transform.parent = button_root.transform;
		// The device-resolution index picks the matching button position, so the array needs an
		// entry for every resolution index.
		cg_but.transform.localPosition = cargo_door_button_pos[sceneController.actual_device_res];
		cargo_b_contr = (Button_univ) cg_but.GetComponent(typeof(Button_univ));
		cargo_b_contr.Setup(gameObject,button_function_name_1);
		
		
		
		// The rest rotations saved here are the base that MoveDoor multiplies each door's open and
		// closed offsets onto.
		for ( i=0;i<cargoDoors.Length;i++){	//salvo posizione iniziale
			cargoDoors[i].start_rot = cargoDoors[i].tr.localRotation;
		}
		
		
	}

public virtual void  SetupReleaseButton (){
		// This button is placed under the left stick, and it depends on the sceneController that
		// Setup assigns.
		button_root_release = sceneController.main_gui.left_stick.gameObject;
		cgr_but = (GameObject) Instantiate (cargo_release_button_pref,transform.position,Quaternion.identity);
		cgr_but.transform.parent = button_root_release.transform;
		cgr_but.transform.localPosition = cargo_release_button_pos[sceneController.actual_device_res];
		release_b_contr = (Button_univ) cgr_but.GetComponent(typeof(Button_univ));
		release_b_contr.Setup(gameObject,button_function_name_release);
	}

public virtual void  Update (){
		
		bool temp_test_open=false;
		bool temp_test_release=false;
			
		if(move)
			MoveDoor();
		// The keyboard keys mirror the two buttons: Space releases the cargo and C toggles the
		// doors.
		if (Input.GetKeyDown (KeyCode.Space) || temp_test_open==true)
			ReleaseCargo();
		if (Input.GetKeyDown (KeyCode.C) || temp_test_release==true)
			ActivateDoor();
			
	}

public virtual void  ActivateDoor (){
		// A press during a move is ignored, so a door cannot reverse halfway through.
		if(!move){
			move=true;
			status=0;
			// The per-door flags make sure each door adds to status only once.
			rot_check = new bool[cargoDoors.Length];
		}
	}

public virtual void  MoveDoor (){
		
		lock_check = true;
		
		if (opened){
			//CLOSING
			if (cargoDoors != null && cargoDoors.Length > 0){
				for ( i=0;i<cargoDoors.Length;i++){
					 // The target is the rest rotation plus rotVector scaled by the closed angle,
					 // so (1,0,0) with closed_pos 0 gives back the rest pose.
					 tmp_rot = cargoDoors[i].start_rot * Quaternion.Euler(cargoDoors[i].rotVector * cargoDoors[i].closed_pos);
					cargoDoors[i].tr.localRotation = Quaternion.Slerp(cargoDoors[i].tr.localRotation, tmp_rot, Time.deltaTime * cargoDoors[i].open_speed);
					
					// Slerp by a per-frame fraction slows down as it nears the target, so
					// finishing depends on Unity's approximate Quaternion equality.
					if(cargoDoors[i].tr.localRotation==tmp_rot&&!rot_check[i]){
						rot_check[i]=true;
						status++;
					}
				}
				
				// The state flips only after every door has arrived, and only then does turbulence
				// switch and the move stop.
				if(status ==cargoDoors.Length){
					opened=false;
					if(turbolence_active&&planeController)
					planeController.DeactivateTurbolence();
					move = false;
				}
			}
		}
		else{
			//OPENING
			if (cargoDoors != null && cargoDoors.Length > 0){
				for ( i=0;i<cargoDoors.Length;i++){
					 tmp_rot = cargoDoors[i].start_rot * Quaternion.Euler(cargoDoors[i].rotVector * cargoDoors[i].open_pos);
					cargoDoors[i].tr.localRotation = Quaternion.Slerp(cargoDoors[i].tr.localRotation, tmp_rot, Time.deltaTime * cargoDoors[i].open_speed);
					
					if(cargoDoors[i].tr.localRotation==tmp_rot&&!rot_check[i]){
						rot_check[i]=true;
						status++;
					}
				}
				
				if(status ==cargoDoors.Length){
					opened=true;
					if(turbolence_active&&planeController)
					planeController.ActivateTurbolence(turbolence_intensity,min_speed_for_turbolence);
					move = false;
				}
			}
		}
		
		lock_check = false;
	}

public virtual void  LoadCargo ( GameObject pref   ){
		// Only one crate can be held, and later loads are ignored until ReleaseCargo clears the
		// flag.
		if(!cargo_loaded){
			cargo_loaded = true;
			actual_cargo = (GameObject) Instantiate(pref,cargo_holder.position,cargo_holder.rotation);
			actual_cargo.transform.parent = cargo_holder;
			// Setting the local position to zero snaps the crate onto the holder's origin after
			// parenting.
			actual_cargo.transform.localPosition = new Vector3(0,0,0);
			actual_crate_cont = (CargoCratePlane) actual_cargo.GetComponent(typeof(CargoCratePlane));
		}
	}

public virtual void  ReleaseCargo (){
		if ( cargo_loaded && opened ){
			
			//anti esplosione 
			if(planeController.actual_speed<6)
			real_cargo_force = cargo_release_force;
			else
			real_cargo_force = cargo_release_force*0.3f;
			
			actual_crate_cont.ReleaseCrate(real_cargo_force);
			cargo_loaded=false;
		}
		
	}

private Vector3 real_cargo_force;

private bool cargo_loaded;

public virtual void  Main (){}
}
