/*
 * Init makes the receiver object and, off the editor, the Java class that every other method
 * forwards to. Until Init has run, or in the editor, each method does nothing or returns
 * default(T). Calls that need no answer go through Call, and direct questions go through Ask<T>.
 * Requests answered later pass Java the name of a receiver object. ShowAdAndVideo keeps one
 * pending callback, which OnAdResult takes and clears.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Forwards ads, banners, native ads, the offer wall and cross-promotion to the native Android
/// class; ad results come back through the U3DAdResultCallback receiver.
/// </summary>
class Push
{
    AndroidJavaClass mJava;
    /// <summary>
    /// There is one slot for the ad callback, so a second ShowAdAndVideo made before a result
    /// arrives replaces the first callback, and the first is never called.
    /// </summary>
    Action<bool, PushType, AdPlayResultCode, int> mAdCallback;

    internal void Init()
    {
        // The receiver is made even in the editor, and its name is what Java later sends results
        // to.
        var go = new GameObject("U3DAdResultCallback");
        go.AddComponent<U3DAdResultCallback>().OnResultEvt = OnAdResult;
        // In the editor mJava stays null, which makes every guard below return early.
        if (Application.isEditor) return;
        mJava = new AndroidJavaClass("com.games.gp.sdks.push.Push");
        mJava.CallStatic("initPush", go.name);
    }

    /// <summary>
    /// The next ad result answers the last ShowAdAndVideo call, once.
    /// </summary>
    void OnAdResult(bool success, PushType type, AdPlayResultCode code, float seconds)
    {
        // The slot is cleared before the call, so a callback that starts another ad keeps its new
        // callback and a repeated result finds nothing; seconds is cut toward zero, so 29.9
        // becomes 29.
        var callback = mAdCallback;
        mAdCallback = null;
        if (callback != null) callback(success, type, code, (int)seconds);
    }

    public void ShowAdAndVideo(int position, Action<bool, PushType, AdPlayResultCode, int> resultCB)
    {
        // In the editor resultCB is never called.
        if (Application.isEditor) return;
        if (mJava == null) return;
        // The callback is stored before the Java call, so a result that comes back during that
        // call still finds it.
        mAdCallback = resultCB;
        mJava.CallStatic("showAdAndVideo", position);
    }

    public void ShowBanner(int position, bool bottom, Action<bool> resultCB)
    {
        if (Application.isEditor) return;
        if (mJava == null) return;
        mJava.CallStatic("showBanner", position, bottom, OnShareResult.Create("ShowBanner_Result_", resultCB));
    }

    public void ShowNative(int position, int xOfLeft, int yOfBottom, int sizeOfHeight, Action<bool> _callback, int bgColor)
    {
        if (Application.isEditor) return;
        if (mJava == null) return;
        // Java gets bgColor before the result receiver, which is not the order of this method's
        // parameters.
        mJava.CallStatic("showNative", position, xOfLeft, yOfBottom, sizeOfHeight, bgColor, OnShareResult.Create("ShowNative_Result_", _callback));
    }

    public void HideNative()
    {
        Call("hideNative");
    }

    public void HideBanner()
    {
        Call("hideBanner");
    }

    public void ResumeBanner()
    {
        Call("resumeBanner");
    }

    public void SetIsVIP(bool isVIP)
    {
        Call("setIsVIP", isVIP);
    }

    public void SetQUARORIOWallTipsFormatAndBaisicMoneyNum(string tipsFormat, int basicMoney)
    {
        Call("setQUARORIOWallTipsFormatAndBaisicMoneyNum", tipsFormat, basicMoney);
    }

    public void SendGamePromotionLog(int position, int adId)
    {
        Call("sendGamePromotionLog", position, adId);
    }

    public void CallPushEvent(GameShowData item, int position)
    {
        // Only the entry's id, package name and download URL cross to Java, not the object itself.
        Call("callPushEvent", item.id, item.packageName, item.downloadUrl, position);
    }

    public void startMoreGame()
    {
        Call("startMoreGame");
    }

    void Call(string method, params object[] args)
    {
        if (Application.isEditor) return;
        if (mJava == null) return;
        mJava.CallStatic(method, args);
    }

    public bool hasAdType(PushType type)
    {
        // The enum crosses to Java as its number.
        return Ask<bool>("hasAdType", (int)type);
    }

    public bool canPlayToday(int pos, PushType type)
    {
        return Ask<bool>("canPlayToday", pos, (int)type);
    }

    public bool HasBannerShow()
    {
        return Ask<bool>("hasBannerShow");
    }

    public bool canShowMoreGame()
    {
        return Ask<bool>("canShowMoreGame");
    }

    /// <summary>
    /// A JSON array of the positions whose videos were played; "" off Java.
    /// </summary>
    public string getVideoPosInfo()
    {
        // A null answer, which is what the editor or a missing Java class gives, becomes "".
        return Ask<string>("getVideoPosInfo") ?? "";
    }

    /// <summary>
    /// The default is false for bool and null for string.
    /// </summary>
    T Ask<T>(string method, params object[] args)
    {
        if (Application.isEditor) return default(T);
        if (mJava == null) return default(T);
        return mJava.CallStatic<T>(method, args);
    }

    /// <summary>
    /// Java answers with a JSON array of entries, or one entry; entries that cannot be read are
    /// left out.
    /// </summary>
    public void GetGamePromotionData(bool isOnlyForOne, int position, Action<List<GameShowData>> _onGotDatas)
    {
        if (Application.isEditor) return;
        if (mJava == null) return;
        // The tick count in the name keeps the receivers of separate requests apart.
        var goPlatform = new GameObject("GetGamePromotionData_Result_" + System.DateTime.Now.Ticks);
        var callCB = goPlatform.AddComponent<OnStringResult>();
        callCB.callback = delegate (string data)
        {
            var json = __Json.Deserialize(data);
            // Any value that is not an array is wrapped as one entry, so a single object becomes a
            // list of one, and an entry that is not an object reaches Parse as null.
            var entries = json as List<object> ?? new List<object> { json };
            var items = new List<GameShowData>();
            for (int i = 0; i < entries.Count; i++)
            {
                var item = GameShowData.Parse(entries[i] as Dictionary<string, object>);
                if (item != null) items.Add(item);
            }
            if (_onGotDatas != null) _onGotDatas(items);
        };
        // Java answers through the receiver's name, which calls the delegate above.
        mJava.CallStatic("getGamePromotionData", isOnlyForOne, position, goPlatform.name);
    }
}
