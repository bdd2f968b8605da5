/*
 * Tests JALDELIX start-up, analytics, logs, server parameters, and the callbacks Java sends to the
 * JavaCallback11 and SDKLinkUI objects. Init runs once in PhoneTest, so the first test reads the
 * init calls already recorded and checks that a second Init changes nothing. Other tests call
 * JALDELIX and compare the recorded Java calls. Some instead send messages to the receivers and
 * check what the Game callback recorded, setting javaSide where the SDK queries Java while
 * handling a message.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class SdkTests : PhoneTest
{
    [Fact]
    public void Init_starts_every_service_once_and_a_missing_pay_config_only_logs()
    {
        // Init has already run in the PhoneTest constructor, so its calls are read from the shared
        // record rather than triggered here.
        var init = AndroidJavaObject.calls.Single(c => c.method == "initAPI");
        Assert.Equal("com.games.gp.sdks.account.GPSDK", init.className);
        Assert.Equal(true, init.args[1]);
        // The proxy in the third argument is the getter that Java later uses to ask the game for
        // data.
        Assert.IsAssignableFrom<AndroidJavaProxy>(init.args[2]);
        Assert.Equal("JavaCallback11", init.args[3]);
        // The pay config is added to the scene only after Init, so initPay receives an empty array
        // of names.
        Assert.Empty((string[])AndroidJavaObject.calls.Single(c => c.method == "initPay").args[1]);
        Assert.Equal("U3DAdResultCallback", AndroidJavaObject.calls.Single(c => c.method == "initPush").args[0]);
        Assert.NotNull(GameObject.Find("SDKLinkUI"));

        JALDELIX.Init(new Game());
        // A second Init sends no second initAPI and keeps the first Game as mInf.
        Assert.Single(AndroidJavaObject.calls, c => c.method == "initAPI");
        Assert.Same(game, JALDELIX.mInf);
    }

    [Fact]
    public void Analytics_events_reach_java()
    {
        int mark = Mark();
        JALDELIX.SendGPLog("ui", "click", "play");
        JALDELIX.SendStreamEvent("level_up", "{}", true);
        JALDELIX.SendStreamEvent("level_up", "{}", false);
        // The bool flag of SendStreamEvent goes to Java as 1 or 0.
        Assert.Equal("Send(ui,click,play) sendStreamEvent(level_up,{},1) sendStreamEvent(level_up,{},0)", Trace(mark));
        Assert.Equal("com.games.gp.sdks.analysis.Analystics", AndroidJavaObject.calls.Last().className);
    }

    [Fact]
    public void Charge_funnel_sends_the_items_as_json()
    {
        JALDELIX.SendViewCharges("shop", new List<int> { 1, 2 });
        // Each item is sent with its store name as id, its display name, its charge id as index
        // and its price, all as strings.
        Assert.Equal("[{\"id\":\"gems_small\",\"name\":\"Gems\",\"index\":\"1\",\"price\":\"0.99\"},{\"id\":\"gems_big\",\"name\":\"Chest\",\"index\":\"2\",\"price\":\"4.99\"}]", Last("sendViewCharges")[1]);
        JALDELIX.SendCallCharge("shop", 2);
        Assert.Equal("{\"id\":\"gems_big\",\"name\":\"Chest\",\"index\":\"2\",\"price\":\"4.99\"}", Last("sendCallCharge")[1]);
        JALDELIX.SendChargeSuccess("shop", 1);
        Assert.Equal("{\"id\":\"gems_small\",\"name\":\"Gems\",\"index\":\"1\",\"price\":\"0.99\"}", Last("sendChargeSuccess")[1]);
    }

    [Fact]
    public void Game_logs_send_the_computed_values()
    {
        int mark = Mark();
        JALDELIX.SendStartGameLog();
        // The start log sends fixed values of -1, 0 and -100. The road name 9 is the current level
        // from Game.GetGameLevel.
        Assert.Equal("initLogT(1) setDeathScore(-1) setDeathDistance(-1) setDeathRoadName(9) setDeathRevieveCount(-1) setDeathCoinCollection(0) setDeathGameTime(0) setDeathResult(-100) sendLog(1)", Trace(mark));
        mark = Mark();
        // The arguments are win, revives, distance, score, time and coins. Distance 80.9 becomes
        // 80, score 1231.5 becomes 1231, and a win gives result 1.
        JALDELIX.SendGameOverLog(true, 2, 80.9f, 1231.5f, 40, 201);
        Assert.Equal("initLogT(1) setDeathScore(1231) setDeathDistance(80) setDeathRoadName(9) setDeathRevieveCount(2) setDeathCoinCollection(201) setDeathGameTime(40) setDeathResult(1) sendLog(1)", Trace(mark));
        mark = Mark();
        JALDELIX.SendConsumeLog(false, 50, 2, 12, 3);
        // With the flag false, the hero id is 4_ followed by the item id 12. The distance slot
        // carries level 9, and the max level is 12.
        Assert.Equal("initLogT(2) setConsumeHeroId(4_12) setConsumeCardNum(2) setConsumeItemId(12) setConsumeDistance(9) setConsumeDiamondNum(50) setConsumePath(3) setConsumeMaxLevel(12) sendLog(2)", Trace(mark));
        mark = Mark();
        JALDELIX.SendPageLog(false, "menu", "shop", "tap");
        // A false first argument gives page type 2.
        Assert.Equal("initLogT(8) setPageType(2) setPageFrom(menu) setPageTo(shop) setPageRemark(tap) sendLog(8)", Trace(mark));
    }

    [Fact]
    public void Server_parameters_are_read_back_by_key()
    {
        string got = null;
        System.Action<string> handler = data => got = data;
        JALDELIX.OnGotPackageListDataEvent += handler;
        string json = "{\"param\":{\"PushOpen\":\"2\",\"count\":5,\"ratio\":\"1.5\",\"name\":\"gp\",\"empty\":\"\",\"word\":\"yes\"}}";
        // The package list data is kept raw in serverControlData and handed unchanged to
        // OnGotPackageListDataEvent subscribers.
        Send("JavaCallback11", "onGotPackListData", json);
        JALDELIX.OnGotPackageListDataEvent -= handler;

        Assert.Equal(json, got);
        Assert.Equal(json, JALDELIX.serverControlData);
        // The string "2" reads as true, the number 5 as an int, and the string "1.5" as a float.
        Assert.True(JALDELIX.GetServerParamB("PushOpen", false));
        Assert.Equal(5, JALDELIX.GetServerParamI("count", 0));
        Assert.Equal(1.5f, JALDELIX.GetServerParamF("ratio", 0));
        Assert.Equal("gp", JALDELIX.GetServerParamS("name", ""));
    }

    [Fact]
    public void Server_parameters_keep_the_default_when_missing_or_unparsable()
    {
        Send("JavaCallback11", "onGotPackListData", "{\"param\":{\"off\":\"0\",\"ratio\":\"1.5\",\"empty\":\"\",\"word\":\"yes\"}}");
        Assert.True(JALDELIX.GetServerParamB("missing", true));
        // An unparsable value such as "yes" keeps the default, while "0" reads as false.
        Assert.True(JALDELIX.GetServerParamB("word", true));
        Assert.False(JALDELIX.GetServerParamB("off", true));
        Assert.Equal(7, JALDELIX.GetServerParamI("missing", 7));
        // 1.5 is not an int, so the default 7 is returned.
        Assert.Equal(7, JALDELIX.GetServerParamI("ratio", 7));
        Assert.Equal("def", JALDELIX.GetServerParamS("missing", "def"));
        // A key that is present but empty returns the empty string, not the default.
        Assert.Equal("", JALDELIX.GetServerParamS("empty", "def"));
    }

    [Fact]
    public void A_float_parameter_reads_the_same_on_a_comma_decimal_phone()
    {
        Send("JavaCallback11", "onGotPackListData", "{\"param\":{\"ratio\":\"1.5\"}}");
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        // The culture is switched after the data arrives, and 1.5 is still read with a dot as the
        // decimal mark.
        Assert.Equal(1.5f, JALDELIX.GetServerParamF("ratio", 0));
    }

    [Fact]
    public void Missed_orders_wait_for_the_first_subscriber_only()
    {
        var first = new List<string>();
        var second = new List<string>();
        System.Action<string> one = first.Add;
        System.Action<string> two = second.Add;
        // An order that arrives with no subscriber is held, while the empty order is not
        // delivered.
        Send("SDKLinkUI", "QUARORIOMissionOrders", "order-1");
        Send("SDKLinkUI", "QUARORIOMissionOrders", "");
        JALDELIX.OnQUARORIOMissOrderEvent += one;
        JALDELIX.OnQUARORIOMissOrderEvent += two;
        Send("SDKLinkUI", "QUARORIOMissionOrders", "order-2");
        JALDELIX.OnQUARORIOMissOrderEvent -= one;
        JALDELIX.OnQUARORIOMissOrderEvent -= two;

        // The held order goes only to the first subscriber, and later orders reach both.
        Assert.Equal(new[] { "order-1", "order-2" }, first);
        Assert.Equal(new[] { "order-2" }, second);
    }

    [Fact]
    public void Java_callbacks_reach_the_game()
    {
        game.events.Clear();
        // Every Java query now answers 3, which the getNeverReadMailNum message turns into the
        // mail count 3.
        AndroidJavaObject.javaSide = (cls, method, args) => 3;
        Send("JavaCallback11", "onMailCountChanged", "4");
        Send("JavaCallback11", "jumpPage", "shop");
        Send("JavaCallback11", "UseUIMode", "1");
        // commonMethod leaves no entry in the game's events.
        Send("JavaCallback11", "commonMethod", "{\"method\":\"m\",\"param\":\"p\"}");
        Send("SDKLinkUI", "getNeverReadMailNum", null);
        Send("SDKLinkUI", "AddItem", "{\"status\":1,\"data\":[\"1_1005_3\"]}");
        Assert.Equal(new[] { "mail 4", "jump shop", "mode 1", "mail 3", "data {\"status\":1,\"data\":[\"1_1005_3\"]}" }, game.events);
        // A reward string is type, item id and count joined by underscores, so 1_1005_3 gives item
        // 1005 with count 3.
        Assert.Equal(1005, game.rewards.Single().itemId);
        Assert.Equal(3, game.rewards.Single().count);
    }

    [Fact]
    public void Rewards_are_parsed_by_type_and_a_status_0_gives_nothing()
    {
        game.events.Clear();
        Send("JavaCallback11", "giveUserReward", "{\"status\":1,\"data\":[\"1_5_2\",\"2_6_1\",\"3_1_0\",\"3_0_0\",\"3_-1_0\",\"9_7_1\"]}");
        // The type is the first field. For type 3, the item values 1, 0 and -1 select three
        // different unlock types, and the unknown type 9 maps to the unknown type.
        Assert.Equal(new[] { GRewardType.添加物品, GRewardType.升级物品, GRewardType.解锁到指定关卡, GRewardType.解锁后面关卡, GRewardType.开启全关卡, GRewardType.类型未知 },
            game.rewards.Select(r => r.type));
        // With status "0" nothing reaches the game, so events still holds only the first reward.
        Send("JavaCallback11", "giveUserReward", "{\"status\":\"0\",\"data\":[\"1_5_2\"]}");
        Assert.Single(game.events);

        // reduceUserItems sends an item id and a count without a type, and the result is read as a
        // consume.
        Send("JavaCallback11", "reduceUserItems", "12_3");
        Assert.Equal(GRewardType.消耗物品, game.rewards.Single().type);
        Assert.Equal(12, game.rewards.Single().itemId);
        Assert.Equal(3, game.rewards.Single().count);

        Send("JavaCallback11", "onGotCDKey", "");
        // An empty CD key makes the game show a tip.
        Assert.Equal("tip 无效的操作", game.events.Last());
    }

    [Fact]
    public void Java_asks_the_game_through_the_getter()
    {
        var getter = (AndroidJavaProxy)AndroidJavaObject.calls.Single(c => c.method == "initAPI").args[2];
        Assert.Equal("user-data", getter.Invoke("getUserData", new object[0]));
        // Numbers come back from __Json as long, so the score and level are compared as long.
        var json = (Dictionary<string, object>)__Json.Deserialize((string)getter.Invoke("GetActivityNeedDataJson", new object[0]));
        Assert.Equal(4200L, json["score"]);
        Assert.Equal("user-data", json["dropCount"]);
        Assert.Equal(12L, json["level"]);
        // The pay totals are read back from the JSON and converted before being compared with the
        // float properties.
        Assert.Equal(JALDELIX.TotalPay, (float)System.Convert.ToDouble(json["totalPrice"]));
        Assert.Equal(JALDELIX.TodayPay, (float)System.Convert.ToDouble(json["dayCharge"]));
    }

    [Fact]
    public void Tools_reach_java()
    {
        int mark = Mark();
        JALDELIX.showComplaintDialog();
        JALDELIX.jumpToGP();
        JALDELIX.ExitGame();
        JALDELIX.addMemWatcher();
        // Some method names differ on the Java side: showComplaintDialog calls showActivityDialog,
        // and addMemWatcher calls addMemListener.
        Assert.Equal("showActivityDialog() jumpToGP() exitGame() addMemListener()", Trace(mark));
    }
}
