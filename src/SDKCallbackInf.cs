/*
 * Receives the Java side's string messages by method name and parses them. A message arrives as
 * plain integer text, a JSON object or an underscore-separated list. The parsed result is
 * forwarded to the SDKCallback held in callback. Rewards, CD keys and item consumptions all reach
 * the game through OnGotServerData as GRewardItem lists. Pack-list data is instead stored on
 * JALDELIX and then announced through its event.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

class SDKCallbackInf : MonoBehaviour {
    /// <summary>
    /// While this is null, messages are still parsed and logged, but nothing reaches the game.
    /// </summary>
    internal SDKCallback callback;
    void Awake() {
        // The receiver outlives scene loads, so Java's messages keep finding it by name.
        DontDestroyOnLoad(gameObject);
    }

    void PrintLog(string message) {
        Debug.LogError("SDKCallbackInf " + message);
    }

    //---------邮箱提示------------
    internal void onMailCountChanged(string data) {
        PrintLog("onMailCountChanged:" + data);
        // int.Parse throws on text that is not a whole number.
        int count = int.Parse(data);
        if (callback != null) callback.OnMailCountChanged(count);
    }

    //---------获赠物品------------
    internal void giveUserReward(string data) {
        PrintLog("giveUserReward:" + data);
        if (string.IsNullOrEmpty(data)) return;

        var json = __Json.Deserialize(data) as Dictionary<string, object>;
        if (json == null) {
            Debug.LogError("解析出来的数据 = " + json);
            return;
        }

        // Concat turns the value into text, so both the number 0 (which __Json reads as a long)
        // and the string "0" stop here; the status key must be present.
        if (string.Concat(json["status"]) == "0") return;

        List<object> liDatas = null;
        if (json.ContainsKey("data")) {
            liDatas = json["data"] as List<object>;
        }
        // A missing data key, or a value that is not an array, passes null, and OnGotServerData
        // then gets a null list.
        ParseReward(data, liDatas != null ? liDatas.ToArray() : null);
    }

    void ParseReward(string serverData, object[] datas) {
        if (datas == null) {
            if (callback != null) callback.OnGotServerData(serverData, null);
            return;
        }

        var liRewards = new List<GRewardItem>();

        for (int i = 0; i < datas.Length; i++) {
            var sData = datas[i].ToString();
            // Each entry reads type_item_count, so "1_1005_3" gives type 1, item 1005 and count 3;
            // an entry with fewer than three parts throws.
            var ss = sData.Split('_');
            int type = -1;
            int itemId = -1;
            int count = -1;
            // TryParse writes 0 when it fails, so the -1 starting values never survive: "x_5_2"
            // gives type 0.
            int.TryParse(ss[0], out type);
            int.TryParse(ss[1], out itemId);
            int.TryParse(ss[2], out count);

            var gReward = new GRewardItem();
            gReward.itemId = itemId;
            gReward.count = count;
            gReward.typeId = type;
            // The item is added before its type is set, and the switch still sets it because the
            // list holds the same object.
            liRewards.Add(gReward);

            switch (type) {
                case 1:
                    gReward.type = GRewardType.添加物品;
                    break;

                case 2:
                    gReward.type = GRewardType.升级物品;
                    break;

                // For type 3 the item id picks the kind (1, 0 or -1), and any other id leaves type
                // at the enum's default.
                case 3: {
                        if (itemId == 1)
                            gReward.type = GRewardType.解锁到指定关卡;
                        else if (itemId == 0)
                            gReward.type = GRewardType.解锁后面关卡;
                        else if (itemId == -1)
                            gReward.type = GRewardType.开启全关卡;
                    }
                    break;

                default:
                    gReward.type = GRewardType.类型未知;
                    break;
            }
        }
        if (callback != null) callback.OnGotServerData(serverData, liRewards);
    }


    //---------消耗物品------------
    internal void reduceUserItems(string items) {
        PrintLog("reduceUserItems:" + items);
        if (string.IsNullOrEmpty(items)) {
            return;
        }
        try {
            var liConsumes = new List<GRewardItem>();
            // The text reads id_count, so "7_2" gives item 7 and count 2; malformed text is
            // swallowed by the catch, and the game gets nothing.
            string[] info = items.Split('_');
            int self_item_id = 0;
            int need_count = 0;
            self_item_id = int.Parse(info[0]);
            need_count = int.Parse(info[1]);
            var gReward = new GRewardItem();
            gReward.itemId = self_item_id;
            gReward.count = need_count;
            gReward.type = GRewardType.消耗物品;
            liConsumes.Add(gReward);
            if (callback != null) callback.OnGotServerData(items, liConsumes);
        }
        catch {
        }
    }

    //---------通用callback------------
    internal void commonMethod(string data) {
        // The method only logs its call; the text must be an object with both the method and param
        // keys.
        Dictionary<string, object> json = __Json.Deserialize(data) as Dictionary<string, object>;
        string method = json["method"].ToString();
        string param = json["param"].ToString();
        PrintLog("commonMethod:" + method + "," + param);
    }


    //---------游戏配置信息------------
    internal void onGotPackListData(string data) {
        PrintLog("onGotPackListData:" + data);
        // Empty text is neither stored nor parsed, but the event below still fires with it.
        if ("" != data) {
            // The raw text is kept even when it has no param object.
            JALDELIX.serverControlData = data;
            Dictionary<string, object> json = __Json.Deserialize(data) as Dictionary<string, object>;
            if (json != null && json.ContainsKey("param")) {
                Dictionary<string, object> param = json["param"] as Dictionary<string, object>;
                ParseParam(param);
            }
        }
        if (JALDELIX._onGotPackageListDataEvent != null) {
            JALDELIX._onGotPackageListDataEvent(data);
        }
    }

    private void ParseParam(Dictionary<string, object> json) {
        var sIndex = json.Keys.GetEnumerator();
        while (sIndex.MoveNext()) {
            string skey = sIndex.Current.ToString();
            if (!string.IsNullOrEmpty(skey)) {
                string sValue = json[skey].ToString();
                // Each value is stored as its text, and keys that are not in this message keep
                // their earlier values.
                JALDELIX.serverDynamicData[skey] = sValue;
            }
        }
    }


    //---------cd key------------
    internal void onGotCDKey(string data) {
        PrintLog("onGotCDKey:" + data);
        // An empty code only shows a tip, while any other text is handled as a reward message.
        if (string.IsNullOrEmpty(data)) {
            if (JALDELIX.mInf != null) {
                JALDELIX.mInf.ShowTips("无效的操作");
            }
        }
        else giveUserReward(data);
    }

    //---游戏内跳转-----
    internal void jumpPage(string data) {
        PrintLog("jumpPage : " + data);
        if (callback != null) callback.JumpPage(data);
    }
    //---切换横竖屏-----
    internal void UseUIMode(string data) {
        PrintLog("UseUIMode:" + data);
        int modeId = int.Parse(data);
        if (callback != null) callback.UseUIMode(modeId);
    }
}

public class GRewardItem {
    public int itemId;
    public int count;
    /// <summary>
    /// typeId keeps the raw number even where type ends up unknown.
    /// </summary>
    public int typeId;
    public GRewardType type;
}
