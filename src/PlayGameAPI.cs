/*
 * Wraps a static Java class of the Android Play Games plugin. Init and each call in SignAPI and
 * RealGameAPI logs, checks that the Java class is available, and forwards its arguments with
 * CallStatic. Replies come back in two ways: one-shot receiver objects named per request carry the
 * init, login and logout results, and the shared OnPlayGameSDKCallback object carries room,
 * message, player and invitation events. Callers subscribe either by passing a listener, which is
 * stored on that shared object, or through the static events of GameDelegate and GlobalDelegate.
 * In the editor the Java calls are skipped, though listeners are still stored.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class PlayGameAPI
{
	
    /// <summary>
    /// Cached after the first device call to getJava, so the Java class is looked up once.
    /// </summary>
    static AndroidJavaClass mJava;
    /// <summary>
    /// If this component's GameObject is destroyed, for example by loading a scene, Unity's
    /// overloaded == makes the field compare equal to null. getCallback then builds a fresh
    /// receiver that holds none of the stored listeners.
    /// </summary>
    static OnPlayGameSDKCallback mCallback;

    /// <summary>
    /// Null in the editor; any code using the result has to handle that.
    /// </summary>
    static AndroidJavaClass getJava(){
		// AndroidJavaClass needs the Android runtime, so the editor check keeps it from being
		// constructed off-device.
		if (mJava == null && !Application.isEditor)
			mJava = new AndroidJavaClass("com.games.gp.sdks.playgame.PlayGameAPI");
		return mJava;
    }

	/// <summary>
	/// The one receiver of Play Games events, made on first use; Java gets its name.
	/// </summary>
	static OnPlayGameSDKCallback getCallback(){
		if (mCallback == null)
			mCallback = new GameObject("OnPlayGameSDKCallback").AddComponent<OnPlayGameSDKCallback>();
		return mCallback;
	}

	/// <summary>
	/// Java answers the silent login through the callback.
	/// </summary>
	public static void Init(OnPlayGameGlobalListener listener, System.Action<bool> slientLoginCallback){
		Debug.Log(" PlayGameAPI Init");
		// The global listener is stored before the Java check, so it is kept in the editor too,
		// where nothing ever invokes the silent-login callback.
		getCallback().mGlobalListener = listener;
		// The result receiver is created only when Java exists, because the Create call is inside
		// this branch. Java gets the shared receiver's name first and the one-shot receiver's name
		// second.
		if (getJava() != null)
			getJava().CallStatic("init", getCallback().name, OnShareResult.Create("PlayGame_Init_Result_", slientLoginCallback));
    }

	/// <summary>
	/// Only logs; every API member is static, so this runs only if an instance is created.
	/// </summary>
	public PlayGameAPI(){
		Debug.Log(" PlayGameAPI PlayGameAPI");
	}

	/// <summary>
	/// Runs once, before the first use of PlayGameAPI's own static members such as getJava or
	/// getCallback.
	/// </summary>
	static PlayGameAPI(){
		Debug.Log(" PlayGameAPI PlayGameAPI2");
	}

    public static class SignAPI
    {
        /// <summary>
        /// play games的登陆，登陆后一些动作才能触发成功
        /// </summary>
        public static void loginPlayGame(System.Action<bool> callback){
			Debug.Log("loginPlayGame");
			// The login receiver is made only when Java is present; OnShareResult treats an answer
			// that parses to 1 as success and anything else as failure.
			if (getJava() != null)
				getJava().CallStatic("loginPlayGame", OnShareResult.Create("PlayGame_Login_Result_", callback));
        }

		/// <summary>
		/// 登出play games
		/// </summary>
		public static void logoutPlayGame(System.Action<bool, string> _callback){
			Debug.Log("logoutPlayGame");
			// Returning here in the editor means _callback is never called there.
			if (getJava() == null)
				return;
			// A one-shot receiver named with the current tick count; with its default autoDestroy,
			// OnStringResult destroys the whole object after the first answer.
			var goPlatform = new GameObject("PlayGame_Logout_Result_" + System.DateTime.Now.Ticks);
			goPlatform.AddComponent<OnStringResult>().callback = delegate(string data)
			{
				// Unlike login's bare number, the answer here is a full SDKMessage. Status 1 means
				// success and data becomes the second argument, e.g. {"status":1,"data":"ok"}
				// gives (true, "ok"), and an empty answer gives (false, "").
				SDKMessage message = SDKMessage.Parse(data);
				_callback(message.status == 1, message.data);
			};
			// Only the receiver's name crosses to Java; the C# delegate stays on the GameObject.
			getJava().CallStatic("logoutPlayGame", goPlatform.name);
		}
    }

	public static class RealGameAPI
    {
        /// <summary>
        /// 随机匹配入口
        /// </summary>
        /// <param name="minOtherPlayer">加入房间的最小人数</param>
        /// <param name="maxOtherPlayer">加入房间的最大人数</param>
        /// <param name="listener">所有相关回到通知监听</param>
        public static void startQuickGame(int minOtherPlayer, int maxOtherPlayer, OnPlayGameListener listener){
			Debug.Log("startQuickGame");
			// Example: startQuickGame(1, 3, l) stores l as the room listener and calls Java
			// startQuickGame(1, 3, "OnPlayGameSDKCallback").
			start(listener, "startQuickGame", minOtherPlayer, maxOtherPlayer);
        }

        /// <summary>
        /// 比如google，你可以要通知的游戏好友玩你建立的房间
        /// </summary>
        public static void startInvite(int minOtherPlayer, int maxOtherPlayer, OnPlayGameListener listener){
			Debug.Log("startInvite");
			// Same call shape as startQuickGame; only the Java method name differs.
			start(listener, "startInvite", minOtherPlayer, maxOtherPlayer);
        }

        /// <summary>
        /// 查看被邀请的权限, google need
        /// </summary>
        public static void startSeeInvites(OnPlayGameListener listener){
			Debug.Log("startSeeInvites");
			// No extra arguments, so Java gets only the receiver name.
			start(listener, "startSeeInvites");
        }
        /// <summary>
        /// 被邀请进入某个房间, google 需要
        /// </summary>
        public static void startAcceptInvites(string invitorId, OnPlayGameListener listener){
			Debug.Log("startAcceptInvites");
			// The given id goes before the receiver name.
			start(listener, "startAcceptInvites", invitorId);
        }

        /// <summary>
        /// 退出房间
        /// </summary>
        public static void startLeaveRoom(){
			// Leaving does not touch the stored listener, so it still receives any room events
			// Java sends afterwards.
			Debug.Log("startLeaveRoom");
			if (getJava() != null)
				getJava().CallStatic("startLeaveRoom");
        }

		/// <summary>
		/// The listener goes on the receiver, whose name Java gets after the arguments.
		/// </summary>
		static void start(OnPlayGameListener listener, string method, params object[] args){
			// Assigned before the Java check, so the listener is replaced even in the editor, and
			// each start call overwrites the previous listener.
			getCallback().mListener = listener;
			if (getJava() == null)
				return;
			// Copying into a list lets the receiver name be appended after the caller's arguments,
			// whose count differs per method.
			var javaArgs = new List<object>(args);
			javaArgs.Add(getCallback().name);
			// ToArray fills the params array of CallStatic, so Java sees separate arguments rather
			// than one array.
			getJava().CallStatic(method, javaArgs.ToArray());
		}
		/// <summary>
		/// 向个人发送消息
		/// </summary>
		public static void sendMessageToPlayer(string playerId, string message){
			// The three sendMessageToPlayer overloads pass a string, a byte or a byte[] under the
			// same Java method name; no receiver is involved and nothing is returned.
			Debug.Log("sendMessageToPlayer3");
			if (getJava() != null)
				getJava().CallStatic("sendMessageToPlayer", playerId, message);
		}

		public static void sendMessageToPlayer(string playerId, byte message){
			Debug.Log("sendMessageToPlayer");
			if (getJava() != null)
				getJava().CallStatic("sendMessageToPlayer", playerId, message);
		}

		/// <summary>
		/// 向个人发送消息
		/// </summary>
		public static void sendMessageToPlayer(string playerId, byte[] messages){
			Debug.Log("sendMessageToPlayer2");
			if (getJava() != null)
				getJava().CallStatic("sendMessageToPlayer", playerId, messages);
		}

		/// <summary>
		/// 向房间内的所有人发送消息
		/// </summary>
		public static void sendMessageToRoom(string message){
			// The room-wide sends follow the per-player pattern, without a player id.
			Debug.Log("sendMessageToRoom3");
			if (getJava() != null)
				getJava().CallStatic("sendMessageToRoom", message);
		}

		public static void sendMessageToRoom(byte message){
			Debug.Log("sendMessageToRoom1");
			if (getJava() != null)
				getJava().CallStatic("sendMessageToRoom", message);
		}

		/// <summary>
		/// 向房间内的所有人发送消息
		/// </summary>
		public static void sendMessageToRoom(byte[] messages){
			Debug.Log("sendMessageToRoom");
			if (getJava() != null)
				getJava().CallStatic("sendMessageToRoom", messages);
		}
	}

	/// <summary>
	/// The internal fields are what the callback object invokes; the public events below add to
	/// and remove from them.
	/// </summary>
	public static class GlobalDelegate{
		/// <summary>
		/// Static, so subscriptions survive when getCallback replaces the receiver object, unlike
		/// mGlobalListener.
		/// </summary>
		internal static Action<string, string> ___OnInvitationReceivedDelegate;
		internal static Action<string> ___OnInvitationRemovedDelegate;
		/// <summary>
		/// The third argument may be null when the player data is not a JSON object.
		/// </summary>
		internal static Action<string, string, PlayGameUserInfo> ___OnGetPlayerIdDelegate;

		/// <summary>
		/// Each accessor logs and applies delegate += or -=. Adding the same handler twice makes it
		/// run twice, and removing one that was never added changes nothing.
		/// </summary>
		public static event Action<string, string> OnInvitationReceivedDelegate
		{
			add{
				Debug.Log(" PlayGameAPI OnInvitationReceivedDelegate add");
				___OnInvitationReceivedDelegate += value;
			}
			remove{
				Debug.Log(" PlayGameAPI OnInvitationReceivedDelegate remove");
				___OnInvitationReceivedDelegate -= value;
			}
		}

		public static event Action<string> OnInvitationRemovedDelegate
		{
			add{
				Debug.Log(" PlayGameAPI OnInvitationRemovedDelegate add");
				___OnInvitationRemovedDelegate += value;
			}
			remove{
				Debug.Log(" PlayGameAPI OnInvitationRemovedDelegate remove");
				___OnInvitationRemovedDelegate -= value;
			}
		}

		public static event Action<string, string, PlayGameUserInfo> OnGetPlayerIdDelegate
		{
			add{
				Debug.Log(" PlayGameAPI OnGetPlayerIdDelegate add");
				___OnGetPlayerIdDelegate += value;
			}
			remove{
				Debug.Log(" PlayGameAPI OnGetPlayerIdDelegate remove");
				___OnGetPlayerIdDelegate -= value;
			}
		}

	}

	/// <summary>
	/// These fields are set through the public events below.
	/// </summary>
	public static class GameDelegate{
		/// <summary>
		/// One field for each OnPlayGameSDKCallback room handler, which invokes it before the room
		/// listener.
		/// </summary>
		internal static Action ___OnNoLoginDelegate;
		internal static Action ___OnInRoomErrorDelegate;
		internal static Action<string> ___OnRoomCreatedDelegate;
		/// <summary>
		/// The List&lt;string&gt; is the decoded "ids" entry, never null, and shared with the room
		/// listener.
		/// </summary>
		internal static Action<string, List<string>> ___OnPeerJoinedDelegate;
		internal static Action<string> ___OnRoomConnectingDelegate;
		internal static Action<string> ___OnConnectedToRoomDelegate;
		internal static Action<string, List<string>> ___OnPeersConnectedDelegate;
		internal static Action<string> ___OnRoomConnectedDelegate;
		internal static Action ___OnGameStartDelegate;
		internal static Action<string, List<string>> ___OnPeerLeftDelegate;
		internal static Action<string, List<string>> ___OnPeersDisconnectedDelegate;
		internal static Action<string> ___OnJoinedRoomDelegate;
		internal static Action<string> ___OnLeftRoomDelegate;
		internal static Action<string> ___OnDisconnectedFromRoomDelegate;
		/// <summary>
		/// Arguments are the message's "id", "name" and data values in that order, the first two ""
		/// when absent.
		/// </summary>
		internal static Action<string, string, string> ___OnMessageDelegate;
		internal static Action<string> ___OnErrorDelegate;

		/// <summary>
		/// As in GlobalDelegate, accessors only log and combine, so handlers run in the order they
		/// were added.
		/// </summary>
		public static event Action OnNoLoginDelegate
		{
			add{
				Debug.Log(" PlayGameAPI OnNoLoginDelegate add");
				___OnNoLoginDelegate += value;
			}
			remove{
				Debug.Log(" PlayGameAPI OnNoLoginDelegate remove");
				___OnNoLoginDelegate -= value;
			}
		}

		public static event Action OnInRoomErrorDelegate
		{
			add{
				Debug.Log(" PlayGameAPI OnInRoomErrorDelegate add");
				___OnInRoomErrorDelegate += value;
			}
			remove{
				Debug.Log(" PlayGameAPI OnInRoomErrorDelegate remove");
				___OnInRoomErrorDelegate -= value;
			}
		}


		public static event Action<string> OnRoomCreatedDelegate
		{
			add{
				Debug.Log(" PlayGameAPI OnRoomCreatedDelegate add");
				___OnRoomCreatedDelegate += value;
			}
			remove{
				Debug.Log(" PlayGameAPI OnRoomCreatedDelegate remove");
				___OnRoomCreatedDelegate -= value;
			}
		}

		public static event Action<string,List<string>> OnPeerJoinedDelegate
		{
			add{
				Debug.Log(" PlayGameAPI OnPeerJoinedDelegate add");
				___OnPeerJoinedDelegate += value;
			}
			remove{
				Debug.Log(" PlayGameAPI OnPeerJoinedDelegate remove");
				___OnPeerJoinedDelegate -= value;
			}
		}

		public static event Action<string> OnRoomConnectingDelegate
		{
			add{
				Debug.Log(" PlayGameAPI OnRoomConnectingDelegate add");
				___OnRoomConnectingDelegate += value;
			}
			remove{
				Debug.Log(" PlayGameAPI OnRoomConnectingDelegate remove");
				___OnRoomConnectingDelegate -= value;
			}
		}

		public static event Action<string> OnConnectedToRoomDelegate
		{
			add{
				Debug.Log(" PlayGameAPI OnConnectedToRoomDelegate add");
				___OnConnectedToRoomDelegate += value;
			}
			remove{
				Debug.Log(" PlayGameAPI OnConnectedToRoomDelegate remove");
				___OnConnectedToRoomDelegate -= value;
			}
		}

		public static event Action<string,List<string>> OnPeersConnectedDelegate
		{
			add{
				Debug.Log(" PlayGameAPI OnPeersConnectedDelegate add");
				___OnPeersConnectedDelegate += value;
			}
			remove{
				Debug.Log(" PlayGameAPI OnPeersConnectedDelegate remove");
				___OnPeersConnectedDelegate -= value;
			}
		}

		public static event Action<string> OnRoomConnectedDelegate
		{
			add{
				Debug.Log(" PlayGameAPI OnRoomConnectedDelegate add");
				___OnRoomConnectedDelegate += value;
			}
			remove{
				Debug.Log(" PlayGameAPI OnRoomConnectedDelegate remove");
				___OnRoomConnectedDelegate -= value;
			}
		}

		public static event Action OnGameStartDelegate
		{
			add{
				Debug.Log(" PlayGameAPI OnGameStartDelegate add");
				___OnGameStartDelegate += value;
			}
			remove{
				Debug.Log(" PlayGameAPI OnGameStartDelegate remove");
				___OnGameStartDelegate -= value;
			}
		}


		public static event Action<string, List<string>> OnPeerLeftDelegate
		{
			add{
				Debug.Log(" PlayGameAPI OnPeerLeftDelegate add");
				___OnPeerLeftDelegate += value;
			}
			remove{
				Debug.Log(" PlayGameAPI OnPeerLeftDelegate remove");
				___OnPeerLeftDelegate -= value;
			}
		}

		public static event Action<string, List<string>> OnPeersDisconnectedDelegate
		{
			add{
				Debug.Log(" PlayGameAPI OnPeersDisconnectedDelegate add");
				___OnPeersDisconnectedDelegate += value;
			}
			remove{
				Debug.Log(" PlayGameAPI OnPeersDisconnectedDelegate remove");
				___OnPeersDisconnectedDelegate -= value;
			}
		}

		public static event Action<string> OnJoinedRoomDelegate
		{
			add{
				Debug.Log(" PlayGameAPI OnJoinedRoomDelegate add");
				___OnJoinedRoomDelegate += value;
			}
			remove{
				Debug.Log(" PlayGameAPI OnJoinedRoomDelegate remove");
				___OnJoinedRoomDelegate -= value;
			}
		}

		public static event Action<string> OnLeftRoomDelegate
		{
			add{
				Debug.Log(" PlayGameAPI OnLeftRoomDelegate add");
				___OnLeftRoomDelegate += value;
			}
			remove{
				Debug.Log(" PlayGameAPI OnLeftRoomDelegate remove");
				___OnLeftRoomDelegate -= value;
			}
		}

		public static event Action<string> OnDisconnectedFromRoomDelegate
		{
			add{
				Debug.Log(" PlayGameAPI OnDisconnectedFromRoomDelegate add");
				___OnDisconnectedFromRoomDelegate += value;
			}
			remove{
				Debug.Log(" PlayGameAPI OnDisconnectedFromRoomDelegate remove");
				___OnDisconnectedFromRoomDelegate -= value;
			}
		}

		public static event Action<string, string,string> OnMessageDelegate
		{
			add{
				Debug.Log(" PlayGameAPI OnMessageDelegate add");
				___OnMessageDelegate += value;
			}
			remove{
				Debug.Log(" PlayGameAPI OnMessageDelegate remove");
				___OnMessageDelegate -= value;
			}
		}

		public static event Action<string> OnErrorDelegate
		{
			add{
				Debug.Log(" PlayGameAPI OnErrorDelegate add");
				___OnErrorDelegate += value;
			}
			remove{
				Debug.Log(" PlayGameAPI OnErrorDelegate remove");
				___OnErrorDelegate -= value;
			}
		}
	}
}
