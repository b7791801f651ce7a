/*
 * Shows one pooled on-screen text message. Setup fills the TextMesh, resets its height to
 * start_pos and sets an end time. Update can make the text drift upward at speed units per second.
 * Once the lifetime passes, MyEnd frees the message's slot in mainGui.onScreenMessages and
 * deactivates the object.
 */
using UnityEngine;


public class OnScreenMessageController : MonoBehaviour {
	
	public float speed;
	public float start_pos;
	public int id;
	public TextMesh txt;
	public bool mov;
	public float life_time;
	public bool activated = false;
	private float endTime;
	public MainGui mainGui;
	public int line_length = 35;
	
	public SceneController_game sceneController;
	
	// Use this for initialization
	
	public virtual void Start() {
		sceneController = (SceneController_game)GameObject.Find("SceneController").GetComponent(typeof(SceneController_game));
	}
	
	public virtual void Setup (string content, bool movement, float lifeTime) {
		// A call made while a message is still showing is ignored, so a new message can only be
		// set up after MyEnd clears activated.
		if (!activated) {			
			if (content.Length > line_length) 
				txt.text = TextHandler.Wrap(content, line_length, 0);
			else 
				txt.text = content;
			transform.localPosition = new Vector3(transform.localPosition.x, start_pos, transform.localPosition.z);
			activated = true;
			mov = movement;
			life_time = lifeTime;
			endTime = Time.time + life_time;
		}
	}
	
	// Update is called once per frame
	public virtual void Update () {
		if (activated) {
			if (mov)
				transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + (speed * Time.deltaTime), transform.localPosition.z);
			if (Time.time > endTime)
				MyEnd();
		}
	}
	
	public virtual void MyEnd () {
		activated = false;
		mainGui.onScreenMessages[id].busy = false;
		this.gameObject.active = false;
	}
}
