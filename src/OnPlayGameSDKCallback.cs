/*
 * Receives event strings that the Java side sends to this object by name, and passes each event to
 * two kinds of subscriber: first the static handler fields in PlayGameAPI.GameDelegate or
 * GlobalDelegate, then the single listener object stored on this component. Most handlers first
 * turn the raw string into an SDKMessage. Peer-list events also decode an "ids" entry into a
 * List<string>, and the player-id event decodes the message data as a JSON object. In every
 * handler the static handlers run before the listener, and a null listener skips only the listener
 * call. Room events go to mListener, while player-id and invitation events go to mGlobalListener.
 */
using System.Collections.Generic;
using UnityEngine;
public class OnPlayGameSDKCallback : MonoBehaviour
{
    /// <summary>
    /// Each PlayGameAPI.RealGameAPI start call replaces this, so only the listener of the most
    /// recent room request gets room events. It lives on this component, not in a static field.
    /// </summary>
    public OnPlayGameListener mListener = null;
	/// <summary>
	/// Set by PlayGameAPI.Init and read only by the player-id and invitation handlers.
	/// </summary>
	public OnPlayGameGlobalListener mGlobalListener = null;


	/// <summary>
	/// The string argument is ignored, so handlers and listener get no payload; OnInRoomError does
	/// the same.
	/// </summary>
	public void OnNoLogin(string message){
		if (PlayGameAPI.GameDelegate.___OnNoLoginDelegate != null) {
			PlayGameAPI.GameDelegate.___OnNoLoginDelegate ();
		}
		if (mListener == null)
			return;
		mListener.OnNoLogin ();
	}

	public void OnInRoomError(string message){
		if (PlayGameAPI.GameDelegate.___OnInRoomErrorDelegate != null) {
			PlayGameAPI.GameDelegate.___OnInRoomErrorDelegate ();
		}
		if (mListener == null)
			return;
		mListener.OnInRoomError ();
	}

	public void OnRoomCreated(string data)
    {
        // Only message.data reaches subscribers here; the parsed status and any extra keys are
        // dropped.
        SDKMessage message = SDKMessage.Parse(data);
		if (PlayGameAPI.GameDelegate.___OnRoomCreatedDelegate != null) {
			PlayGameAPI.GameDelegate.___OnRoomCreatedDelegate (message.data);
		}
        if (mListener == null)
            return;
        mListener.OnRoomCreated(message.data);
    }

    public void OnPeerJoined(string data)
    {
        SDKMessage message = SDKMessage.Parse(data);
		// Starting from an empty list means subscribers get a non-null list even when the message
		// has no usable "ids".
		List<string> ids = new List<string> ();
		// SDKMessage keeps every extra value as a ToString() string, so the list is recovered only
		// when "ids" arrives as text holding a JSON array, e.g. "[\"a\",\"b\"]" gives ["a","b"]. A
		// missing key yields "", and whenever the result is not a list, ids stays empty.
		List<object> _ids = (__Json.Deserialize (message.tryGet("ids","")) as List<object>);
		if (_ids != null) {
			for (int i = 0; i < _ids.Count; ++i) {
				ids.Add (_ids [i].ToString ());
			}
		}
		// Handlers and listener receive the same list instance, so a change made by one is seen by
		// the next.
		if (PlayGameAPI.GameDelegate.___OnPeerJoinedDelegate != null) {
			PlayGameAPI.GameDelegate.___OnPeerJoinedDelegate (message.data, ids);
		}
        if (mListener == null)
            return;
		mListener.OnPeerJoined(message.data, ids);
    }

	public void OnRoomConnecting(string data)
    {
        SDKMessage message = SDKMessage.Parse(data);
		if (PlayGameAPI.GameDelegate.___OnRoomConnectingDelegate != null) {
			PlayGameAPI.GameDelegate.___OnRoomConnectingDelegate (message.data);
		}
        if (mListener == null)
            return;
		mListener.OnRoomConnecting(message.data);
    }

	public void OnConnectedToRoom(string data)
    {
        SDKMessage message = SDKMessage.Parse(data);
		if (PlayGameAPI.GameDelegate.___OnConnectedToRoomDelegate != null) {
			PlayGameAPI.GameDelegate.___OnConnectedToRoomDelegate (message.data);
		}
        if (mListener == null)
            return; 
		mListener.OnConnectedToRoom(message.data);
    }

	public void OnPeersConnected(string data)
    {
        SDKMessage message = SDKMessage.Parse(data);
		List<string> ids = new List<string> ();
		// Decoded as in OnPeerJoined: a missing or non-array "ids" gives an empty list.
		List<object> _ids = (__Json.Deserialize (message.tryGet("ids","")) as List<object>);
		if (_ids != null) {
			for (int i = 0; i < _ids.Count; ++i) {
				ids.Add (_ids [i].ToString ());
			}
		}
		if (PlayGameAPI.GameDelegate.___OnPeersConnectedDelegate != null) {
			PlayGameAPI.GameDelegate.___OnPeersConnectedDelegate (message.data, ids);
		}
        if (mListener == null)
            return;
		mListener.OnPeersConnected(message.data, ids);
    }

	public void OnRoomConnected(string data)
    {
        SDKMessage message = SDKMessage.Parse(data);
		if (PlayGameAPI.GameDelegate.___OnRoomConnectedDelegate != null) {
			PlayGameAPI.GameDelegate.___OnRoomConnectedDelegate (message.data);
		}
        if (mListener == null)
            return;
		mListener.OnRoomConnected(message.data);
    }

	public void OnGameStart(){
		if (PlayGameAPI.GameDelegate.___OnGameStartDelegate != null) {
			PlayGameAPI.GameDelegate.___OnGameStartDelegate ();
		}
        if (mListener == null)
            return;
        mListener.OnGameStart();
    }

	public void OnLeftRoom(string data)
    {
        SDKMessage message = SDKMessage.Parse(data);
		if (PlayGameAPI.GameDelegate.___OnLeftRoomDelegate != null) {
			PlayGameAPI.GameDelegate.___OnLeftRoomDelegate (message.data);
		}
        if (mListener == null)
            return;
		mListener.OnLeftRoom(message.data);
    }


	public void OnDisconnectedFromRoom(string data)
    {
        SDKMessage message = SDKMessage.Parse(data);
		if (PlayGameAPI.GameDelegate.___OnDisconnectedFromRoomDelegate != null) {
			PlayGameAPI.GameDelegate.___OnDisconnectedFromRoomDelegate (message.data);
		}
        if (mListener == null)
            return;
		mListener.OnDisconnectedFromRoom(message.data);
    }

	public void OnPeerLeft(string data)
    {
        SDKMessage message = SDKMessage.Parse(data);
		List<string> ids = new List<string> ();
		// Same "ids" decoding as OnPeerJoined.
		List<object> _ids = (__Json.Deserialize (message.tryGet("ids","")) as List<object>);
		if (_ids != null) {
			for (int i = 0; i < _ids.Count; ++i) {
				ids.Add (_ids [i].ToString ());
			}
		}
		if (PlayGameAPI.GameDelegate.___OnPeerLeftDelegate != null) {
			PlayGameAPI.GameDelegate.___OnPeerLeftDelegate (message.data, ids);
		}
        if (mListener == null)
            return;
		mListener.OnPeerLeft(message.data, ids);
    }

	public void OnPeersDisconnected(string data)
    {
        SDKMessage message = SDKMessage.Parse(data);
		List<string> ids = new List<string> ();
		// Same "ids" decoding as OnPeerJoined.
		List<object> _ids = (__Json.Deserialize (message.tryGet("ids","")) as List<object>);
		if (_ids != null) {
			for (int i = 0; i < _ids.Count; ++i) {
				ids.Add (_ids [i].ToString ());
			}
		}
		if (PlayGameAPI.GameDelegate.___OnPeersDisconnectedDelegate != null) {
			PlayGameAPI.GameDelegate.___OnPeersDisconnectedDelegate (message.data, ids);
		}
        if (mListener == null)
            return;
		mListener.OnPeersDisconnected(message.data, ids);
    }

	public void OnJoinedRoom(string data)
    {
        SDKMessage message = SDKMessage.Parse(data);
		if (PlayGameAPI.GameDelegate.___OnJoinedRoomDelegate != null) {
			PlayGameAPI.GameDelegate.___OnJoinedRoomDelegate (message.data);
		}
        if (mListener == null)
            return;
		mListener.OnJoinedRoom(message.data);
    }

	public void OnError(string data)
    {
        SDKMessage message = SDKMessage.Parse(data);
		if (PlayGameAPI.GameDelegate.___OnErrorDelegate != null) {
			PlayGameAPI.GameDelegate.___OnErrorDelegate (message.data);
		}
        if (mListener == null)
            return;
		mListener.OnError(message.data);
    }

    public void OnMessage(string data)
    {
        SDKMessage message = SDKMessage.Parse(data);
		if (PlayGameAPI.GameDelegate.___OnMessageDelegate != null) {
			// id and name come from keys beside status and data, each "" when absent, and data is
			// the payload. Example: {"status":1,"id":"p2","name":"n2","data":"hi"} calls the
			// handlers with ("p2", "n2", "hi").
			PlayGameAPI.GameDelegate.___OnMessageDelegate (message.tryGet("id",""), message.tryGet("name",""), message.data);
		}
        if (mListener == null)
            return;
		mListener.OnMessage(message.tryGet("id",""), message.tryGet("name",""), message.data);

    }
		
	public void OnGetPlayerId(string data)
	{
		SDKMessage message = SDKMessage.Parse(data);
		// The data payload is itself JSON text. It is deserialized here for the two plain strings
		// and again by PlayGameUserInfo.Parse for the object, so both views come from the same
		// text.
		Dictionary<string,object> _data = (__Json.Deserialize(message.data) as Dictionary<string,object>);
		string playerId = "";
		string playerName = "";
		// If data is not a JSON object, id and name stay "" and PlayGameUserInfo.Parse yields null
		// for the third argument.
		if (_data != null) {
			playerId = _data.ContainsKey("playerId")?_data["playerId"].ToString():"";
			playerName = _data.ContainsKey("displayName")?_data["displayName"].ToString():"";
		}
		if (PlayGameAPI.GlobalDelegate.___OnGetPlayerIdDelegate != null) {
			// PlayGameUserInfo.Parse runs separately for handlers and listener, so each gets its
			// own instance.
			PlayGameAPI.GlobalDelegate.___OnGetPlayerIdDelegate (playerId, playerName,PlayGameUserInfo.Parse(message.data));
		}
		if (mGlobalListener == null)
			return;
		mGlobalListener.OnGetPlayerId (playerId, playerName,PlayGameUserInfo.Parse(message.data));
	}

	public void OnInvitationReceived(string data)
	{
		SDKMessage message = SDKMessage.Parse (data);
		if (PlayGameAPI.GlobalDelegate.___OnInvitationReceivedDelegate != null) {
			// The id is an extra key of the message, "" when absent, and data is passed on
			// unparsed.
			PlayGameAPI.GlobalDelegate.___OnInvitationReceivedDelegate (message.tryGet("id",""), message.data);
		}
		if (mGlobalListener == null)
			return;
		mGlobalListener.OnInvitationReceived (message.tryGet("id",""), message.data);
	}

	public void OnInvitationRemoved(string data)
	{
		SDKMessage message = SDKMessage.Parse (data);
		if (PlayGameAPI.GlobalDelegate.___OnInvitationRemovedDelegate != null) {
			PlayGameAPI.GlobalDelegate.___OnInvitationRemovedDelegate (message.data);
		}
		if (mGlobalListener == null)
			return;
		mGlobalListener.OnInvitationRemoved (message.data);
	}
}
