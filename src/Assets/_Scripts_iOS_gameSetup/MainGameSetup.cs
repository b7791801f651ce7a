/*
 * Sets up the game's menus and news. At start, MainGameSetup picks a device profile, from
 * PlayerPrefs or a debug id, and builds one scoreboard per track. It then gives the DLC list to
 * the scene's dlcmanager, works out which tracks are locked from saved unlock levels, and marks
 * items off for the chosen device. The other components are small menu pieces that forward button
 * presses to a controller. NewsController fetches a server message, keeps the newest news in
 * PlayerPrefs and sets news_check when it is done. NewsPanel and NewsWindowController wait on
 * news_check and share the "NewsPanel_latestNews_" key, which records the last news version seen.
 */
#pragma warning disable 109
#pragma warning disable 1591

using System;
using Boo.Lang.Runtime;
using UnityEngine;

[System.Serializable]
public class MainGameSetup : MonoBehaviour
{
	/// <summary>
	/// actual_device must be set before CheckDeviceDependentStuff, which indexes device_dep_onOff
	/// by it. The device switches run last, so scoreboards built earlier still include tracks whose
	/// mode or scenario is then switched off.
	/// </summary>
	virtual public void Start()
	{
		if (( !debug_device )){
			// PlayerPrefs.GetInt returns 0 for a missing key, so a device that never saved a
			// setting uses profile 0.
			actual_device = PlayerPrefs.GetInt(device_save_name);
		}
		else {
			actual_device = debug_dev_id;
		}
		HandleScoreboards();
		SetupDlc();
		SetupLevelUnlocks();
		CheckDeviceDependentStuff();
	}
	
	virtual public void CheckDeviceDependentStuff()
	{
		// actual_device must be a valid index into device_dep_onOff. A profile with a null or
		// empty list changes nothing.
		if (( device_dep_onOff[actual_device].stuff_to_switch_off == null || Boo.Lang.Runtime.RuntimeServices.EqualityOperator(device_dep_onOff[actual_device].stuff_to_switch_off.Length, 0) )){
			return ;
		}
		for (int i = 0; i < device_dep_onOff[actual_device].stuff_to_switch_off.Length; i++)
		{
			// The flags are checked in the order vehicle, game mode, scenario, so an entry with
			// several flags set acts only on the first true one. vehicle_id indexes helis.
			if (device_dep_onOff[actual_device].stuff_to_switch_off[i].vehicle == true){
				helis[device_dep_onOff[actual_device].stuff_to_switch_off[i].vehicle_id].off = true;
			}
			else if (device_dep_onOff[actual_device].stuff_to_switch_off[i].game_mode == true){
				// Every mode in the advanced scenario whose main_game_mode_id matches is switched
				// off, since the loop does not stop at the first match.
				for (int j = 0; j < advanced_scenarios[device_dep_onOff[actual_device].stuff_to_switch_off[i].scenario_id].gameModes.Length; j++)
				{
					if (advanced_scenarios[device_dep_onOff[actual_device].stuff_to_switch_off[i].scenario_id].gameModes[j].main_game_mode_id == device_dep_onOff[actual_device].stuff_to_switch_off[i].game_mode_id){
						advanced_scenarios[device_dep_onOff[actual_device].stuff_to_switch_off[i].scenario_id].gameModes[j].off = true;
					}
				}
			}
			else if (device_dep_onOff[actual_device].stuff_to_switch_off[i].scenario == true){
				// This branch indexes the plain scenarios array, not advanced_scenarios, even
				// though it reads the same scenario_id field.
				scenarios[device_dep_onOff[actual_device].stuff_to_switch_off[i].scenario_id].off = true;
			}
		}
	}
	
	virtual public void SetupLevelUnlocks()
	{
		for (int i = 0; i < advanced_scenarios.Length; i++)
		{
			for (int k = 0; k < advanced_scenarios[i].gameModes.Length; k++)
			{
				// The key has the form "<scenario title>_<mode title>_unlock", so a scenario
				// "Desert" with a mode "Race" reads "Desert_Race_unlock". RuntimeServices.Coerce
				// turns the title into a string for the concatenation.
				advanced_scenarios[i].gameModes[k].unlock_level_save_name = RuntimeServices.Coerce(advanced_scenarios[i].title, typeof(string)) + "_" + advanced_scenarios[i].gameModes[k].title + "_unlock";
				// A missing key reads as 0, so on a fresh install only tracks with unlock_level 0
				// or less are open.
				advanced_scenarios[i].gameModes[k].actual_unlock_level = PlayerPrefs.GetInt(advanced_scenarios[i].gameModes[k].unlock_level_save_name);
				if (UnityEngine.Debug.isDebugBuild){
					UnityEngine.Debug.Log("MainGameSetup.js      SetupLevelUnlock() save name : " + advanced_scenarios[i].gameModes[k].unlock_level_save_name + " actual_unlock_level = " + advanced_scenarios[i].gameModes[k].actual_unlock_level);
				}
				for (int j = 0; j < advanced_scenarios[i].gameModes[k].tracks.Length; j++)
				{
					// Each call sets every track's lock again. For example, actual_unlock_level 2
					// with tracks at unlock levels 0, 2 and 3 gives unlocked, unlocked, locked.
					if (advanced_scenarios[i].gameModes[k].actual_unlock_level >= advanced_scenarios[i].gameModes[k].tracks[j].unlock_level){
						advanced_scenarios[i].gameModes[k].tracks[j].locked = false;
					}
					else {
						advanced_scenarios[i].gameModes[k].tracks[j].locked = true;
					}
				}
			}
		}
	}
	
	virtual public void SetupDlc()
	{
		// Takes the first dlcmanager found in the loaded scene.
		dlcManager = (dlcmanager) UnityEngine.Object.FindObjectOfType(typeof(dlcmanager));
		if (!(bool) dlcManager){
			UnityEngine.Debug.Log("ERROR: CANT FIND DLC MANAGER!");
		}
		// unlockables is assigned before MyStart is called.
		dlcManager.unlockables = dlcs;
		dlcManager.MyStart();
	}
	
	virtual public void HandleScoreboards()
	{
		// Tracks are flattened in scenario, mode, track order into a fresh list on each call. Two
		// modes with 3 and 2 tracks give 5 boards, with the first mode's tracks first.
		tmp_boards = new UnityScript.Lang.Array();
		for (int i = 0; i < advanced_scenarios.Length; i++)
		{
			for (int k = 0; k < advanced_scenarios[i].gameModes.Length; k++)
			{
				if (advanced_scenarios[i].gameModes[k].tracks.Length > 0){
					for (int j = 0; j < advanced_scenarios[i].gameModes[k].tracks.Length; j++)
					{
						tmp_board = new scoreBoard(advanced_scenarios[i].gameModes[k].tracks[j].title, advanced_scenarios[i].gameModes[k].tracks[j].board_id, advanced_scenarios[i].gameModes[k].tracks[j].gameCenter_id, advanced_scenarios[i].gameModes[k].tracks[j].isTime);
						tmp_boards.Add(tmp_board);
					}
				}
			}
		}
		// ToBuiltin copies the untyped list into a typed scoreBoard array.
		boards = (scoreBoard[]) tmp_boards.ToBuiltin(typeof(scoreBoard));
	}
	
	virtual public void OnDestroy()
	{
		int i;
		for (i = 0; i < helis.Length; i++)
		{
			helis[i].DeAssign();
		}
		for (i = 0; i < scenarios.Length; i++)
		{
			scenarios[i].DeAssign();
		}
		for (i = 0; i < gameModes.Length; i++)
		{
			gameModes[i].DeAssign();
		}
		for (i = 0; i < advanced_scenarios.Length; i++)
		{
			advanced_scenarios[i].DeAssign();
		}
	}
	
	virtual public void Main()
	{
	}
	
	public float actual_version;
	
	public bool hasImportantNews;
	
	public string importantNews;
	
	public SelectionContent[] scenarios;
	
	public SelectionContent[] gameModes;
	
	public SelectionContent[] helis;
	
	/// <summary>
	/// Profiles of items to switch off, one per device; actual_device selects which one applies.
	/// </summary>
	public DeviceDependentStuff[] device_dep_onOff;
	
	public AdvancedScenarioInfo[] advanced_scenarios;
	
	public InAppBundle[] bundles;
	
	public DLC[] dlcs;
	
	/// <summary>
	/// PlayerPrefs key that Start reads the device profile index from.
	/// </summary>
	public string device_save_name = "device_settings";
	
	public string gameMode_pref_1;
	
	public string gameMode_pref_2;
	
	/// <summary>
	/// When true, Start uses debug_dev_id and ignores the saved device setting.
	/// </summary>
	public bool debug_device;
	
	public int debug_dev_id;
	
	public dlcmanager dlcManager;
	
	public int actual_device;
	
	/// <summary>
	/// Filled by HandleScoreboards: one entry per track across all advanced scenarios.
	/// </summary>
	public scoreBoard[] boards;
	
	private UnityScript.Lang.Array tmp_boards;
	
	private scoreBoard tmp_board;
	
	private int i;
	
	private int k;
	
	private int j;
}
[System.Serializable]
public class AchievementPanel : MonoBehaviour
{
	virtual public void Start()
	{
	}
	
	virtual public void OnEnable()
	{
	}
	
	virtual public void OnDisable()
	{
	}
	
	/// <summary>
	/// The whole hierarchy is activated whatever the value of bl; the flag is only stored in
	/// canShow.
	/// </summary>
	virtual public void UpdateStatus(bool bl)
	{
		canShow = bl;
		gameObject.SetActiveRecursively(true);
	}
	
	virtual public void Main()
	{
	}
	
	public bool canShow;
	
	public GameCenterSetup gameCenterSetup;
	
	public bool panel_active;
}
[System.Serializable]
public class BackArray_cleaner : MonoBehaviour
{
	/// <summary>
	/// On every enable, the scene controller's back_array is replaced by a new empty array. Then
	/// the listed objects are switched on after delayEnable seconds.
	/// </summary>
	virtual public void OnEnable()
	{
		DoYourStuff();
		StartCoroutine_Auto(EnableObjects());
	}
	
	virtual public System.Collections.IEnumerator EnableObjects()
	{
		// Unity stops a coroutine when its GameObject is deactivated, so objects are only enabled
		// if this one stays active through the delay.
		yield return new WaitForSeconds(delayEnable);
		if (( objectsToEnable != null && objectsToEnable.Length > 0 )){
			for (int i = 0; i < objectsToEnable.Length; i++)
			{
				// The bool cast on a Unity object is false for both null and destroyed objects, so
				// such entries are skipped.
				if ((bool) objectsToEnable[i]){
					objectsToEnable[i].SetActive(true);
				}
			}
		}
	}
	
	virtual public void DoYourStuff()
	{
		sceneController.back_array = new UnityScript.Lang.Array();
	}
	
	virtual public void Update()
	{
	}
	
	virtual public void Main()
	{
	}
	
	public SceneController_menu sceneController;
	
	public float delayEnable;
	
	public UnityEngine.GameObject[] objectsToEnable;
}
[System.Serializable]
public class BundlePanel : MonoBehaviour
{
	/// <summary>
	/// Lists the items one per line with a " - " prefix; for example ["A","B"] gives " - A\n - B".
	/// An empty array leaves the text blank. contr receives the purchase and cancel presses.
	/// </summary>
	virtual public void Setup(string[] str, string prc, SelectionPanel contr)
	{
		content_display.text = string.Empty;
		price_disp.text = string.Empty;
		main_controller = contr;
		for (int i = 0; i < str.Length; i++)
		{
			if (i > 0){
				content_display.text = content_display.text + "\n";
			}
			content_display.text = content_display.text + (" - " + str[i]);
		}
	}
	
	/// <summary>
	/// Setup must run first, since main_controller comes from its contr argument.
	/// </summary>
	virtual public void PurchaseButton()
	{
		main_controller.BundlePurchase();
	}
	
	virtual public void CancelButton()
	{
		main_controller.BundleCancel();
	}
	
	virtual public void Main()
	{
	}
	
	public UnityEngine.TextMesh content_display;
	
	public UnityEngine.TextMesh price_disp;
	
	public SelectionPanel main_controller;
	
	private int i;
}
[System.Serializable]
public class ImportantInfoWindow : MonoBehaviour
{
	virtual public void Start()
	{
		sceneController = (SceneController_menu) UnityEngine.Object.FindObjectOfType(typeof(SceneController_menu));
	}
	
	virtual public void OnEnable()
	{
	}
	
	/// <summary>
	/// The message is passed to TextHandler.Wrap with content_length before it is shown.
	/// </summary>
	virtual public void Display(string txt)
	{
		gameObject.SetActiveRecursively(true);
		message_disp.text = TextHandler.Wrap(txt, content_length, 0);
	}
	
	/// <summary>
	/// Hides the window but leaves sceneController.displayingInfo as it is.
	/// </summary>
	virtual public void MainButtonPress()
	{
		gameObject.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// Clearing displayingInfo releases NewsPanel.Setup, which waits for it to be false before
	/// showing news on its own.
	/// </summary>
	virtual public void CloseButton()
	{
		gameObject.SetActiveRecursively(false);
		sceneController.displayingInfo = false;
	}
	
	virtual public void Main()
	{
	}
	
	public SceneController_menu sceneController;
	
	public int content_length;
	
	public UnityEngine.TextMesh message_disp;
}
[System.Serializable]
public class MultiplayerSelector : MonoBehaviour
{
	virtual public void Setup(MultiplayerNetworkController mc)
	{
		main_controller = mc;
	}
	
	virtual public void OnDisable()
	{
		// The controller reference is dropped on disable and found again in OnEnable if it is not
		// set.
		main_controller = null;
	}
	
	/// <summary>
	/// Each multiplayer button passes the current voice chat setting to the network controller.
	/// </summary>
	virtual public void GameCenterButton()
	{
		main_controller.MultiplayerGameCenter(voice_chat_status);
	}
	
	virtual public void LocalButton()
	{
		main_controller.MultiplayerLocal(voice_chat_status);
	}
	
	virtual public void CancelButton()
	{
		main_controller.MultiplayerWindowCancel();
	}
	
	virtual public void OnEnable()
	{
		if (!(bool) main_controller){
			main_controller = (MultiplayerNetworkController) UnityEngine.Object.FindObjectOfType(typeof(MultiplayerNetworkController));
		}
		// "VoiceChatPref" reads as 0 when missing, so voice chat shows OFF by default. The label
		// only changes for 0 or 1 and when a label object is assigned.
		voice_chat_status = PlayerPrefs.GetInt("VoiceChatPref");
		if (( voice_chat_status == 0 && (bool) voice_chat_screen )){
			voice_chat_screen.text = "OFF";
		}
		else if (( voice_chat_status == 1 && (bool) voice_chat_screen )){
			voice_chat_screen.text = "ON";
		}
	}
	
	virtual public void VoiceChatButton()
	{
		// Cycles between 0 and 1: pressing at 1 gives 2, which wraps to 0 and shows "OFF". The new
		// value is saved right away.
		voice_chat_status++;
		if (voice_chat_status > 1){
			voice_chat_status = 0;
		}
		if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(voice_chat_status, 0)){
			voice_chat_screen.text = "OFF";
		}
		else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(voice_chat_status, 1)){
			voice_chat_screen.text = "ON";
		}
		PlayerPrefs.SetInt("VoiceChatPref", voice_chat_status);
	}
	
	virtual public void Main()
	{
	}
	
	public MultiplayerNetworkController main_controller;
	
	public UnityEngine.TextMesh voice_chat_screen;
	
	public int voice_chat_status;
}
[System.Serializable]
public class NewBehaviourScript : MonoBehaviour
{
	virtual public void Update()
	{
	}
	
	virtual public void Main()
	{
	}
}
/// <summary>
/// One news item. A higher version means newer news, so CompareNews uses it to decide whether to
/// replace the current item.
/// </summary>
[System.Serializable]
public class WebNews
{
	public float version;
	
	public string message_txt;
	
	public string button_txt;
	
	public string button_url;
	
	public bool hasButton;
}
[System.Serializable]
public partial class NewsController : MonoBehaviour
{
	/// <summary>
	/// Posts the device identifier, model and OS to serverURL_form and only logs that reply. It
	/// then requests serverURL_msg whatever the first result was.
	/// </summary>
	virtual public System.Collections.IEnumerator MyGetMessage()
	{
		string txt = serverURL_form.Substring(0, RuntimeServices.NormalizeStringIndex(serverURL_form, serverURL_form.Length));
		string txt2 = serverURL_msg.Substring(0, RuntimeServices.NormalizeStringIndex(serverURL_msg, serverURL_msg.Length));
		WWWForm form = new WWWForm();
		form.AddField("UID", UnityEngine.SystemInfo.deviceUniqueIdentifier);
		form.AddField("Device", UnityEngine.SystemInfo.deviceModel);
		form.AddField("OS", UnityEngine.SystemInfo.operatingSystem);
		UnityEngine.Debug.Log(" SERVER URL : " + txt);
		WWW w = new WWW(txt, form);
		yield return w;
		if (!string.IsNullOrEmpty(w.error)){
			UnityEngine.Debug.Log("There was an error getting the server message: " + w.error);
		}
		if (( string.IsNullOrEmpty(w.error) && !string.IsNullOrEmpty(w.text) )){
			UnityEngine.Debug.Log(">>>> MESSAGE GOTTEN FROM FORM SERVER <<<<<<   w.text : " + w.text);
		}
		WWW w2 = new WWW(txt2);
		yield return w2;
		// HeliMessage is only replaced by a successful, non-empty reply; otherwise it keeps its
		// earlier value.
		if (( string.IsNullOrEmpty(w2.error) && !string.IsNullOrEmpty(w2.text) )){
			UnityEngine.Debug.Log(">>>> MESSAGE GOTTEN FROM MESSAGE SERVER <<<<<<   w2.text : " + w2.text);
			HeliMessage = w2.text;
		}
		if (!string.IsNullOrEmpty(HeliMessage)){
			UnityEngine.Debug.Log(">>>> MESSAGE GOTTEN FROM SERVER <<<<<<   Server Message: " + HeliMessage);
		}
		else {
			UnityEngine.Debug.Log(">>>> NO MESSAGE GOTTEN FROM SERVER <<<<<<  w.text is null !!! ");
		}
		yield return null;
	}
	
	virtual public void Start()
	{
		news_check = false;
		// A GameObject named "SceneController" with a SceneController_menu component must exist,
		// or the GetComponent call fails.
		this.tmp_obj = UnityEngine.GameObject.Find("SceneController");
		sceneController = (SceneController_menu) this.tmp_obj.GetComponent(typeof(SceneController_menu));
		// Clearing the read flag makes the forced default news show again.
		if (force_default_news_reset){
			PlayerPrefs.SetInt(force_default_news_save, 0);
		}
		// Three paths: debug parses debugString; forced default is used while its read flag is 0;
		// otherwise saved news is loaded and an online check starts.
		// NewsWindowController.UpdateNews sets the read flag to 1 once the window opens.
		if (debug){
			ParseString(debugString);
		}
		else if (( force_default_news && Boo.Lang.Runtime.RuntimeServices.EqualityOperator(PlayerPrefs.GetInt(force_default_news_save), 0) )){
			DefaultLoad();
		}
		else {
			LoadActualNews();
			StartCoroutine_Auto(CheckForNews());
		}
	}
	
	virtual public void DefaultLoad()
	{
		actual_news = default_news;
		news_check = true;
	}
	
	virtual public System.Collections.IEnumerator CheckForNews()
	{
		UnityEngine.Debug.Log(" NewsController.js   >>>>>>>>>> CheckForNews() <<<<<<<<");
		// With no internet the fetch is skipped, but news_check is still set at the end, so panels
		// waiting on it are released.
		if (sceneController.CheckInternet()){
			yield return StartCoroutine_Auto(MyGetMessage());
			ParseString(HeliMessage);
			yield return null;
			// CompareNews reads latest_news, and when it reports newer news, the adopted item is
			// written to PlayerPrefs.
			if (CompareNews()){
				SaveActualNews();
			}
			else {
				UnityEngine.Debug.Log(" Checked for news, but no new ones where available");
			}
		}
		news_check = true;
	}
	
	virtual public bool CompareNews()
	{
		// Strictly greater: a saved version 1.0 and a latest version 1.5 adopt the latest item and
		// return true, while equal versions return false. Because WebNews is a class, actual_news
		// then refers to the same object as latest_news.
		if (( latest_news.version > actual_news.version )){
			actual_news = latest_news;
			return true;
		}
		return false;
	}
	
	virtual public void LoadActualNews()
	{
		// Keys are save_suffix plus a field name, e.g. "Web_news_version_". A stored version above
		// 0 counts as saved news, so news with version 0 or below falls back to default_news.
		if (( PlayerPrefs.GetFloat(RuntimeServices.Coerce(save_suffix, typeof(string)) + "version_") > 0 )){
			actual_news.version = PlayerPrefs.GetFloat(RuntimeServices.Coerce(save_suffix, typeof(string)) + "version_");
			actual_news.message_txt = PlayerPrefs.GetString(RuntimeServices.Coerce(save_suffix, typeof(string)) + "message_");
			actual_news.button_txt = PlayerPrefs.GetString(RuntimeServices.Coerce(save_suffix, typeof(string)) + "buttonText_");
			actual_news.button_url = PlayerPrefs.GetString(RuntimeServices.Coerce(save_suffix, typeof(string)) + "buttonUrl_");
			// hasButton is not stored but worked out here: a URL shorter than 4 characters means
			// no button.
			if (( actual_news.button_url.Length < 4 )){
				actual_news.hasButton = false;
			}
			else {
				actual_news.hasButton = true;
			}
		}
		else {
			actual_news.version = default_news.version;
			actual_news.message_txt = default_news.message_txt;
			actual_news.button_txt = default_news.button_txt;
			actual_news.button_url = default_news.button_url;
			actual_news.hasButton = default_news.hasButton;
		}
	}
	
	/// <summary>
	/// hasButton is not written, since LoadActualNews works it out again from the URL.
	/// </summary>
	virtual public void SaveActualNews()
	{
		PlayerPrefs.SetFloat(RuntimeServices.Coerce(save_suffix, typeof(string)) + "version_", actual_news.version);
		PlayerPrefs.SetString(RuntimeServices.Coerce(save_suffix, typeof(string)) + "message_", actual_news.message_txt);
		PlayerPrefs.SetString(RuntimeServices.Coerce(save_suffix, typeof(string)) + "buttonText_", actual_news.button_txt);
		PlayerPrefs.SetString(RuntimeServices.Coerce(save_suffix, typeof(string)) + "buttonUrl_", actual_news.button_url);
	}
	
	virtual public void Main()
	{
	}
	
	/// <summary>
	/// Raw body of the last successful message request, later passed to ParseString.
	/// </summary>
	public string HeliMessage;
	
	public string serverURL_form;
	
	public string serverURL_msg;
	
	public bool force_default_news;
	
	public string force_default_news_save = "default_news_read";
	
	public bool force_default_news_reset;
	
	public string debugString;
	
	public bool debug;
	
	public WebNews actual_news;
	
	public WebNews latest_news;
	
	public WebNews default_news;
	
	public string save_suffix = "Web_news_";
	
	private string time_displayed_save;
	
	private int time_displayed;
	
	private float version;
	
	private string version_str;
	
	private UnityEngine.Vector2 version_cord;
	
	private string main_butt_str;
	
	private UnityEngine.Vector2 main_butt_cord;
	
	private string message;
	
	private UnityEngine.Vector2 message_cord;
	
	private string url_to_reach;
	
	private UnityEngine.Vector2 url_to_reach_cord;
	
	private int dollar_op;
	
	private int i;
	
	private int j;
	
	private int k;
	
	private int store_num;
	
	private UnityEngine.Vector2 num_toGet;
	
	private int step;
	
	public SceneController_menu sceneController;
	
	private UnityEngine.GameObject tmp_obj;
	
	/// <summary>
	/// Set true once news loading has finished by any path; NewsPanel and NewsWindowController poll
	/// it.
	/// </summary>
	public bool news_check;
}
[System.Serializable]
public class NewsPanel : MonoBehaviour
{
	virtual public void Start()
	{
		sceneController = (SceneController_menu) UnityEngine.Object.FindObjectOfType(typeof(SceneController_menu));
		newsController = (NewsController) UnityEngine.Object.FindObjectOfType(typeof(NewsController));
		StartCoroutine_Auto(Setup());
	}
	
	/// <summary>
	/// Any positive news version counts as unseen when "NewsPanel_latestNews_" was never written,
	/// since a missing float reads as 0. NewsWindowController.UpdateNews writes that key when the
	/// news is shown.
	/// </summary>
	virtual public bool CheckNews()
	{
		latest_news_seen = PlayerPrefs.GetFloat("NewsPanel_latestNews_");
		actual_news = newsController.actual_news;
		return latest_news_seen < actual_news.version;
	}
	
	virtual public void OnDestroy()
	{
		ach_panel = null;
		off_mesh = null;
		on_mesh = null;
	}
	
	virtual public void OnEnable()
	{
		StartCoroutine_Auto(Setup());
	}
	
	/// <summary>
	/// Hides the lit mesh and polls every frame until a NewsController exists and has set
	/// news_check. Unseen news starts blinking and can open the window once no info window is
	/// showing. Otherwise the unlit mesh is shown.
	/// </summary>
	virtual public System.Collections.IEnumerator Setup()
	{
		yield return null;
		sceneController.multiplayer_on = false;
		on_mesh.active = false;
		while (!(bool) newsController)
		{
			yield return null;
		}
		if ((bool) newsController){
			while (!newsController.news_check)
			{
				yield return null;
			}
		}
		if (CheckNews()){
			blink = true;
			if (autoDisplayNewNews){
				while (sceneController.displayingInfo)
				{
					yield return null;
				}
				if ((bool) newsWindow){
					newsWindow.Display();
				}
			}
		}
		else {
			off_mesh.active = true;
		}
	}
	
	/// <summary>
	/// Called when the news window closes: it stops blinking and leaves the unlit mesh showing.
	/// </summary>
	virtual public void DisableBlink()
	{
		blink = false;
		off_mesh.active = true;
		on_mesh.active = false;
	}
	
	virtual public void Update()
	{
		// next_blink_time starts at 0, so the first blink happens right away, then the meshes swap
		// every blinkTime seconds; with 0.5 each state shows for half a second.
		if (( blink && !(UnityEngine.Time.time <= next_blink_time) )){
			next_blink_time = UnityEngine.Time.time + blinkTime;
			Blink();
		}
	}
	
	virtual public void Disable()
	{
		if ((bool) ach_panel){
			ach_panel.SetActive(false);
		}
		gameObject.SetActive(false);
	}
	
	virtual public void MultiplayerDisable()
	{
		// Turns multiplayer back on, which Setup switched off, before hiding the panel.
		sceneController.MultiplayerOn();
		if ((bool) ach_panel){
			ach_panel.SetActive(false);
		}
		gameObject.SetActive(false);
	}
	
	virtual public void Blink()
	{
		if (blink_status){
			blink_status = false;
			off_mesh.active = true;
			on_mesh.active = false;
		}
		else {
			blink_status = true;
			off_mesh.active = false;
			on_mesh.active = true;
		}
	}
	
	virtual public void Main()
	{
	}
	
	public UnityEngine.GameObject on_mesh;
	
	public UnityEngine.GameObject off_mesh;
	
	public float blinkTime;
	
	private float next_blink_time;
	
	public SceneController_menu sceneController;
	
	public NewsController newsController;
	
	public WebNews actual_news;
	
	public float latest_news_seen;
	
	public UnityEngine.GameObject ach_panel;
	
	public NewsWindowController newsWindow;
	
	public bool autoDisplayNewNews;
	
	private bool blink;
	
	private bool blink_status;
}
[System.Serializable]
public class NewsWindowController : MonoBehaviour
{
	virtual public void OnDestroy()
	{
		main_butt = null;
		newsController = null;
		newsPanel = null;
		actual_news = null;
	}
	
	virtual public void Start()
	{
		sceneController = (SceneController_menu) UnityEngine.Object.FindObjectOfType(typeof(SceneController_menu));
		newsController = (NewsController) UnityEngine.Object.FindObjectOfType(typeof(NewsController));
		newsPanel = (NewsPanel) UnityEngine.Object.FindObjectOfType(typeof(NewsPanel));
	}
	
	virtual public void OnEnable()
	{
		// Display only activates the window; the content is filled here on each enable.
		StartCoroutine_Auto(UpdateNews());
	}
	
	[System.Diagnostics.DebuggerHidden]
	virtual public System.Collections.IEnumerator UpdateNews()
	{
		if (!(bool) newsController){
			yield return null;
		}
		// Until news loading is done, the window shows "Loading news" and hides the link button.
		if (!newsController.news_check){
			message_disp.text = "Loading news";
			main_butt.SetActiveRecursively(false);
		}
		while (!newsController.news_check)
		{
			yield return null;
		}
		if (newsController.force_default_news){
			// Marks the forced default news as read, so NewsController.Start loads saved or online
			// news next time.
			PlayerPrefs.SetInt(newsController.force_default_news_save, 1);
			UnityEngine.Debug.Log(" NewsWindowController.js   >>>>> UpdateNews() <<<<<<  force_default_save : " + PlayerPrefs.GetInt(newsController.force_default_news_save));
		}
		actual_news = newsController.actual_news;
		// Records this version as seen, so NewsPanel.CheckNews returns false and the panel stops
		// asking for attention.
		PlayerPrefs.SetFloat("NewsPanel_latestNews_", actual_news.version);
		UnityEngine.Debug.Log("NewsWindowController.js  >>>>> UpdateNews() <<<<<<<  actual_news.version = " + actual_news.version);
		UnityEngine.Debug.Log("NewsWindowController.js  >>>>> UpdateNews() <<<<<<< PlayerPrefs -- actual_news.version = " + PlayerPrefs.GetFloat("NewsPanel_latestNews_"));
		message_disp.text = TextHandler.Wrap(actual_news.message_txt, content_length, 0);
		// The link button appears only when the news has a URL of at least 4 characters, and its
		// label is the news button text.
		if (!actual_news.hasButton){
			main_butt.SetActiveRecursively(false);
		}
		else {
			main_butt.SetActiveRecursively(true);
			main_butt_disp.text = actual_news.button_txt;
		}
	}
	
	virtual public void Display()
	{
		gameObject.SetActiveRecursively(true);
	}
	
	virtual public void MainButtonPress()
	{
		// Opens the URL of the news item last shown by UpdateNews.
		UnityEngine.Application.OpenURL(actual_news.button_url);
	}
	
	virtual public void CloseButton()
	{
		// Stops the panel blinking, if one was found, before the window hides.
		if ((bool) newsPanel){
			newsPanel.DisableBlink();
		}
		gameObject.SetActiveRecursively(false);
	}
	
	virtual public void Main()
	{
	}
	
	public SceneController_menu sceneController;
	
	public NewsController newsController;
	
	public NewsPanel newsPanel;
	
	public int content_length;
	
	public WebNews actual_news;
	
	public string version_save;
	
	public string time_displayed_save;
	
	public int time_displayed;
	
	public UnityEngine.GameObject main_butt;
	
	public UnityEngine.TextMesh main_butt_disp;
	
	public UnityEngine.TextMesh message_disp;
}
