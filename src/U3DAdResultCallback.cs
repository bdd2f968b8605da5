/*
 * Receives ad playback results as string messages and forwards them through one event. Each
 * handler parses an ad placement type from its data and raises OnResultEvt with success,
 * placement, result code and a seconds value. That value is zero in most cases, the cooldown for
 * OnCD and a reward amount for OnQUARORIOWallReward.
 */
using System;
using UnityEngine;

class U3DAdResultCallback : MonoBehaviour {
    //成功/失败，位置类别，失败类型，CD秒数
    public Action<bool, PushType, AdPlayResultCode, float> OnResultEvt;

    /// <summary>
    /// Keeps this receiver alive across scene loads so late results still find it.
    /// </summary>
    void Awake() {
        DontDestroyOnLoad(gameObject);
    }

    public void OnSuccess(string data) {
        Debug.LogError("OnSuccess");
        // int.Parse throws on empty or non-numeric data, so the event is not raised.
        int type = int.Parse(data);
        if (OnResultEvt != null) OnResultEvt(true, (PushType)type, AdPlayResultCode.成功, 0);
    }
    public void OnVIPSkip(string data) {
        Debug.LogError("OnSuccess");
        int type = int.Parse(data);
        if (OnResultEvt != null) OnResultEvt(true, (PushType)type, AdPlayResultCode.VIP跳过, 0);
    }
    public void OnFail(string data) {
        Debug.LogError("OnFail ,data = " + data);
        int type = int.Parse(data);
        if (OnResultEvt != null) OnResultEvt(false, (PushType)type, AdPlayResultCode.未知, 0);
    }
    public void OnNoData(string data) {
        Debug.LogError("OnNoData");
        int type = int.Parse(data);
        if (OnResultEvt != null) OnResultEvt(false, (PushType)type, AdPlayResultCode.无数据, 0);
    }
    public void OnPlaying(string data) {
        Debug.LogError("OnPlaying");
        int type = int.Parse(data);
        if (OnResultEvt != null) OnResultEvt(false, (PushType)type, AdPlayResultCode.其他广告播放中, 0);
    }
    public void OnLimit(string data) {
        Debug.LogError("OnLimit");
        int type = int.Parse(data);
        if (OnResultEvt != null) OnResultEvt(false, (PushType)type, AdPlayResultCode.上限, 0);
    }

    /// <summary>
    /// Data is "type_seconds", e.g. "3_12.5" gives placement 3 and a 12.5-second cooldown; the
    /// invariant culture keeps the dot as decimal separator.
    /// </summary>
    public void OnCD(string data) {
        Debug.LogError("OnCD:" + data);
        string[] info = data.Split('_');
        int type = int.Parse(info[0]);
        float sCDTime = float.Parse(info[1], System.Globalization.CultureInfo.InvariantCulture);
        if (OnResultEvt != null) OnResultEvt(false, (PushType)type, AdPlayResultCode.CD, sCDTime);
    }

    /// <summary>
    /// Same "type_value" format as OnCD, but reported as a success and the value carries the reward
    /// amount.
    /// </summary>
    public void OnQUARORIOWallReward(string data) {
        Debug.LogError("OnQUARORIOWallReward:" + data);
        string[] info = data.Split('_');
        int type = int.Parse(info[0]);
        float value = float.Parse(info[1], System.Globalization.CultureInfo.InvariantCulture);
        if (OnResultEvt != null) OnResultEvt(true, (PushType)type, AdPlayResultCode.成功, value);
    }

    /// <summary>
    /// Lower-case name, so this is a separate method, not an override of object.ToString.
    /// </summary>
    public string toString() {
        Debug.LogError("toString");
        return "[U3DAdResultCallback]";
    }
}
