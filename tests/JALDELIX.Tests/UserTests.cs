/*
 * Tests the account, Facebook, sharing, ranking, remote config and local notification calls. Each
 * is checked by its recorded Java arguments and by answers played back through SDKLinkUI or
 * one-shot receivers. The tests also check the fixed answers given in the editor. The last test
 * runs a loopback TCP server as an HTTP proxy, so the editor's request to the test server can be
 * read and answered without a network.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class UserTests : PhoneTest
{
    [Fact]
    public void Account_calls_reach_java_and_answers_are_parsed()
    {
        // getNeverReadMailNum gets a number from Java. Every other call gets "java:" plus its
        // method name, which shows which Java method was called.
        AndroidJavaObject.javaSide = (cls, method, args) => method == "getNeverReadMailNum" ? 3 : (object)("java:" + method);
        Assert.Equal("java:getNickName", JALDELIX.user.getNickName());
        Assert.Equal("java:getChannelId", JALDELIX.user.getChannelId());
        Assert.Equal("java:getUid", JALDELIX.user.getUid());
        // getHelp and getAbout call Java methods with different names: gethelpstr and getaboutstr.
        Assert.Equal("java:gethelpstr", JALDELIX.user.getHelp());
        Assert.Equal("java:getaboutstr", JALDELIX.user.getAbout());
        Assert.Equal(3, JALDELIX.user.getNeverReadMailNum());

        var updates = new List<string>();
        JALDELIX.user.updateUserInfo("Neo", "555", (ok, data) => updates.Add(ok + " " + data));
        // The phone goes before the nickname, and the last argument names the SDKLinkUI method
        // that receives the answer.
        Assert.Equal(new object[] { "555", "Neo", "OnResult" }, Last("updateUserInfo"));
        // Status 1 gives true and status 0 gives false; either way the callback also gets the raw
        // reply.
        Send("SDKLinkUI", "OnResult", "{\"status\":1}");
        JALDELIX.user.updateUserInfo("Neo", "555", (ok, data) => updates.Add(ok + " " + data));
        Send("SDKLinkUI", "OnResult", "{\"status\":0}");
        Assert.Equal(new[] { "True {\"status\":1}", "False {\"status\":0}" }, updates);

        List<GRewardItem> items = null;
        JALDELIX.user.getCDKey("CODE1", (data, rewards) => items = rewards);
        Assert.Equal("CODE1", Last("getCDKeyWithCallback")[0]);
        // The CD key reply uses the same type_item_count reward strings as other rewards, so item
        // 25 is read from 1_25_3.
        Answer("getCDKeyWithCallback", "{\"status\":1,\"data\":[\"1_25_3\"]}");
        Assert.Equal(25, items.Single().itemId);

        int mark = Mark();
        // Without a callback the plain getCDKey method is called.
        JALDELIX.user.getCDKey("CODE2");
        JALDELIX.user.getAdPage();
        JALDELIX.user.showMailDialog();
        Assert.Equal("getCDKey(CODE2) getAdPage() showMailDialog()", Trace(mark));

        // In the editor these calls give fixed answers instead of the javaSide ones.
        Application.isEditor = true;
        Assert.Equal("9999999", JALDELIX.user.getChannelId());
        Assert.Equal("PC Help", JALDELIX.user.getHelp());
        Assert.Equal(1, JALDELIX.user.getNeverReadMailNum());
    }

    [Fact]
    public void Facebook_answers_become_users_bools_and_ids()
    {
        string user = "{\"id\":\"7\",\"name\":\"Ann\",\"score\":\"30\",\"icon\":\"a.png\"}";
        ThirdUser me = null;
        JALDELIX.LoginToFacebook(u => me = u);
        // The icon field becomes the user's avatar.
        Answer("loginFBWithCallback", user);
        Assert.Equal("Ann", me.name);
        Assert.Equal("a.png", me.avatar);

        List<ThirdUser> friends = null;
        JALDELIX.getFBFriends(v => friends = v);
        Answer("getFBFriends", "[" + user + "]");
        Assert.Equal("7", friends.Single().id);
        JALDELIX.GetFacebookScoreRank(v => friends = v);
        Answer("getFacebookFriendsScoreWithCallback", "[" + user + "]");
        // The score arrives as the string "30" and is read as the int 30.
        Assert.Equal(30, friends.Single().score);

        bool? submitted = null;
        JALDELIX.SubmitScoreToFacebook(120, v => submitted = v);
        // The score is the second argument of the upload.
        Assert.Equal(120, Last("uploadScoreToFBWithCallback")[1]);
        Answer("uploadScoreToFBWithCallback", "1");
        Assert.True(submitted);

        int receiver = 0;
        JALDELIX.sendGameRequest("join me", v => receiver = v);
        Assert.Equal("join me", Last("sendGameRequest")[1]);
        // The reply "42" reaches the callback as a number.
        Answer("sendGameRequest", "42");
        Assert.Equal(42, receiver);

        AndroidJavaObject.javaSide = (cls, method, args) => true;
        int mark = Mark();
        JALDELIX.sendMessageToFB("img.png");
        JALDELIX.jumpToFBPage("http://fb/page");
        JALDELIX.sendJoinGroupPageShowLog();
        Assert.True(JALDELIX.isInstallFB());
        // Some calls use other Java names; for example, sendMessageToFB calls
        // sendImageMessageToFB.
        Assert.Equal("sendImageMessageToFB(img.png) jumpToFBPage(http://fb/page) sendJoinGroupPageShow() isInstallFB()", Trace(mark));
    }

    [Fact]
    public void Shares_answer_true_for_1_on_a_unity_2019_build()
    {
        // Sharing depends on the Unity version, and with 2019.4.1f1 the calls reach Java.
        Application.unityVersion = "2019.4.1f1";
        var shared = new List<bool>();
        JALDELIX.ShareFacebook(shared.Add, "a.png");
        // The plain share passes false in the second slot and the silent share passes true, while
        // the dynamic share passes dynmic in the third.
        Assert.Equal(false, Last("shareFBWithCallback")[1]);
        Answer("shareFBWithCallback", "1");
        JALDELIX.ShareFacebookDynmic(shared.Add);
        Assert.Equal("dynmic", Last("shareFBWithCallback")[2]);
        Answer("shareFBWithCallback", "0");
        JALDELIX.ShareFacebookSlient(shared.Add, "a.png");
        Assert.Equal(true, Last("shareFBWithCallback")[1]);
        Answer("shareFBWithCallback", "1");
        JALDELIX.ShareTwitter(shared.Add, "a.png");
        Answer("shareTwitterWithCallback", "1");
        Assert.Equal(new[] { true, false, true, true }, shared);

        // With version 4.7.2f1 the Twitter share answers false and makes no Java call, so the
        // trace is empty.
        Application.unityVersion = "4.7.2f1";
        int mark = Mark();
        JALDELIX.ShareTwitter(shared.Add, "a.png");
        Assert.False(shared.Last());
        Assert.Equal("", Trace(mark));
    }

    [Fact]
    public void Ranking_answers_reach_the_callback()
    {
        string uploaded = null, ranks = null;
        JALDELIX.uploadRankScore(100, v => uploaded = v);
        // The upload names the SDKLinkUI method that receives its reply. The rank request gives
        // that name as its first argument, which the test reads back.
        Assert.Equal(new object[] { 100, "OnUploadRankScoreResultReceiver" }, Last("uploadRankScoreT"));
        Send("SDKLinkUI", "OnUploadRankScoreResultReceiver", "{\"ok\":1}");
        JALDELIX.getRankData(v => ranks = v);
        Send("SDKLinkUI", (string)Last("getRanksDataT")[0], "[1,2]");
        Assert.Equal("{\"ok\":1}", uploaded);
        // Both replies reach the callbacks as raw strings.
        Assert.Equal("[1,2]", ranks);
    }

    [Fact]
    public void Remote_config_gives_java_values_or_the_defaults()
    {
        AndroidJavaObject.javaSide = (cls, method, args) =>
            method == "getRemoteStringParam" ? "blue" : method == "getRemoteBooleanParam" ? true : method == "getRemoteLongParam" ? 5L : (object)2.5;
        Assert.Equal("blue", JALDELIX.getRemoteStringParam("color", "red"));
        Assert.True(JALDELIX.getRemoteBooleanParam("on", false));
        Assert.Equal(5L, JALDELIX.getRemoteLongParam("n", 1));
        Assert.Equal(2.5, JALDELIX.getRemoteDoubleParam("d", 1));
        // The default 1 is sent to Java as the double 1.0.
        Assert.Equal(new object[] { "d", 1.0 }, Last("getRemoteDoubleParam"));

        Application.isEditor = true;
        // In the editor the defaults are returned.
        Assert.Equal("red", JALDELIX.getRemoteStringParam("color", "red"));
        Assert.Equal(1L, JALDELIX.getRemoteLongParam("n", 1));
    }

    [Fact]
    public void Local_notifications_pass_local_time_and_ids()
    {
        var answers = new List<int>();
        DateTime before = DateTime.Now.AddSeconds(60);
        JALDELIX.sendPushDelay("Title", "Come back", 60, answers.Add);
        // The delay becomes a local clock time, written as yyyy-MM-dd HH:mm:ss in the third
        // argument. For 60 seconds it must fall between one second before the time taken ahead of
        // the call and 60 seconds after the call.
        DateTime at = DateTime.ParseExact((string)Last("sendPushAtTime")[2], "yyyy-MM-dd HH:mm:ss", null);
        Assert.InRange(at, before.AddSeconds(-1), DateTime.Now.AddSeconds(60));
        // The new push id is read from data.id.
        Answer("sendPushAtTime", "{\"data\":{\"id\":7}}");

        JALDELIX.delPush(7, answers.Add);
        Assert.Equal("7", Last("delPush")[0]);
        Answer("delPush", "{\"data\":{\"actually_del\":1}}");
        JALDELIX.delPush(new List<int> { 3, 7, 12 }, answers.Add);
        // Several ids are joined with commas, and the answer is the actually_del count.
        Assert.Equal("3,7,12", Last("delPush")[0]);
        Answer("delPush", "{\"data\":{\"actually_del\":3}}");
        // An empty list answers 0.
        JALDELIX.delPush(new List<int>(), answers.Add);
        Assert.Equal(new[] { 7, 1, 3, 0 }, answers);
    }

    [Fact]
    public void A_push_time_ignores_the_phone_culture_and_an_unreadable_reply_answers_minus_1()
    {
        int id = 0;
        // The time is checked with colons under the Finnish culture, which shows it is written the
        // same way whatever the phone's culture.
        CultureInfo.CurrentCulture = new CultureInfo("fi-FI");
        JALDELIX.sendPushAtTime("Title", "Come back", new DateTime(2027, 1, 2, 14, 5, 0), v => id = v);
        Assert.Equal("2027-01-02 14:05:00", Last("sendPushAtTime")[2]);
        // A reply that is not JSON gives -1.
        Answer("sendPushAtTime", "not json");
        Assert.Equal(-1, id);
    }

    [Fact]
    public async Task The_editor_test_server_gets_the_form_and_its_reply_reaches_the_callback()
    {
        // Port 0 lets the system pick a free port, which is read back from LocalEndpoint.
        var server = new TcpListener(IPAddress.Loopback, 0);
        server.Start();
        IWebProxy proxy = HttpClient.DefaultProxy;
        // Making the listener the default proxy sends the editor's HTTP request here, with the
        // full target in the request line.
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port);
        Task<string> request = Task.Run(() =>
        {
            using (TcpClient client = server.AcceptTcpClient())
            using (var reader = new StreamReader(client.GetStream()))
            {
                // The request line is kept, and the headers are read up to the empty line. The
                // number after the 15 characters of "Content-Length:" gives the body length.
                string line = reader.ReadLine(), head = line;
                int length = 0;
                while ((line = reader.ReadLine()) != "")
                    if (line.StartsWith("Content-Length:")) length = int.Parse(line.Substring(15));
                var body = new char[length];
                reader.ReadBlock(body, 0, length);
                // The reply body {"status":1} is 12 characters, matching its Content-Length, and
                // Connection: close ends the exchange.
                byte[] reply = System.Text.Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 12\r\nConnection: close\r\n\r\n{\"status\":1}");
                client.GetStream().Write(reply, 0, reply.Length);
                return head + " " + new string(body);
            }
        });
        try
        {
            Application.isEditor = true;
            // Editor mode and a ServerTest object are set up before the call.
            new GameObject("ServerTest").AddComponent<ServerTest>();
            string answer = null;
            JALDELIX.user.updateUserInfo("Neo", "555", (ok, data) => answer = ok + " " + data);

            // The body is the form the editor posts, with the nickname and phone at the end.
            Assert.Equal("POST http://api.gameserver.example/user/updateUser HTTP/1.1 channel_id=9000000&app_id=0&guid=&version=1&unlock=1&nickname=Neo&phone=555", await request);
            Assert.Equal("True {\"status\":1}", answer);
        }
        finally
        {
            // The proxy and listener are restored in finally, so later tests are not sent to a
            // stopped server.
            HttpClient.DefaultProxy = proxy;
            server.Stop();
        }
    }
}
