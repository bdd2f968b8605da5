// A game's part, played on the console: the SDK in a phone build, with the stand-in in stubs/
// printing each call to Java and the phone's answers sent to the SDK's receivers.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the game side of the SDK: each method either prints what reached it or returns a fixed
/// value.
/// </summary>
class Game : SDKCallback
{
    public void OnMailCountChanged(int count) { Console.WriteLine("game: mail count " + count); }
    public void UseUIMode(int modeId) { Console.WriteLine("game: UI mode " + modeId); }
    public void OnGotServerData(string data, List<GRewardItem> items)
    {
        foreach (GRewardItem item in items) Console.WriteLine("game: reward " + item.type + " item " + item.itemId + " x" + item.count);
    }
    public string GetUserData() { return "{\"coins\":120}"; }
    public void JumpPage(string data) { Console.WriteLine("game: jump to " + data); }
    public int GetMaxScore() { return 4200; }
    public int GetGameLevel(bool isMax) { return isMax ? 12 : 9; }
    public void ShowTips(string tip) { Console.WriteLine("game: tip " + tip); }
}

static class Program
{
    static void Main()
    {
        // Off the editor, Payment.Init and Push.Init create their Java classes; in the editor,
        // store and ad calls would return early or answer false.
        Application.isEditor = false;

        GameObject shop = new GameObject("Shop");
        // While the object is inactive, AddComponent does not call Awake; SetActive(true) wakes
        // the config only after its item list is filled.
        shop.SetActive(false);
        U3DPayConfig config = shop.AddComponent<U3DPayConfig>();
        config.GPPayItems = new List<PayItem>
        {
            new PayItem { chargeId = 1, displayName = "Pile of gems", gpName = "gems_small", gpPrice = 0.99f },
            new PayItem { chargeId = 2, displayName = "Chest of gems", gpName = "gems_big", gpPrice = 4.99f },
            new PayItem { chargeId = 3, displayName = "Monthly card", gpName = "month_card", gpPrice = 2.99f, isMonthly = true },
        };
        shop.SetActive(true);

        JALDELIX.Init(new Game());

        JALDELIX.SendViewCharges("shop", new List<int> { 1, 2 });

        JALDELIX.DoCharge(2, true, 7, 1, ok => Console.WriteLine("game: charge 2 paid: " + ok));
        // Plays the store's failure: Payment.OnPayFail answers the waiting charge false, whatever
        // the goodsId.
        GameObject.Find("U3DPayCallback").SendMessage("OnFail", "{\"goodsId\":\"gems_big\",\"msg\":\"user cancelled\"}");

        // SendMessage reaches internal methods too; here the rewards are type 1, item 1005, count
        // 3 and type 3, item 1, count 0.
        GameObject.Find("JavaCallback11").SendMessage("giveUserReward", "{\"status\":1,\"data\":[\"1_1005_3\",\"3_1_0\"]}");

        JALDELIX.ShowAdAndVideo(4, (ok, type, code, seconds) =>
            Console.WriteLine("game: ad shown " + ok + ", " + type + ", " + code + ", " + seconds + " s"));
        // Push hands the result to the callback kept by ShowAdAndVideo, only once.
        GameObject.Find("U3DAdResultCallback").SendMessage("OnCD", "1_30");

        Console.WriteLine("game: total pay " + JALDELIX.TotalPay);
    }
}
