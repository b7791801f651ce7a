// Stand-ins for Prime31's Game Center and GameKit plug-ins. Game Center answers "not available,
// not signed in". GameKit (the local two-player link) hands every message the game sends to the
// host (PeerLink.sent), and the host connects peers and delivers a remote peer's messages to the
// game the way the native plug-in would: to a GameObject by name, to a method by name, with text
// (raw bytes travel as Base64 text, as they must through the native message call).
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameCenterScore
{
	public string category = "", formattedValue = "", playerId = "", alias = "";
	public long value;
	public int rank;
}

public class GameCenterPlayer
{
	public string playerId = "", alias = "";
	public bool isFriend;
}

public enum GameCenterLeaderboardTimeScope { Today = 0, Week = 1, AllTime = 2 }

// The host's side of the peer link.
public static class PeerLink
{
	public class Message
	{
		public string objectName, methodName, text;
		public byte[] bytes;
		public bool reliable;
		public override string ToString() { return objectName + "." + methodName + (bytes != null ? " [" + bytes.Length + " bytes]" : " \"" + text + "\"") + (reliable ? " reliable" : ""); }
	}
	public static readonly List<Message> sent = new List<Message>();
	public static readonly List<string> peers = new List<string>();
	public static string localPeerId = "1001";
	public static Action<Message> onSend;

	/// <summary>
	/// Nothing leaves the process: each message is only recorded in sent and passed to onSend,
	/// where the plug-in sends it to the connected peers.
	/// </summary>
	internal static void Send(string obj, string method, string text, byte[] bytes, bool reliable)
	{
		Message m = new Message { objectName = obj, methodName = method, text = text, bytes = bytes, reliable = reliable };
		sent.Add(m);
		if (onSend != null) onSend(m);
	}

	// Starts over: no peers, no messages, no listeners (the host's start).
	public static void Reset()
	{
		sent.Clear();
		peers.Clear();
		onSend = null;
		GameKitManager.ResetListeners();
		GameCenterManager.ResetListeners();
		GameCenterMultiplayerManager.ResetListeners();
	}

	public static void ConnectPeer(string peerId)
	{
		if (!peers.Contains(peerId)) peers.Add(peerId);
		GameKitManager.RaiseConnected(peerId);
	}
	public static void DisconnectPeer(string peerId)
	{
		if (peers.Remove(peerId)) GameKitManager.RaiseDisconnected(peerId);
	}
	// Delivers a remote peer's message: raw bytes as Base64 text.
	public static bool Deliver(string objectName, string methodName, byte[] bytes) { return Deliver(objectName, methodName, Convert.ToBase64String(bytes)); }
	public static bool Deliver(string objectName, string methodName, string text)
	{
		GameObject go = GameObject.Find(objectName);
		if (go == null) return false;
		go.SendMessage(methodName, text, SendMessageOptions.DontRequireReceiver);
		return true;
	}
}

/// <summary>
/// Every call acts as if Game Center were missing: checks give false, ids and aliases are empty,
/// and scores and achievements are only logged, where Prime31's binding asks the device and reports
/// to Game Center.
/// </summary>
public static class GameCenterBinding
{
	public static bool isGameCenterAvailable() { return false; }
	public static bool isPlayerAuthenticated() { return false; }
	public static void authenticateLocalPlayer() { Debug.Log("[GameCenter] not available"); }
	public static string playerIdentifier() { return ""; }
	public static string playerAlias() { return ""; }
	public static void reportScore(long score, string leaderboardId) { Debug.Log("[GameCenter] not signed in: score " + score + " to " + leaderboardId + " not reported"); }
	public static void reportAchievement(string achievementId, float percentComplete) { Debug.Log("[GameCenter] not signed in: achievement " + achievementId + " not reported"); }
	/// <summary>
	/// Fails at once, inside this call, through the manager's failure event; the plug-in answers
	/// later with Game Center's reply.
	/// </summary>
	public static void retrieveScoresForPlayerId(string playerId, string leaderboardId) { GameCenterManager.Fail("not signed in"); }
	/// <summary>
	/// Does nothing and never raises playerDataLoaded, which the plug-in raises once the players
	/// are loaded.
	/// </summary>
	public static void loadPlayerData(string[] playerIds, bool loadPhotos) { }
	public static void showLeaderboardWithTimeScopeAndLeaderboard(GameCenterLeaderboardTimeScope scope, string leaderboardId) { Debug.Log("[GameCenter] not available"); }
}

public static class GameCenterManager
{
	public static event Action<List<GameCenterScore>> scoresForPlayerIdLoaded;
	public static event Action<string> retrieveScoresForPlayerIdFailed;
	public static event Action<List<GameCenterPlayer>> playerDataLoaded;
	internal static void Fail(string error) { if (retrieveScoresForPlayerIdFailed != null) retrieveScoresForPlayerIdFailed(error); }
	internal static void ResetListeners() { scoresForPlayerIdLoaded = null; retrieveScoresForPlayerIdFailed = null; playerDataLoaded = null; }
}

public static class GameCenterMultiplayerBinding
{
	public static void showMatchmakerWithFilters(int minPlayers, int maxPlayers, uint playerGroup, uint playerAttributes) { Debug.Log("[GameCenter] not available: no matchmaker"); }
	public static string[] getAllConnectedPlayerIds() { return new string[] { "" }; }
	public static void disconnectFromMatch() { }
	public static void sendMessageToAllPeers(string obj, string method, string text, bool reliable) { PeerLink.Send(obj, method, text, null, reliable); }
	public static void sendRawMessageToAllPeers(string obj, string method, byte[] bytes, bool reliable) { PeerLink.Send(obj, method, null, bytes, reliable); }
	public static bool isVOIPAllowed() { return false; }
	public static void enableVoiceChat(bool on) { }
	public static void closeAllOpenVoiceChats() { }
	public static void addAndStartVoiceChatChannel(string channel) { }
	public static void startVoiceChat(string channel, bool on) { }
	public static void receiveUpdates(string channel, bool on) { }
	public static void enableMicrophone(string channel, bool on) { Debug.Log("[GameCenter] microphone " + (on ? "on" : "off") + " (no voice chat)"); }
	public static void setVolume(string channel, float volume) { }
}

public static class GameCenterMultiplayerManager
{
	public static event Action<string> playerConnected;
	public static event Action<string> playerDisconnected;
	public static event Action friendRequestControllerFinished;
	public static event Action inviteRequestWasReceived;
	public static event Action matchmakerFoundMatch;
	internal static void ResetListeners() { playerConnected = null; playerDisconnected = null; friendRequestControllerFinished = null; inviteRequestWasReceived = null; matchmakerFoundMatch = null; }
}

public static class GameKitBinding
{
	/// <summary>
	/// Only logs; a peer connects only when the host calls PeerLink.ConnectPeer, where GameKit
	/// shows the device's peer picker.
	/// </summary>
	public static void showPeerPicker(bool voiceChat) { Debug.Log("[GameKit] peer picker shown; waiting for a peer"); }
	public static string[] getConnectedPeers() { return PeerLink.peers.Count > 0 ? PeerLink.peers.ToArray() : new string[] { "" }; }
	public static string getPeerId() { return PeerLink.localPeerId; }
	public static void invalidateSession() { PeerLink.peers.Clear(); }
	public static void sendData(string obj, string method, string text, bool reliable) { PeerLink.Send(obj, method, text, null, reliable); }
	public static void sendRawMessageToAllPeers(string obj, string method, byte[] bytes, bool reliable) { PeerLink.Send(obj, method, null, bytes, reliable); }
}

public static class GameKitManager
{
	public delegate void PeerChangeEventHandler(string peerId);
	public delegate void PeerPickerCancelledEventHandler();
	public static event PeerChangeEventHandler peerConnected;
	public static event PeerChangeEventHandler peerDisconnected;
	public static event PeerChangeEventHandler peerBecameAvailable;
	public static event PeerChangeEventHandler peerBecameUnavailable;
	public static event PeerChangeEventHandler receivedConnectionRequestFromPeer;
	public static event PeerChangeEventHandler peerConnectedForVoiceChat;
	public static event PeerChangeEventHandler peerDisconnectedFromVoiceChat;
	public static event PeerPickerCancelledEventHandler peerPickerCancelled;
	public static bool isConnected() { return PeerLink.peers.Count > 0; }
	internal static void ResetListeners()
	{
		peerConnected = peerDisconnected = peerBecameAvailable = peerBecameUnavailable = receivedConnectionRequestFromPeer = null;
		peerConnectedForVoiceChat = peerDisconnectedFromVoiceChat = null;
		peerPickerCancelled = null;
	}
	internal static void RaiseConnected(string peerId) { if (peerConnected != null) peerConnected(peerId); }
	internal static void RaiseDisconnected(string peerId) { if (peerDisconnected != null) peerDisconnected(peerId); }
}
