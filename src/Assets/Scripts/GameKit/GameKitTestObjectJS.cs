/*
 * Relays peer-to-peer touch positions and logs connection events. Start subscribes handlers to
 * static GameKitManager events and OnDestroy removes each one. When a peer connects, a coroutine
 * polls touch input every 0.1 s for as long as GameKitManager.isConnected() returns true. Each new
 * touch it accepts goes to GameKitBinding.sendData as an "x,y" world-position string, addressed to
 * "GameKitTestObject" and "touchMovedToLocation". touchMovedToLocation parses that same format and
 * moves someTransform.
 */
using UnityEngine;
using System;
using Boo.Lang.Runtime;
using System.Collections;
using System.Collections.Generic;

public class GameKitTestObjectJS : MonoBehaviour {

	public GUIText guiTextField;                
	public GUIText guiTextFieldTime;

	public Transform someTransform;
	/// <summary>
	/// Every handler added here has a matching removal in OnDestroy. Because the events are static,
	/// a handler left subscribed would keep calling into this object after it is destroyed.
	/// </summary>
	public virtual void Start () {
		GameKitManager.peerConnected += onPeerConnected;
		GameKitManager.peerDisconnected += onPeerDisconnect;
		GameKitManager.peerPickerCancelled += onPeerPickerCanceled;
		
		GameKitManager.peerBecameAvailable += peerBecameAvailable;
		GameKitManager.peerBecameUnavailable += peerBecameUnavailable;
		GameKitManager.receivedConnectionRequestFromPeer += receivedConnectionRequestFromPeer;

		GameKitManager.peerConnectedForVoiceChat += onPeerConnectedForVoiceChat;
		GameKitManager.peerDisconnectedFromVoiceChat += onPeerDisconnectedFromVoiceChat;
	}
	
	public virtual void OnDestroy () {
		GameKitManager.peerConnected -= onPeerConnected;
		GameKitManager.peerDisconnected -= onPeerDisconnect;
		GameKitManager.peerPickerCancelled -= onPeerPickerCanceled;
		GameKitManager.peerBecameAvailable -= peerBecameAvailable;
		GameKitManager.peerBecameUnavailable -= peerBecameUnavailable;
		GameKitManager.receivedConnectionRequestFromPeer -= receivedConnectionRequestFromPeer;
		GameKitManager.peerConnectedForVoiceChat -= onPeerConnectedForVoiceChat;
		GameKitManager.peerDisconnectedFromVoiceChat -= onPeerDisconnectedFromVoiceChat;
	}
	
	public virtual void gameKitTestMethod( String param ) {
		guiTextFieldTime.text = param;
	}
	
	public virtual void receivedConnectionRequestFromPeer( String peerId ) {
		Debug.Log( "receivedConnectionRequestFromPeer: " + peerId );
	}
	
	public virtual void peerBecameAvailable( String peerId ) {
		Debug.Log( "peerBecameAvailable: " + peerId );
	}

	public virtual void peerBecameUnavailable( String peerId ) {
		Debug.Log( "peerBecameUnavailable: " + peerId );
	}

	public virtual void onPeerConnected( String peerId ) {
		guiTextField.text = "Peer connected: " + peerId;
		Debug.Log( "PeerConnected event fired with peerId: " + peerId );
		// Each connect event starts another send loop. A second connect with no disconnect in
		// between leaves two loops running.
		StartCoroutine(sendTouchesToPeer());
	}

	public virtual void onPeerDisconnect( String peerId ) {
		guiTextField.text = "Peer disconnected: " + peerId;
		Debug.Log( "PeerDisconnected event fired with peerId: " + peerId );
		// This stops the send loop and every other coroutine on this behaviour. The loop would
		// also end on its own once isConnected() returns false.
		StopAllCoroutines();
	}
	
	public virtual void onPeerPickerCanceled() {
		guiTextField.text = "PeerPicker cancelled";
		Debug.Log( "PeerPickerCancelled event fired " );
	}	
		
	public virtual  void onPeerConnectedForVoiceChat( String peerId ) {
		Debug.Log( "Peer connected for voice chat: " + peerId );
	}

	public virtual  void onPeerDisconnectedFromVoiceChat( String peerId ) {
		Debug.Log( "Peer disconnected from voice chat: " + peerId );
	}
	
	// function to send touches
	public virtual IEnumerator sendTouchesToPeer() {
		Debug.Log("starting to send touches");
		while (GameKitManager.isConnected()) {
			// Only the first touch is read, and only on the polled frames, so a Began phase that
			// falls between polls is never seen.
			if (Input.touchCount > 0) {
				Touch touch = Input.GetTouch(0);
				
				if (touch.phase == TouchPhase.Began) {
					// Touches at or left of screen x 185 are ignored, so (300, 400) is sent and
					// (100, 400) is not.
					if (touch.position.x > 185) {
	
						// The z of 10 is the distance in front of the camera at which
						// ScreenToWorldPoint places the point.
						Vector3 touchPoint = new Vector3(touch.position.x, touch.position.y, 10f);
						Vector3 fixedTouch = Camera.main.ScreenToWorldPoint(touchPoint);
						
						// Invariant culture always writes '.' as the decimal mark, so the ','
						// separator stays unambiguous, e.g. x 1.5 and y -2.25 give "1.5,-2.25".
						String touchData = fixedTouch.x.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + fixedTouch.y.ToString(System.Globalization.CultureInfo.InvariantCulture);
						
						// let's synch everything!!
						GameKitBinding.sendData("GameKitTestObject", "touchMovedToLocation", touchData, false);
					}
				}
			}
			yield return new WaitForSeconds(0.1f);
		}
		Debug.Log("done sending touches due to lack of peers");
		
	}
	
	// function to listen to for touches
	public virtual void touchMovedToLocation(String param) {
		string[] subStrings;
		char[] splitChar = {','};
		subStrings = param.Split(splitChar);
		
		// Input that does not split into exactly two parts is ignored, while a non-numeric part
		// makes float.Parse throw. For example, "1.5,-2.25" places the transform at (1.5, -2.25,
		// 0).
		if (subStrings.Length == 2) {
			float x = float.Parse(subStrings[0], System.Globalization.CultureInfo.InvariantCulture);
			float y = float.Parse(subStrings[1], System.Globalization.CultureInfo.InvariantCulture);
			
			Vector3 newTouch = new Vector3(x, y, 0);
			
			someTransform.position = newTouch;
		}
	}
}
