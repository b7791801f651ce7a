/******************************************
*
*	GameEndWindow.cs
*	
*	C# script + class assign
*
*******************************************/
using UnityEngine;
using System.Collections;

/// <summary>
/// UpdatePanel shows and fills the end panel. SetupButtons, ButtonCheck and IsHighScore then reveal
/// parts of it, and the GameEndButton scripts route presses here.
/// </summary>
public class GameEndWindow : MonoBehaviour {

	public TextMesh			button_txt;
	public GameObject		button_retry;
	public GameObject		button_menu;
	public SceneController_game	sceneController;

	public GameObject		highscore_txt;

	public TextMesh			title;
	public TextMesh			content;
	private string			title_t;
	private string			content_t;
	/// <summary>
	/// Character limits above which title and content go through TextHandler.Wrap.
	/// </summary>
	public int				line_length;
	public int				lines;
	public int				title_length;
	private string			cnt;
	private string			ttl;


	public virtual void Start(){
		sceneController = GameObject.Find("SceneController").GetComponent<SceneController_game>();
	}

	public virtual void OnEnable(){}

	/// <summary>
	/// Hides the high-score text and every button, so anything shown before UpdatePanel activates
	/// the panel gets hidden again.
	/// </summary>
	public virtual void EnableSetup(){
		highscore_txt.active = false;
		button_txt.gameObject.SetActiveRecursively(false);
		button_retry.active = false;
		button_menu.active = false;
	}

	public virtual void ButtonPress(){

		// DontRequireReceiver lets the message pass silently if the current game mode has no Next
		// handler.
		sceneController.actual_gameMode_root.SendMessage("Next", SendMessageOptions.DontRequireReceiver);
	}

	public virtual void MenuButtonPress(){
		StartCoroutine(sceneController.main_gui.LoadMenu()); 
	}

	public virtual void ButtonCheck(string txt){
		button_txt.gameObject.SetActiveRecursively(true);
		button_txt.text = "NEXT";
	}

	/// <summary>
	/// With st 0, retry and menu appear and menu takes the NEXT button's place while NEXT is
	/// hidden. With st 1, all three appear. Any other value leaves the buttons as they are.
	/// </summary>
	public virtual void SetupButtons(int st){
		if(st == 0){// last stage finished
			button_retry.gameObject.active = true;
			button_menu.gameObject.active = true;
			button_menu.transform.position = button_txt.gameObject.transform.position;
			button_txt.gameObject.active = false;
		}
		else if(st == 1){// ordinary level
			button_retry.gameObject.active = true;
			button_menu.gameObject.active = true;
			button_txt.text = "NEXT";
			button_txt.gameObject.active = true;
		}
	}

	public virtual IEnumerator RetryButtonPres(){
		StartCoroutine(sceneController.main_gui.Retry()); 
		yield return null;
	}

	public virtual void UpdatePanel(string title_, string content_){
		//state refresh
		if(!gameObject.active){
			gameObject.SetActiveRecursively(true);
			EnableSetup();
			SendMessage("ShowInterstitialAd");
		}
		
		if(Debug.isDebugBuild) Debug.Log("BlackPanel.js   UpdatePanel()    --- start ---");
		//handle text and wrap
		if(title_.Length > title_length){
			if(Debug.isDebugBuild) Debug.Log("BlackPanel.js   UpdatePanel()    --- 1 ---");
			ttl		= title_;
			title_t = TextHandler.Wrap(ttl, title_length, 0);
		}
		else title_t = title_;
		
		if(content_.Length > line_length){
			if(Debug.isDebugBuild) Debug.Log("BlackPanel.js   UpdatePanel()    --- 2 ---");						
			cnt = content_;
			if(Debug.isDebugBuild) Debug.Log("BlackPanel.js   UpdatePanel()    --- 2.5 ---");	
			content_t = TextHandler.Wrap(cnt, line_length, 0);
		}
		else content_t = content_;
		if(Debug.isDebugBuild) Debug.Log("BlackPanel.js   UpdatePanel()    --- 3 ---");	
		title.text	 = title_t;
		content.text = content_t;
	}

	public virtual void IsHighScore(){
		if(Debug.isDebugBuild) Debug.Log("GameEndWindow.js     >>>>>> IsHighScore() <<<<<< ");
		highscore_txt.gameObject.active = true;
	}
}
