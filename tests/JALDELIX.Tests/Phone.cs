using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

// The SDK keeps static state and JALDELIX.Init runs once: the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game's callback: records what the SDK hands it.
/// </summary>
class Game : SDKCallback
{
    public readonly List<string> events = new List<string>();
    public List<GRewardItem> rewards;

    public void OnMailCountChanged(int count) { events.Add("mail " + count); }
    public void UseUIMode(int modeId) { events.Add("mode " + modeId); }
    public void OnGotServerData(string data, List<GRewardItem> items) { events.Add("data " + data); rewards = items; }
    public string GetUserData() { return "user-data"; }
    public void JumpPage(string data) { events.Add("jump " + data); }
    public int GetMaxScore() { return 4200; }
    public int GetGameLevel(bool isMax) { return isMax ? 12 : 9; }
    public void ShowTips(string tip) { events.Add("tip " + tip); }
}

/// <summary>
/// A phone build: the SDK started once, with the pay config put into the scene after Init, and
/// the Java side played by reading the recorded calls and sending messages to the receivers.
/// </summary>
public abstract class PhoneTest : IDisposable
{
    internal static readonly Game game = new Game();
    static readonly CultureInfo culture = CultureInfo.CurrentCulture;
    static bool started;

    protected PhoneTest()
    {
        Application.isEditor = false;
        if (started) return;
        started = true;
        JALDELIX.Init(game);
        var shop = new GameObject("Shop");
        shop.SetActive(false);
        var config = shop.AddComponent<U3DPayConfig>();
        config.GPPayItems = new List<PayItem>
        {
            new PayItem { chargeId = 1, displayName = "Gems", gpName = "gems_small", gpPrice = 0.99f },
            new PayItem { chargeId = 2, displayName = "Chest", gpName = "gems_big", gpPrice = 4.99f },
            new PayItem { chargeId = 3, displayName = "Card", gpName = "month_card", gpPrice = 2.99f, isMonthly = true },
            new PayItem { chargeId = 4, displayName = "Card+", gpName = "month_card_plus", gpPrice = 5.99f, isMonthly = true },
        };
        shop.SetActive(true);
    }

    public void Dispose()
    {
        Application.isEditor = false;
        AndroidJavaObject.javaSide = null;
        CultureInfo.CurrentCulture = culture;
    }

    protected static int Mark()
    {
        return AndroidJavaObject.calls.Count;
    }

    // The Java calls since the mark, as "method(arg,arg) method(...)".
    protected static string Trace(int mark)
    {
        return string.Join(" ", AndroidJavaObject.calls.Skip(mark).Select(c => c.method + "(" + string.Join(",", c.args) + ")"));
    }

    protected static object[] Last(string method)
    {
        return AndroidJavaObject.calls.Last(c => c.method == method).args;
    }

    // Java answers the one-shot receiver whose name it got with the method.
    protected static void Answer(string method, string data)
    {
        Send(Last(method).OfType<string>().Last(arg => GameObject.Find(arg) != null), "OnResult", data);
    }

    protected static void Send(string receiver, string method, string data)
    {
        GameObject.Find(receiver).SendMessage(method, data);
    }
}
