/*
 * A Unity menu panel that lets the player page through an array of SelectionContent items with
 * next and back arrows. It shows the current item's title, its wrapped description, and a display
 * prefab or vehicle model, then selects the item, refuses it as locked, or starts a purchase. When
 * the panel is enabled it waits briefly, sets up the camera, and resets the arrows. Setup then
 * restores the last saved choice from PlayerPrefs and calls DisplayItem, which runs CheckLock to
 * set the actual_item_status value that MySelect branches on. Panel history is shared with
 * SceneController_menu through back_array and lastUsedBack: MySelect pushes this panel's name, and
 * MyMainBack removes it and brings in an earlier panel. An optional pro filter limits next and
 * back to items whose pro flag matches the filter.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SelectionPanel : MonoBehaviour
{
	/// <summary>
	/// When true, enabling this panel empties the scene controller's back history, so it acts as
	/// the root of navigation.
	/// </summary>
	public bool isScenario;
	/// <summary>
	/// When true, DisplayItem replaces the item's display_prefab with the one from the current
	/// advanced scenario's matching game mode.
	/// </summary>
	public bool isGameMode;
	
	public DisplayPanel displayPanel;
	/// <summary>
	/// When true, the saved value is the item's real_id rather than its array index, and Setup
	/// searches the items for that real_id.
	/// </summary>
	public bool requires_realId;
	
	/// <summary>
	/// Vehicle panels instantiate a model at vehicle_display_pos, may be reordered by real_id in
	/// Setup, and start the game from MySelect instead of bringing in another panel.
	/// </summary>
	public bool isVehicle;
	
	public bool hasProFilter;
	
	/// <summary>
	/// When set, MySelect brings in common_next for every item instead of the item's own nextPanel.
	/// </summary>
	public bool overrideNext;
	public string common_next;
	
	/// <summary>
	/// When set, CameraSetup moves the camera to move_camera_id and enables touch orbit 1.5 seconds
	/// later.
	/// </summary>
	public bool move_camera;
	public int move_camera_id;
	
	public SelectionContent[] selectableItems;
	
	public TextMesh title_display;
	
	public TextMesh content_display;
	public TextMesh load_text;
	/// <summary>
	/// Passed to TextHandler.Wrap with every description that DisplayItem shows.
	/// </summary>
	public int content_line_length;
	public TextMesh select_button_text;
	
	public UIScrollList screenshot_displayer;
	public MeshFilter screenshot_display;
	
	public GameObject lock_sprite;
	
	public Transform vehicle_display_pos;
	public GameObject actual_vehicle;
	
	/// <summary>
	/// PlayerPrefs key for the chosen item; when empty, nothing is loaded or saved.
	/// </summary>
	public string save_name;
	/// <summary>
	/// Built in Setup as save_name followed by "main_game_mode_id".
	/// </summary>
	public string main_gameMode_save_name;
	
	public GameObject arrows;
	
	/// <summary>
	/// Set only by CheckLock: 0 means selectable, 1 means locked and not purchasable, 2 means it
	/// must be bought.
	/// </summary>
	public int actual_item_status;
	
	public TextHandler textHandler;
	public SceneController_menu sceneController;
	
	public UIPanelManager panelManager;
	/// <summary>
	/// Index into selectableItems of the shown item; DisplayItem sets it and MyNext and MyBack step
	/// it.
	/// </summary>
	public int actual_id;
	
	/// <summary>
	/// Keeps show_hide_items[1] hidden; OnDisable clears it, so it must be set again before each
	/// enable.
	/// </summary>
	public bool disable_back_button;
	
	public GameObject multiplayer_selector;
	
	/// <summary>
	/// True when there are fewer than two items; ShowHide then always hides the arrows.
	/// </summary>
	private bool alwaysHideArrows;
	
	/// <summary>
	/// A shared field used as the loop counter by several methods, not a local variable.
	/// </summary>
	private int i;
	
	
	public GameObject[] show_hide_items;
	
	
	/// <summary>
	/// Counted by ProFilterSetup and read only by ShowHide.
	/// </summary>
	private int proCounter;
	private int regCounter;
	
	/// <summary>
	/// True when all items are pro or none are; ProFilterButtonPress then does nothing.
	/// </summary>
	private bool proFilter_off;
	
	private int load_norm;
	
	/// <summary>
	/// Counted in Setup only when save_name is set, otherwise left at zero; ProFilterOn and
	/// ProFilterOff hide the arrows when the matching count is below two.
	/// </summary>
	private int proCount;
	private int regCount;
	
	private SelectionContent[] tmp_selectables;
	
	private bool proCheck;
	
	private int toCallBack_id;
	
	private string name_str;
	private string name_str2;
	
	private bool check1;
	
	public bool multiplayer_yield;
	
	// BUNDLE
	public GameObject bundle_window_prefab;
	public GameObject bundle_window_obj;
	public Transform bundle_pos;
	public BundlePanel bundle_window_controller;
	/// <summary>
	/// Prevents a second bundle window from opening until BundlePurchase or BundleCancel clears it.
	/// </summary>
	private bool bundle_on;
	
	
	// ScrollList
	private float div;
    private float inc;
    private float scrollPos;
	public float selected_item_adapted;
	
	/// <summary>
	/// Index into the current scenario's gameModes array, chosen in DisplayItem.
	/// </summary>
	public int real_gameMode;
	
	//ProFilter
	private bool proFilter;
	public TextMesh proFilter_display;
	public string proFilter_on_text;
	public string proFilter_off_text;	
	
	
	
	
	
    /// <summary>
    /// Unity calls OnEnable before Start, but the OnEnable coroutines wait 0.1 seconds before using
    /// sceneController, which is assigned here before the first yield. This method then waits for
    /// the controller's start1 flag before calling Setup.
    /// </summary>
    public virtual System.Collections.IEnumerator Start ()
	{
		sceneController = (SceneController_menu)FindObjectOfType(typeof(SceneController_menu)); // better if changed for each level
		textHandler = (TextHandler)sceneController.gameObject.GetComponent(typeof(TextHandler));
		
		while (!sceneController.start1)
			yield return null;
		
		if (!isVehicle)
		SetupScrollList();
		
	
		StartCoroutine( Setup() );
	}
	
	
	
	
	
	/// <summary>
	/// Escape behaves the same as the on-screen main back button.
	/// </summary>
	public virtual void Update ()
	{
		if( Input.GetKeyDown(KeyCode.Escape) )
		{
			MyMainBack();
			
			return;
		}
	}
	
		
	
	
	public virtual void SetupScrollList ()
	{
		i = 0;
		while(i < selectableItems.Length)
		{
			i++;
		}
	}
				
	/// <summary>
	/// For purchasable items, copies the unlocked flag from the DLC manager entry indexed by dlc_id
	/// into purchased; other items keep their current value.
	/// </summary>
	public virtual void CheckPurchases () {
		
		if(Debug.isDebugBuild)
			Debug.Log ("SelectionPanel.js      >>>>>> CheckPurchases() <<<<<<");
		
		for(i = 0; i < selectableItems.Length; i ++)
		{
			if(selectableItems[i].isPurchasable)
			{
				selectableItems[i].purchased = sceneController.dlcManager.unlockables[selectableItems[i].dlc_id].unlocked;
			}
		}
	}
	
	
	/// <summary>
	/// Both coroutines run side by side; neither waits for the other.
	/// </summary>
	public virtual void OnEnable ()
	{
		StartCoroutine( CameraSetup() );
		
		StartCoroutine( OnEnableSetup() );
	}
	
	public virtual void OnDisable ()
	{
		disable_back_button = false;
	}
	
	/// <summary>
	/// Order matters here. The arrows are first hidden, then shown only for two or more items, and
	/// then Setup may override that through ProFilterOn or ProFilterOff. ProFilterSetup runs after
	/// Setup's synchronous part, so Setup's filter calls rely on proCount and regCount rather than
	/// the counters ProFilterSetup fills.
	/// </summary>
	public virtual System.Collections.IEnumerator OnEnableSetup ()
	{
		if(Debug.isDebugBuild)
			Debug.Log("SelectionPanel      onEnableSetup    on gameObject named : " + this.gameObject.name);
		
		// START Retrocompatibility fix
		yield return new WaitForSeconds(0.1f);
		// END Retrocompatibility fix
			
		
		
		
		lock_sprite.active = false;
		
		
		arrows.SetActiveRecursively(false);
		
		if(isScenario)
		{
			// Resetting lastUsedBack to 0 together with an empty back_array means a later
			// MyMainBack targets index -1 and returns to MainPanel.
			sceneController.lastUsedBack = 0;
			sceneController.lastPanel = string.Empty;
			
			sceneController.back_array = new UnityScript.Lang.Array();
			sceneController.UpdateBackArrayDebug();
		}
		
		
		
		UpdatePanel();
		
		if(selectableItems.Length >1)
		{
			arrows.SetActiveRecursively(true);
			alwaysHideArrows = false;
		}
		else
		{
			arrows.SetActiveRecursively(false);
			alwaysHideArrows = true;
		}
		
		
		StartCoroutine( Setup() );
		
		
		if(hasProFilter)
			ProFilterSetup();
	
		
		if(disable_back_button)
		{
			
			// Element 1 of show_hide_items is treated as the back button throughout this class.
			if(show_hide_items != null && show_hide_items.Length > 1)
				show_hide_items[1].SetActiveRecursively(false);	// DISABLE BACK BUTTON
		}

		
	}
	
	
	/// <summary>
	/// Flips each object's active state, except that element 1 stays hidden while
	/// disable_back_button is set. It then hides the arrows, but never shows them, when the panel
	/// has a single item or the relevant counter is at most one. That counter is proCounter while
	/// filtering is possible and regCounter when proFilter_off is set.
	/// </summary>
	public virtual void ShowHide ()
	{
		
		
		bool conditionid = false;
		
		if(!proFilter_off)
		{
			if(proCounter <= 1)
				conditionid = true;
		}
		else
		{
			if(regCounter <= 1)
				conditionid = true;
		}
		
		if(show_hide_items != null && show_hide_items.Length > 0)
		{
		
			for(i = 0; i < show_hide_items.Length; i++)
				if(show_hide_items[i].active)
					show_hide_items[i].SetActiveRecursively(false);
				else if(i == 1 && disable_back_button)
					show_hide_items[i].SetActiveRecursively(false);
				else
					show_hide_items[i].SetActiveRecursively(true);
			
			if(alwaysHideArrows || conditionid)
			{
				arrows.active = false;
			}
		}
	}
	
	
	
	/// <summary>
	/// Counts pro and non-pro items and turns the filter off when either count is zero; for
	/// example, 3 pro and 0 regular items set proFilter_off to true.
	/// </summary>
	public virtual void ProFilterSetup()
	{
		proCounter = 0;
		regCounter = 0;
		
		for(i = 0; i < selectableItems.Length; i++)
		{
			if(selectableItems[i].pro)
				proCounter ++;
			else
				regCounter ++;		
		}
		
		if(regCounter == 0 || proCounter == 0)
		proFilter_off = true;
		else
		proFilter_off = false;
		
		
		if(Debug.isDebugBuild)
			Debug.Log("SelectionPanel    >>>>>> ProFilterSetup <<<<<<   proFilter_off = "+ proFilter_off +" proCounter : "+ proCounter +"  regCounter : "+ regCounter );
	}
	
	/// <summary>
	/// The non-moving branch resets any orbit input and camera state left by a previously shown
	/// panel.
	/// </summary>
	public virtual System.Collections.IEnumerator CameraSetup ()
	{
		// START Retrocompatibility fix
		yield return new WaitForSeconds(0.1f);
		if (move_camera)
		{
			sceneController.MoveCamera(move_camera_id);
			yield return new WaitForSeconds(1.5f);
			sceneController.EnableTouchOrbit();
		}
		else
		{
			sceneController.DisableTouchOrbit(); // reset previous panels input handlers
			sceneController.StandardCamera(); // reset previous panels input handlers
			
		}
	}
	
	
	/// <summary>
	/// Places each item at the index given by its real_id, so real_ids are expected to cover 0 to
	/// Length-1 exactly once. For example, real_ids [2,0,1] give the order [item1, item2, item0]. A
	/// real_id outside that range throws, and duplicate real_ids leave a null slot.
	/// </summary>
	public virtual System.Collections.IEnumerator SetupOrder () {
		
		tmp_selectables = new SelectionContent[selectableItems.Length];
		
		
		for (i = 0; i < selectableItems.Length; i++)
			tmp_selectables[selectableItems[i].real_id] = selectableItems[i];
		
		
		selectableItems = tmp_selectables;
		yield return null;
	}
	
	
	public virtual int GetLastId ()
	{
		return 0;
	}
	
	/// <summary>
	/// Restores the saved item and displays it, falling back to item 0. PlayerPrefs.GetInt returns
	/// 0 for a missing key, so a first run loads index 0 or the item whose real_id is 0.
	/// </summary>
	public virtual System.Collections.IEnumerator Setup ()
	{
		if(multiplayer_selector)
			multiplayer_selector.SetActiveRecursively(false);
		
		proCount = 0;
		regCount = 0;
		
		if(load_text)
			load_text.text = string.Empty;
		
		CheckPurchases();
		
		main_gameMode_save_name = save_name + "main_game_mode_id";
			
		// SORT AGAIN
		if(isVehicle && selectableItems.Length == sceneController.helis.Length)
			yield return StartCoroutine( SetupOrder() );
		
		if(!string.IsNullOrEmpty(save_name))
		{
			if (requires_realId) {
				i = 0;
				// Keeps the last index whose real_id equals the saved value; for example, saved 5
				// with real_ids [3,5,7] gives load_norm 1. If nothing matches, load_norm keeps its
				// value from an earlier call.
				while(i < selectableItems.Length)
				{
					if(selectableItems[i].pro)
						proCount++;
					else
						regCount++;
					if(selectableItems[i].real_id == PlayerPrefs.GetInt(save_name))
						load_norm = i;
					i++;
				}
			} else {
				load_norm = PlayerPrefs.GetInt(save_name);
				for(i = 0; i < selectableItems.Length; i++)
					if(selectableItems[i].pro) proCount++; else regCount++;
			}
			
			// Only the upper bound is checked; an out-of-range saved index shows item 0 without
			// applying the pro filter.
			if(selectableItems.Length > load_norm)
			{
				if(Debug.isDebugBuild)
					Debug.Log("SelectionPanel.js       Setup()  >>>>>> loaded heli : "+ PlayerPrefs.GetInt(save_name)+" <<<<<<<");
				if(hasProFilter)
				{
					if(selectableItems[load_norm].pro)
						ProFilterOn();
					else
						ProFilterOff();
				}
				
				DisplayItem(load_norm);
			}
			else
			{
				DisplayItem(0);
			}
		}
		else
		{
			DisplayItem(0);
		}
		
		
	}
	
	
	/// <summary>
	/// Advances with wraparound, so index Length-1 goes to 0. With the pro filter on, it recurses
	/// until it reaches an item whose pro flag matches the filter.
	/// </summary>
	public virtual void MyNext ()
	{
		actual_id ++;
		
		if(actual_id >= selectableItems.Length)
		actual_id = 0;
		
		
		if(hasProFilter)
		{
			if(proFilter && !selectableItems[actual_id].pro)
				MyNext();
			else if(!proFilter && selectableItems[actual_id].pro)
				MyNext();
		}
		
		
		DisplayItem(actual_id);
		
	
	}
	
	/// <summary>
	/// Mirror of MyNext: index 0 wraps to the last item, and filtered-out items are skipped by
	/// recursion.
	/// </summary>
	public virtual void MyBack ()
	{
		actual_id --;
		
		if(actual_id < 0)
		actual_id = selectableItems.Length - 1;
		
		
		if(hasProFilter)
		{
			if(proFilter && !selectableItems[actual_id].pro)
				MyBack();
			else if(!proFilter && selectableItems[actual_id].pro)
				MyBack();
		}
		
		
		DisplayItem(actual_id);
	}
	
	/// <summary>
	/// Picks the panel to return to: by default the last entry of back_array, or entry
	/// lastUsedBack-1 when lastUsedBack is non-zero. Entries equal to this panel's name are
	/// removed, and the target shifts down when a removal is at or before it. For example,
	/// ["A","Self"] with lastUsedBack 2 gives a target of 1; removing "Self" at index 1 makes it 0,
	/// so panel "A" is brought in. A target of -1 brings in "MainPanel".
	/// </summary>
	public virtual void MyMainBack ()
	{
		toCallBack_id = sceneController.back_array.length - 1; // Default = last valid panel ( panel before the back_array end, bc back_array ends one before the real panel considering integer values to start at 0 )
		
		sceneController.UpdateBackArrayDebug();
		
		if(Debug.isDebugBuild)
		{
			Debug.Log("sceneController.lastUsedBack = "+ sceneController.lastUsedBack);
			
			Debug.Log("toCallBack_id = sceneController.lastUsedBack -1 ; = "+ (sceneController.lastUsedBack -1) +"      sceneController.back_array.length = "+sceneController.back_array.length);
		}
		
		
		if(sceneController.lastUsedBack != 0)
			toCallBack_id = sceneController.lastUsedBack - 1;
		
		
		check1 = false;
		
		for(i = 0; i < sceneController.back_array.length; i++)
		{
			name_str2 = sceneController.back_array[i] as string;
			if(name_str2 == this.gameObject.name)
			{
				check1 = true;
				if(Debug.isDebugBuild)
					Debug.Log("Selection Panel        removing element i =  "+ i);
				sceneController.back_array.RemoveAt(i);
				if(i <= toCallBack_id)
					toCallBack_id--;
				if(Debug.isDebugBuild)
					Debug.Log("Selection Panel        element i removed,     sceneController.back_array.length = "+ sceneController.back_array.length +"      toCallBack_id  = "+ toCallBack_id);
			}
			
		}
			
			
			
					
			
			
			// The chosen index becomes the new lastUsedBack, so repeated backs walk further down
			// the history.
			sceneController.lastUsedBack = toCallBack_id;
			
			Debug.Log(toCallBack_id);
			if(toCallBack_id != -1)
			name_str = sceneController.back_array[toCallBack_id] as string;
			else
			name_str = "MainPanel";

			
			
			
			panelManager.BringIn(name_str, UIPanelManager.MENU_DIRECTION.Backwards);
			
			
			sceneController.UpdateBackArrayDebug();

	}
	
	
	/// <summary>
	/// Only status 0 moves forward. It records this panel, pushes its name onto back_array,
	/// increments lastUsedBack to match, saves the choice, and then brings in the next panel or
	/// starts the game. Status 1 is ignored. Status 2 opens a bundle window or a purchase only when
	/// CheckInternet succeeds.
	/// </summary>
	public virtual void MySelect ()
	{
		
		if(actual_item_status == 0)
		{
			sceneController.lastPanel = this.gameObject.name;
			
			
			// LAST USED BACK
			
			check1 = false;
			
			sceneController.back_array.Add( this.gameObject.name );
			
			sceneController.UpdateBackArrayDebug();
			
			if(Debug.isDebugBuild)
				Debug.Log("sceneController.lastUsedBack = "+ sceneController.lastUsedBack);
			sceneController.lastUsedBack = sceneController.lastUsedBack + 1;
			
			
			// SAVE HERE!!!
			if(!string.IsNullOrEmpty(save_name))
			{
				if (requires_realId) {
				PlayerPrefs.SetInt(save_name, selectableItems[actual_id].real_id);
					if(Debug.isDebugBuild)
						Debug.Log(" Selection Panel >  Select        SAving  requires_realId = "+ selectableItems[actual_id].real_id);
					
					PlayerPrefs.SetInt(main_gameMode_save_name, selectableItems[actual_id].main_gameMode_id);
				} else {
					PlayerPrefs.SetInt(save_name, actual_id);
					if(Debug.isDebugBuild)
						Debug.Log(" Selection Panel >  Select        SAving  !requires_realId = "+ actual_id);
					
					PlayerPrefs.SetInt(main_gameMode_save_name, selectableItems[actual_id].main_gameMode_id);
				}
			}
			
			
			
			// Special Case for vehicle panel to start game
			if(!isVehicle)
			{
				if(Debug.isDebugBuild)
					Debug.Log ("MySelect()    PART 5    !isVehicle ");
				if(!overrideNext)
					panelManager.BringIn( selectableItems[actual_id].nextPanel );
				else
					panelManager.BringIn ( common_next );
			
				
				
				sceneController.CheckStuff();
				
				
				
			}
			else
			{
				if(Debug.isDebugBuild)
					Debug.Log ("MySelect()    PART 5    isVehicle ");
				if(sceneController.multiplayer_on)
				{
					StartCoroutine( sceneController.StartGame() );
				}
				else
					StartCoroutine( sceneController.StartGame() );
				
			}
		}
		else if(actual_item_status == 1)	// LOCKED
		{
		
			// DO NOTHING
			return;
		
		
		}
		else if(actual_item_status == 2)	// TO PURCHASE
		{
			Debug.LogError ("Check for possible bug here");
			
			if(sceneController.CheckInternet())
			{
				if(selectableItems[actual_id].isBundle)
				{
					SetupBundleWindow();
				}
				else
				StartCoroutine( PurchaseItem(actual_id) );
			}
		}
		
	}
	
	/// <summary>
	/// Opens at most one bundle window. The position comes from bundle_pos, or from the object
	/// named "BundlePanel_pos" when bundle_pos is not set. The window receives the bundle's items,
	/// the item price, and this panel, whose BundlePurchase and BundleCancel destroy the window and
	/// clear bundle_on.
	/// </summary>
	public virtual void SetupBundleWindow ()
	{
		if(bundle_on)
			return;
		else
		bundle_on = true;
			
		
		if(!bundle_pos)
			bundle_pos = GameObject.Find("BundlePanel_pos").transform;
		
		if(bundle_window_obj)
			Destroy(bundle_window_obj);
		
		bundle_window_obj = Instantiate(bundle_window_prefab, bundle_pos.position, bundle_pos.rotation) as GameObject;
		
		bundle_window_controller = bundle_window_obj.GetComponent(typeof(BundlePanel)) as BundlePanel;
		
		bundle_window_controller.Setup(sceneController.gameSetup.bundles[selectableItems[actual_id].bundle_id].items, selectableItems[actual_id].price, (SelectionPanel)GetComponent(typeof(SelectionPanel)));
	}
	
public virtual void BundlePurchase ()
	{
		Destroy(bundle_window_obj);
		
		StartCoroutine(PurchaseItem(actual_id));
		
		
		bundle_on = false;
	}
	
	public virtual void BundleCancel ()
	{
		Destroy(bundle_window_obj);
		bundle_on = false;
	}
	
	
	
	
	
	/// <summary>
	/// Blocks UI input for the whole purchase. After the DLC manager finishes, it shows a failure
	/// message for 2 seconds if the purchase failed. It then refreshes the purchased flags and
	/// redisplays the item, so CheckLock recomputes the button and status before input is
	/// unblocked.
	/// </summary>
	public virtual System.Collections.IEnumerator PurchaseItem (int id) {
		
		
		content_display.text = string.Empty;
		sceneController.uiManager.blockInput = true;
		load_text.text = "PROCESSING PURCHASE...";
		
		yield return StartCoroutine(sceneController.dlcManager.Purchase(selectableItems[id].dlc_id));
		
		
		if(sceneController.dlcManager.failed)
		{
			load_text.text = "Something went wrong...";
			
			yield return new WaitForSeconds(2f);
		}
		load_text.text = string.Empty;
		
		if(Debug.isDebugBuild)
			Debug.Log("SelectionPanel.js      >>>>>> PurchaseItem(id = "+ id +" ) <<<<<<  almost done");
		
		CheckPurchases();
		
		yield return new WaitForSeconds(0.5f);
		
		DisplayItem(id);
		
		sceneController.uiManager.blockInput = false;
		
		if(Debug.isDebugBuild)
			Debug.Log("SelectionPanel.js      >>>>>> PurchaseItem(id = "+ id +" ) <<<<<< DONE");
		
		
	}
	
	
	
	/// <summary>
	/// Converts an item index into a 0 to 1 scroll fraction. For example, Count 5 and dest 2 give
	/// gap 4 and a result of 0.5. Count 1 clamps gap up to 1, so dest 0 gives 0.
	/// </summary>
	public virtual float Scroll(UIScrollList scrollList, int dest)
    {
        float gap = Mathf.Clamp(scrollList.Count - 1, 1, scrollList.Count); //don't allow selectedIndex less than 1
        float percent = 1 / gap;
        scrollPos = percent * dest;
        scrollPos = Mathf.Clamp(scrollPos, 0, 1);
        return scrollPos;
    }
	
	
	/// <summary>
	/// CheckLock runs before the model is created because the vehicle branch reads
	/// actual_item_status to choose the locked prefab.
	/// </summary>
	public virtual void DisplayItem (int id)
	{
		actual_id = id;
		
		// START SPECIAL SETUP FOR ADVANCED GAMEMODES
		if(isGameMode)
		{
			// Keeps the last game mode whose main_game_mode_id matches; if none matches,
			// real_gameMode keeps its previous value.
			for(i = 0; i < sceneController.advanced_scenarios[sceneController.actual_scenario].gameModes.Length; i++)
			{
				if(sceneController.advanced_scenarios[sceneController.actual_scenario].gameModes[i].main_game_mode_id == selectableItems[id].main_gameMode_id)
					real_gameMode = i;
			}
			selectableItems[id].display_prefab = sceneController.advanced_scenarios[sceneController.actual_scenario].gameModes[real_gameMode].display_prefab;
		}
		// END SPECIAL SETUP FOR ADVANCED GAMEMODES
		
		CheckLock(id);
		
		if(!isVehicle)
		{
			// DestroyImmediate removes the previous prefab at once, before the new one is
			// instantiated.
			if(displayPanel.actual_prefab)
				DestroyImmediate(displayPanel.actual_prefab);
			
			displayPanel.actual_prefab = Instantiate(selectableItems[id].display_prefab, displayPanel.central_holder.position, Quaternion.identity) as GameObject;
			displayPanel.actual_prefab.transform.parent = this.transform;
			
			displayPanel.actual_prefab.transform.localScale = this.gameObject.transform.localScale;
			
			displayPanel.actual_prefab.transform.localScale = new Vector3(1,1,1);
		}
		else
		{
			DestroyImmediate(actual_vehicle);
			
			// The game-locked prefab is used only for status 1 and only when the item has one
			// assigned.
			if(actual_item_status != 1 || !selectableItems[id].gameLocked_display_prefab)
				actual_vehicle =  Instantiate(selectableItems[id].display_prefab, vehicle_display_pos.position, Quaternion.identity) as GameObject;
			else
				actual_vehicle =  Instantiate(selectableItems[id].gameLocked_display_prefab, vehicle_display_pos.position, Quaternion.identity) as GameObject;
		}
		
		title_display.text = selectableItems[id].title;
		
		// Unbought purchasable items show prePurchase_desc when it is not empty; every other item
		// shows description.
		if(selectableItems[id].isPurchasable && !selectableItems[id].purchased && !string.IsNullOrEmpty(selectableItems[id].prePurchase_desc))
			content_display.text = TextHandler.Wrap(selectableItems[id].prePurchase_desc, content_line_length, 0);
		else
			content_display.text = TextHandler.Wrap(selectableItems[id].description, content_line_length, 0);
		
		// Saving here means that merely browsing to an item updates the stored choice, not just
		// selecting it.
		if(!string.IsNullOrEmpty(save_name))
		{
			if (requires_realId) {
				PlayerPrefs.SetInt(save_name, selectableItems[actual_id].real_id);
				if(Debug.isDebugBuild)
					Debug.Log(" Selection Panel >  Select        SAving  requires_realId = "+ selectableItems[actual_id].real_id);
				
				PlayerPrefs.SetInt(main_gameMode_save_name, selectableItems[actual_id].main_gameMode_id);
			} else {
				PlayerPrefs.SetInt(save_name, actual_id);
				if(Debug.isDebugBuild)
					Debug.Log(" Selection Panel >  Select        SAving  !requires_realId = "+ actual_id);
				
				PlayerPrefs.SetInt(main_gameMode_save_name, selectableItems[actual_id].main_gameMode_id);
			}
		}
		
		if(Debug.isDebugBuild)
			Debug.Log("SelectionPanel.js >>>>>DisplayItem(id = "+ id +") <<<<<  Done   !!!! ");
		
	}
	
	
	/// <summary>
	/// Priority of the checks: an unbought purchasable item gets status 2. Otherwise, an item
	/// flagged locked gets status 1 while its gameLock_pref key reads 0 (including a missing key),
	/// else status 0. The lock sprite is shown only for status 2, hidden only in the final branch,
	/// and touched only while the panel is active.
	/// </summary>
	public virtual void CheckLock (int id)
	{
		if(Debug.isDebugBuild)
			Debug.Log("SelectionPanel.js >>>>>CheckLock() <<<<<  START   !!!! id = "+ id);
		
		if(id >= selectableItems.Length)
		id = 0;
		
		// NEW LOCK SYSTEM
		if(selectableItems[id].isPurchasable && !selectableItems[id].purchased)
		{
			actual_item_status = 2;	// TO PURCHASE
			
			if(selectableItems[id].isBundle)
				select_button_text.text = "CHECK BUNDLE";
			else
				select_button_text.text = "BUY  ";
			
			if(this.gameObject.active)
				lock_sprite.active = true;
			
		}
		else if(selectableItems[id].locked)
		{
			if(PlayerPrefs.GetInt(selectableItems[id].gameLock_pref) == 0)
			{
				actual_item_status = 1;	// LOCKED BECAUSE CAN'T BE PURCHASED
				
				select_button_text.text = "LOCKED";
			}
			else
			{
				actual_item_status = 0;
				
				select_button_text.text = "SELECT";
			}
		}
		else 
		{
			actual_item_status = 0;
			
			select_button_text.text = "SELECT";
		
			if(this.gameObject.active)
				lock_sprite.active = false;
		}
		
		if(Debug.isDebugBuild)
			Debug.Log("SelectionPanel.js >>>>>CheckLock() <<<<<  DONE   !!!! ");
	}


	public virtual void UpdatePanel ()
	{
		if(Debug.isDebugBuild)
			Debug.Log("SelectionPanel    name : "+ save_name +" status 0 "); 
		
		if(!isVehicle)
		{
			
			Debug.Log("SelectionPanel    name : "+ save_name +" status 1 "); 
			
			// Screenshots are cleared only for non-vehicle panels that have an enabled scroll
			// list.
			if(screenshot_displayer != null && screenshot_displayer.enabled)
				screenshot_displayer.ClearList(true);
			
			
			i = selectableItems.Length - 1;
			while(i > 0)
			{
				i--;
			}
		}
	}


	
	/// <summary>
	/// Toggles the filter, then calls MyNext so the shown item moves to one that passes the new
	/// filter.
	/// </summary>
	public virtual void ProFilterButtonPress ()
	{
		if(!proFilter_off)
		{
			if(!proFilter)
				ProFilterOn();
			else
				ProFilterOff();
			
			
			
			MyNext();
		}
	}

	/// <summary>
	/// Arrows stay hidden when fewer than two pro items were counted in Setup.
	/// </summary>
	public virtual void ProFilterOn ()
	{
		proFilter = true;
		
		proFilter_display.text = proFilter_on_text;
		
		if(proCount < 2)
			arrows.SetActiveRecursively(false);
		else
			arrows.SetActiveRecursively(true);
	}

	/// <summary>
	/// Arrows stay hidden when fewer than two non-pro items were counted in Setup.
	/// </summary>
	public virtual void ProFilterOff ()
	{	
		proFilter = false;
		
		proFilter_display.text = proFilter_off_text;
		
		
		if(regCount < 2)
			arrows.SetActiveRecursively(false);
		else
			arrows.SetActiveRecursively(true);
	}
	
	
	/// <summary>
	/// Drops references to scene objects and lets displayPanel release its own resources through
	/// Dispose.
	/// </summary>
	public virtual void OnDestroy ()
	{
		bundle_window_prefab = null;
		bundle_window_obj = null;
		lock_sprite = null;
		
		for(int index = 0; index < show_hide_items.Length; index++)
			show_hide_items[index] = null;
		
		displayPanel.Dispose();
		lock_sprite = null;
		multiplayer_selector = null;
		panelManager = null;
		arrows = null;
		
		
		
	}
	public virtual void Main() { }
}
