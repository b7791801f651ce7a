/*
 * Runs the in-game HUD. Awake finds the scene and camera controllers and hides the optional
 * buttons and windows. The Start coroutine then waits for the scene controller's start0 flag to
 * hide the loading panel, and for its start1 flag to set started. Once started is true, LateUpdate
 * polls the compass, round indicator, damage bar, both timers and the arrow each frame, and Escape
 * leaves for the menu. Other code calls the public methods to switch button groups on, fill the
 * info and score panels, show messages and read or route plus/minus values by id. The timers keep
 * their state in the shared gameTime and countdownTimer objects, whose text targets must be set
 * before their active flags turn on.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class MainGui : MonoBehaviour
{
	public bool compass;
	public MyCompass compassController;
	public GameObject compass_display;
	public RoundIndicatorMain round_indicator;
	public SceneController_game sceneController;
	public GameObject[] fire_buttons;
	public GameObject[] autoFire_buttons;
	public GameObject[] pro_inverted_buttons;
	public MagnetButton[] magnet_buttons;
	public InfoPanel infoPanelController;
	public InfoPanel scorePanelController;
	public GameObject infoPanel;
	/// <summary>
	/// Holds the type_ last passed to SetupInfoPanel.
	/// </summary>
	public int infoPanel_type;
	/// <summary>
	/// Indexed first by device and then by panel type; each entry gives a local y position for the
	/// info panel.
	/// </summary>
	public InfoPanelPos[] infoPanel_pos;
	public BlackPanel blackPanelController;
	public BlackPanel loadingPanel;
	public OnScreenMessage[] onScreenMessages;
	/// <summary>
	/// Lifetime handed to every on-screen message slot in OnScreenMessageDisplay.
	/// </summary>
	public float onScreenMsg_life;
	public OnScreenMessage onScreenMessagesRed;
	public GameEndWindow gameEnd_window;
	public InfoWindow infoWindow;
	public InGameInfoWindow inGameInfo;
	public ArrowController arrowController;
	public GameObject arrow_obj;
	public bool arrow_active;
	public bool damage_bar;
	public DamageBar damage_bar_obj;
	public GameObject pause_button;
	public GameObject camera_button;
	public GameObject scorePanel_obj;
	/// <summary>
	/// Set true by SetupScorePanel and false by ScorePanelOff.
	/// </summary>
	private bool scorePanel_active;
	/// <summary>
	/// Gates all per-frame work in LateUpdate; only GameStart sets it.
	/// </summary>
	public bool started = false;
	public bool timer_active;
	public bool countdownTimer_active;
	public Timer gameTime;
	public CountdownTimer countdownTimer;
	public PlusMinusController[] plusMinusControllers;
	public PlusMinusInterface[] plusMinusInterfaces;
	public TextMesh plusMinusInterface_name_disp;
	/// <summary>
	/// Index into plusMinusInterfaces; starts at 0 and wraps in ChangePlusMinusInterface.
	/// </summary>
	private int actual_plusMinus_interface;
	public MultiplayerNetworkController multiplayerController;
	/// <summary>
	/// Mirrors the last call to FireButtonsOn or FireButtonsOff.
	/// </summary>
	public bool fire_button_status;
	/// <summary>
	/// Time after which GameTimer may rewrite its text; it throttles display updates to one every
	/// 0.3 s.
	/// </summary>
	private float gameTimer_next_update;
	/// <summary>
	/// Cycles to the next plus/minus interface and wraps, so with three interfaces index 2 goes to
	/// 0. The current interface's controllers are deactivated before the index moves, so only the
	/// new interface's controllers stay visible. An interface marked off hides the name label and
	/// activates nothing. The array must not be empty.
	/// </summary>
	public void ChangePlusMinusInterface ()
	{
		if (!plusMinusInterfaces[actual_plusMinus_interface].off)
		{
			for (int j = 0; j < plusMinusInterfaces[actual_plusMinus_interface].connected_controllers.Length; j++)
			{
				DeactivatePlusMinusController (plusMinusInterfaces[actual_plusMinus_interface].connected_controllers[j]);
			}
		}
		
		actual_plusMinus_interface++;
		if (actual_plusMinus_interface >= plusMinusInterfaces.Length) actual_plusMinus_interface = 0;
		
		if (!plusMinusInterfaces[actual_plusMinus_interface].off)
		{
			plusMinusInterface_name_disp.gameObject.active = true;
			plusMinusInterface_name_disp.text = plusMinusInterfaces[actual_plusMinus_interface].name;
			
			for (int j = 0; j < plusMinusInterfaces[actual_plusMinus_interface].connected_controllers.Length; j++)
			{
				ActivatePlusMinusController (plusMinusInterfaces[actual_plusMinus_interface].connected_controllers[j]);
			}
		}
		else
		{
			plusMinusInterface_name_disp.gameObject.active = false;
		}
	}
	
	/// <summary>
	/// When not assigned in the inspector, Setup fills these from the scene objects named LeftStick
	/// and RightStick.
	/// </summary>
	public Transform left_stick;
	public Transform right_stick;
	
	//INITIALIZE
	public void Awake ()
	{
		// Setup runs in Awake so that references are found and buttons are hidden before any Start
		// or LateUpdate uses them.
		Setup();
	}
	
	public IEnumerator Start()
	{
		// Polls once per frame. The order start0 then start1 matters: the loading panel goes away
		// first, and LateUpdate does nothing until GameStart sets started.
		while (!sceneController.start0)
		{
			yield return null;
		}
		
		LoadStart ();
		
		while (!sceneController.start1)
		{
			yield return null;
		}
		
		GameStart ();
	}
	
	public void Setup ()
	{
		// A MainCameraController must be in the scene, because the arrow reference is taken from
		// it on the next lines.
		sceneController = (SceneController_game)FindObjectOfType(typeof(SceneController_game));
		mainCameraController = (MainCameraController)FindObjectOfType(typeof(MainCameraController));
		arrowController = mainCameraController.arrowController;
		arrow_obj 		= arrowController.gameObject;
		
		if (!left_stick) 	left_stick 	= GameObject.Find ("LeftStick").transform;
		if (!right_stick)	right_stick = GameObject.Find ("RightStick").transform;
		
		int i;
		// Every fire, magnet, auto-fire and pro-inverted button starts hidden; the matching On,
		// Activate and Setup methods turn each group on later.
		for (i = 0; i < fire_buttons.Length; i++)
		{
			fire_buttons[i].active = false;
		}
		
		for (i = 0; i < magnet_buttons.Length; i++)
		{
			magnet_buttons[i].gameObject.active = false;
		}
		
		for (i = 0; i < autoFire_buttons.Length; i++)
		{
			autoFire_buttons[i].gameObject.active = false;
		}
		
		for (i = 0; i < pro_inverted_buttons.Length; i++)
		{
			pro_inverted_buttons[i].gameObject.active = false;
		}
		
		// When the damage bar is enabled it is shown with its children; otherwise it is hidden
		// only if its object is assigned.
		if (damage_bar) 
		{
			damage_bar_obj.obj.SetActiveRecursively (true);
		}
		else if (damage_bar_obj.obj)
		{
			damage_bar_obj.obj.SetActiveRecursively (false);
		}
		
		if (!compass)
		{
			compass_display.SetActiveRecursively(false);
		}
		// Both info windows stay hidden until other code shows them.
		infoWindow.gameObject.SetActiveRecursively (false);
		inGameInfo.gameObject.SetActiveRecursively (false);
		
		// The indicator is set up for its type here; LateUpdate later feeds it the radio signal
		// for type 0 or normalized battery for type 1.
		if (round_indicator.on)
		{
			round_indicator.indicatorController.Setup (round_indicator.indicator_type);
		}
	}
	
	/// <summary>
	/// device selects the row in infoPanel_pos and type_ selects the y value in it; only the
	/// panel's y changes.
	/// </summary>
	public void SetupInfoPanel (int device, int type_)
	{
		infoPanel_type = type_;
		Vector3 infoPanel_localPos = infoPanel.transform.localPosition;
		infoPanel_localPos.y			= infoPanel_pos[device].infoPanel_pos[type_];
		infoPanel.transform.localPosition = infoPanel_localPos;
	}
	
	/// <summary>
	/// Shows the score panel and lowers the pause and camera buttons to y -0.32 and -0.33 to clear
	/// it. RemoveScorePanel moves them back to 0; ScorePanelOff hides the panel without moving
	/// them.
	/// </summary>
	public void SetupScorePanel ()
	{
		scorePanel_active = true;
		scorePanel_obj.SetActiveRecursively (true);
		
		Vector3 pause_localPos = pause_button.transform.localPosition;
		pause_localPos.y			= -0.32f;
		pause_button.transform.localPosition = pause_localPos;
		
		Vector3 camera_localPos = camera_button.transform.localPosition;
		camera_localPos.y			= -0.33f;
		camera_button.transform.localPosition = camera_localPos;
	}
	
	public void ScorePanelOff ()
	{
		scorePanel_active = false;
		scorePanel_obj.SetActiveRecursively (false);
	}
	
	public void SetupArrow()
	{
		arrow_obj.SetActiveRecursively (true);
		arrow_active = true;
	}

	public void LoadStart ()
	{
		loadingPanel.gameObject.SetActiveRecursively(false);
	}
	
	public void OnDestroy ()
	{
		// Drops the multiplayer reference when this object is destroyed.
		multiplayerController = null;
	}
	/// <summary>
	/// Time scale is reset to 1 first because WaitForSeconds counts scaled time and would stall at
	/// scale 0. The main menu name is stored as the next scene, and then build index 3 is loaded.
	/// </summary>
	public IEnumerator LoadMenu()
	{
		Debug.Log ("MainGui     LoadMenu()       >>>  start <<<< ");
		Time.timeScale = 1;
		loadingPanel.gameObject.SetActiveRecursively(true);
		Debug.Log ("MainGui     LoadMenu()       >>>  step 1 <<<< ");
		
		multiplayerController = (MultiplayerNetworkController)FindObjectOfType(typeof(MultiplayerNetworkController));
		sceneController.persis.nextScene = sceneController.persis.main_menu_sceneName;
		
		// The match is dropped hard unless the player arrived by invitation.
		if (multiplayerController && !multiplayerController.beenInvited)
		{
			multiplayerController.DisconnectFromMatchHard();
		}
		Debug.Log ("MainGui     LoadMenu()       >>>  step 2 <<<< ");
		// The half-second wait gives the loading panel time to appear before the level load.
		yield return new WaitForSeconds (0.5f);
		Application.LoadLevel(3);
	}
	
	/// <summary>
	/// Takes one of three paths. In multiplayer, it restarts through LocalPlayerDead if the game
	/// has started, or through ResetFreeFlight if not. With fast_restart set, it runs FastRestart.
	/// Otherwise it reloads NeutralScene1. The first two paths close the pause menu, unpause and
	/// hide the end window.
	/// </summary>
	public IEnumerator Retry()
	{
		Time.timeScale = 1;
		loadingPanel.gameObject.SetActiveRecursively(true);
	
		multiplayerController = (MultiplayerNetworkController)FindObjectOfType(typeof(MultiplayerNetworkController));
		if (multiplayerController && multiplayerController.gameController)
		{
			if (multiplayerController.gameController.gameStarted)
			{
				StartCoroutine(multiplayerController.gameController.LocalPlayerDead());
			}
			else
			{
				StartCoroutine(multiplayerController.gameController.ResetFreeFlight());
			}
			
			if (sceneController.guiController.gamePaused)
			{
				if (sceneController.guiController.pauseMenu)
				{
					// The pause menu is closed, its flag cleared and the map turned off before
					// UnPauseGame runs.
					sceneController.guiController.MoveWindow(0, false, 0);
					sceneController.guiController.pauseMenu = false;
					sceneController.guiController.DeactivateMap();
				}
				sceneController.guiController.UnPauseGame ();
			}
			if (gameEnd_window.gameObject.active)
			{
				gameEnd_window.gameObject.SetActiveRecursively(false);
			}
		}
		else if (sceneController.fast_restart)
		{
			StartCoroutine (sceneController.FastRestart());
			
			if (sceneController.guiController.gamePaused)
			{
				if (sceneController.guiController.pauseMenu)
				{
					sceneController.guiController.MoveWindow(0, false, 0);
					sceneController.guiController.pauseMenu = false;
					sceneController.guiController.DeactivateMap();
				}
				sceneController.guiController.UnPauseGame ();
			}
			
			// This wait relies on the time scale of 1 set at the top; the end window is hidden
			// only after the restart has had a second to run.
			yield return new WaitForSeconds (1);
			if (gameEnd_window.gameObject.active)
			{
				gameEnd_window.gameObject.SetActiveRecursively(false);
			}
		}
		else
		{
			Application.LoadLevel("NeutralScene1");
		}
	}
	
	public void GameStart()
	{
		started = true;
	}
	
	/// <summary>
	/// Undoes the button offsets applied by SetupScorePanel.
	/// </summary>
	public void RemoveScorePanel()
	{
		Vector3 pause_localPos = pause_button.transform.localPosition;
		pause_localPos.y			= 0;
		pause_button.transform.localPosition = pause_localPos;
		
		Vector3 camera_localPos = camera_button.transform.localPosition;
		camera_localPos.y			= 0;
		camera_button.transform.localPosition = camera_localPos;
	}
	
	public MainCameraController mainCameraController;
	
	/// <summary>
	/// Runs after all Update calls, so the HUD reads player and scene values already set for this
	/// frame.
	/// </summary>
	public void LateUpdate () 
	{
		if (started)
		{
			// COMPASS
			if (compass) compassController.MyUpdate ();
			
			// ROUND INDICATOR
			if (round_indicator.on)
			{
				// Only indicator types 0 and 1 get values; any other type is left unchanged.
				if (round_indicator.indicator_type == 0)
				{
					round_indicator.indicatorController.MyUpdate (sceneController.radio_signal);
				}
				else if (round_indicator.indicator_type == 1)
				{
					round_indicator.indicatorController.MyUpdate (sceneController.playerInfo.battery_normalized);
				}
			}
			
			// DAMAGEBAR
			if (damage_bar)	UpdateDamage (sceneController.playerInfo.life, sceneController.playerInfo.maxLife);
			
			// GAMETIMER
			if (timer_active) GameTimer ();
			
			// COUNTTIMER
			if (countdownTimer_active) CountdownTimer ();
			
			// ARROWCONTROLLER
			if (arrow_active) arrowController.MyUpdate();
			
			// PAUSE
			if (!sceneController.guiController.gamePaused)
			{
				// Escape returns to the menu only while the game is not paused.
				if (Input.GetKeyDown(KeyCode.Escape))
				{
					StartCoroutine(LoadMenu());
				}
			}
		}
	}
	
	public void ChangeTakeOffPos ()
	{
		// Passes the request straight to the airstrip manager.
		sceneController.airstripManager.ChangeTakeOffPos ();
	}
	
	//FIRE BUTTONS
	public void FireButtonsOn ()
	{
		// Records the state before showing every fire button.
		fire_button_status = true;
		for (int i = 0; i < fire_buttons.Length; i++)
		{
			fire_buttons[i].active = true;
		}
	}
	
	public void FireButtonsOff ()
	{
		fire_button_status = false;
		for (int i = 0; i < fire_buttons.Length; i++)
		{
			fire_buttons[i].active = false;
		}
	}
	
	public void SetupCombatGui ()
	{
		// Combat only needs the fire buttons here.
		FireButtonsOn ();
	}
	
	public void ActivateAutoFireButtons ()
	{
		for (int i = 0; i < autoFire_buttons.Length; i++)
		{
			autoFire_buttons[i].active = true;
		}
	}
	
	public void ActivateProInvertedButtons ()
	{
		for (int i = 0; i < pro_inverted_buttons.Length; i++)
		{
			pro_inverted_buttons[i].active = true;
		}
	}	
	
	public void SetupMagnetButtons (CargoHookController hookController)
	{
		for (int i = 0; i < magnet_buttons.Length; i++)
		{
			// Each button is bound to the hook controller, then switched off and on, so it ends up
			// enabled after Setup even if it was already active.
			magnet_buttons[i].Setup (hookController);	
			magnet_buttons[i].gameObject.active = false;
			magnet_buttons[i].gameObject.active = true;
		}
	}
	
	//INFOPANEL
	public void UpdateScore (int line_n, string desc, string info)
	{
		if (line_n == 1)
		{
			scorePanelController.text_line_1[0].text = "" + desc;
			scorePanelController.text_line_1[1].text = "" + info;
		}
		else if (line_n == 2)
		{
			scorePanelController.text_line_2[0].text = "" + desc;
			scorePanelController.text_line_2[1].text = "" + info;
		}
	}
	
	public void UpdateDamage (float actual, float maxD)
	{
		Vector3 bone_localPos = damage_bar_obj.bone.localPosition;
		// Maps health onto the bar length. For example, with max_pos 2, maxD 100 and actual 50, z
		// becomes 1.
		bone_localPos.z = actual * (damage_bar_obj.max_pos / maxD);
		damage_bar_obj.bone.localPosition = bone_localPos;
		
		// The bar stays green down to a fifth of max, so with maxD 100 it is green at 20 and red
		// at 19.9.
		if (actual >= maxD/5)
		{
			damage_bar_obj.bar_renderer.material = damage_bar_obj.green_mat;
		}
		else
		{
			damage_bar_obj.bar_renderer.material = damage_bar_obj.red_mat;
		}
	}
	
	/// <summary>
	/// Centered mode shows only element 2 with the description and hides elements 0 and 1.
	/// Otherwise elements 0 and 1 show the description and info, and element 2 is hidden. Active
	/// flags are written only when they differ from the wanted state.
	/// </summary>
	public void UpdateInfo (int line_n, string desc, string info, bool isCentered)
	{
		if (isCentered)
		{
			if (line_n == 1)
			{
				if (!infoPanelController.text_line_1[2].gameObject.active)
				{
					infoPanelController.text_line_1[2].gameObject.active = true;
				}
				infoPanelController.text_line_1[2].text = "" + desc;
				
				if (infoPanelController.text_line_1[0].gameObject.active)
				{
					infoPanelController.text_line_1[0].gameObject.active = false;
				}
				if (infoPanelController.text_line_1[1].gameObject.active)
				{
					infoPanelController.text_line_1[1].gameObject.active = false;
				}
			}
			else if (line_n == 2)
			{
				if (!infoPanelController.text_line_2[2].gameObject.active)
				{
					infoPanelController.text_line_2[2].gameObject.active = true;
				}
				infoPanelController.text_line_2[2].text = "" + desc;
				
				if (infoPanelController.text_line_2[0].gameObject.active)
				{
					infoPanelController.text_line_2[0].gameObject.active = false;
				}
				if (infoPanelController.text_line_2[1].gameObject.active)
				{
					infoPanelController.text_line_2[1].gameObject.active = false;
				}
			}
		}
		else
		{
			if (line_n == 1)
			{
				if (!infoPanelController.text_line_1[0].gameObject.active)
				{
					infoPanelController.text_line_1[0].gameObject.active = true;
				}
				if (!infoPanelController.text_line_1[1].gameObject.active)
				{
					infoPanelController.text_line_1[1].gameObject.active = true;
				}
				if (infoPanelController.text_line_1[2].gameObject.active)
				{
					infoPanelController.text_line_1[2].gameObject.active = false;
				}
				
				infoPanelController.text_line_1[0].text = "" + desc;
				infoPanelController.text_line_1[1].text = "" + info;
			}
			else if (line_n == 2)
			{
				if (!infoPanelController.text_line_2[0].gameObject.active)
				{
					infoPanelController.text_line_2[0].gameObject.active = true;
				}
				if (!infoPanelController.text_line_2[1].gameObject.active)
				{
					infoPanelController.text_line_2[1].gameObject.active = true;
				}
				if (infoPanelController.text_line_2[2].gameObject.active)
				{
					infoPanelController.text_line_2[2].gameObject.active = false;
				}
				
				infoPanelController.text_line_2[0].text = "" + desc;
				infoPanelController.text_line_2[1].text = "" + info;
			}
		}
	}
	
	//GAMETIME
	public void SetupGameTimer (int pos_)
	{
		if (pos_ == 0)
		{
			gameTime.text_disp = scorePanelController.text_line_1[1];
		}
		else if (pos_ == 1)
		{
			gameTime.text_disp = scorePanelController.text_line_2[1];
		}
	}
	public void StartGameTimer ()
	{
		// playTime is measured from this moment; LateUpdate starts calling GameTimer once the flag
		// is set.
		gameTime.startTime = Time.time;
		timer_active = true;
	}
	
	public void StopGameTimer ()
	{
		timer_active = false;
		// Packs the last computed time into hundredths. For example, 1 min, 5 s and fraction 3
		// give 6000 + 500 + 30 = 6530.
		gameTime.intTime = gameTime.minutes * 60 * 100 + gameTime.seconds * 100 + gameTime.fraction * 10;
	}
	
	public void GameTimer()
	{
		// For example, 75.36 s elapsed gives minutes 1, seconds 15 and fraction 3 (753.6 % 10
		// truncated), shown as "01 : 15 : 03".
		gameTime.playTime = (Time.time - gameTime.startTime); 
		gameTime.minutes = (int)(gameTime.playTime/60); 
		gameTime.seconds = (int)(gameTime.playTime%60); 
		gameTime.fraction = (int)((gameTime.playTime * 10) % 10); 
	
		// The fields update every frame, but the text is rewritten at most every 0.3 s.
		if (Time.time > gameTimer_next_update)
		{
			gameTime.text_disp.text = gameTime.minutes.ToString("D2")+ " : " + gameTime.seconds.ToString("D2")+ " : " + gameTime.fraction.ToString("D2");
			gameTimer_next_update = Time.time + 0.3f;
		}
	}
	
	//CountdownTimer
	public void SetupCountdownTimer (int pos_)
	{
		if (pos_ == 0)
		{
			countdownTimer.text_disp = scorePanelController.text_line_1[1];
		}
		else if (pos_ == 1)
		{
			countdownTimer.text_disp = scorePanelController.text_line_2[1];
		}
	}
	
	public void StartCountdownTimer (float tm)
	{
		countdownTimer.startTime = Time.time;
		countdownTimer_active = true;
		// The deadline is absolute: a 60 s timer started at time 40 ends at 100.
		countdownTimer.endTime = countdownTimer.startTime + tm;
	}
	
	public void StopCountdownTimer ()
	{
		countdownTimer_active = false;
	}
	
	public float CountdownTimerGetTimeLeft()
	{
		return (countdownTimer.time_left);
	}
	public void CountdownTimer()
	{
		// With endTime 100 and time 58.6, time_left is 41.4, which "f0" rounds to "41".
		countdownTimer.time_left = countdownTimer.endTime - Time.time;
		countdownTimer.text_disp.text = "" + countdownTimer.time_left.ToString("f0");
		
		// The timer is stopped before TimeEnd is sent, so the message goes out once.
		// DontRequireReceiver avoids an error when the game mode root has no handler.
		if (countdownTimer.time_left <= 0)
		{
			StopCountdownTimer();
			
			sceneController.actual_gameMode_root.SendMessage("TimeEnd", SendMessageOptions.DontRequireReceiver); 
		}		
	}
	
	public void CountdownTimerAdd (float tm)
	{
		// Works while running because time_left is recomputed from endTime each frame.
		countdownTimer.endTime = countdownTimer.endTime + tm;
	}
	
	//ON SCREEN MESSAGE
	public void OnScreenMessageDisplay (string content, int col, bool move)
	{
		// Uses the first slot that is not busy. If every slot is busy, the message is not shown.
		for (int j = 0; j < onScreenMessages.Length; j++)
		{
			if (!onScreenMessages[j].busy)
			{
				onScreenMessages[j].busy = true;
				onScreenMessages[j].obj.active = true;
				onScreenMessages[j].contr.Setup (content, move, onScreenMsg_life);
				break;
			}
		}
	}
	
	
	private bool red_mess_check;
	private bool red_mess_blink;
	private float red_mess_endTime;
	
	public IEnumerator OnScreenMessageRedDisplay (string content, float lt)
	{
		// Only one red message runs at a time; calls made while it is showing return at once.
		if (!red_mess_check)
		{
			red_mess_check = true;
			red_mess_endTime = Time.time + lt;
			
			red_mess_blink = true;
			onScreenMessagesRed.obj.active = true;
			onScreenMessagesRed.textMesh.text =  ""+content;
			// The message toggles every 0.4 s until the end time, so a 2 s message toggles about
			// five times, then it is hidden and the guard is cleared.
			while (Time.time < red_mess_endTime)
			{
				yield return new WaitForSeconds (0.4f);
				if (red_mess_blink)
				{
					red_mess_blink = false;
					onScreenMessagesRed.obj.active = false;
				}
				else if (!red_mess_blink)
				{
					red_mess_blink = true;
					onScreenMessagesRed.obj.active = true;
				}
			}
			
			onScreenMessagesRed.obj.active = false;
			red_mess_check = false;
		}
	}
	
	//PLUS_MINUS
	public void SetupPlusMinusValue (int t_id, float val, float mod, GameObject obj)
	{
		// Every controller with a matching id is configured and then hidden;
		// ChangePlusMinusInterface shows it when its interface comes up.
		for (int i = 0; i < plusMinusControllers.Length; i++)
		{
			if (plusMinusControllers[i].id == t_id)
			{
				plusMinusControllers[i].Setup (val, mod, obj);
				plusMinusControllers[i].gameObject.SetActiveRecursively(false);
			}
		}
	}
	
	public void ActivatePlusMinusController (int t_id)
	{
		// Acts on all controllers with the id, not just the first.
		for (int i = 0; i < plusMinusControllers.Length; i++)
		{
			if (plusMinusControllers[i].id == t_id)
			{
				plusMinusControllers[i].gameObject.SetActiveRecursively(true);
			}
		}
	}
	
	public void DeactivatePlusMinusController (int t_id)
	{
		for (int i = 0; i < plusMinusControllers.Length; i++)
		{
			if (plusMinusControllers[i].id == t_id)
			{
				plusMinusControllers[i].gameObject.SetActiveRecursively(false);
			}
		}
	}
	
	public float GetPlusMinusValue (int t_id)
	{
		// Returns the first matching controller's value. A missing id gives 0, the same result as
		// a real value of 0.
		for (int i = 0; i < plusMinusControllers.Length; i++)
		{
			if (plusMinusControllers[i].id == t_id)
			{
				return (plusMinusControllers[i].actual_value);
			}
		}
		return 0;
	}
}
