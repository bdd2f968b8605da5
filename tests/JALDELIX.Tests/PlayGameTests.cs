/*
 * Tests the Play Games wrapper through PlayListener, which implements both listener interfaces and
 * turns each event into a line of text. The tests drive the PlayGameAPI sign-in, room and message
 * calls. They play the Java side by answering one-shot receivers or by sending JSON messages to
 * the OnPlayGameSDKCallback object. Each event is checked twice: once at the listener given to the
 * API, and once at the matching delegate on GlobalDelegate or GameDelegate. Delegates are removed
 * before each test ends because the SDK state is static and shared between tests.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Records the Play Games events that reach it.
/// </summary>
class PlayListener : OnPlayGameListener, OnPlayGameGlobalListener
{
    /// <summary>
    /// Events are appended in arrival order, so the tests compare the whole list against the
    /// expected sequence.
    /// </summary>
    public readonly List<string> events = new List<string>();

    public void OnNoLogin() { events.Add("no login"); }
    public void OnInRoomError() { events.Add("room error"); }
    public void OnRoomCreated(string roomId) { events.Add("created " + roomId); }
    /// <summary>
    /// Peer id lists are joined with commas; for the ids p2 and p3 the entry reads "joined p2,p3".
    /// </summary>
    public void OnPeerJoined(string roomId, List<string> peerIds) { events.Add("joined " + string.Join(",", peerIds)); }
    public void OnRoomConnecting(string roomId) { events.Add("connecting " + roomId); }
    public void OnConnectedToRoom(string roomId) { events.Add("connected to " + roomId); }
    public void OnPeersConnected(string roomId, List<string> peerIds) { events.Add("peers connected " + string.Join(",", peerIds)); }
    public void OnRoomConnected(string roomId) { events.Add("room connected " + roomId); }
    public void OnGameStart() { events.Add("start"); }
    public void OnLeftRoom(string roomId) { events.Add("left " + roomId); }
    public void OnDisconnectedFromRoom(string roomId) { events.Add("disconnected " + roomId); }
    public void OnPeerLeft(string roomId, List<string> peerIds) { events.Add("peer left " + string.Join(",", peerIds)); }
    public void OnPeersDisconnected(string roomId, List<string> peerIds) { events.Add("peers disconnected " + string.Join(",", peerIds)); }
    public void OnJoinedRoom(string roomId) { events.Add("joined room " + roomId); }
    public void OnError(string message) { events.Add("error " + message); }
    public void OnMessage(string playerId, string playerName, string message) { events.Add("message " + playerId + " " + playerName + " " + message); }
    /// <summary>
    /// fullData.displayName is recorded so the test can see that the nested player JSON was also
    /// parsed into PlayGameUserInfo, not only into the id and name.
    /// </summary>
    public void OnGetPlayerId(string playerId, string playerName, PlayGameUserInfo fullData) { events.Add("player " + playerId + " " + playerName + " " + fullData.displayName); }
    public void OnInvitationReceived(string invitorId, string invitorName) { events.Add("invited by " + invitorId); }
    public void OnInvitationRemoved(string playerId) { events.Add("invitation removed " + playerId); }
}

public class PlayGameTests : PhoneTest
{
    [Fact]
    public void Sign_in_answers_reach_the_callbacks_and_the_player_reaches_listener_and_delegate()
    {
        var listener = new PlayListener();
        var answers = new List<string>();
        PlayGameAPI.Init(listener, ok => answers.Add("silent " + ok));
        // Init passes the callback object's name to Java. Answer then finds the one-shot receiver
        // among the call's string arguments.
        Assert.Equal("OnPlayGameSDKCallback", Last("init")[0]);
        // The answer "0" is reported as a failed silent sign-in, and the "1" below as a successful
        // login.
        Answer("init", "0");
        PlayGameAPI.SignAPI.loginPlayGame(ok => answers.Add("login " + ok));
        Answer("loginPlayGame", "1");
        PlayGameAPI.SignAPI.logoutPlayGame((ok, data) => answers.Add("logout " + ok + " " + data));
        // The logout answer is JSON: status 1 becomes true, and the data field is passed on
        // unchanged.
        Answer("logoutPlayGame", "{\"status\":1,\"data\":\"bye\"}");
        Assert.Equal(new[] { "silent False", "login True", "logout True bye" }, answers);

        var delegated = new List<string>();
        Action<string, string, PlayGameUserInfo> onPlayer = (id, name, info) => delegated.Add(id + " " + name);
        PlayGameAPI.GlobalDelegate.OnGetPlayerIdDelegate += onPlayer;
        // The data field holds the player as a JSON string inside the JSON, which is why the
        // escaping is doubled.
        Send("OnPlayGameSDKCallback", "OnGetPlayerId", "{\"status\":1,\"data\":\"{\\\"playerId\\\":\\\"p1\\\",\\\"displayName\\\":\\\"Ann\\\"}\"}");
        PlayGameAPI.GlobalDelegate.OnGetPlayerIdDelegate -= onPlayer;
        // After the delegate is removed this second message no longer reaches it. Only the first
        // listener event is checked.
        Send("OnPlayGameSDKCallback", "OnGetPlayerId", "{\"status\":1,\"data\":\"{}\"}");
        Assert.Equal(new[] { "p1 Ann" }, delegated);
        Assert.Equal("player p1 Ann Ann", listener.events[0]);
    }

    [Fact]
    public void Room_events_reach_the_listener_and_the_delegates()
    {
        var listener = new PlayListener();
        var delegated = new List<string>();
        Action<string> onCreated = id => delegated.Add("created " + id);
        Action onStart = () => delegated.Add("start");
        PlayGameAPI.GameDelegate.OnRoomCreatedDelegate += onCreated;
        PlayGameAPI.GameDelegate.OnGameStartDelegate += onStart;
        int mark = Mark();
        PlayGameAPI.RealGameAPI.startQuickGame(1, 3, listener);
        // Room events carry the room id in data. For OnPeerJoined, the ids field is itself a
        // JSON-encoded array of strings.
        Send("OnPlayGameSDKCallback", "OnRoomCreated", "{\"status\":1,\"data\":\"room1\"}");
        Send("OnPlayGameSDKCallback", "OnPeerJoined", "{\"status\":1,\"data\":\"room1\",\"ids\":\"[\\\"p2\\\",\\\"p3\\\"]\"}");
        // OnGameStart carries no data, so null is sent.
        Send("OnPlayGameSDKCallback", "OnGameStart", null);
        PlayGameAPI.GameDelegate.OnRoomCreatedDelegate -= onCreated;
        PlayGameAPI.GameDelegate.OnGameStartDelegate -= onStart;

        PlayGameAPI.RealGameAPI.startInvite(1, 2, listener);
        PlayGameAPI.RealGameAPI.startSeeInvites(listener);
        PlayGameAPI.RealGameAPI.startAcceptInvites("p9", listener);
        PlayGameAPI.RealGameAPI.startLeaveRoom();
        // Every start call passes the callback object's name as its last argument, while leaving a
        // room passes nothing.
        Assert.Equal("startQuickGame(1,3,OnPlayGameSDKCallback) startInvite(1,2,OnPlayGameSDKCallback) startSeeInvites(OnPlayGameSDKCallback) startAcceptInvites(p9,OnPlayGameSDKCallback) startLeaveRoom()", Trace(mark));
        Assert.Equal(new[] { "created room1", "joined p2,p3", "start" }, listener.events);
        // Only the created and start events reach the delegates, because those are the only ones
        // subscribed.
        Assert.Equal(new[] { "created room1", "start" }, delegated);
    }

    [Fact]
    public void Messages_pass_their_payload_and_arrive_at_listener_and_delegate()
    {
        int mark = Mark();
        PlayGameAPI.RealGameAPI.sendMessageToPlayer("p2", "hi");
        PlayGameAPI.RealGameAPI.sendMessageToPlayer("p2", (byte)7);
        PlayGameAPI.RealGameAPI.sendMessageToPlayer("p2", new byte[] { 1, 2 });
        PlayGameAPI.RealGameAPI.sendMessageToRoom("all");
        PlayGameAPI.RealGameAPI.sendMessageToRoom((byte)8);
        PlayGameAPI.RealGameAPI.sendMessageToRoom(new byte[] { 3 });
        // Trace prints a byte array by its type name, so the array's contents are checked
        // separately through Last.
        Assert.Equal("sendMessageToPlayer(p2,hi) sendMessageToPlayer(p2,7) sendMessageToPlayer(p2,System.Byte[]) sendMessageToRoom(all) sendMessageToRoom(8) sendMessageToRoom(System.Byte[])", Trace(mark));
        Assert.Equal(new byte[] { 1, 2 }, Last("sendMessageToPlayer")[1]);

        var listener = new PlayListener();
        var delegated = new List<string>();
        Action<string, string, string> onMessage = (id, name, text) => delegated.Add(id + " " + name + " " + text);
        PlayGameAPI.GameDelegate.OnMessageDelegate += onMessage;
        // Calling startSeeInvites with the new listener makes it the one that receives the
        // following message.
        PlayGameAPI.RealGameAPI.startSeeInvites(listener);
        // A message carries its text in data and its sender in id and name.
        Send("OnPlayGameSDKCallback", "OnMessage", "{\"status\":1,\"data\":\"hello\",\"id\":\"p2\",\"name\":\"Bob\"}");
        PlayGameAPI.GameDelegate.OnMessageDelegate -= onMessage;
        Assert.Equal(new[] { "message p2 Bob hello" }, listener.events);
        Assert.Equal(new[] { "p2 Bob hello" }, delegated);
    }
}
