/*
 * Callbacks for a room-based multiplayer session: room creation and connection, peers joining,
 * connecting, leaving or disconnecting, game start, errors and player messages.
 */
using System.Collections.Generic;
using System;

public interface OnPlayGameListener
{
    void OnNoLogin();
    /*请求错误*/
    void OnInRoomError();
    void OnRoomCreated(String roomId);
    /// <summary>
    /// Each peer event passes the room id together with a list of peer id strings.
    /// </summary>
    void OnPeerJoined(String roomId,List<String> peerIds);
    void OnRoomConnecting(String roomId);
    void OnConnectedToRoom(String roomId);
    void OnPeersConnected(String roomId, List<String> peerIds);
    void OnRoomConnected(String roomId);
    void OnGameStart();

    /// <summary>
    /// The leaving events mirror the joining ones above and are also keyed by room id.
    /// </summary>
    void OnLeftRoom(String roomId);
    void OnDisconnectedFromRoom(String roomId);
    void OnPeerLeft(String roomId, List<String> peerIds);
    void OnPeersDisconnected(String roomId, List<String> peerIds);
    /**
     * /拉取早就创建的房间
     */
    void OnJoinedRoom(String roomId);
    /**
     * /错误
     */
    void OnError(String message);
    /**
     * /消息
     */
    void OnMessage(String playerId, String playerName, String message);
}
