using UnityEngine;
using System.Collections.Generic;
using System;

public class PlayGameAPI
{
	
    /// <summary>
    /// Always returns null; any code using the result has to handle that.
    /// </summary>
    static AndroidJavaClass getJava(){
		return null;
    }

	/// <summary>
	/// The callback is never invoked, so code waiting on silent login will not continue.
	/// </summary>
	public static void Init(OnPlayGameGlobalListener listener, System.Action<bool> slientLoginCallback){
		Debug.Log(" PlayGameAPI Init");
    }

	public PlayGameAPI(){
		Debug.Log(" PlayGameAPI PlayGameAPI");
	}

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
        }

		/// <summary>
		/// 登出play games
		/// </summary>
		public static void logoutPlayGame(System.Action<bool, string> _callback){
			Debug.Log("logoutPlayGame");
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
        }

        /// <summary>
        /// 比如google，你可以要通知的游戏好友玩你建立的房间
        /// </summary>
        public static void startInvite(int minOtherPlayer, int maxOtherPlayer, OnPlayGameListener listener){
			Debug.Log("startInvite");
        }

        /// <summary>
        /// 查看被邀请的权限, google need
        /// </summary>
        public static void startSeeInvites(OnPlayGameListener listener){
			Debug.Log("startSeeInvites");
        }
        /// <summary>
        /// 被邀请进入某个房间, google 需要
        /// </summary>
        public static void startAcceptInvites(string invitorId, OnPlayGameListener listener){
			Debug.Log("startAcceptInvites");
        }

        /// <summary>
        /// 退出房间
        /// </summary>
        public static void startLeaveRoom(){
			Debug.Log("startLeaveRoom");
        }
		/// <summary>
		/// 向个人发送消息
		/// </summary>
		public static void sendMessageToPlayer(string playerId, string message){
			Debug.Log("sendMessageToPlayer3");
		}

		/// <summary>
		/// Overloads differ only by payload type; a byte literal needs a cast or it binds to
		/// another overload.
		/// </summary>
		public static void sendMessageToPlayer(string playerId, byte message){
			Debug.Log("sendMessageToPlayer");
		}

		/// <summary>
		/// 向个人发送消息
		/// </summary>
		public static void sendMessageToPlayer(string playerId, byte[] messages){
			Debug.Log("sendMessageToPlayer2");
		}

		/// <summary>
		/// 向房间内的所有人发送消息
		/// </summary>
		public static void sendMessageToRoom(string message){
			Debug.Log("sendMessageToRoom3");
		}

		public static void sendMessageToRoom(byte message){
			Debug.Log("sendMessageToRoom1");
		}

		/// <summary>
		/// 向房间内的所有人发送消息
		/// </summary>
		public static void sendMessageToRoom(byte[] messages){
			Debug.Log("sendMessageToRoom");
		}
	}

	/// <summary>
	/// The internal fields are what the callback object invokes; the public events below never
	/// assign them.
	/// </summary>
	public static class GlobalDelegate{
		internal static Action<string, string> ___OnInvitationReceivedDelegate;
		internal static Action<string> ___OnInvitationRemovedDelegate;
		internal static Action<string, string, PlayGameUserInfo> ___OnGetPlayerIdDelegate;

		/// <summary>
		/// add and remove only log, so subscribing through this event never connects a handler.
		/// </summary>
		public static event Action<string, string> OnInvitationReceivedDelegate
		{
			add{
				Debug.Log(" PlayGameAPI OnInvitationReceivedDelegate add");
			}
			remove{
				Debug.Log(" PlayGameAPI OnInvitationReceivedDelegate remove");
			}
		}

		public static event Action<string> OnInvitationRemovedDelegate
		{
			add{
				Debug.Log(" PlayGameAPI OnInvitationRemovedDelegate add");
			}
			remove{
				Debug.Log(" PlayGameAPI OnInvitationRemovedDelegate remove");
			}
		}

		public static event Action<string, string, PlayGameUserInfo> OnGetPlayerIdDelegate
		{
			add{
				Debug.Log(" PlayGameAPI OnGetPlayerIdDelegate add");
			}
			remove{
				Debug.Log(" PlayGameAPI OnGetPlayerIdDelegate remove");
			}
		}

	}

	/// <summary>
	/// These fields stay null unless assigned inside the assembly, since the public events never
	/// set them.
	/// </summary>
	public static class GameDelegate{
		internal static Action ___OnNoLoginDelegate;
		internal static Action ___OnInRoomErrorDelegate;
		internal static Action<string> ___OnRoomCreatedDelegate;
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
		internal static Action<string, string, string> ___OnMessageDelegate;
		internal static Action<string> ___OnErrorDelegate;

		/// <summary>
		/// Subscribing only writes a log line; handlers added here are never called.
		/// </summary>
		public static event Action OnNoLoginDelegate
		{
			add{
				Debug.Log(" PlayGameAPI OnNoLoginDelegate add");
			}
			remove{
				Debug.Log(" PlayGameAPI OnNoLoginDelegate remove");
			}
		}

		public static event Action OnInRoomErrorDelegate
		{
			add{
				Debug.Log(" PlayGameAPI OnInRoomErrorDelegate add");
			}
			remove{
				Debug.Log(" PlayGameAPI OnInRoomErrorDelegate remove");
			}
		}


		public static event Action<string> OnRoomCreatedDelegate
		{
			add{
				Debug.Log(" PlayGameAPI OnRoomCreatedDelegate add");
			}
			remove{
				Debug.Log(" PlayGameAPI OnRoomCreatedDelegate remove");
			}
		}

		public static event Action<string,List<string>> OnPeerJoinedDelegate
		{
			add{
				Debug.Log(" PlayGameAPI OnPeerJoinedDelegate add");
			}
			remove{
				Debug.Log(" PlayGameAPI OnPeerJoinedDelegate remove");
			}
		}

		public static event Action<string> OnRoomConnectingDelegate
		{
			add{
				Debug.Log(" PlayGameAPI OnRoomConnectingDelegate add");
			}
			remove{
				Debug.Log(" PlayGameAPI OnRoomConnectingDelegate remove");
			}
		}

		public static event Action<string> OnConnectedToRoomDelegate
		{
			add{
				Debug.Log(" PlayGameAPI OnConnectedToRoomDelegate add");
			}
			remove{
				Debug.Log(" PlayGameAPI OnConnectedToRoomDelegate remove");
			}
		}

		public static event Action<string,List<string>> OnPeersConnectedDelegate
		{
			add{
				Debug.Log(" PlayGameAPI OnPeersConnectedDelegate add");
			}
			remove{
				Debug.Log(" PlayGameAPI OnPeersConnectedDelegate remove");
			}
		}

		public static event Action<string> OnRoomConnectedDelegate
		{
			add{
				Debug.Log(" PlayGameAPI OnRoomConnectedDelegate add");
			}
			remove{
				Debug.Log(" PlayGameAPI OnRoomConnectedDelegate remove");
			}
		}

		public static event Action OnGameStartDelegate
		{
			add{
				Debug.Log(" PlayGameAPI OnGameStartDelegate add");
			}
			remove{
				Debug.Log(" PlayGameAPI OnGameStartDelegate remove");
			}
		}


		public static event Action<string, List<string>> OnPeerLeftDelegate
		{
			add{
				Debug.Log(" PlayGameAPI OnPeerLeftDelegate add");
			}
			remove{
				Debug.Log(" PlayGameAPI OnPeerLeftDelegate remove");
			}
		}

		public static event Action<string, List<string>> OnPeersDisconnectedDelegate
		{
			add{
				Debug.Log(" PlayGameAPI OnPeersDisconnectedDelegate add");
			}
			remove{
				Debug.Log(" PlayGameAPI OnPeersDisconnectedDelegate remove");
			}
		}

		public static event Action<string> OnJoinedRoomDelegate
		{
			add{
				Debug.Log(" PlayGameAPI OnJoinedRoomDelegate add");
			}
			remove{
				Debug.Log(" PlayGameAPI OnJoinedRoomDelegate remove");
			}
		}

		public static event Action<string> OnLeftRoomDelegate
		{
			add{
				Debug.Log(" PlayGameAPI OnLeftRoomDelegate add");
			}
			remove{
				Debug.Log(" PlayGameAPI OnLeftRoomDelegate remove");
			}
		}

		public static event Action<string> OnDisconnectedFromRoomDelegate
		{
			add{
				Debug.Log(" PlayGameAPI OnDisconnectedFromRoomDelegate add");
			}
			remove{
				Debug.Log(" PlayGameAPI OnDisconnectedFromRoomDelegate remove");
			}
		}

		public static event Action<string, string,string> OnMessageDelegate
		{
			add{
				Debug.Log(" PlayGameAPI OnMessageDelegate add");
			}
			remove{
				Debug.Log(" PlayGameAPI OnMessageDelegate remove");
			}
		}

		public static event Action<string> OnErrorDelegate
		{
			add{
				Debug.Log(" PlayGameAPI OnErrorDelegate add");
			}
			remove{
				// The remove log names OnMessageDelegate, so removals from this event appear under
				// that name in the log.
				Debug.Log(" PlayGameAPI OnMessageDelegate remove");
			}
		}
	}
}
