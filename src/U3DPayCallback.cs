/*
 * Turns payment results into events: success passes the goods id straight through, and failure
 * unpacks goods id and message from JSON.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 支付回调
/// </summary>
class U3DPayCallback : MonoBehaviour {

    public Action<string> OnSuccessEvt;
    public Action<string, string> OnFailEvt;

    void Awake() {
        DontDestroyOnLoad(gameObject);
    }

    void OnSuccess(string goodsId) {
        Debug.Log("Pay OnSuccess");
        if (OnSuccessEvt != null) OnSuccessEvt(goodsId);
    }

    void OnFail(string data) {
        Debug.Log("Pay OnFail : " + data);
        string goodsId = "";
        string msg = "";
        // If the data is not a JSON object, both fields stay empty and OnFailEvt still fires.
        var pams = __Json.Deserialize(data) as Dictionary<string, object>;
        if (pams != null) {
            goodsId = pams.ContainsKey("goodsId") ? pams["goodsId"].ToString() : "";
            msg = pams.ContainsKey("msg") ? pams["msg"].ToString() : "";
        }
        if (OnFailEvt != null) OnFailEvt(goodsId, msg);
    }
}
