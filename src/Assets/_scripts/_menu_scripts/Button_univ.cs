/****************************************************

Button_univ.cs
Reusable mesh button script with lots of options.
It can do three things:

	change the current window (only by the number of the window)
	launch a gui action
	send a message to another script (or maybe to itself)

It can work on different ways (see in the inspector):

	change window and launch an action
	launch an action
	change window
	send a message

It plays its sound through the scene controller's gui audio.
*****************************************************/
using UnityEngine;
using System.Collections;

[AddComponentMenu("MyGUI/Button_univ")]
public class Button_univ : MonoBehaviour {

	public int this_id;
	public bool send_id;

	public bool isAction;
	public bool isBoth;
	public bool isManaged;

	public string script_obj_name;
	public string functionToCall;
	public GameObject script_obj;
	public int window_id;
	public int action_id;

	public int button_id;
	public int sound_id;

	public bool close_window;
	public int close_window_id;

	public MeshFilter mesh_;
	public Mesh regular;
	public Mesh pressed;

	public SceneController_game sceneController;
	private bool check = false;

	private float press_time;

	public virtual void Start(){
		sceneController = GameObject.Find("SceneController").GetComponent<SceneController_game>();
	}

	public virtual void OnDestroy(){
		script_obj = null;
	}

	public virtual void Setup(GameObject so, string ftc){
		script_obj		= so;
		functionToCall	= ftc;
	}

	public virtual void OnEnable(){
		if(isManaged && !script_obj) script_obj = GameObject.Find(script_obj_name);
	}

	public virtual IEnumerator FingerEnd(){
		if(!check){
			check = true;
			press_time = Time.realtimeSinceStartup;
			if(mesh_)	mesh_.mesh = pressed;
			sceneController.gui_audio.PlaySound(sound_id);
			
			while(Time.realtimeSinceStartup < (press_time+0.15f)) yield return null;
			if(mesh_)	mesh_.mesh = regular;
			
			if(!isAction){
				sceneController.guiController.MoveWindow(window_id, close_window, close_window_id);
				if(isBoth) sceneController.guiController.GuiAction(action_id);
			}
			else{
				if(!isManaged){
					sceneController.guiController.GuiAction(action_id);
					if(isBoth) sceneController.guiController.MoveWindow(window_id, close_window, close_window_id);
				}
				else{
					if(!send_id) script_obj.SendMessage(functionToCall, SendMessageOptions.DontRequireReceiver);
					else script_obj.SendMessage(functionToCall, this_id, SendMessageOptions.DontRequireReceiver);
				}
			}
			check = false;
		}
	}

	public virtual void OnMouseUp(){
		StartCoroutine(FingerEnd());
	}
}
