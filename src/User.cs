/*
 * Wraps a static Android Java SDK class in C# calls for the account, redeem codes, Facebook and
 * Twitter, mail, ranking, local push and remote parameters. Init must run first: it creates the
 * receiver GameObject and, on a device, the Java class handle, and each method that calls Java
 * returns a default while that handle is null. In the editor, each method returns before it
 * touches Java and gives fixed values or nothing. Asynchronous calls pass Java the name of a
 * GameObject that carries an OnStringResult or OnShareResult component, whose callback turns the
 * returned string into C# results.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class User
{
    /// <summary>
    /// Handle to the Java SDK class; it stays null in the editor and until Init runs on a device.
    /// </summary>
    private AndroidJavaClass mJava = null;
    /// <summary>
    /// Holds only the latest caller's callback, so if updateUserInfo is called twice before a reply
    /// arrives, both replies go to the newer callback.
    /// </summary>
    private Action<bool, string> mUpdateNicknameCallback;
    /// <summary>
    /// Creates the receiver GameObject and its component even in the editor, so callback is set
    /// there too; on a device it then loads the Java class and passes initAPI the current activity,
    /// the orientation, a getter and the receiver's name.
    /// </summary>
    internal void Init()
    {
        var receiver = new GameObject("JavaCallback11");

        callback = receiver.AddComponent<SDKCallbackInf>();


        if (Application.isEditor)
            return;
        mJava = new AndroidJavaClass("com.games.gp.sdks.account.GPSDK");
        using (var activityJava = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (var activity = activityJava.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                callback.callback = JALDELIX.mInf;
                // Orientation comes from the current screen size: 1920 by 1080 gives true, and a
                // square screen counts as not horizontal.
                bool isHorizontal = Screen.width > Screen.height;

                Debug.LogError("width=" + Screen.width);
                Debug.LogError("height=" + Screen.height);
                Debug.LogError("isHorizontal=" + isHorizontal);
                mJava.CallStatic("initAPI", activity, isHorizontal, new SDKGetterInf { callback = JALDELIX.mInf }, receiver.name);
            }
        }
    }
	
    /// <summary>
    /// The receiver component created in Init; it is null before Init runs.
    /// </summary>
    internal SDKCallbackInf callback;
    public string getNickName()
    {
        // The editor uses the OS account name, the same value getUid returns there.
        if (Application.isEditor)
			return Environment.UserName;
		if(mJava == null)
    		return "";
		return mJava.CallStatic<string>("getNickName");
    }

    /// <summary>
    /// The editor and an uninitialised device both return the same fixed channel id, so the value
    /// alone does not tell those cases from a real channel.
    /// </summary>
    public string getChannelId()
    {
        if (Application.isEditor)
            return "9999999";
        if (mJava == null)
            return "9999999";
        return mJava.CallStatic<string>("getChannelId");
    }

    /// <summary>
    /// In the editor the update goes through ServerTest when it exists and otherwise succeeds at
    /// once with an empty reply; on a device the reply arrives through an OnStringResult added to
    /// the SDKLinkUI object.
    /// </summary>
    public void updateUserInfo(string nickname, string phone, Action<bool, string> callback)
    {
        mUpdateNicknameCallback = callback;
        if (Application.isEditor)
        {
            if (ServerTest.Instance != null)
            {
                var param = new Dictionary<string, string>();
                param["nickname"] = nickname;
                param["phone"] = phone;
                ServerTest.Instance.getFromServer_("user/updateUser", param, updateUserInfoResultCallback);
            }
            else
            {
                updateUserInfoResultCallback("");
            }
            return;
        }
        if (mJava == null)
            return;
        // Each call adds one more OnStringResult to this shared object instead of creating a new
        // receiver.
        var goPlatform = GameObject.Find("SDKLinkUI");

        var callCB = goPlatform.AddComponent<OnStringResult>();
        callCB.callback = delegate (string data)
        {
            updateUserInfoResultCallback(data);
        };
        // Java takes phone before nickname, the reverse of this method's parameter order.
        mJava.CallStatic("updateUserInfo", phone, nickname, "OnResult");
    }

    /// <summary>
    /// Maps a reply to success or failure: an empty reply counts as success, as the editor path
    /// sends "", and a JSON object succeeds only when its status parses to 1, so {"status":"1"}
    /// gives true while {"status":2} gives false.
    /// </summary>
    void updateUserInfoResultCallback(string data)
    {
        // With no stored callback, the reply is dropped.
        if (mUpdateNicknameCallback == null) return;

        if (string.IsNullOrEmpty(data))
        {
            mUpdateNicknameCallback(true, data);
            return;
        }

        try
        {
            // A parse exception or a reply that is not a JSON object reports failure.
            var jo = __Json.Deserialize(data) as Dictionary<string, object>;
            if (jo != null)
            {
                // A missing status becomes -1 and fails; an unparsable value leaves st at 0, which
                // fails too.
                string status = jo.ContainsKey("status") ? jo["status"].ToString() : "-1";
                int st = -1;
                int.TryParse(status, out st);
                if (st == 1)
                {
                    mUpdateNicknameCallback(true, data);
                }
                else
                {
                    mUpdateNicknameCallback(false, data);
                }
            }
            else
            {
                mUpdateNicknameCallback(false, data);
            }
        }
        catch
        {
            mUpdateNicknameCallback(false, data);
        }


    }

    public string getUid()
    {
        // The editor returns the OS user name, the same value getNickName gives there.
        if (Application.isEditor)
			return Environment.UserName;
		if(mJava == null)
			return "";
		return mJava.CallStatic<string>("getUid");
    }
    
    /// <summary>
    /// Fire-and-forget: no receiver is created, so no result from Java reaches C# through this
    /// overload.
    /// </summary>
    public void getCDKey(string cdkey)
    {
        if(Application.isEditor)
            return;
        if (mJava == null)
            return;
        mJava.CallStatic("getCDKey",cdkey);
    }

    /// <summary>
    /// Each call makes a receiver named with the current tick count, so overlapping redemptions
    /// reach their own callbacks; in the editor or before Init, the callback is never invoked.
    /// </summary>
    public void getCDKey(string cdkey,Action<string,List<GRewardItem>> callback)
    {
        if (Application.isEditor)
            return;
        if (mJava == null)
            return;
        var callId = System.DateTime.Now.Ticks + "";
        var goPlatform = new GameObject("SDK_CDKEY_RESULT__" + callId);
        var callCB = goPlatform.AddComponent<OnStringResult>();
        callCB.callback = delegate (string result)
        {
            callCDKeyCallback(result, callback);
        };
        mJava.CallStatic("getCDKeyWithCallback",cdkey,goPlatform.name);
    }

    /// <summary>
    /// Turns a reply such as {"status":1,"data":["1_1001_5","3_1_12"]} into reward items; each
    /// failure path calls back with (null, null), and success passes the raw reply together with
    /// the list.
    /// </summary>
    void callCDKeyCallback(string data, Action<string, List<GRewardItem>> callback)
    {
        if (callback == null) return;
        if (string.IsNullOrEmpty(data))
        {
            callback(null, null);
            return;
        }
        var jo = __Json.Deserialize(data) as Dictionary<string, object>;
        if (jo == null)
        {
            callback(null, null);
            Debug.LogError("解析出来的数据 = " + jo);
            return;
        }
        // A missing "status" key fails like status 0.
        if (!jo.ContainsKey("status") || jo["status"]+""== "0")
        {
            callback(null, null);
            return;
        }
        // Any status whose text is not "0", such as 1, 2 or "ok", reaches this point, and data
        // must then be a JSON array.
        List<object> ja = null;
        if (jo.ContainsKey("data"))
        {
            ja = jo["data"] as List<object>;
        }
        if (ja == null)
        {
            callback(null, null);
            return;
        }
        // One reward item is built from each entry string of the form type_itemId_count.
        var items = new List<GRewardItem>();
        int type = -1;
        int itemId = -1;
        int count = -1;
        for (var i = 0; i < ja.Count; i++)
        {
            var entry = ja[i].ToString();
            // An entry with fewer than three parts is left out; an unparsable part stays 0
            // because TryParse writes 0 on failure.
            var datas = entry.Split('_');
            if (datas.Length < 3)
                continue;
            type = -1;
            itemId = -1;
            count = -1;
            int.TryParse(datas[0],out type);
            int.TryParse(datas[1], out itemId);
            int.TryParse(datas[2], out count);
            var gReward = new GRewardItem();
            gReward.itemId = itemId;
            gReward.count = count;
            gReward.typeId = type;
            items.Add(gReward);
            // For type 3, itemId selects the unlock kind: "3_1_12" gives 解锁到指定关卡 and "3_-1_0"
            // gives 开启全关卡, while "3_7_1" gets no type set here; any type other than 1, 2 or 3,
            // including 0 from an unparsable part, becomes 类型未知.
            switch (type)
            {
                case 1:
                    gReward.type = GRewardType.添加物品;
                    break;
                case 2:
                    gReward.type = GRewardType.升级物品;
                    break;
                case 3:
                    if(itemId==1)
                    {
                        gReward.type = GRewardType.解锁到指定关卡;
                    }
                    else if (itemId == 0)
                    {
                        gReward.type = GRewardType.解锁后面关卡;
                    }
                    else if(itemId==-1)
                    {
                        gReward.type = GRewardType.开启全关卡;
                    }
                    break;
                default:
                    gReward.type = GRewardType.类型未知;
                    break;
            }
        }
        // The list can be empty when every entry had fewer than three parts.
        callback(data, items);
    }

    public void getAdPage()
    {
        if (Application.isEditor)
            return;
        if (mJava == null)
            return;
        mJava.CallStatic("getAdPage");
    }

    public void showMailDialog()
    {
        if (Application.isEditor)
            return;
        if (mJava == null)
            return;
        mJava.CallStatic("showMailDialog", null);
    }

    public int getNeverReadMailNum()
    {
        // The editor reports one unread mail, while an uninitialised device reports zero.
        if (Application.isEditor)
            return 1;
        if (mJava == null)
            return 0;
        return mJava.CallStatic<int>("getNeverReadMailNum");
    }

    void SynaData()
    {
    }

    public string getHelp()
    {
        // Returns fixed text in the editor, an empty string before Init, and otherwise the Java
        // string; getAbout below works the same way.
        if(Application.isEditor)
            return "PC Help";
        if(mJava == null)
            return "";
        return mJava.CallStatic<string>("gethelpstr");
    }
    public string getAbout()
    {
        if(Application.isEditor)
            return "PC About";
        if(mJava == null)
            return "";
        return mJava.CallStatic<string>("getaboutstr");
    }

    internal void getFBFriends(Action<List<ThirdUser>> result){
        if(Application.isEditor)
            return;
        if(mJava == null)
            return;
        // The tick suffix gives each request its own receiver name, so overlapping friend requests
        // do not collide.
        var goPlatform = new GameObject("Get_Facebook_Friends_Callback_" + System.DateTime.Now.Ticks);
        var callCB = goPlatform.AddComponent<OnStringResult>();
        // The callback receives parseUser's result, which is null for an empty reply or one that
        // is not a JSON array.
        callCB.callback = delegate(string ret)
        {
            if(result != null)
                result(parseUser(ret));
        };
        mJava.CallStatic("getFBFriends",goPlatform.name);
    }
	
    internal void sendMessageToFB(string imagePath){
        if(Application.isEditor)
            return;
        if(mJava == null)
            return;
        mJava.CallStatic("sendImageMessageToFB", imagePath);
    }
	
    internal void login(Action<ThirdUser> callback){
        if(Application.isEditor)
            return;
        if(mJava == null)
            return;
        // The receiver name has no tick suffix, so every login uses the same name.
        var goPlatform = new GameObject("Facebook_Login_Callback_");
        var callCB = goPlatform.AddComponent<OnStringResult>();
        // An empty reply gives null; a reply that is not a JSON object reaches ThirdUser.Parse as
        // null.
        callCB.callback = delegate(string ret)
        {
            if (callback == null) return;
            if (string.IsNullOrEmpty(ret))
            {
                callback(null);
                return;
            }
            var jo = __Json.Deserialize(ret) as Dictionary<string, object>;
            var user = ThirdUser.Parse(jo);
            callback(user);
        };
        mJava.CallStatic("loginFBWithCallback", goPlatform.name);
    }
	
    /// <summary>
    /// The score is logged before the handle check, and the bool result arrives through
    /// OnShareResult, which Java reaches through the receiver name.
    /// </summary>
    internal void uploadScoreToFackbook(Action<bool> result,int score){
        if(Application.isEditor)
            return;
        Debug.LogError("->" + score);
        if(mJava == null)
            return;
        var goPlatform = new GameObject("Upload_Facebook_Callback_");
        var callCB = goPlatform.AddComponent<OnShareResult>();
        callCB.callback = result;
        mJava.CallStatic("uploadScoreToFBWithCallback", goPlatform.name,score);
    }
	
    internal void getFacebookFriendsScore(Action<List<ThirdUser>> result){
        if(Application.isEditor)
            return;
        if(mJava == null)
            return;
        var goPlatform = new GameObject("Get_Facebook_Friends_Score_Callback_");
        var callCB = goPlatform.AddComponent<OnStringResult>();
        // Replies are decoded through parseUser, the same way as the friend list.
        callCB.callback = delegate(string ret)
        {
            if(result != null)
            {
                result(parseUser(ret));
            }
        };
        mJava.CallStatic("getFacebookFriendsScoreWithCallback", goPlatform.name);
    }
	
    internal void jumpToFBPage(string url){
        if(Application.isEditor)
            return;
        if(mJava == null)
            return;
        mJava.CallStatic("jumpToFBPage",url);
    }
	
    internal void sendGameRequest(string message,Action<int> callbacks){
        if(Application.isEditor)
            return;
        if(mJava == null)
            return;
        var goPlatform = new GameObject("App_Request_Facebook_Callback_");
        var callCB = goPlatform.AddComponent<OnStringResult>();
        callCB.callback = delegate(string data)
        {
            if(callbacks == null)
                return;
            // An unparsable reply gives 0, not -1, because TryParse overwrites the initial value
            // on failure.
            int receiverId = -1;
            int.TryParse(data, out receiverId);
            callbacks(receiverId);
        };
        mJava.CallStatic("sendGameRequest",goPlatform.name,message);
    }

    /// <summary>
    /// Expects a JSON array, so [{...},{...}] gives two users; an element that is not an object
    /// reaches ThirdUser.Parse as null and its result is still added, so the list has as many
    /// entries as the array.
    /// </summary>
    List<ThirdUser> parseUser(string data){
        if(string.IsNullOrEmpty(data))
            return null;
        var ja = __Json.Deserialize (data) as List<object>;
        if (ja == null)
            return null;
        var list = new List<ThirdUser>();
        for (int i = 0; i < ja.Count; i++) {
            var user = ThirdUser.Parse(ja[i] as Dictionary<string, object>);
            list.Add(user);
        }
        return list;
    }
	
	
	
	
    internal void shareFackbook(Action<bool> result,string imagePath){
        if(Application.isEditor)
            return;
        if(mJava == null)
            return;
        var goPlatform = new GameObject("Share_Facebook_Callback_");
        var callCB = goPlatform.AddComponent<OnShareResult>();
        callCB.callback = result;
        // The false argument is the only difference from shareFackbookSlient, which passes true.
        mJava.CallStatic("shareFBWithCallback", goPlatform.name,false,imagePath);
    }
	
    internal void shareFackbookSlient(Action<bool> result,string imagePath){
        if(Application.isEditor)
            return;
        if(mJava == null)
            return;
        var goPlatform = new GameObject("Share_Facebook_Callback_");
        var callCB = goPlatform.AddComponent<OnShareResult>();
        callCB.callback = result;
        mJava.CallStatic("shareFBWithCallback", goPlatform.name,true,imagePath);
    }

    internal void shareTwitter(Action<bool> result,string imagePath)
    {
        if (Application.isEditor)
            return;
        if (mJava == null)
            return;
        var goPlatform = new GameObject("Share_Twitter_Callback_");
        var callCB = goPlatform.AddComponent<OnShareResult>();
        callCB.callback = result;
        // Java receives an empty string between the receiver name and the image path.
        mJava.CallStatic("shareTwitterWithCallback", goPlatform.name, "", imagePath);
    }
	
    internal void showActivityDialog(){
        if(Application.isEditor)
            return;
        if(mJava == null)
            return;
        mJava.CallStatic("showActivityDialog");
    }
	
    internal void jumpToGP(){
        if(Application.isEditor)
            return;
        if(mJava == null)
            return;
        mJava.CallStatic("jumpToGP");
    }

    internal void sendJoinGroupPageShow()
    {
        if (Application.isEditor)
            return;
        if (mJava == null)
            return;
        mJava.CallStatic("sendJoinGroupPageShow");
    }
	
    public bool isInstallFB(){
        if(Application.isEditor)
            return false;
        if(mJava == null)
            return false;
        return mJava.CallStatic<bool>("isInstallFB");
    }

    public void exitGame()
    {
        if(Application.isEditor)
            return;
        if(mJava == null)
            return;
        mJava.CallStatic("exitGame");
    }
    internal void uploadRankScore(int score,Action<string> callback)
    {
        if (Application.isEditor)
            return;
        if (mJava == null)
            return;
        // The callback is stored on SDKLinkUI.Instance, and Java answers a fixed receiver name, so
        // only the newest upload's callback is kept.
        SDKLinkUI.Instance.uploadRankCB = callback;
        mJava.CallStatic("uploadRankScoreT",score,"OnUploadRankScoreResultReceiver");
    }
    internal void getRankData(Action<string> callback)
    {
        if (Application.isEditor)
            return;
        if (mJava == null)
            return;
        // As with uploadRankScore, only the newest request's callback is kept on
        // SDKLinkUI.Instance.
        SDKLinkUI.Instance.getRanksDataCB = callback;
        mJava.CallStatic("getRanksDataT", "OnGetRankDataResultReceiver");
    }

    public void addMemWatcher()
    {
        if (Application.isEditor)
            return;
        if (mJava == null)
            return;
        mJava.CallStatic("addMemListener");
    }
	
    /**
     * 注册推送信息
     */
    internal void sendPushAtTime(string title, string message, DateTime time,Action<int> callback){
        if(Application.isEditor)
            return;
        if(mJava == null)
            return;
        // With no callback, Java gets an empty receiver name; otherwise a receiver named with the
        // tick count is created and its name is sent.
        var callbackId = "";
	    if(callback != null)
        {
            var callId = System.DateTime.Now.Ticks + "";
            var goPlatform = new GameObject("sendPushAtTime_Result_" + callId);
            var callCB = goPlatform.AddComponent<OnStringResult>();
            callCB.callback = delegate(string result)
            {
                if(callback == null)
                    return;
                // Reads data.id from a reply such as {"data":{"id":"42"}} and reports 42; a
                // non-object reply, a missing data object or an exception reports -1, because the
                // finally block still runs after the early returns, and an id that is present but
                // not numeric gives 0.
                var pushId = -1;
                try
                {
                    var jo = __Json.Deserialize(result) as Dictionary<string, object>;
                    if (jo == null)
                        return;
                    var data = jo.ContainsKey("data") ? jo["data"] as Dictionary<string, object> : null;
                    if(data == null)
                        return;
                    var id = data.ContainsKey("id") ? data["id"].ToString() : "";
                    int.TryParse(id,out pushId);
                }
                catch (Exception){}
                finally
                {
                    callback(pushId);
                }
            };
		    callbackId = goPlatform.name;
        }
        // Local time with a 24-hour clock, for example 2:05 pm becomes "... 14:05:00"; the format
        // must match what the Java side parses, so it does not follow the device's culture.
        var date = time.ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
        mJava.CallStatic("sendPushAtTime", title, message, date, callbackId);
    }

    /**
     * 根据Id删除本地推送信息
     */
    internal void delPush(string ids, Action<int> callback){
        if(Application.isEditor)
            return;
        if(mJava == null)
            return;
        // The ids string goes to Java unchanged, and the callback wiring matches sendPushAtTime.
        var callbackId = "";
        if(callback != null)
        {
            var callId = System.DateTime.Now.Ticks + "";
            var goPlatform = new GameObject("delPush_Result_" + callId);
            var callCB = goPlatform.AddComponent<OnStringResult>();
            callCB.callback = delegate(string result)
            {
                if(callback == null)
                    return;
                // Reads data.actually_del, so {"data":{"actually_del":3}} reports 3; a missing
                // object, an unparsable value or an exception reports 0, because the finally block
                // always calls back.
                var count = 0;
                try
                {
                    var jo = __Json.Deserialize(result) as Dictionary<string, object>;
                    if (jo == null)
                        return;
                    var data = jo.ContainsKey("data") ? jo["data"] as Dictionary<string, object> : null;
                    if(data == null)
                        return;
                    var id = data.ContainsKey("actually_del") ? data["actually_del"].ToString() : "";
                    int.TryParse(id,out count);
                }
                catch (Exception){}
                finally
                {
                    callback(count);
                }
            };
            callbackId = goPlatform.name;
        }
        mJava.CallStatic("delPush",ids, callbackId);
    }

    /**********************************统一服务端参数管理********************************/
    internal string getRemoteStringParam(string key, string defaultVal)
    {
        // The editor and an uninitialised device both return the caller's default, so remote
        // values take effect only on an initialised device; the boolean, long and double getters
        // below do the same.
        if (Application.isEditor)
            return defaultVal;
        if (mJava == null)
            return defaultVal;
        return mJava.CallStatic<string>("getRemoteStringParam", key, defaultVal);
    }

    internal bool getRemoteBooleanParam(string key, bool defaultVal)
    {
        if (Application.isEditor)
            return defaultVal;
        if (mJava == null)
            return defaultVal;
        return mJava.CallStatic<bool>("getRemoteBooleanParam", key, defaultVal);
    }

    internal long getRemoteLongParam(string key, long defaultVal)
    {
        if (Application.isEditor)
            return defaultVal;
        if (mJava == null)
            return defaultVal;
        return mJava.CallStatic<long>("getRemoteLongParam", key, defaultVal);
    }

    internal double getRemoteDoubleParam(string key, double defaultVal)
    {
        if (Application.isEditor)
            return defaultVal;
        if (mJava == null)
            return defaultVal;
        return mJava.CallStatic<double>("getRemoteDoubleParam", key, defaultVal);
    }
}
