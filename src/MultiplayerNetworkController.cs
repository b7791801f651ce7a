/*
 * Runs peer-to-peer multiplayer over either Game Center matches or GameKit local peers, chosen by
 * using_gameCenter, and keeps itself alive across scene loads. Scene loads and plugin events start
 * coroutines. SetupConnectedPlayers fills the parallel remotePlane and remotePlane_info arrays
 * from the connected ids. Meanwhile MatchSetup_cc walks through timed handshake stages (connection
 * check, optional invitation, dice roll, player order) and then starts a periodic position
 * broadcast. Control messages are '#'-separated UTF-8 strings dispatched by the index of their
 * first field in reliableMessages, and position packets are comma-separated. Progress is signalled
 * through shared flags that message handlers set and waiting coroutines poll.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Globalization;
using System.Collections.Generic;
using UnityScript.Lang;
[System.Serializable]
public class MultiplayerNetworkController : MonoBehaviour
{
	public bool use_local_wifi;
	public bool use_local_bluetooth;
	public bool use_gameCenter;
	/// <summary>
	/// Lookup table for FindDisplayName; resource names arriving in MatchData are turned into
	/// display text through it before the invite window shows them.
	/// </summary>
	public ResourceNameInfo[] resource_name_info;
	/// <summary>
	/// When set, GameSceneSetup skips enabling multiplayer and building the game GUI, and both
	/// disconnect paths leave the find-game and mic buttons alone.
	/// </summary>
	public bool general_lock;
	/// <summary>
	/// Copied from the persistence object in the game scene and passed as a filter argument to the
	/// matchmaker in MultiplayerGameCenter.
	/// </summary>
	public uint gc_match_id;
	public MultiplayerInGameGui gameGui;
	public SceneController_game sceneController_game;
	public SceneController_menu sceneController_menu;
	/// <summary>
	/// Selects the transport for every send and for id parsing. Game Center ids have their first
	/// two characters stripped before int.Parse, while GameKit peer ids are parsed whole.
	/// GCsendPositionToPeer also loops only while this is true.
	/// </summary>
	public bool using_gameCenter;
	/// <summary>
	/// Latch set when a connection is seen. onPeerConnected starts setup only while it is false,
	/// and each deadline wait in MatchSetup_cc and InvitationProcedure gives up at its next check
	/// once it is false. DisconnectFromMatch uses it to decide whether there is a session to close.
	/// </summary>
	public bool game_running;
	public string message_out;
	/// <summary>
	/// Position send mode set by setMethod: 1 sends a text message to ballMovedToLocation, 2 sends
	/// reliable raw bytes and 3 sends unreliable raw bytes. Any other value makes the send loops
	/// skip sending while still waiting between iterations.
	/// </summary>
	public int method;
	public MultiplayerObjectData[] players;
	public MultiplayerModeController gameController;
	/// <summary>
	/// Parallel to remotePlane_info, so slot k of both arrays describes the same remote player.
	/// Their length is the number of connected peers after SetupConnectedPlayers, and ResetPlayers
	/// puts them back to one empty slot.
	/// </summary>
	public MultiplayerObjectData[] remotePlane;
	public MultiPlayerInfo[] remotePlane_info;
	public int which_plane;
	public MultiplayerObjectData myPlane;
	public MultiPlayerInfo myPlane_info;
	public string positionData;
	public byte[] bytes;
	public string[] parts;
	/// <summary>
	/// True on the device whose dice roll won in CheckDeciderForPlayerIds. It takes order id 0,
	/// assigns ids to the others and broadcasts the order, while the other devices wait to receive
	/// it.
	/// </summary>
	public bool I_am_one;
	public string voice_channel;
	/// <summary>
	/// Seconds between position packets; for example 0.1 gives about ten packets a second from
	/// either send loop.
	/// </summary>
	public float send_rate;
	private bool matchDataReceived;
	private bool invitationActivated;
	/// <summary>
	/// Set on the side that was not invited when a peer's Connected message is flagged as invited;
	/// it selects the sending branch of InvitationProcedure.
	/// </summary>
	public bool isInviter;
	/// <summary>
	/// Set when an invitation arrives. It changes scene setup, suppresses the wait screen texts in
	/// MatchSetup_cc and selects the waiting branch of InvitationProcedure. It is cleared at the
	/// end of setup and on disconnect.
	/// </summary>
	public bool beenInvited;
	public bool canLeaveMenu;
	public bool canStartGame;
	public bool canStartGame2;
	public PersistanceController persis_obj;
	/// <summary>
	/// Timeout in seconds for each waiting stage of MatchSetup_cc; InvitationProcedure allows four
	/// times this. With 10, a stage polls about twenty times at 0.5 s before disconnecting.
	/// </summary>
	public int max_wait_time;
	private MatchData matchData;
	private MatchData remoteMatchData;
	private bool launched;
	/// <summary>
	/// Set by GameSceneSetup or MatchDataReceived once the invited player is ready; the invited
	/// branch of InvitationProcedure waits on it.
	/// </summary>
	private bool inviteCanProceed_1;
	/// <summary>
	/// Incremented once per scores callback, not once per score in it.
	/// </summary>
	public int received_scores;
	public string myId;
	private string[] tmp_pls_id;
	private string tmp_peerId;
	private bool players_setted_up;
	/// <summary>
	/// These two flags bracket the window in which this device answers AskConnectedStatus with its
	/// Connected message.
	/// </summary>
	public bool local_player_connected;
	public bool local_player_connected_done;
	private float next_wait_time;
	private string orig_id_2;
	private string tmp_msg;
	/// <summary>
	/// Numeric Game Center ids as text, in turn order; only the deciding device fills this, in
	/// DecidePlayerIds.
	/// </summary>
	public string[] players_order;
	private bool received_ids;
	private int tmp_dice_dec_counter;
	private int start_dice;
	private bool id_decision;
	private string orig_id;
	private int for_counter;
	private string tmp_reliable_message;
	public byte[] bytes2;
	private string last_special_message_sent;
	private int fake_remote_id;
	/// <summary>
	/// Prefixes matched against the optional fifteenth field of a position packet; the index of the
	/// matching entry is what HandleSpecialMessage receives.
	/// </summary>
	public string[] specialMessages;
	/// <summary>
	/// j and k are fields used as loop counters by ParseSpecialMessage; several other methods
	/// declare locals with the same names, which shadow them.
	/// </summary>
	private int j;
	private int k;
	private string tmp_string;
	private string tmp_message_extra;
	/// <summary>
	/// Names matched against the first '#'-separated field of each reliable message. The position
	/// of a name in this array is the case number HandleReliableData runs, so reordering it changes
	/// which handler each message reaches.
	/// </summary>
	public string[] reliableMessages;
	private string connected_players;
	private int ready_counter;
	private int ready_counter2;
	private int i;
	private bool matchDataHandled;
	private bool inviteMatchAcceptWait;
	private bool inviteMatchAccepted;
	private MultiplayerInviteGUI inviteGuiController;
	private bool getPlayerDataDone;
	public bool voice_chat_handled;
	private uint player_attributes;
	/// <summary>
	/// 1 when this player asked for voice chat, 0 otherwise. It travels in outgoing setup messages
	/// and is compared with the remote value in HandleReliableData cases 0 and 3.
	/// </summary>
	public int voice_chat;
	/// <summary>
	/// Linear search that returns the display name of the first entry whose res_name equals the
	/// argument. A missing name yields the fixed fallback text rather than null, so the invite
	/// window always gets a string.
	/// </summary>
	public virtual string FindDisplayName(string res_name)
	{
		for (int index = 0; index < resource_name_info.Length; index++)
		{
			if (resource_name_info[index].res_name == res_name)
			{
				return resource_name_info[index].display_name;
			}
		}
		return "hum... no name";
	}
	/// <summary>
	/// Dropping the scene references here means this persistent object holds no scene controllers
	/// while disabled; OnLevelWasLoaded looks them up again.
	/// </summary>
	public virtual void OnDisable()
	{
		DeAssignReferences();
	}
	public virtual void DeAssignReferences()
	{
		sceneController_game = null;
		sceneController_menu = null;
		persis_obj = null;
		gameController = null;
	}
	/// <summary>
	/// Runs after a game scene loads. It registers this component with the scene controller, waits
	/// frame by frame for start0, then reads persistence data and the match id. Unless general_lock
	/// is set, it turns multiplayer on, builds the game GUI and waits for start1. An invited player
	/// then announces InvitationGameReady and, after 0.3 s, sets inviteCanProceed_1, which the
	/// invited branch of InvitationProcedure waits on.
	/// </summary>
	public virtual IEnumerator GameSceneSetup()
	{
		Debug.Log("MultiplayerNetworkController             GameSceneSetup() ");
		sceneController_game.multiplayerController = (MultiplayerNetworkController) GetComponent(typeof(MultiplayerNetworkController));
		while (!sceneController_game.start0)
		{
			yield return null;
		}
		// persis is read only after start0 is set; GetPlayerData then finds persis_obj already
		// assigned and takes the vehicle from it.
		persis_obj = sceneController_game.persis;
		GetPlayerData();
		gc_match_id = persis_obj.gc_match_id;
		if (!general_lock)
		{
			sceneController_game.multiplayerOn = true;
			SetupGameGui();
			while (!sceneController_game.start1)
			{
				yield return null;
			}
			if (beenInvited)
			{
				Debug.Log("MultiplayerNetworkController             GameSceneSetup()    beenInvited = true,  sending ready ");
				Debug.Log("MultiplayerNetworkController             GameSceneSetup()    beenInvited = true,  sending ready  >>>>>>>>>>> myPlane_info.gc_id = " + myPlane_info.gc_id);
				// The own numeric Game Center id is the second field, so the receiver can find
				// this player's slot with FindRemotePlayerByGCid2.
				SendReliableData("InvitationGameReady" + "#" + myPlane_info.gc_id);
				yield return new WaitForSeconds(0.3f);
				inviteCanProceed_1 = true;
			}
		}
	}
	/// <summary>
	/// In the menu scene, an invited player waits for start1 and then applies the received match
	/// settings to the menu. Without an invitation, any running session is torn down.
	/// </summary>
	public virtual IEnumerator MenuSceneSetup()
	{
		if (beenInvited)
		{
			while (!sceneController_menu.start1)
			{
				yield return null;
			}
			MenuMatchDataHandle();
		}
		else
		{
			DisconnectFromMatchHard();
		}
	}
	/// <summary>
	/// Authenticates the local player only the first time a scene with neither scene controller
	/// loads; launched keeps later loads from repeating it.
	/// </summary>
	public virtual void NeutralScene()
	{
		if (!launched)
		{
			launched = true;
			GameCenterBinding.authenticateLocalPlayer();
		}
	}
	/// <summary>
	/// Runs after each scene load, because this object outlives scenes. Both controllers are looked
	/// up fresh; if a game controller is found, the menu branch is not taken even when a menu
	/// controller also exists.
	/// </summary>
	public virtual void OnLevelWasLoaded(int level)
	{
		sceneController_game = (SceneController_game) UnityEngine.Object.FindObjectOfType(typeof(SceneController_game));
		sceneController_menu = (SceneController_menu) UnityEngine.Object.FindObjectOfType(typeof(SceneController_menu));
		if (sceneController_game)
		{
			StartCoroutine(GameSceneSetup());
		}
		else if (sceneController_menu)
		{
			StartCoroutine(MenuSceneSetup());
		}
		else
		{
			NeutralScene();
		}
	}
	/// <summary>
	/// Subscribes each plugin event to a handler on this instance. Start calls this once, and
	/// DisableListeners in OnDestroy removes the same set. Removal works with new delegate
	/// instances because delegates with the same target and method compare equal.
	/// </summary>
	public virtual void SetupListeners()
	{
		Debug.Log("MultiplayerNetworkController           SetupListeners()   start ! ");
		GameCenterMultiplayerManager.playerConnected += new System.Action<string>(this.GCplayerConnected);
		GameCenterMultiplayerManager.playerDisconnected += new System.Action<string>(this.GCplayerDisconnected);
		GameCenterMultiplayerManager.friendRequestControllerFinished += new System.Action(this.FriendRequestControllerFinished);
		GameCenterMultiplayerManager.inviteRequestWasReceived += new System.Action(this.inviteRequestWasReceived);
		GameCenterMultiplayerManager.matchmakerFoundMatch += new System.Action(this.MatchmakerFoundMatch);
		GameCenterManager.scoresForPlayerIdLoaded += new System.Action<System.Collections.Generic.List<GameCenterScore>>(this.GCscoresForPlayerIdLoaded);
		GameKitManager.peerConnected += new GameKitManager.PeerChangeEventHandler(this.GKPeerConnected);
		GameKitManager.peerDisconnected += new GameKitManager.PeerChangeEventHandler(this.onPeerDisconnect);
		GameKitManager.peerPickerCancelled += new GameKitManager.PeerPickerCancelledEventHandler(this.onPeerPickerCanceled);
		GameCenterManager.retrieveScoresForPlayerIdFailed += new System.Action<string>(this.GCretrieveScoresForPlayerIdFailed);
		GameCenterManager.playerDataLoaded += new System.Action<System.Collections.Generic.List<GameCenterPlayer>>(this.GCplayerDataLoaded);
		GameKitManager.peerBecameAvailable += new GameKitManager.PeerChangeEventHandler(this.peerBecameAvailable);
		GameKitManager.peerBecameUnavailable += new GameKitManager.PeerChangeEventHandler(this.peerBecameUnavailable);
		GameKitManager.receivedConnectionRequestFromPeer += new GameKitManager.PeerChangeEventHandler(this.receivedConnectionRequestFromPeer);
		GameKitManager.peerConnectedForVoiceChat += new GameKitManager.PeerChangeEventHandler(this.onPeerConnectedForVoiceChat);
		GameKitManager.peerDisconnectedFromVoiceChat += new GameKitManager.PeerChangeEventHandler(this.onPeerDisconnectedFromVoiceChat);
		Debug.Log("MultiplayerNetworkController           SetupListeners()   end ! ");
	}
	public virtual void DisableListeners()
	{
		Debug.Log("MultiplayerNetworkController           DisableListeners()   start ! ");
		GameCenterMultiplayerManager.playerConnected -= new System.Action<string>(this.GCplayerConnected);
		GameCenterMultiplayerManager.playerDisconnected -= new System.Action<string>(this.GCplayerDisconnected);
		GameCenterMultiplayerManager.friendRequestControllerFinished -= new System.Action(this.FriendRequestControllerFinished);
		GameCenterMultiplayerManager.inviteRequestWasReceived -= new System.Action(this.inviteRequestWasReceived);
		GameCenterManager.scoresForPlayerIdLoaded -= new System.Action<System.Collections.Generic.List<GameCenterScore>>(this.GCscoresForPlayerIdLoaded);
		GameCenterMultiplayerManager.matchmakerFoundMatch -= new System.Action(this.MatchmakerFoundMatch);
		GameKitManager.peerConnected -= new GameKitManager.PeerChangeEventHandler(this.GKPeerConnected);
		GameKitManager.peerDisconnected -= new GameKitManager.PeerChangeEventHandler(this.onPeerDisconnect);
		GameKitManager.peerPickerCancelled -= new GameKitManager.PeerPickerCancelledEventHandler(this.onPeerPickerCanceled);
		GameCenterManager.retrieveScoresForPlayerIdFailed -= new System.Action<string>(this.GCretrieveScoresForPlayerIdFailed);
		GameCenterManager.playerDataLoaded -= new System.Action<System.Collections.Generic.List<GameCenterPlayer>>(this.GCplayerDataLoaded);
		GameKitManager.peerBecameAvailable -= new GameKitManager.PeerChangeEventHandler(this.peerBecameAvailable);
		GameKitManager.peerBecameUnavailable -= new GameKitManager.PeerChangeEventHandler(this.peerBecameUnavailable);
		GameKitManager.receivedConnectionRequestFromPeer -= new GameKitManager.PeerChangeEventHandler(this.receivedConnectionRequestFromPeer);
		GameKitManager.peerConnectedForVoiceChat -= new GameKitManager.PeerChangeEventHandler(this.onPeerConnectedForVoiceChat);
		GameKitManager.peerDisconnectedFromVoiceChat -= new GameKitManager.PeerChangeEventHandler(this.onPeerDisconnectedFromVoiceChat);
		Debug.Log("MultiplayerNetworkController           DisableListeners()   end ! ");
	}
	/// <summary>
	/// Marks the object to persist across scenes, subscribes to plugin events and selects
	/// unreliable raw position sends (method 3). Player state starts with one remote slot whose
	/// array element stays null until SetupConnectedPlayers or SetupPlayersObjs fills it.
	/// </summary>
	public virtual void Start()
	{
		UnityEngine.Object.DontDestroyOnLoad(gameObject);
		Debug.Log("MultiplayerNetworkController          <<<<<<<<<<<<<<< START() FUNCTION>>>>>>>>>>>>>>>");
		SetupListeners();
		setMethod(3);
		// using_gameCenter is kept only when beenInvited is already set; otherwise the connection
		// handlers choose the transport later.
		if (!beenInvited)
		{
			using_gameCenter = false;
		}
		which_plane = 0;
		I_am_one = false;
		remotePlane = new MultiplayerObjectData[1];
		remotePlane_info = new MultiPlayerInfo[remotePlane.Length];
		myPlane = new MultiplayerObjectData();
		myPlane_info = new MultiPlayerInfo();
	}
	/// <summary>
	/// Restores the same state as Start: one null remote slot and fresh local objects. Objects
	/// handed in earlier through SetupPlayersObjs are no longer shared with this controller.
	/// </summary>
	public virtual void ResetPlayers()
	{
		Debug.Log("MultiplayerNetworkController          <<<<<<<<<<<<<<< ResetPlayers() start ! >>>>>>>>>>>>>>>");
		remotePlane = new MultiplayerObjectData[1];
		remotePlane_info = new MultiPlayerInfo[remotePlane.Length];
		myPlane = new MultiplayerObjectData();
		myPlane_info = new MultiPlayerInfo();
		Debug.Log("MultiplayerNetworkController           >>>>>>>>>>ResetPlayers() end ! <<<<<<<<<<");
	}
	/// <summary>
	/// Stores the mode used by the position send loops and puts a label for it in message_out.
	/// Values other than 1 to 3 still set method but leave the label unchanged.
	/// </summary>
	public virtual void setMethod(int m)
	{
		method = m;
		switch(m)
		{
			case 1:
				message_out = "SendMessage";
				break;
			case 2:
				message_out = "SendRaw Reliable";
				break;
			case 3:
				message_out = "SendRaw Unreliable";
				break;
		}
	}
	/// <summary>
	/// Handles a scores callback; the list passes through a UnityScript Array to become a built-in
	/// array. For each score, FindPlayerByGCStringId returns an order id (not a slot), which
	/// indexes gameController.players. For example, a score for the remote with order id 1 writes
	/// players[1].global_score and global_rank and marks global_score_received. A score whose id
	/// matches nobody returns 999 and is skipped.
	/// </summary>
	public virtual void GCscoresForPlayerIdLoaded(System.Collections.Generic.List<GameCenterScore> ls)
	{
		UnityScript.Lang.Array scoresList = (UnityScript.Lang.Array) ((System.Array) ls.ToArray());
		GameCenterScore[] score_array = (GameCenterScore[]) scoresList.ToBuiltin(typeof(GameCenterScore));
		Debug.Log("MultiplayerNetworkController    >>>>>>>>>>>>>>>>>>>>>>  GCscoresForPlayerIdLoaded()  <<<<<<<<<<<<<<<<<<<  START    score_array.length =    " + score_array.Length);
		received_scores++;
		for (int index = 0; index < score_array.Length; index++)
		{
			Debug.Log("MultiplayerNetworkController      GCscoresForPlayerIdLoaded()   ------ score_array[i].playerId = " + score_array[index].playerId + " <<<<<<   >>>>>    GCscoresForPlayerIdLoaded()   ------  score_array[i].value = " + score_array[index].value + " <<<<<<<    >>>>>>>>   GCscoresForPlayerIdLoaded()   ------  score_array[i].rank= " + score_array[index].rank);
			if (gameController && gameController.players.Length > index)
			{
				if (FindPlayerByGCStringId(score_array[index].playerId) != 999)
				{
					Debug.Log("MultiplayerNetworkController      GCscoresForPlayerIdLoaded()   ------>>>>>>>>>>>>>>>  SETTNG UP PLAYER :  " + gameController.players[FindPlayerByGCStringId(score_array[index].playerId)].player_name + " <<<<<<<<<<<<<<<<<<<<<<<<<<< ");
					gameController.players[FindPlayerByGCStringId(score_array[index].playerId)].global_score = (int) score_array[index].value;
					Debug.Log("MultiplayerNetworkController      GCscoresForPlayerIdLoaded()   ------  SETTED UP ----    gameController.players[FindPlayerByGCStringId(score_array[i].playerId)].global_score = " + gameController.players[FindPlayerByGCStringId(score_array[index].playerId)].global_score);
					gameController.players[FindPlayerByGCStringId(score_array[index].playerId)].global_rank = score_array[index].rank;
					Debug.Log("MultiplayerNetworkController      GCscoresForPlayerIdLoaded()   ------  SETTED UP ----  \tgameController.players[FindPlayerByGCStringId(score_array[i].playerId)].global_rank = " + gameController.players[FindPlayerByGCStringId(score_array[index].playerId)].global_rank);
					gameController.players[FindPlayerByGCStringId(score_array[index].playerId)].global_score_received = true;
				}
			}
			else
			{
				Debug.Log("MultiplayerNetworkController      GCscoresForPlayerIdLoaded()  ------  ERROR -----      gameController.players.length = " + (gameController ? gameController.players.Length : 0));
			}
		}
		Debug.Log("MultiplayerNetworkController    >>>>>>>>>>>>>>>>>>>>>>  GCscoresForPlayerIdLoaded()  <<<<<<<<<<<<<<<<<<<  END");
	}
	public virtual void GCretrieveScoresForPlayerIdFailed(string msg)
	{
		Debug.Log("MultiplayerNetworkController         GCretrieveScoresForPlayerIdFailed()    error = " + msg);
	}
	public virtual void inviteRequestWasReceived()
	{
		Debug.Log("MultiplayerNetworkController      inviteRequestWasReceived() ");
		// Switches to Game Center, marks this device invited and reopens MatchData handling before
		// broadcasting InvitationAccepted.
		using_gameCenter = true;
		beenInvited = true;
		matchDataReceived = false;
		inviteCanProceed_1 = false;
		if (general_lock && !sceneController_menu)
		{
			SetupGameGui();
		}
		SendReliableData("InvitationAccepted");
	}
	public virtual void FriendRequestControllerFinished()
	{
		Debug.Log("MultiplayerNetworkController      FriendRequestControllerFinished() ");
	}
	public virtual void gameKitTestMethod(string param)
	{
		message_out = param;
	}
	/// <summary>
	/// Drops the first two characters and parses the rest as an int; for example "XY12345" gives
	/// 12345. A string shorter than two characters throws ArgumentOutOfRangeException, and a
	/// non-numeric remainder throws FormatException.
	/// </summary>
	public virtual int ConvertGameCenterIdToInt(string id)
	{
		return int.Parse(id.Substring(2, id.Length - 2));
	}
	/// <summary>
	/// Requests the alias for one remote id, but only under Game Center; the answer arrives later
	/// through GCplayerDataLoaded. With GameKit nothing is requested and pl_name stays unset.
	/// </summary>
	public virtual void GetPlayerData(string pl_id)
	{
		string[] pl = new string[1];
		pl[0] = pl_id;
		if (using_gameCenter)
		{
			GameCenterBinding.loadPlayerData(pl, false);
		}
	}
	/// <summary>
	/// Reads only the first player in the callback. Its id is converted to the numeric form stored
	/// in gc_id, the remote slot with that number is looked up, and the alias becomes that slot's
	/// pl_name. The slot must already exist, because FindRemotePlayerByGCid2 returns 9999 for an
	/// unknown id and that value is used directly as an index.
	/// </summary>
	public virtual void GCplayerDataLoaded(System.Collections.Generic.List<GameCenterPlayer> ls)
	{
		UnityScript.Lang.Array playerList = (UnityScript.Lang.Array) ((System.Array) ls.ToArray());
		GameCenterPlayer[] player_array = (GameCenterPlayer[]) playerList.ToBuiltin(typeof(GameCenterPlayer));
		Debug.Log("READING THE PLAYER ARRAY!");
		Debug.Log("ID: " + player_array[0].playerId);
		Debug.Log("Alias: " + player_array[0].alias);
		int tmp_id = ConvertGameCenterIdToInt(player_array[0].playerId);
		Debug.Log("MultiplayerNetworkController >>>>>>>>>>>>>>>>>>>   GCplayerDataLoaded ()  step 2     tmp_id = " + tmp_id);
		remotePlane_info[FindRemotePlayerByGCid2(tmp_id)].pl_name = string.Empty + player_array[0].alias;
		Debug.Log("MultiplayerNetworkController >>>>>>>>>>>>>>>>>>>   GCplayerDataLoaded ()  !!!!!  " + remotePlane_info[FindRemotePlayerByGCid2(tmp_id)].pl_name);
	}
	/// <summary>
	/// GameKit connection: clears the transport flag before the shared connect path, so setup uses
	/// GameKit peer ids.
	/// </summary>
	public virtual void GKPeerConnected(string playerId)
	{
		Debug.Log("MultiplayerNetworkController                    GKPeerConnected    playerId   : " + playerId);
		using_gameCenter = false;
		onPeerConnected(playerId);
	}
	/// <summary>
	/// Because game_running is set before onPeerConnected runs, that method's setup branch does not
	/// run from here; MatchmakerFoundMatch starts setup for a Game Center match.
	/// </summary>
	public virtual void GCplayerConnected(string playerId)
	{
		Debug.Log("Gamecenter player connected: " + playerId);
		game_running = true;
		using_gameCenter = true;
		onPeerConnected(playerId);
	}
	/// <summary>
	/// Ignored until a game is running. Otherwise the prefix is stripped and the remote's order id
	/// (or 999 when unknown) goes to GamePlayerDisconnected. With a single remote slot it then ends
	/// voice chat, clears the flags and shows the find-game button.
	/// </summary>
	public virtual void GCplayerDisconnected(string playerId)
	{
		Debug.Log("MultiplayerNetworkController                        GCplayerDisconnected        playerId  : " + playerId);
		if (!game_running)
		{
			Debug.Log("MultiplayerNetworkController     GCplayerDisconnected      !game_running     WILL RETURN");
		}
		else
		{
			playerId = playerId.Substring(2, playerId.Length - 2);
			GamePlayerDisconnected(FindRemotePlayerByGCid(int.Parse(playerId)));
			if (remotePlane.Length == 1)
			{
				// endVoiceChat checks using_gameCenter, so it has to run before that flag is
				// cleared two lines below.
				endVoiceChat();
				game_running = false;
				using_gameCenter = false;
				gameGui.guiController.micButton.SetActiveRecursively(false);
				gameGui.find_game_button.SetActiveRecursively(true);
			}
		}
	}
	/// <summary>
	/// Serves both transports: the two-character prefix is stripped only under Game Center, so a
	/// GameKit peer id must parse as a number as it is. Unlike GCplayerDisconnected, it does not
	/// check game_running first.
	/// </summary>
	public virtual void onPeerDisconnect(string peerId)
	{
		message_out = "Peer disconnected: " + peerId;
		Debug.Log("PeerDisconnected event fired with peerId: " + peerId + "    using_gameCenter = " + using_gameCenter);
		if (using_gameCenter)
		{
			peerId = peerId.Substring(2, peerId.Length - 2);
		}
		GamePlayerDisconnected(FindRemotePlayerByGCid(int.Parse(peerId)));
		if (remotePlane.Length == 1)
		{
			endVoiceChat();
			game_running = false;
			gameGui.guiController.micButton.SetActiveRecursively(false);
			gameGui.find_game_button.SetActiveRecursively(true);
		}
	}
	public virtual void receivedConnectionRequestFromPeer(string peerId)
	{
		Debug.Log("receivedConnectionRequestFromPeer: " + peerId);
	}
	public virtual void peerBecameAvailable(string peerId)
	{
		Debug.Log("peerBecameAvailable: " + peerId);
	}
	public virtual void peerBecameUnavailable(string peerId)
	{
		Debug.Log("peerBecameUnavailable: " + peerId);
	}
	/// <summary>
	/// Only on the first connection, starts both setup coroutines side by side. MatchSetup_cc then
	/// waits for players_setted_up, which SetupConnectedPlayers sets once the remote arrays are
	/// built.
	/// </summary>
	public virtual void onPeerConnected(string peerId)
	{
		if (!game_running)
		{
			game_running = true;
			StartCoroutine(SetupConnectedPlayers());
			MatchSetup();
		}
	}
	public virtual void onPeerPickerCanceled()
	{
		message_out = "PeerPicker cancelled";
		Debug.Log("PeerPickerCancelled event fired ");
	}
	public virtual void onPeerConnectedForVoiceChat(string peerId)
	{
		Debug.Log("Peer connected for voice chat: " + peerId);
	}
	public virtual void onPeerDisconnectedFromVoiceChat(string peerId)
	{
		Debug.Log("Peer disconnected from voice chat: " + peerId);
	}
	public virtual void playerDisconnected(string peerId)
	{
		message_out = "Peer disconnected: " + peerId;
		Debug.Log("playerDisconnected      PeerDisconnected event fired with peerId: " + peerId);
		if ((remotePlane != null) && (remotePlane.Length == 1))
		{
			gameGui.find_game_button.SetActiveRecursively(true);
		}
	}
	public virtual void ConnectPlayer(string peerId)
	{
	}
	/// <summary>
	/// Entry point for a Game Center match found by the matchmaker. voice_chat_handled is cleared
	/// so SetupVoiceChat acts once for the new match, and setup starts whatever game_running was.
	/// </summary>
	public virtual void MatchmakerFoundMatch()
	{
		voice_chat_handled = false;
		game_running = true;
		Debug.Log("MultiplayerNetworkController       MatchmakerFoundMatch      start");
		StartCoroutine(SetupConnectedPlayers());
		MatchSetup();
	}
	/// <summary>
	/// Same as the overload without arguments; nm is only logged.
	/// </summary>
	public virtual void MatchmakerFoundMatch(int nm)
	{
		voice_chat_handled = false;
		game_running = true;
		Debug.Log("MultiplayerNetworkController       MatchmakerFoundMatch      start    nm = " + nm);
		StartCoroutine(SetupConnectedPlayers());
		MatchSetup();
	}
	/// <summary>
	/// Polls the active transport for connected ids once a second until the first id is non-empty,
	/// then resizes both remote arrays to that count. Each slot keeps the full id string in
	/// gc_string_id, matched by DiceDecisionFromPlayer and FindPlayerByGCStringId. It keeps the
	/// numeric part in gc_id, matched by the GCid lookups. players_setted_up is cleared first and
	/// set last, so MatchSetup_cc never proceeds on half-built arrays.
	/// </summary>
	public virtual IEnumerator SetupConnectedPlayers()
	{
		players_setted_up = false;
		Debug.Log("MultiplayerNetworkController              SetupConnectedPlayers()   start    ");
		string[] pls = null;
		if (using_gameCenter)
		{
			pls = GameCenterMultiplayerBinding.getAllConnectedPlayerIds();
		}
		else
		{
			pls = GameKitBinding.getConnectedPeers();
		}
		Debug.Log("MultiplayerNetworkController              SetupConnectedPlayers( pls.length : " + pls.Length + ")        pls[0] = " + pls[0] + " Before while");
		// An empty first entry counts as no peers yet; the one-second wait spaces out the polling.
		while (pls[0].Length == 0)
		{
			if (using_gameCenter)
			{
				pls = GameCenterMultiplayerBinding.getAllConnectedPlayerIds();
			}
			else
			{
				pls = GameKitBinding.getConnectedPeers();
			}
			Debug.Log("MultiplayerNetworkController              SetupConnectedPlayers()        Just re-updated pls");
			yield return new WaitForSeconds(1);
		}
		Debug.Log("MultiplayerNetworkController              SetupConnectedPlayers( pls.length : " + pls.Length + ")        pls[0] = " + pls[0]);
		// Fresh arrays replace the previous ones, dropping old dice, ready and connection flags
		// with them.
		remotePlane = new MultiplayerObjectData[pls.Length];
		remotePlane_info = new MultiPlayerInfo[remotePlane.Length];
		Debug.Log("MultiplayerNetworkController              SetupConnectedPlayers()   part 2     using_gameCenter = " + using_gameCenter);
		for (int k = 0; k < pls.Length; k++)
		{
			if (using_gameCenter)
			{
				// A Game Center id loses its two-character prefix before int.Parse; for example
				// "XY12345" is stored as gc_id 12345.
				tmp_peerId = pls[k].Substring(2, pls[k].Length - 2);
			}
			else
			{
				tmp_peerId = pls[k];
			}
			remotePlane_info[k] = new MultiPlayerInfo();
			remotePlane[k] = new MultiplayerObjectData();
			Debug.Log("MultiplayerNetworkController              SetupConnectedPlayers()   part 3 inside for  K = " + k);
			Debug.Log("MultiplayerNetworkController              SetupConnectedPlayers()   part 3.5 inside for  tmp_peerId = " + tmp_peerId);
			remotePlane_info[k].gc_id = int.Parse(tmp_peerId);
			remotePlane_info[k].gc_string_id = pls[k];
			Debug.Log("MultiplayerNetworkController              SetupConnectedPlayers()   part 4 inside for  K = " + k + "    just before GetPlayerData");
			GetPlayerData(remotePlane_info[k].gc_string_id);
		}
		players_setted_up = true;
		Debug.Log("MultiplayerNetworkController              SetupConnectedPlayers()   end");
	}
	/// <summary>
	/// True when every remote slot has invitationStep1, which HandleReliableData case 21 sets. With
	/// zero slots, the count 0 equals the length 0, so it returns true.
	/// </summary>
	public virtual bool CheckInviteStatusForPlayers()
	{
		int ready_counter_conn = 0;
		for (int index = 0; index < remotePlane_info.Length; index++)
		{
			if (remotePlane_info[index].invitationStep1)
			{
				ready_counter_conn++;
			}
		}
		if (ready_counter_conn == remotePlane_info.Length)
		{
			Debug.Log("MultiplayerNetworkController             CheckInviteStatusForPlayers()     ready_counter_conn = " + ready_counter_conn + " returning TRUE ");
			return true;
		}
		Debug.Log("MultiplayerNetworkController             CheckInviteStatusForPlayers()     ready_counter_conn = " + ready_counter_conn + " returning FALSE ");
		return false;
	}
	/// <summary>
	/// Besides counting, it broadcasts AskConnectedStatus on every call. MatchSetup_cc calls it
	/// every 0.5 s, so peers are asked again until each has answered and been marked connected by
	/// case 16.
	/// </summary>
	public virtual bool CheckConnectedPlayers()
	{
		int ready_counter_conn = 0;
		SendReliableData("AskConnectedStatus");
		Debug.Log("MultiplayerNetworkController             CheckConnectedPlayers()     start   remotePlane_info.length = " + remotePlane_info.Length);
		for (int index = 0; index < remotePlane_info.Length; index++)
		{
			if (remotePlane_info[index].connected)
			{
				ready_counter_conn++;
			}
		}
		if (ready_counter_conn == remotePlane_info.Length)
		{
			Debug.Log("MultiplayerNetworkController             CheckConnectedPlayers()     ready_counter_conn = " + ready_counter_conn + " returning TRUE ");
			return true;
		}
		Debug.Log("MultiplayerNetworkController             CheckConnectedPlayers()     ready_counter_conn = " + ready_counter_conn + " returning FALSE ");
		return false;
	}
	/// <summary>
	/// True when every remote slot has final_connected, which case 18 sets once that peer has
	/// applied the player order.
	/// </summary>
	public virtual bool CheckFinalConnectedPlayers()
	{
		int ready_counter_conn = 0;
		Debug.Log("MultiplayerNetworkController             CheckFinalConnectedPlayers()     start   remotePlane_info.length = " + remotePlane_info.Length);
		for (int index = 0; index < remotePlane_info.Length; index++)
		{
			if (remotePlane_info[index].final_connected)
			{
				ready_counter_conn++;
			}
		}
		if (ready_counter_conn == remotePlane_info.Length)
		{
			Debug.Log("MultiplayerNetworkController             CheckFinalConnectedPlayers()     ready_counter_conn = " + ready_counter_conn + " returning TRUE ");
			return true;
		}
		Debug.Log("MultiplayerNetworkController             CheckFinalConnectedPlayers()     ready_counter_conn = " + ready_counter_conn + " returning FALSE ");
		return false;
	}
	/// <summary>
	/// Starting the coroutine by name also allows it to be stopped by name; StopAllCoroutines in
	/// the disconnect paths ends it too.
	/// </summary>
	public virtual void MatchSetup()
	{
		StartCoroutine("MatchSetup_cc");
	}
	/// <summary>
	/// Main setup sequence. Each stage sets a deadline of now plus max_wait_time and polls every
	/// 0.5 s. If the deadline passes or game_running is false, it shows an error, waits 2 s and
	/// calls DisconnectFromMatch, whose StopAllCoroutines ends this coroutine. The stages run in
	/// order: supported scene, remote arrays, local data, all peers connected, invitation, dice
	/// rolls, then order distribution or confirmation. Afterwards it sends own setup data and
	/// starts the position loop.
	/// </summary>
	public virtual IEnumerator MatchSetup_cc()
	{
		if (gameController)
		{
			gameController.DeleteTmpPlArray();
		}
		while (!sceneController_game && !sceneController_menu)
		{
			Debug.Log("MultiplayerNetworkController     MatchmakerFoundMatch()       !sceneController_game && !sceneController_menu ,  waiting for a supported scene to be loaded");
			yield return new WaitForSeconds(1);
		}
		// matchData, which the inviter sends in InvitationProcedure, is built only when a game
		// scene is loaded.
		if (sceneController_game)
		{
			MatchDataSetup();
		}
		received_ids = false;
		I_am_one = false;
		local_player_connected = false;
		local_player_connected_done = false;
		Debug.Log("MultiplayerNetworkController            MatchSetup()  START ");
		if (gameGui.setup_wait_screen && !beenInvited)
		{
			gameGui.setup_wait_screen.SetActiveRecursively(true);
		}
		Debug.Log("MultiplayerNetworkController            MatchSetup()  wait players setup ");
		next_wait_time = Time.time + max_wait_time;
		if (!beenInvited)
		{
			gameGui.guiController.wait_screen_text.text = "Setting up players";
		}
		while (!players_setted_up)
		{
			if (Time.time < next_wait_time && game_running)
			{
				yield return new WaitForSeconds(0.5f);
			}
			else
			{
				Debug.Log("MultiplayerNetworkController.js   >>>>>> WaitForAnswer()    Connection Timed out....... or remote player is idle");
				gameGui.guiController.wait_screen_text.text = " ARGH ! \n probable connection  problems... \n disconnecting from match.";
				yield return new WaitForSeconds(2);
				DisconnectFromMatch();
				yield break;
			}
		}
		Debug.Log("MultiplayerNetworkController            MatchSetup()   step 1");
		// Clears ready flags left from any earlier match before this one starts.
		ResetReadyPlayers();
		GetPlayerData();
		if (using_gameCenter)
		{
			myId = GameCenterBinding.playerIdentifier();
		}
		else
		{
			myId = GameKitBinding.getPeerId();
		}
		// The unstripped id is kept for string matching, while gc_id gets the numeric part; for
		// example "XY12345" gives gc_string_id "XY12345" and gc_id 12345.
		orig_id_2 = myId;
		Debug.Log("My Id : " + myId);
		if (using_gameCenter)
		{
			myId = myId.Substring(2, myId.Length - 2);
		}
		myPlane_info.gc_id = UnityScript.Lang.UnityBuiltins.parseInt(myId);
		myPlane_info.gc_string_id = orig_id_2;
		next_wait_time = Time.time + max_wait_time;
		// GetPlayerData sets getPlayerDataDone before it returns, so this loop ends at its first
		// check once that call has completed.
		while (!getPlayerDataDone)
		{
			if (Time.time < next_wait_time && game_running)
			{
				yield return new WaitForSeconds(0.5f);
			}
			else
			{
				Debug.Log("MultiplayerNetworkController.js   >>>>>> WaitForAnswer()    Connection Timed out....... or remote player is idle");
				gameGui.guiController.wait_screen_text.text = " ARGH ! \n probable connection  problems... \n disconnecting from match.";
				yield return new WaitForSeconds(2);
				DisconnectFromMatch();
				yield break;
			}
		}
		Debug.Log("MultiplayerNetworkController            MatchSetup()   step 1.5      Will now check and wait for connected players ");
		// From here, this device answers AskConnectedStatus (case 17) with its Connected message,
		// until local_player_connected_done is set after the next stage.
		local_player_connected = true;
		next_wait_time = Time.time + max_wait_time;
		if (!beenInvited)
		{
			gameGui.guiController.wait_screen_text.text = "Waiting for connected players";
		}
		while (!CheckConnectedPlayers())
		{
			if (Time.time < next_wait_time && game_running)
			{
				yield return new WaitForSeconds(0.5f);
			}
			else
			{
				Debug.Log("MultiplayerNetworkController.js   >>>>>> WaitForAnswer()    Connection Timed out....... or remote player is idle");
				gameGui.guiController.wait_screen_text.text = " ARGH ! \n probable connection  problems... \n disconnecting from match.";
				yield return new WaitForSeconds(2);
				DisconnectFromMatch();
				yield break;
			}
		}
		// Only invitation matches pass through InvitationProcedure. isInviter may have been set
		// during the previous stage by a Connected message flagged as coming from an invited
		// player.
		if (isInviter || beenInvited)
		{
			yield return StartCoroutine(InvitationProcedure());
		}
		// Stops further Connected replies to AskConnectedStatus.
		local_player_connected_done = true;
		gameGui.guiController.wait_screen_text.text = "Deciding player order";
		Debug.Log("MultiplayerNetworkController            MatchSetup()   step 1.8     GREAT, all players are verified to be connected to game , cool   ");
		// Broadcasts this device's roll. The remote rolls arrive through case 14 and are counted
		// by CheckDiceDecisions.
		DiceDecision();
		Debug.Log("MultiplayerNetworkController            MatchSetup()   step 2   -  getPlayerDataDone -");
		next_wait_time = Time.time + max_wait_time;
		while (!CheckDiceDecisions())
		{
			if (Time.time < next_wait_time && game_running)
			{
				yield return new WaitForSeconds(0.5f);
			}
			else
			{
				Debug.Log("MultiplayerNetworkController.js   >>>>>> WaitForAnswer()    Connection Timed out....... or remote player is idle");
				gameGui.guiController.wait_screen_text.text = " ARGH ! \n probable connection  problems... \n disconnecting from match.";
				yield return new WaitForSeconds(2);
				DisconnectFromMatch();
				yield break;
			}
		}
		Debug.Log("MultiplayerNetworkController            MatchSetup()   step 3   -  CheckDiceDecisions -");
		// Decides from the collected rolls whether this device assigns the order; if so,
		// DecidePlayerIds sets I_am_one and broadcasts before the branch below reads the flag.
		CheckDeciderForPlayerIds();
		next_wait_time = Time.time + max_wait_time;
		// The non-deciding side waits for received_ids, set by ReceivedPlayerIds; the decider
		// waits for every peer's confirmation. Both waits use the deadline set just above.
		if (!I_am_one)
		{
			gameGui.guiController.wait_screen_text.text = "Waiting to receive players order";
			while (!received_ids)
			{
				if (Time.time < next_wait_time && game_running)
				{
					yield return new WaitForSeconds(0.5f);
				}
				else
				{
					Debug.Log("MultiplayerNetworkController.js   >>>>>> WaitForAnswer()    Connection Timed out....... or remote player is idle");
					gameGui.guiController.wait_screen_text.text = " ARGH ! \n probable connection  problems... \n disconnecting from match.";
					yield return new WaitForSeconds(2);
					DisconnectFromMatch();
					yield break;
				}
			}
		}
		else
		{
			gameGui.guiController.wait_screen_text.text = "Waiting for players to accept player order";
			while (!CheckFinalConnectedPlayers())
			{
				if (Time.time < next_wait_time && game_running)
				{
					yield return new WaitForSeconds(0.5f);
				}
				else
				{
					Debug.Log("MultiplayerNetworkController.js   >>>>>> WaitForAnswer()    Connection Timed out....... or remote player is idle");
					gameGui.guiController.wait_screen_text.text = " ARGH ! \n probable connection  problems... \n disconnecting from match.";
					yield return new WaitForSeconds(2);
					DisconnectFromMatch();
					yield break;
				}
			}
		}
		// Switches the setup wait screen on; GameReady() later switches it off and clears the
		// ready flags.
		if (gameGui.setup_wait_screen)
		{
			gameGui.setup_wait_screen.SetActiveRecursively(true);
		}
		game_running = true;
		// Own setup data goes out before position streaming starts, with a 0.1 s gap between them.
		SendMainDataToPlayer();
		yield return new WaitForSeconds(0.1f);
		Debug.Log("onPeerConnected     step 5     StartingCouroutines()    using_gameCenter = " + using_gameCenter);
		if (using_gameCenter)
		{
			StartCoroutine(GCsendPositionToPeer());
		}
		else
		{
			StartCoroutine(sendPositionToPeer());
		}
		if (gameController)
		{
			gameController.MultiplayerGame();
		}
		gameGui.find_game_button.SetActiveRecursively(false);
		// Clearing beenInvited makes the next match behave as uninvited unless a new invitation
		// arrives.
		beenInvited = false;
	}
	/// <summary>
	/// The inviter sends its match settings (scenario, game mode, mode id, track) and waits up to
	/// four times max_wait_time for every peer to report invitationStep1. The invited side sends
	/// nothing here and waits for inviteCanProceed_1. That flag is set by GameSceneSetup after the
	/// scene loads, or by MatchDataReceived when the settings already match. On timeout,
	/// DisconnectFromMatch also stops MatchSetup_cc, so the caller does not continue.
	/// </summary>
	public virtual IEnumerator InvitationProcedure()
	{
		Debug.Log("MultiplayerNetworkController      InvitationProcedure            start            isInviter = " + isInviter + "  beenInvited = " + beenInvited);
		if (isInviter)
		{
			SendReliableData("MatchData" + "#" + matchData.scenario + "#" + matchData.gameMode + "#" + matchData.gameMode_id + "#" + matchData.track);
			next_wait_time = Time.time + max_wait_time * 4;
			gameGui.guiController.wait_screen_text.text = "Waiting for remote player \n to select vehicle \n and load scenario ";
			Debug.Log("MultiplayerNetworkController      InvitationProcedure            start          isInviter = true     now waiting for remotePlayer to load game scene and select vehicle");
			while (!CheckInviteStatusForPlayers())
			{
				if (Time.time < next_wait_time && game_running)
				{
					yield return new WaitForSeconds(0.5f);
				}
				else
				{
					Debug.Log("MultiplayerNetworkController.js   >>>>>> WaitForAnswer()    Connection Timed out....... or remote player is idle");
					gameGui.guiController.wait_screen_text.text = " ARGH ! \n probable connection  problems... \n disconnecting from match.";
					yield return new WaitForSeconds(2);
					DisconnectFromMatch();
					yield break;
				}
			}
		}
		else
		{
			next_wait_time = Time.time + max_wait_time * 4;
			while (!inviteCanProceed_1)
			{
				if (Time.time < next_wait_time && game_running)
				{
					yield return new WaitForSeconds(0.5f);
				}
				else
				{
					Debug.Log("MultiplayerNetworkController.js   >>>>>> WaitForAnswer()    Connection Timed out....... or remote player is idle");
					gameGui.guiController.wait_screen_text.text = " ARGH ! \n probable connection  problems... \n disconnecting from match.";
					yield return new WaitForSeconds(2);
					DisconnectFromMatch();
					yield break;
				}
			}
		}
		yield return null;
	}
	/// <summary>
	/// Performs one step of the wait pattern used inline elsewhere: a single 0.5 s wait while the
	/// deadline holds and the game runs, otherwise the timeout message and a disconnect. It does
	/// not loop on its own.
	/// </summary>
	public virtual IEnumerator WaitForAnswer()
	{
		if (Time.time < next_wait_time && game_running)
		{
			yield return new WaitForSeconds(0.5f);
		}
		else
		{
			Debug.Log("MultiplayerNetworkController.js   >>>>>> WaitForAnswer()    Connection Timed out....... or remote player is idle");
			gameGui.guiController.wait_screen_text.text = " ARGH ! \n probable connection  problems... \n disconnecting from match.";
			yield return new WaitForSeconds(2);
			DisconnectFromMatch();
			yield break;
		}
	}
	/// <summary>
	/// Rolls an integer from 0 to 9, because Random.Range excludes the upper bound for ints. It
	/// broadcasts the roll with this device's full, unstripped id, which receivers match against
	/// gc_string_id.
	/// </summary>
	public virtual void DiceDecision()
	{
		Debug.Log("MultiplayerNetworkController              DiceDecision()   start");
		id_decision = false;
		start_dice = UnityEngine.Random.Range(0, 10);
		if (using_gameCenter)
		{
			myId = GameCenterBinding.playerIdentifier();
		}
		else
		{
			myId = GameKitBinding.getPeerId();
		}
		tmp_msg = "DiceDecisionFromPlayer" + "#" + myId + "#" + start_dice;
		SendReliableData(tmp_msg);
		Debug.Log("MultiplayerNetworkController              DiceDecision()      DiceDecisionFromPlayer = " + tmp_msg + "       end");
	}
	/// <summary>
	/// Finds the highest remote roll and its slot, then compares it with the own roll. A higher own
	/// roll decides the order, a lower one waits, and a tie goes to the larger numeric gc_id.
	/// Example: own roll 4 and remote roll 4, with own gc_id 500 and remote gc_id 300, makes this
	/// device decide. Remote rolls of 0 never pass the strict comparison, so hi_dice stays 0 and
	/// slot 0 is used for the tie check.
	/// </summary>
	public virtual void CheckDeciderForPlayerIds()
	{
		Debug.Log("MultiplayerNetworkController              CheckDeciderForPlayerIds ()   start");
		int hi_dice = 0;
		int hi_dice_id = 0;
		for (int k = 0; k < remotePlane_info.Length; k++)
		{
			if (remotePlane_info[k].dice_decision > hi_dice)
			{
				hi_dice = remotePlane_info[k].dice_decision;
				hi_dice_id = k;
			}
		}
		if (hi_dice > start_dice)
		{
		}
		else if (hi_dice == start_dice)
		{
			if (myPlane_info.gc_id > remotePlane_info[hi_dice_id].gc_id)
			{
				DecidePlayerIds();
			}
		}
		else if (hi_dice < start_dice)
		{
			DecidePlayerIds();
		}
		Debug.Log("MultiplayerNetworkController              CheckDeciderForPlayerIds ()   end");
	}
	/// <summary>
	/// Makes this device player 0 and gives the remotes ids 1, 2 and so on in slot order, then
	/// broadcasts the numeric ids in that order. Example: own gc_id 111 and one remote with 222
	/// give players_order {"111","222"} and the message FinalPlayerOrder#111,222.
	/// </summary>
	public virtual void DecidePlayerIds()
	{
		Debug.Log("MultiplayerNetworkController              DecidePlayerIds()     MEANS I AM ONE !!!!         start");
		I_am_one = true;
		myPlane_info.id = 0;
		int l;
		for (l = 0; l < remotePlane_info.Length; l++)
		{
			remotePlane_info[l].id = l + 1;
		}
		players_order = new string[remotePlane_info.Length + 1];
		players_order[0] = string.Empty + myPlane_info.gc_id;
		string msg = "FinalPlayerOrder" + "#" + myPlane_info.gc_id;
		int k = 0;
		for (; k < remotePlane_info.Length; k++)
		{
			players_order[k + 1] = string.Empty + remotePlane_info[k].gc_id;
			msg = msg + ("," + remotePlane_info[k].gc_id);
		}
		SendReliableData(msg);
		Debug.Log("MultiplayerNetworkController              DecidePlayerIds()   FinalPlayerOrder  = " + msg + "  end ");
	}
	/// <summary>
	/// Applies an order list: each id's position becomes its order id, matched numerically against
	/// this device and each remote slot. Example: on the device with gc_id 222, "111,222" gives
	/// myPlane_info.id 1 and id 0 for the slot with gc_id 111. It then confirms with
	/// PlayerListSettedUp and sets received_ids. A non-numeric entry throws FormatException, which
	/// HandleReliableData catches before the confirmation is sent.
	/// </summary>
	public virtual void ReceivedPlayerIds(string order)
	{
		Debug.Log("MultiplayerNetworkController              ReceivedPlayerIds()   start");
		string[] ids = order.Split(new char[]
		{
			","[0]
		});
		int k;
		int j;
		for (k = 0; k < ids.Length; k++)
		{
			if (int.Parse(ids[k]) == myPlane_info.gc_id)
			{
				myPlane_info.id = k;
				Debug.Log("MultiplayerNetworkController              ReceivedPlayerIds()   myPlane_info.id = " + myPlane_info.id);
			}
			else
			{
				j = 0;
				for (; j < remotePlane_info.Length; j++)
				{
					if (int.Parse(ids[k]) == remotePlane_info[j].gc_id)
					{
						remotePlane_info[j].id = k;
					}
				}
			}
		}
		string msg = "PlayerListSettedUp" + "#" + myPlane_info.gc_id;
		SendReliableData(msg);
		received_ids = true;
		Debug.Log("MultiplayerNetworkController              ReceivedPlayerIds()   end");
	}
	/// <summary>
	/// Stores the roll in every slot whose full id string equals the sender id and marks that slot
	/// ready. A sender that matches no slot is ignored, so both sides must send and store ids in
	/// the same form.
	/// </summary>
	public virtual void DiceDecisionFromPlayer(string id, int val)
	{
		Debug.Log("MultiplayerNetworkController              DiceDecisionFromPlayer()   start");
		for (int k = 0; k < remotePlane_info.Length; k++)
		{
			if (remotePlane_info[k].gc_string_id == id)
			{
				remotePlane_info[k].dice_decision = val;
				remotePlane_info[k].dice_dec_ready = true;
			}
		}
		Debug.Log("MultiplayerNetworkController              DiceDecisionFromPlayer()   end");
	}
	/// <summary>
	/// True once every remote slot has a roll; with no remote slots it is true at once.
	/// </summary>
	public virtual bool CheckDiceDecisions()
	{
		Debug.Log("MultiplayerNetworkController              CheckDiceDecisions()   start");
		tmp_dice_dec_counter = 0;
		for (int k = 0; k < remotePlane_info.Length; k++)
		{
			if (remotePlane_info[k].dice_dec_ready)
			{
				tmp_dice_dec_counter++;
			}
		}
		return tmp_dice_dec_counter == remotePlane_info.Length;
	}
	/// <summary>
	/// Closes both transports and voice chat unconditionally, clears the session flags and stops
	/// coroutines, but neither resets the player arrays nor notifies gameController. Voice chat
	/// ends before using_gameCenter is cleared, because endVoiceChat acts only while that flag is
	/// true.
	/// </summary>
	public virtual void DisconnectFromMatchHard()
	{
		GameCenterMultiplayerBinding.disconnectFromMatch();
		GameCenterMultiplayerBinding.closeAllOpenVoiceChats();
		GameKitBinding.invalidateSession();
		endVoiceChat();
		GameCenterMultiplayerBinding.closeAllOpenVoiceChats();
		using_gameCenter = false;
		beenInvited = false;
		game_running = false;
		if (!sceneController_menu && !general_lock)
		{
			gameGui.find_game_button.SetActiveRecursively(true);
		}
		StopAllCoroutines();
	}
	/// <summary>
	/// Closes only the transport in use, and only while a game is running, then resets player data.
	/// gameController is cleaned up only while game_running is still true, which is why the flag is
	/// cleared after that check. ResetFreeFlight runs on gameController, so StopAllCoroutines here
	/// does not stop it.
	/// </summary>
	public virtual void DisconnectFromMatch()
	{
		Debug.Log("MultiplayerNetworkController     DisconnectFromMatch()    >>>> start <<<<<   using_gameCenter = " + using_gameCenter + "    game_running = " + game_running);
		if (using_gameCenter && game_running)
		{
			GameCenterMultiplayerBinding.disconnectFromMatch();
			// Must run before using_gameCenter is cleared below, because endVoiceChat does nothing
			// once that flag is false.
			endVoiceChat();
		}
		else
		{
			if (game_running)
			{
				GameKitBinding.invalidateSession();
			}
		}
		beenInvited = false;
		using_gameCenter = false;
		Debug.Log("MultiplayerNetworkController     DisconnectFromMatch()    >>>> Step 1 <<<<<  ResetPlayers() ;");
		ResetPlayers();
		if (gameController && game_running)
		{
			gameController.RemoveAllPlayers();
			gameController.StartCoroutine(gameController.ResetFreeFlight());
		}
		if (!sceneController_menu && !general_lock)
		{
			gameGui.guiController.micButton.SetActiveRecursively(false);
		}
		game_running = false;
		if (!sceneController_menu && !general_lock)
		{
			gameGui.find_game_button.SetActiveRecursively(true);
		}
		StopAllCoroutines();
	}
	/// <summary>
	/// Announces that the scene is loaded, with the given id and this player's voice-chat wish.
	/// </summary>
	public virtual void GameScenarioReady(int id)
	{
		Debug.Log(" MultiplayerNetworkController       >>>> GameVehicleReady()  ");
		tmp_reliable_message = "GameSceneLoaded" + "#" + id + "#" + voice_chat;
		SendReliableData(tmp_reliable_message);
	}
	public virtual void GameReady(int id)
	{
		Debug.Log(" MultiplayerNetworkController       >>>> GameVehicleReady()  ");
		tmp_reliable_message = "GameReady" + "#" + id;
		SendReliableData(tmp_reliable_message);
	}
	/// <summary>
	/// Encodes the text as UTF-8 and broadcasts it to all peers with the reliable flag on, through
	/// whichever transport is active. The two string arguments name the receiving object and
	/// method. receivedRawBytes2 decodes the payload from Base64 and splits it on '#', so no field
	/// may contain '#'.
	/// </summary>
	public virtual void SendReliableData(string str)
	{
		Debug.Log("MultiplayerNetworkController               >>>>> SendReliableData(" + str + ")");
		if (using_gameCenter)
		{
			bytes2 = System.Text.Encoding.UTF8.GetBytes(str);
			GameCenterMultiplayerBinding.sendRawMessageToAllPeers("MultiplayerNetworkController", "receivedRawBytes2", bytes2, true);
		}
		else
		{
			bytes2 = System.Text.Encoding.UTF8.GetBytes(str);
			GameKitBinding.sendRawMessageToAllPeers("MultiplayerNetworkController", "receivedRawBytes2", bytes2, true);
		}
	}
	// the plane's position message, written in the invariant culture (ReceivedPositionData reads it so)
	public virtual string PositionData()
	{
		// Fourteen fields: order id, position x y z, rotation x y z w, thrust, roll, pitch, turn,
		// input1, input2. ReceivedPositionData needs at least fourteen and looks for a special
		// message only in a fifteenth field, which this string does not include.
		return string.Format(CultureInfo.InvariantCulture, "{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11},{12},{13}", myPlane_info.id, myPlane.position.x, myPlane.position.y, myPlane.position.z, myPlane.rotation.x, myPlane.rotation.y, myPlane.rotation.z, myPlane.rotation.w, myPlane.thrustInput, myPlane.rollInput, myPlane.pitchInput, myPlane.turnInput, myPlane.input1, myPlane.input2);
	}
	/// <summary>
	/// Streams the local plane every send_rate seconds while using_gameCenter stays true, so
	/// DisconnectFromMatch also ends it by clearing that flag. The send call depends on method, and
	/// special_message is cleared after each pass.
	/// </summary>
	public virtual IEnumerator GCsendPositionToPeer()
	{
		Debug.Log("GAMECENTER starting to send position");
		while (using_gameCenter)
		{
			if (myPlane == null)
			{
				Debug.Log("  MultiplayerNetworkController            SendPosition    >>>>>>>>>>>>>>>>> !myPlane  <<<<<<<<<<<<<<<<<<<<<  ");
				yield break;
			}
			positionData = PositionData();
			switch(method)
			{
				case 1:
					GameCenterMultiplayerBinding.sendMessageToAllPeers("MultiplayerNetworkController", "ballMovedToLocation", positionData, true);
					break;
				case 2:
					bytes = System.Text.Encoding.UTF8.GetBytes(positionData);
					GameCenterMultiplayerBinding.sendRawMessageToAllPeers("MultiplayerNetworkController", "receivedRawBytes", bytes, true);
					break;
				case 3:
					bytes = System.Text.Encoding.UTF8.GetBytes(positionData);
					GameCenterMultiplayerBinding.sendRawMessageToAllPeers("MultiplayerNetworkController", "receivedRawBytes", bytes, false);
					break;
			}
			myPlane.special_message = string.Empty;
			yield return new WaitForSeconds(send_rate);
		}
	}
	/// <summary>
	/// GameKit counterpart of GCsendPositionToPeer; it stops when GameKitManager reports no
	/// connection or when myPlane is null.
	/// </summary>
	public virtual IEnumerator sendPositionToPeer()
	{
		Debug.Log("GAMEKIT starting to send position");
		while (GameKitManager.isConnected())
		{
			if (myPlane == null)
			{
				Debug.Log("  MultiplayerNetworkController            SendPosition    >>>>>>>>>>>>>>>>> !myPlane  <<<<<<<<<<<<<<<<<<<<<  ");
				yield break;
			}
			positionData = PositionData();
			switch(method)
			{
				case 1:
					GameKitBinding.sendData("MultiplayerNetworkController", "ballMovedToLocation", positionData, true);
					break;
				case 2:
					bytes = System.Text.Encoding.UTF8.GetBytes(positionData);
					GameKitBinding.sendRawMessageToAllPeers("MultiplayerNetworkController", "receivedRawBytes", bytes, true);
					break;
				case 3:
					bytes = System.Text.Encoding.UTF8.GetBytes(positionData);
					GameKitBinding.sendRawMessageToAllPeers("MultiplayerNetworkController", "receivedRawBytes", bytes, false);
					break;
			}
			myPlane.special_message = string.Empty;
			yield return new WaitForSeconds(send_rate);
		}
		Debug.Log("done sending touches due to lack of peers");
	}
	/// <summary>
	/// Decodes a Base64 string to UTF-8 text and splits it on commas into position fields. Invalid
	/// Base64 throws FormatException here, outside the catch in ReceivedPositionData.
	/// </summary>
	public virtual void receivedRawBytes(string param)
	{
		byte[] received = Convert.FromBase64String(param);
		ReceivedPositionData(System.Text.Encoding.UTF8.GetString(received).Split(new char[]
		{
			","[0]
		}));
	}
	/// <summary>
	/// Position packets sent with method 1 arrive here already as plain comma-separated text.
	/// </summary>
	public virtual void ballMovedToLocation(string param)
	{
		ReceivedPositionData(param.Split(new char[]
		{
			","[0]
		}));
	}
	/// <summary>
	/// Applies a position packet to the remote whose order id is in field 0. All fourteen numbers
	/// are parsed with the invariant culture before any is assigned, so a bad field leaves the
	/// remote unchanged and only sets message_out. FindPlayerById returns 0 for an unknown id, so
	/// such a packet lands on slot 0 rather than being dropped.
	/// </summary>
	public virtual void ReceivedPositionData(string[] param)
	{
		parts = param;
		if (parts.Length >= 14)
		{
			int plane_index;
			try
			{
				plane_index = FindPlayerById(int.Parse(parts[0]));
				// Also covers the initial one-slot state, where slot 0 is still null.
				if (plane_index < 0 || plane_index >= remotePlane.Length || remotePlane[plane_index] == null)
				{
					return;
				}
				float px = float.Parse(parts[1], CultureInfo.InvariantCulture);
				float py = float.Parse(parts[2], CultureInfo.InvariantCulture);
				float pz = float.Parse(parts[3], CultureInfo.InvariantCulture);
				float rx = float.Parse(parts[4], CultureInfo.InvariantCulture);
				float ry = float.Parse(parts[5], CultureInfo.InvariantCulture);
				float rz = float.Parse(parts[6], CultureInfo.InvariantCulture);
				float rw = float.Parse(parts[7], CultureInfo.InvariantCulture);
				float thrust = float.Parse(parts[8], CultureInfo.InvariantCulture);
				float roll = float.Parse(parts[9], CultureInfo.InvariantCulture);
				float pitch = float.Parse(parts[10], CultureInfo.InvariantCulture);
				float turn = float.Parse(parts[11], CultureInfo.InvariantCulture);
				float in1 = float.Parse(parts[12], CultureInfo.InvariantCulture);
				float in2 = float.Parse(parts[13], CultureInfo.InvariantCulture);
				remotePlane[plane_index].position = new Vector3(px, py, pz);
				remotePlane[plane_index].rotation = new Quaternion(rx, ry, rz, rw);
				remotePlane[plane_index].thrustInput = thrust;
				remotePlane[plane_index].rollInput = roll;
				remotePlane[plane_index].pitchInput = pitch;
				remotePlane[plane_index].turnInput = turn;
				remotePlane[plane_index].input1 = in1;
				remotePlane[plane_index].input2 = in2;
			}
			catch (FormatException)
			{
				message_out = "Bad message received: " + param;
				return;
			}
			catch (OverflowException)
			{
				message_out = "Bad message received: " + param;
				return;
			}
			// A fifteenth field is treated as a special message and matched against
			// specialMessages.
			if (parts.Length > 14)
			{
				remotePlane[plane_index].special_message = parts[14];
				Debug.Log(" >>>>>>>> ReceivedPositionData ()  <<<<<<<<<<<    \tremotePlane[which_plane].special_message  = " + remotePlane[plane_index].special_message);
				ParseSpecialMessage(remotePlane[plane_index].special_message, plane_index);
			}
		}
		else
		{
			message_out = "Bad message received: " + param;
		}
	}
	/// <summary>
	/// For each entry in specialMessages, copies as many leading characters of msg as the entry has
	/// and compares them with the entry. On a match, the text after the prefix and one separator
	/// character becomes the extra. Example: entry "AB" with msg "AB:7" gives extra "7", and msg
	/// "AB" gives an empty extra. Every matching entry is handled in array order, and an empty
	/// entry matches any msg.
	/// </summary>
	public virtual void ParseSpecialMessage(string msg, int pl_id)
	{
		Debug.Log("Parse Special Message        msg : " + msg + "    id = " + pl_id);
		j = 0;
		while (j < specialMessages.Length)
		{
			tmp_string = string.Empty;
			tmp_message_extra = string.Empty;
			k = 0;
			for (; k < specialMessages[j].Length; k++)
			{
				if (msg.Length > k)
				{
					tmp_string = tmp_string + msg[k];
				}
			}
			if (tmp_string == specialMessages[j])
			{
				Debug.Log(" ParseSpecialMessage(msg  = " + msg + ", pl_id  = " + pl_id + " ) tmp_string.length =  " + tmp_string.Length + "   tmp_string =  " + tmp_string + " msg.length = " + msg.Length + "msg.length-tmp_string.length = " + (msg.Length - tmp_string.Length));
				if (msg.Length > tmp_string.Length)
				{
					tmp_message_extra = msg.Substring(tmp_string.Length + 1, msg.Length - tmp_string.Length - 1);
					Debug.Log(" >>>>   tmp_message_extra  = " + tmp_message_extra);
				}
				HandleSpecialMessage(j, tmp_message_extra, pl_id);
			}
			j++;
		}
	}
	public virtual void HandleSpecialMessage(int msg_id, string extra, int pl_id)
	{
		switch(msg_id)
		{
			case 0:
				return;
			case 1:
				return;
			case 2:
				return;
			case 3:
				break;
			case 4:
				break;
		}
	}
	/// <summary>
	/// Reliable-message counterpart of receivedRawBytes: Base64 to UTF-8 text, then split on '#'.
	/// The first field names the message and the rest are its arguments.
	/// </summary>
	public virtual void receivedRawBytes2(string param)
	{
		byte[] received = Convert.FromBase64String(param);
		ReceivedReliableData(System.Text.Encoding.UTF8.GetString(received).Split(new char[]
		{
			"#"[0]
		}));
	}
	public virtual void ReceivedReliableData(string[] param)
	{
		Debug.Log(" MultiplayerNetworkController  >>>>>>   ReceivedReliableData ( " + param + ")");
		ParseReliableData(param);
	}
	/// <summary>
	/// Runs the handler for every index whose name equals the first field: an unknown name is
	/// ignored, and a name listed twice is handled twice. Split returns at least one element, so
	/// param[0] exists.
	/// </summary>
	public virtual void ParseReliableData(string[] param)
	{
		for (int k = 0; k < reliableMessages.Length; k++)
		{
			if (param[0] == reliableMessages[k])
			{
				HandleReliableData(param, k);
			}
		}
	}
	/// <summary>
	/// Dispatches by index into reliableMessages. Each case checks its field count before reading
	/// and, where it indexes remotePlane_info directly, range-checks the lookup. A FormatException
	/// or OverflowException from parsing is caught below and drops only that message. Game events
	/// in cases 5 to 13 reach gameController only when it exists.
	/// </summary>
	public virtual void HandleReliableData(string[] param, int id)
	{
		Debug.Log("Handle Reliable data       id = " + id);
		try
		{
		switch(id)
		{
			case 0:
				if (param.Length < 5)
				{
					break;
				}
				// Fields: [2] numeric Game Center id, [3] vehicle name, [4] voice wish, matching
				// the layout SendMainDataToPlayer builds.
				int idx0 = FindRemotePlayerByGCid2(int.Parse(param[2]));
				if (idx0 < 0 || idx0 >= remotePlane_info.Length || remotePlane_info[idx0] == null)
				{
					break;
				}
				remotePlane_info[idx0].vehicle_name = param[3];
				// Equal wishes go straight to SetupVoiceChat. A remote that wants chat when this
				// side does not gets a prompt, and AllowVoiceChat or DontAllowVoiceChat then send
				// the reply. A remote 0 against a local 1 does neither here.
				if (voice_chat == int.Parse(param[4]))
				{
					SetupVoiceChat();
				}
				else if (int.Parse(param[4]) == 1)
				{
					gameGui.guiController.wait_screen_text.text = "Remote player\n wants to enable audio chat \n what should I do ?";
					gameGui.guiController.voiceChat_ask.SetActiveRecursively(true);
				}
				break;
			case 1:
				if (param.Length < 2 || remotePlane_info.Length == 0 || remotePlane_info[0] == null)
				{
					break;
				}
				// Only the first remote slot receives the game mode name.
				remotePlane_info[0].gameMode_name = param[1];
				break;
			case 2:
				if (param.Length < 2)
				{
					break;
				}
				Debug.Log("MultiplayerNetworkController       HandleReliableData()    received    RemotePlayerReady1 message, param[1] =   " + param[1]);
				// FindPlayerById returns 0 for an unknown order id, so such a message marks slot
				// 0; the range check only catches a missing or null slot.
				int idx2 = FindPlayerById(int.Parse(param[1]));
				if (idx2 < 0 || idx2 >= remotePlane_info.Length || remotePlane_info[idx2] == null)
				{
					break;
				}
				remotePlane_info[idx2].ready_game1 = true;
				CheckReadyPlayers(false);
				break;
			case 3:
				if (param.Length < 3)
				{
					break;
				}
				Debug.Log("MultiplayerNetworkController       HandleReliableData()    id == 3  + param[2] = " + int.Parse(param[2]));
				// If the remote declined and this side had asked, voice_chat drops to 0 first.
				// Either way SetupVoiceChat runs, and it acts only once per match.
				if ((int.Parse(param[2]) != voice_chat) && (voice_chat == 1))
				{
					voice_chat = 0;
					gameGui.guiController.wait_screen_text.text = "Remote player \n doesnt want to enable voice chat... Well, I tried asking.... ";
					SetupVoiceChat();
				}
				else
				{
					SetupVoiceChat();
				}
				break;
			case 4:
				if (param.Length < 2)
				{
					break;
				}
				Debug.Log("MultiplayerNetworkController       HandleReliableData()    received    RemotePlayerReady2 message, param[1] =   " + param[1]);
				int idx4 = FindPlayerById(int.Parse(param[1]));
				if (idx4 < 0 || idx4 >= remotePlane_info.Length || remotePlane_info[idx4] == null)
				{
					break;
				}
				remotePlane_info[idx4].ready_game2 = true;
				CheckReadyPlayers(false);
				break;
			case 5:
				if (param.Length < 4)
				{
					break;
				}
				if (gameController)
				{
					gameController.SimpleHit(int.Parse(param[1]), int.Parse(param[2]), float.Parse(param[3]));
				}
				break;
			case 6:
				if (param.Length < 3)
				{
					break;
				}
				if (gameController)
				{
					gameController.DestroyPart(int.Parse(param[1]), int.Parse(param[2]));
				}
				break;
			case 7:
				if (param.Length < 2)
				{
					break;
				}
				if (gameController)
				{
					gameController.DestroyPlane(int.Parse(param[1]));
				}
				break;
			case 8:
				if (param.Length < 2)
				{
					break;
				}
				if (gameController)
				{
					gameController.RespawnRemotePlayer(int.Parse(param[1]));
				}
				break;
			case 9:
				if (param.Length < 3)
				{
					break;
				}
				if (gameController)
				{
					gameController.SimpleShotFromPlayer(int.Parse(param[1]), int.Parse(param[2]));
				}
				break;
			case 10:
				if (param.Length < 3)
				{
					break;
				}
				if (gameController)
				{
					gameController.ReportKill(int.Parse(param[1]), int.Parse(param[2]));
				}
				break;
			case 11:
				if (param.Length < 2)
				{
					break;
				}
				if (gameController)
				{
					gameController.SmokeDamage(int.Parse(param[1]));
				}
				break;
			case 12:
				if (param.Length < 2)
				{
					break;
				}
				if (gameController)
				{
					gameController.RemotePlaneLanded(int.Parse(param[1]));
				}
				break;
			case 13:
				if (param.Length < 3)
				{
					break;
				}
				if (gameController)
				{
					gameController.ReportDeath(int.Parse(param[1]), int.Parse(param[2]));
				}
				break;
			case 14:
				if (param.Length < 3)
				{
					break;
				}
				DiceDecisionFromPlayer(param[1], int.Parse(param[2]));
				break;
			case 15:
				if (param.Length < 2)
				{
					break;
				}
				Debug.Log("MultiplayerNetworkController          received          ReceivedPlayerIds        param[1] = " + param[1]);
				ReceivedPlayerIds(param[1]);
				break;
			case 16:
				if (param.Length < 3)
				{
					break;
				}
				Debug.Log("MultiplayerNetworkController          received connected message from player : " + param[1]);
				// FindRemotePlayerByGCid2 returns 9999 for an unknown sender, so this length test
				// filters out senders with no slot.
				if (remotePlane_info.Length > FindRemotePlayerByGCid2(int.Parse(param[1])))
				{
					// A flag above 0 means the sender was invited; the side that was not invited
					// then takes the inviter role for InvitationProcedure.
					if (int.Parse(param[2]) > 0 && !beenInvited)
					{
						isInviter = true;
					}
					remotePlane_info[FindRemotePlayerByGCid2(int.Parse(param[1]))].connected = true;
					Debug.Log("MultiplayerNetworkController          received connected message from player :  \tremotePlane_info[FindRemotePlayerByGCid2(int.Parse(param[1]))].connected  = " + remotePlane_info[FindRemotePlayerByGCid2(int.Parse(param[1]))].connected);
				}
				break;
			case 17:
				Debug.Log("MultiplayerNetworkController          received  AskConnectedStatus     will now resend my connected condition if ready ");
				// Answers only while MatchSetup_cc is in its connection stage; requests before or
				// after it get no reply.
				if (local_player_connected && !local_player_connected_done)
				{
					Debug.Log("MultiplayerNetworkController          received  AskConnectedStatus   yep, ready, sending .... ");
					if (beenInvited)
					{
						tmp_msg = "Connected" + "#" + myPlane_info.gc_id + "#" + 1;
					}
					else
					{
						tmp_msg = "Connected" + "#" + myPlane_info.gc_id + "#" + 0;
					}
					SendReliableData(tmp_msg);
				}
				break;
			case 18:
				Debug.Log("MultiplayerNetworkController          received  PlayerListSettedUp      ");
				if (param.Length < 2)
				{
					break;
				}
				if (remotePlane_info.Length > FindRemotePlayerByGCid2(int.Parse(param[1])))
				{
					remotePlane_info[FindRemotePlayerByGCid2(int.Parse(param[1]))].final_connected = true;
				}
				break;
			case 19:
				Debug.Log("MultiplayerNetworkController         received  invitationAccepted !      ");
				break;
			case 20:
				if (param.Length < 5)
				{
					break;
				}
				// Handled once per invitation: inviteRequestWasReceived clears matchDataReceived
				// and this case sets it, so duplicates are ignored.
				if (!matchDataReceived)
				{
					Debug.Log("MultiplayerNetworkController          received  MatchData      ");
					remoteMatchData = new MatchData();
					remoteMatchData.scenario = param[1];
					remoteMatchData.gameMode = param[2];
					remoteMatchData.gameMode_id = int.Parse(param[3]);
					remoteMatchData.track = int.Parse(param[4]);
					// Fields [3] and [4] are parsed before the coroutine starts, so a malformed
					// message leaves matchDataReceived false and a later copy can still be
					// handled.
					StartCoroutine(MatchDataReceived(remoteMatchData));
					matchDataReceived = true;
				}
				break;
			case 21:
				if (param.Length < 2)
				{
					break;
				}
				int idx21 = FindRemotePlayerByGCid2(int.Parse(param[1]));
				if (idx21 < 0 || idx21 >= remotePlane_info.Length || remotePlane_info[idx21] == null)
				{
					break;
				}
				remotePlane_info[idx21].invitationStep1 = true;
				break;
		}
		}
		catch (FormatException)
		{
			Debug.Log("MultiplayerNetworkController       HandleReliableData()    malformed message,  id = " + id);
		}
		catch (OverflowException)
		{
			Debug.Log("MultiplayerNetworkController       HandleReliableData()    malformed message,  id = " + id);
		}
	}
	public virtual void AskLocalPlayerForVoiceChat()
	{
	}
	/// <summary>
	/// Counts the remote slots that reported ready. With menu true, only ready_menu counts;
	/// otherwise ready_game1 and ready_game2 are counted separately and set canStartGame and
	/// canStartGame2. This method only sets these flags, and ResetReadyPlayers clears them. In menu
	/// mode ready_counter2 stays 0, so canStartGame2 is set only when there are no remote slots.
	/// </summary>
	public virtual void CheckReadyPlayers(bool menu)
	{
		Debug.Log(" MultiplayerNetworkController     CheckReadyPlayers START");
		ready_counter = 0;
		ready_counter2 = 0;
		for (i = 0; i < remotePlane_info.Length; i++)
		{
			if (menu)
			{
				if (remotePlane_info[i].ready_menu)
				{
					ready_counter++;
				}
			}
			else
			{
				if (remotePlane_info[i].ready_game1)
				{
					ready_counter++;
				}
				if (remotePlane_info[i].ready_game2)
				{
					ready_counter2++;
				}
			}
		}
		if (ready_counter == remotePlane_info.Length)
		{
			if (menu)
			{
				canLeaveMenu = true;
			}
			else
			{
				canStartGame = true;
			}
			Debug.Log("All remote players are ready, can leave menu or start game procedure !");
		}
		if (ready_counter2 == remotePlane_info.Length)
		{
			canStartGame2 = true;
			Debug.Log("All remote players are ready, can leave menu or start game procedure !     >>> canStartGame2 = true ");
		}
		Debug.Log(" MultiplayerNetworkController     CheckReadyPlayers END");
	}
	/// <summary>
	/// Clears both game ready stages on every non-null slot, as well as both start flags; a null
	/// array and null slots are skipped.
	/// </summary>
	public virtual void ResetReadyPlayers()
	{
		if ((remotePlane_info != null) && (remotePlane_info.Length > 0))
		{
			for (int k = 0; k < remotePlane_info.Length; k++)
			{
				if (remotePlane_info[k] != null)
				{
					remotePlane_info[k].ready_game1 = false;
					remotePlane_info[k].ready_game2 = false;
				}
			}
		}
		canStartGame = false;
		canStartGame2 = false;
	}
	/// <summary>
	/// Marks stage one done and reopens stage two for every slot, and sets the two start flags to
	/// match.
	/// </summary>
	public virtual void ResetReadyPlayerSimple()
	{
		if (remotePlane_info != null)
		{
			for (int k = 0; k < remotePlane_info.Length; k++)
			{
				if (remotePlane_info[k] != null)
				{
					remotePlane_info[k].ready_game1 = true;
					remotePlane_info[k].ready_game2 = false;
				}
			}
		}
		canStartGame = true;
		canStartGame2 = false;
	}
	/// <summary>
	/// Sends PlayerSetupData followed by order id, numeric id, vehicle and voice wish, the
	/// five-field layout that case 0 reads.
	/// </summary>
	public virtual void SendMainDataToPlayer()
	{
		Debug.Log("MultiplayerNetworkCOntroller         SendMainDataToPlayer()    start");
		tmp_msg = "PlayerSetupData" + "#" + myPlane_info.id + "#" + myPlane_info.gc_id + "#" + myPlane_info.vehicle_name + "#" + voice_chat;
		SendReliableData(tmp_msg);
	}
	/// <summary>
	/// Builds the local match settings from the persistence object: scenario, game mode resource
	/// and id, and the track stored in PlayerPrefs under track_saveName. The track reads 0 when
	/// that key was never saved.
	/// </summary>
	public virtual void MatchDataSetup()
	{
		Debug.Log("MultiplayerNetworkCOntroller         MatchDataSetup()      >>>>> START <<<<<");
		if (!persis_obj)
		{
			persis_obj = (PersistanceController) UnityEngine.Object.FindObjectOfType(typeof(PersistanceController));
		}
		if (persis_obj)
		{
			myPlane_info.vehicle_name = persis_obj.vehicle_resource;
			Debug.Log("MultiplayerNetworkCOntroller         MatchDataSetup()    myPlane_info.vehicle_name = " + myPlane_info.vehicle_name);
		}
		matchData = new MatchData();
		matchData.scenario = persis_obj.game_sceneName;
		matchData.gameMode = persis_obj.gameMode_resource;
		matchData.gameMode_id = persis_obj.chosen_gameMode;
		matchData.track = PlayerPrefs.GetInt(persis_obj.track_saveName);
		Debug.Log("MultiplayerNetworkCOntroller         MatchDataSetup()      >>>>> END <<<<<");
	}
	/// <summary>
	/// Handles received match settings, and continues only for a player taking part in an
	/// invitation. Settings with the same scenario and game mode as the local matchData count as
	/// ready at once. Otherwise the invite window shows the display names and the coroutine waits
	/// each frame until InviteAcceptButton or InviteDeclineButton clears inviteMatchAcceptWait.
	/// Accepting in the game scene loads the menu, where MenuSceneSetup applies remoteMatchData
	/// because beenInvited is still set. Declining disconnects.
	/// </summary>
	public virtual IEnumerator MatchDataReceived(MatchData md)
	{
		Debug.Log("MultiplayerNetworkController          MatchDataReceived ()  start");
		if (!beenInvited && !isInviter)
		{
			yield break;
		}
		string[] arrayString = new string[4];
		arrayString[0] = FindDisplayName(md.scenario);
		arrayString[1] = FindDisplayName(md.gameMode);
		arrayString[2] = string.Empty + md.gameMode_id;
		arrayString[3] = string.Empty + md.track;
		if ((matchData != null) && (md.scenario == matchData.scenario) && (md.gameMode == matchData.gameMode))
		{
			matchDataHandled = true;
			SendReliableData("InvitationGameReady" + "#" + myPlane_info.gc_id);
			yield return new WaitForSeconds(0.3f);
			inviteCanProceed_1 = true;
		}
		else if (sceneController_game)
		{
			inviteGuiController = gameGui.guiController.inviteInfo_window;
			inviteMatchAcceptWait = true;
			inviteGuiController.Setup(arrayString);
			while (inviteMatchAcceptWait)
			{
				yield return null;
			}
			if (inviteMatchAccepted)
			{
				StartCoroutine(sceneController_game.main_gui.LoadMenu());
			}
			else
			{
				DisconnectFromMatch();
			}
		}
		else if (sceneController_menu)
		{
			inviteGuiController = sceneController_menu.multiplayerInviteGuiController;
			inviteMatchAcceptWait = true;
			inviteGuiController.Setup(arrayString);
			while (inviteMatchAcceptWait)
			{
				yield return null;
			}
			if (inviteMatchAccepted)
			{
				MenuMatchDataHandle();
			}
			else
			{
				DisconnectFromMatch();
			}
		}
	}
	public virtual void MenuMatchDataHandle()
	{
		Debug.Log("MultiplayerNetworkController        MenuMatchDataHandle()   ");
		sceneController_menu.SetSelectionBasedOnMatchInfo(remoteMatchData);
	}
	/// <summary>
	/// Fills in the local alias and vehicle. The vehicle comes from persis_obj (found by type if
	/// unset), or from the game scene controller as a fallback. getPlayerDataDone is set at the end
	/// on every path, including when nothing was found.
	/// </summary>
	public virtual void GetPlayerData()
	{
		Debug.Log("MultiplayerNetworkCOntroller         GetPlayerData()    start");
		getPlayerDataDone = false;
		myPlane_info.pl_name = GameCenterBinding.playerAlias();
		if (!persis_obj)
		{
			persis_obj = (PersistanceController) UnityEngine.Object.FindObjectOfType(typeof(PersistanceController));
		}
		if (persis_obj)
		{
			myPlane_info.vehicle_name = persis_obj.vehicle_resource;
			Debug.Log("MultiplayerNetworkCOntroller         GetPlayerData()    myPlane_info.vehicle_name = " + myPlane_info.vehicle_name);
		}
		else
		{
			Debug.Log("MultiplayerNetworkCOntroller         GetPlayerData()    ERROR  ! !! couldn't find persis object !  will try getting it from sceneController_game");
			if (sceneController_game)
			{
				persis_obj = sceneController_game.persis;
				myPlane_info.vehicle_name = persis_obj.vehicle_resource;
			}
			else
			{
				Debug.Log("MultiplayerNetworkCOntroller         GetPlayerData()    ERROR  ! !! even sceneController_game  is not available... deep shit.......");
			}
		}
		getPlayerDataDone = true;
	}
	/// <summary>
	/// Adopts the caller's objects: local_pl and the first remotePlane.Length entries of remote_pl
	/// are stored by reference. Position updates written here are therefore seen by whoever passed
	/// them in. remote_pl must have at least remotePlane.Length entries.
	/// </summary>
	public virtual void SetupPlayersObjs(MultiplayerObjectData local_pl, MultiplayerObjectData[] remote_pl)
	{
		for (i = 0; i < remotePlane.Length; i++)
		{
			remotePlane[i] = remote_pl[i];
		}
		myPlane = local_pl;
	}
	/// <summary>
	/// Disconnects only when a game scene is present, but always unsubscribes from plugin events,
	/// so the static events keep no handlers for the destroyed object.
	/// </summary>
	public virtual void OnDestroy()
	{
		Debug.Log("MultiplayerNetworkController               >>>>>>>>>>> OnDestroy()   <<<<<<<<<< ");
		if (sceneController_game)
		{
			DisconnectFromMatch();
		}
		DisableListeners();
		StopAllCoroutines();
	}
	/// <summary>
	/// Acts once per match, since MatchmakerFoundMatch clears voice_chat_handled. With voice
	/// wanted, it starts chat and shows the mic button, but only under Game Center; with voice not
	/// wanted, it hides the mic button.
	/// </summary>
	public virtual void SetupVoiceChat()
	{
		Debug.Log("MultiplayerNetworkController       SetupVoiceChat()     voice_chat_handler =  " + voice_chat_handled);
		if (voice_chat_handled)
		{
			return;
		}
		voice_chat_handled = true;
		if (voice_chat == 1)
		{
			if (using_gameCenter)
			{
				startVoiceChat();
				gameGui.guiController.micButton.SetActiveRecursively(true);
			}
		}
		else
		{
			gameGui.guiController.micButton.SetActiveRecursively(false);
		}
	}
	/// <summary>
	/// The VOIP check only sets message_out, and the setup below runs either way. Any open chats
	/// are closed first, then the channel named voice_channel starts with the microphone on and
	/// full volume.
	/// </summary>
	public virtual void startVoiceChat()
	{
		if (using_gameCenter)
		{
			if (GameCenterMultiplayerBinding.isVOIPAllowed())
			{
				message_out = "Chat supported by this channel";
			}
			else
			{
				message_out = "Chat NOT supported by this channel";
			}
			GameCenterMultiplayerBinding.closeAllOpenVoiceChats();
			GameCenterMultiplayerBinding.enableVoiceChat(true);
			GameCenterMultiplayerBinding.addAndStartVoiceChatChannel(voice_channel);
			GameCenterMultiplayerBinding.receiveUpdates(voice_channel, true);
			GameCenterMultiplayerBinding.enableMicrophone(voice_channel, true);
			GameCenterMultiplayerBinding.setVolume(voice_channel, 1f);
		}
	}
	/// <summary>
	/// Reverses startVoiceChat for the same channel, and does nothing unless using_gameCenter is
	/// true.
	/// </summary>
	public virtual void endVoiceChat()
	{
		Debug.Log("MultiplayerNetworkController           >>>>>>>>>>>> End Voice Chat <<<<<<<<<<<    using_gameCenter =  " + using_gameCenter);
		if (using_gameCenter)
		{
			GameCenterMultiplayerBinding.enableMicrophone(voice_channel, false);
			GameCenterMultiplayerBinding.receiveUpdates(voice_channel, false);
			GameCenterMultiplayerBinding.startVoiceChat(voice_channel, false);
			GameCenterMultiplayerBinding.enableVoiceChat(false);
			GameCenterMultiplayerBinding.closeAllOpenVoiceChats();
			Debug.Log("MultiplayerNetworkController           >>>>>>>>>>>> End Voice Chat <<<<<<<<<<<    Disconnected From GameCenter voice chat ");
		}
	}
	/// <summary>
	/// Both buttons record the answer and clear inviteMatchAcceptWait, which releases the wait loop
	/// in MatchDataReceived on its next frame.
	/// </summary>
	public virtual void InviteAcceptButton()
	{
		Debug.Log("MultiplayerNetworkController          InviteAcceptButton() ");
		inviteMatchAccepted = true;
		inviteMatchAcceptWait = false;
	}
	public virtual void InviteDeclineButton()
	{
		Debug.Log("MultiplayerNetworkController          InviteDeclineButton() ");
		inviteMatchAccepted = false;
		inviteMatchAcceptWait = false;
	}
	/// <summary>
	/// Instantiates the GUI prefab under the game scene's GUI object and places it at gui_obj_pos.
	/// Only the local y rotation is set to 180; x and z are kept.
	/// </summary>
	public virtual void SetupGameGui()
	{
		gameGui.gui_obj = (GameObject) UnityEngine.Object.Instantiate(gameGui.gui_prefab);
		gameGui.gui_obj.transform.parent = sceneController_game.guiController.gameObject.transform;
		gameGui.gui_obj.transform.localPosition = gameGui.gui_obj_pos;
		Vector3 euler = gameGui.gui_obj.transform.localEulerAngles;
		euler.y = 180;
		gameGui.gui_obj.transform.localEulerAngles = euler;
	}
	/// <summary>
	/// Opens the connection choice only once and pauses the game with timeScale 0, which
	/// MultiplayerWindowCancel restores to 1. While paused, WaitForSeconds in coroutines does not
	/// advance.
	/// </summary>
	public virtual void SetupMultiplayerWindow()
	{
		if (gameGui.connection_selector_on)
		{
			return;
		}
		gameGui.connection_selector_on = true;
		Time.timeScale = 0;
		gameGui.connection_selector_window.SetActiveRecursively(true);
	}
	public virtual void MultiplayerWindowCancel()
	{
		gameGui.connection_selector_window.SetActiveRecursively(false);
		gameGui.connection_selector_on = false;
		Time.timeScale = 1;
	}
	/// <summary>
	/// Authenticates, then asks the matchmaker for exactly two players, with gc_match_id and
	/// attributes 0 as filters.
	/// </summary>
	public virtual void MultiplayerGameCenter(int vc)
	{
		gameGui.connection_decision_made = true;
		MultiplayerWindowCancel();
		Debug.Log("MultiplayerNetworkController        MultiplayerGameCenter ( vc = " + vc);
		player_attributes = 0;
		voice_chat = vc;
		using_gameCenter = true;
		GameCenterBinding.authenticateLocalPlayer();
		GameCenterMultiplayerBinding.showMatchmakerWithFilters(2, 2, gc_match_id, player_attributes);
	}
	/// <summary>
	/// Local choice: opens the GameKit peer picker; the connection then arrives through
	/// GKPeerConnected.
	/// </summary>
	public virtual void MultiplayerLocal(int vc)
	{
		gameGui.connection_decision_made = true;
		MultiplayerWindowCancel();
		using_gameCenter = false;
		voice_chat = vc;
		GameKitBinding.showPeerPicker(false);
	}
	public virtual void FindMatchButton()
	{
		SetupMultiplayerWindow();
	}
	public virtual void GameReady()
	{
		gameGui.setup_wait_screen.SetActiveRecursively(false);
		ResetReadyPlayers();
	}
	public virtual void HandleMic(bool on)
	{
		if (using_gameCenter)
		{
			GameCenterMultiplayerBinding.enableMicrophone(voice_channel, on);
		}
	}
	/// <summary>
	/// id is an order id from FindRemotePlayerByGCid, or 999 when the sender was unknown. The
	/// removal reaches gameController only once it has set up its remote players.
	/// </summary>
	public virtual void GamePlayerDisconnected(int id)
	{
		if (id == 0)
		{
			Debug.Log("MultiplayerNetworkController        GamePlayerDisconnected (id = " + id + ")  ");
		}
		if (gameController && gameController.remotePlayers_settedUp)
		{
			gameController.RemovePlayer(id);
		}
	}
	/// <summary>
	/// voice_chat is set to 1 before SetupVoiceChat runs, so chat starts; the reply then carries
	/// the order id and 1.
	/// </summary>
	public virtual void AllowVoiceChat()
	{
		Debug.Log("MultiplayerNetworkController        AllowVoiceChat()  ");
		voice_chat = 1;
		SetupVoiceChat();
		gameGui.guiController.wait_screen_text.text = "Setting up stuff... ";
		tmp_msg = "AudioChatReply" + "#" + myPlane_info.id + "#" + 1;
		SendReliableData(tmp_msg);
	}
	/// <summary>
	/// Declines with voice_chat 0, which makes SetupVoiceChat hide the mic button, and replies with
	/// 0.
	/// </summary>
	public virtual void DontAllowVoiceChat()
	{
		Debug.Log("MultiplayerNetworkController       DontAllowVoiceChat()  ");
		voice_chat = 0;
		gameGui.guiController.wait_screen_text.text = "Setting up stuff... ";
		SetupVoiceChat();
		tmp_msg = "AudioChatReply" + "#" + myPlane_info.id + "#" + 0;
		SendReliableData(tmp_msg);
	}
	/// <summary>
	/// Returns the slot index whose order id matches, or 0 when none does, so a miss cannot be told
	/// apart from slot 0.
	/// </summary>
	public virtual int FindPlayerById(int id)
	{
		for (int k = 0; k < remotePlane_info.Length; k++)
		{
			if (id == remotePlane_info[k].id)
			{
				return k;
			}
		}
		return 0;
	}
	/// <summary>
	/// Returns the slot index whose numeric gc_id matches, or 9999 when none does; callers that
	/// test the result against the array length thereby skip unknown ids.
	/// </summary>
	public virtual int FindRemotePlayerByGCid2(int id)
	{
		Debug.Log("MultiplayerNetworkController        FindRemotePlayerByGCid2( id = " + id + ")     remotePlane_info.length = " + remotePlane_info.Length);
		for (int k = 0; k < remotePlane_info.Length; k++)
		{
			if (remotePlane_info[k].gc_id == id)
			{
				Debug.Log("MultiplayerNetworkController        FindRemotePlayerByGCid2( id = " + id + ")    position in remotePlane_info array = " + k);
				return k;
			}
		}
		return 9999;
	}
	/// <summary>
	/// Unlike the other lookups, this returns an order id, not a slot: first among the remotes by
	/// full id string, then the local player, otherwise 999.
	/// </summary>
	public virtual int FindPlayerByGCStringId(string id)
	{
		Debug.Log("MultiplayerNetworkController        FindPlayerByGCStringId( id = " + id + ")     START ");
		for (int k = 0; k < remotePlane_info.Length; k++)
		{
			if (remotePlane_info[k].gc_string_id == id)
			{
				Debug.Log("MultiplayerNetworkController        FindPlayerByGCStringId( id = " + id + ")    position in remotePlane_info array = " + k);
				return remotePlane_info[k].id;
			}
		}
		Debug.Log("MultiplayerNetworkController        FindRemotePlayerByGCid2( id = " + id + ")     NOT REMOTE PLANE ");
		if (myPlane_info.gc_string_id == id)
		{
			return myPlane_info.id;
		}
		Debug.Log("MultiplayerNetworkController        FindRemotePlayerByGCid2( id = " + id + ")     NOT LOCAL PLANE ...... ERROR .... WILL RETURN 999");
		return 999;
	}
	/// <summary>
	/// Returns the order id of the remote whose numeric gc_id matches, skipping null slots, or 999
	/// when none does.
	/// </summary>
	public virtual int FindRemotePlayerByGCid(int id)
	{
		Debug.Log("MultiplayerNetworkController        FindRemotePlayerByGCid( id = " + id + ")     START ");
		for (int k = 0; k < remotePlane_info.Length; k++)
		{
			if ((remotePlane_info[k] != null) && (remotePlane_info[k].gc_id == id))
			{
				return remotePlane_info[k].id;
			}
		}
		Debug.Log("MultiplayerNetworkController        FindRemotePlayerByGCid( id = " + id + ")     FOUND NOTHING ! ! ! ! Will return 999 ");
		return 999;
	}
	public virtual void Main()
	{
	}
}
