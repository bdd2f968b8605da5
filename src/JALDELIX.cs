/*
 * Static facade that forwards game calls for payment, analytics, ads and promotion, log upload,
 * social sharing, remote parameters and local notifications to one instance each of Payment,
 * Analystics, Push, User and __LogSender held in static fields. Init must run before the SDK is
 * used: it stores the callback object, rebuilds every helper, calls their Init methods in a fixed
 * order, and checks the loaded scene for the required components. Server-driven parameters are
 * read from the serverDynamicData dictionary by typed getters that fall back to the caller's
 * default. Missed-order messages that arrive before anyone subscribes are buffered in
 * missOrdersBeforeEventReg and replayed when a handler is added.
 */
using UnityEngine;

public class JALDELIX
//内购和IAP广告
{
    /// <summary>
    /// Backing delegate for OnGotPackageListDataEvent; being internal it can be invoked from inside
    /// the assembly, while outside code can only add or remove handlers through the public event.
    /// </summary>
    internal static System.Action<string> _onGotPackageListDataEvent;

    //ONLY for ios platform vector of missQUARORIO order event back
    internal static System.Collections.Generic.List<string> missOrdersBeforeEventReg = new System.Collections.Generic.List<string>();
    public static event System.Action<string> OnGotPackageListDataEvent
    {
        add { _onGotPackageListDataEvent += value; }
        remove { _onGotPackageListDataEvent -= value; }
    }
    // 漏单监听事件回调（JSON 数据）
    internal static System.Action<string> _onQUARORIOMissOrderEvent;
    /// <summary>
    /// Adding a handler also drains the buffered missed-order messages: each buffered string is
    /// passed, in arrival order, to the whole combined delegate, so every handler registered so far
    /// receives it. Example: two messages buffered before the first subscription are both delivered
    /// to that first handler, and the list is then empty.
    /// </summary>
    public static event System.Action<string> OnQUARORIOMissOrderEvent
    {
        add 
        {
            _onQUARORIOMissOrderEvent += value;
            for (int i = 0; i < missOrdersBeforeEventReg.Count; ++i) {
                _onQUARORIOMissOrderEvent(missOrdersBeforeEventReg[i]);
            }
            // Clearing after the replay means a message is replayed only once; a handler added
            // later sees only what is buffered after this point.
            missOrdersBeforeEventReg.Clear();
        }
        remove { _onQUARORIOMissOrderEvent -= value; }
    }

    /// <summary>
    /// Field initializers give every helper an instance at type load, so the forwarding methods do
    /// not hit null before Init; Init then replaces these instances.
    /// </summary>
    static Push push = new Push();

    //SDK callback inteface
    internal static SDKCallback mInf = null;

    //服务器控制数据
    public static string serverControlData = "";

    //服务器动态参数
    internal static System.Collections.Generic.Dictionary<string, string> serverDynamicData = new System.Collections.Generic.Dictionary<string, string>();

    //初始化接口，必须调用
    public static void Init(SDKCallback callback)
    {
        Debug.LogError("Init JALDELIX");
        // The guard is mInf, not a separate flag, and mInf is set before the try block, so a
        // second Init call does nothing even if the first one threw partway through helper setup.
        if (mInf == null)
        {
            if(callback==null)
				mInf = new DefaultSDKCallback();
			else 
				mInf = callback;
            try
            {
                // All five helpers are constructed before any Init runs; the Init calls then run
                // payment, analytics, push, user, log in that order. An exception in one stops the
                // rest and is only logged by the catch below.
                payment = new Payment();
                analys = new Analystics();
                push = new Push();
                user = new User();
                log = new __LogSender();
                payment.Init();
                analys.Init();
                push.Init();
                user.Init();
                log.Init();
                // A missing U3DPayConfig is reported in the log only; Init still continues and
                // does not throw.
                if (GameObject.FindObjectOfType<U3DPayConfig>() == null)
                    Debug.LogError("你需要在场景中挂载U3DPayConfig脚本，用来配置各种计费点的信息");

                // SDKLinkUI is created on a new GameObject only if the scene has none, so the
                // scene holds at most one added here.
                if (GameObject.FindObjectOfType<SDKLinkUI>()==null)
                    new GameObject("SDKLinkUI").AddComponent<SDKLinkUI>();
            }
            catch (System.Exception e)
            {
                Debug.LogError("Init JALDELIX Fail: " + e);
                
            }

        }
    }

    // #region Payment
    //计费接口
    private static Payment payment = new Payment();
    //计费接口
    public static void DoCharge(int cId, bool isBuyItem, int itemIdFor, int consumePath, System.Action<bool> _callback)
    {
        // Forwards unchanged to Payment; the callback's bool is whatever Payment reports for the
        // purchase.
        payment.DoCharge(cId, isBuyItem, itemIdFor, consumePath ,_callback);
    }

    //更新送钻的计费点
    public static void upgardeChargeTo(int newCid, int oldCid, int itemIdFor, int consumePath, System.Action<bool> _callback)
    {
        // Passes the new charge id before the old one, in the same order Payment.upgardeChargeTo
        // takes them.
        payment.upgardeChargeTo(newCid, oldCid, itemIdFor, consumePath, _callback);
    }
    //月费类商品验证接口     
    public static void CheckMonthValidate(int chargeId, System.Action<bool> _callback)
    {
        payment.CheckMonthValidate(chargeId, _callback);
    }
    //月费类商品批量验证接口
    public static void CheckMulMonthValidate(System.Collections.Generic.List<int> chargeIds, System.Action<System.Collections.Generic.List<int>> _callback)
    {
        // Batch form of CheckMonthValidate; the callback receives a list of ints from Payment.
        payment.CheckMulMonthValidate(chargeIds, _callback);
    }
    //总计费
    public static float TotalPay
    {
        // Read straight from the Payment instance each time, with no caching here.
        get { return payment.TotalPay; }
    }

    //今日计费
    public static float TodayPay
    {
        get { return payment.TodayPay; }
    }


    // #region Analystics
    //分析统计扩展接口
    private static Analystics analys = new Analystics();

    //发送Google Analyst分析日志
    public static void SendGPLog(string category, string action, string label)
    {
        analys.SendLog(category, action, label);
    }


    // #region 数据统计
    //临时接口，某些自定义事件统计，JSON数据格式:● {"eventName":"a","feature":"af","param1":{"key1":""},"param2":{"key2":""},"param3":{"key3":"","key4":""}}
    public static void SendStreamEvent(string eventName, string param, bool newUserEvent)
    {
        // The analytics wrappers return silently when analys is null instead of throwing.
        if (analys == null) return;
        analys.SendStreamEvent(eventName, param, newUserEvent);
    }
    //统计计费点展示比
    public static void SendViewCharges(string pageName, System.Collections.Generic.List<int> ids)
    {
        if (analys == null) return;
        analys.SendViewCharges(pageName, ids);
    }
    //统计计费点的点击量
    public static void SendCallCharge(string pageName, int chargeId)
    {
        if (analys == null) return;
        analys.SendCallCharge(pageName, chargeId);
    }

    //统计计费点的支付成功量
    public static void SendChargeSuccess(string pageName, int chargeId)
    {
        if (analys == null) return;
        analys.SendChargeSuccess(pageName, chargeId);
    }
    //监听游戏打开过程中的一些内存
    public static void addMemWatcher()
    {
        // Routed through User, not Analystics, despite sitting among the analytics calls.
        user.addMemWatcher();
    }
    // #region Push
    //从远程获取游戏内部推广的图标信息
    public static void GetGamePromotionData(bool isOnlyForOne, int positioin, System.Action<System.Collections.Generic.List<GameShowData>> _onGotDatas)
    {
        Debug.LogError("GetGamePromotionData");
        push.GetGamePromotionData(isOnlyForOne, positioin, _onGotDatas);
    }
    //游戏内部推广log
    public static void SendGamePromotionLog(int position, int adId)
    {
        push.SendGamePromotionLog(position, adId);
    }

    //游戏内部推广点击跳转
    public static void CallPushEvent(GameShowData item, int position)
    {
        push.CallPushEvent(item, position);
    }
    //设置是否是付费玩家
    public static void SetIsVIP(bool isVIP)
    {
        push.SetIsVIP(isVIP);
    }

    //设置GMG的墙广告文本格式
    public static void SetQUARORIOWallTipsFormatAndBaisicMoneyNum(string tipsFormat, int basicMoney)
    {
        // Converts a .NET-style {0} placeholder into the positional %1$d form passed on to Push.
        // Example: "Get {0} coins" becomes "Get %1$d coins"; "Bonus" with no placeholder becomes
        // "Bonus+ %1$d". Replace changes every {0}, and a null tipsFormat throws here.
        if (!tipsFormat.Contains("{0}")){
            tipsFormat = tipsFormat + "+ %1$d";
        }else{
            tipsFormat = tipsFormat.Replace("{0}", "%1$d");
        }
        push.SetQUARORIOWallTipsFormatAndBaisicMoneyNum(tipsFormat, basicMoney);
    } 
    //统一接口展示广告，播放视频
    public static void ShowAdAndVideo(int position, System.Action<bool,PushType, AdPlayResultCode, int> resultCB)
    {
        push.ShowAdAndVideo(position, resultCB);
    }
    //统一接口展示Banner
    /// 如果展示banner则返回true，否则返回false
    public static void ShowBanner(int position, System.Action<bool> resultCB)
    {
    	// The short overload always places the banner at the bottom.
    	ShowBanner(position, true, resultCB);
    }

    /// 如果展示banner则返回true，否则返回false
    public static void ShowBanner(int position, bool bottom, System.Action<bool> resultCB)
    {
        // The result is delivered through resultCB, not as a return value.
        push.ShowBanner(position, bottom, resultCB);
    }
    
    //是否拥有某种广告
    public static bool hasAdType(PushType type)
    {
        return push.hasAdType(type);
    }
    //该广告位，今天是否可以播放
    public static bool canPlayToday(int pos, PushType type)
    {
        return push.canPlayToday(pos, type);
    }
    //统一接口展示Native(横向平铺，上下位置自己设定)
    /// 如果展示banner则返回true，否则返回false
    public static void ShowNativeHorizontalCenter(int position, int yOfBottom, int sizeOfHeight, System.Action<bool> _callback, int bgColor=0)
    {
        // Forwards to ShowNative with xOfLeft fixed at -1; all other arguments pass through
        // unchanged.
        ShowNative(position, -1, yOfBottom, sizeOfHeight, _callback, bgColor);
    }
    //统一接口展示Banner
    /// 如果展示banner则返回true，否则返回false
    public static void ShowNative(int position, int xOfLeft, int yOfBottom, int sizeOfHeight, System.Action<bool> _callback, int bgColor=0)
    {
        // ShowNative and HideNative skip the call when push is null; the banner methods below have
        // no such check.
        if (push == null) return;
        push.ShowNative(position, xOfLeft, yOfBottom, sizeOfHeight, _callback, bgColor);
    }
    //统一接口隐藏Native
    public static void HideNative()
    {
        if (push == null) return;
        push.HideNative();
    }
    //统一隐藏Banner接口
    public static void HideBanner()
    {
        push.HideBanner();
    }
    //统一启动隐藏的Banner接口
    public static void ResumeBanner()
    {
        push.ResumeBanner();
    }
    //是否有展示Banner
    public static bool HasBannerShow()
    {
        return push.HasBannerShow();
    }
    // #region 游戏参数上报/日志上报
    internal static __LogSender log = new __LogSender();

    public static void SendStartGameLog()
    {
        log.SendStartGameLog();
    }

    //游戏结束日志上报
    /*
         ● {"eventName":"gameover","feature":"none","param1":{"IsWin":10,"Revive":"","Distance":"","Score":"","GameTime":"","CoinCollection":"" //金币收集数 }}
     */
    public static void SendGameOverLog(bool isWin, int revieveCount, float distance, float score, int gameTimeSeconds, int coinCollection)
    {
        log.SendGameOverLog(isWin, revieveCount, distance, score, gameTimeSeconds, coinCollection);
    }


    public static void SendConsumeLog(bool isBuyItem, int costCount, int coinOrDiamondId, int itemIdFor, int consumePath)
    {
        log.SendConsumeLog(isBuyItem, costCount, coinOrDiamondId, itemIdFor, consumePath);
    }

    //发送页面切换时候的log
    public static void SendPageLog(bool isPage, string from, string to, string mark)
    {
        log.SendPageLog(isPage, from, to, mark);
    }

    // #region 参数获取/游戏控制
    // 控制开关，数据量不大
    // 是否开启游戏内推送  是否开启游戏推送  ---- 0-关闭 1-开启 2-自动过审核
    // "PushOpen" 默认0-关闭
    // 开关：微信，Facebook，twitter分享 	0-关闭 1-开启 2-自动过审核
    // PushShare
    // google play评价分享 400版本 是否评价  0-关闭 1-开启 2-自动过审核
    // googlePlayScoreFive

    // 动态参数
    // "-count" 整数参数

    //布尔参数，0和1
    public static bool GetServerParamB(string key, bool defaultVal)
    {
        // A missing key leaves val empty, the parse fails and the default is returned. Any integer
        // above zero reads as true and zero or negatives as false; text such as "true" does not
        // parse and also keeps the default. Example: "2" gives true, "0" gives false.
        string val = "";
        if (serverDynamicData.ContainsKey(key))
        {
            val = serverDynamicData[key];
        }
        int vv = -1;
        if (int.TryParse(val, out vv))
        {
            defaultVal = vv > 0;
        }
        return defaultVal;
    }

    //整型参数
    public static int GetServerParamI(string key, int deaultVal)
    {
        // Same lookup-then-parse rule as GetServerParamB: "12" gives 12, while "1.5", "" or a
        // missing key keep the default.
        string val = "";
        if (serverDynamicData.ContainsKey(key))
        {
            val = serverDynamicData[key];
        }
        int vv = -1;
        if (int.TryParse(val, out vv)) {
            deaultVal = vv;
        }
        return deaultVal;
    }

    //浮点数（暂时没有此类参数）
    public static float GetServerParamF(string key, float deaultVal)
    {
        string val = "";
        if (serverDynamicData.ContainsKey(key))
        {
            val = serverDynamicData[key];
        }
        float vv = -1;
        // The server writes "1.5" whatever the device's language, so the invariant culture reads it.
        if (float.TryParse(val, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out vv))
        {
            deaultVal = vv;
        }
        return deaultVal;
    }
    //字符类参数（开关量）
    public static string GetServerParamS(string key, string defaultVal)
    {
        // Unlike the numeric getters, a stored value is returned as is, even when empty; the
        // default is used only when the key is absent.
        string val = defaultVal;
        if (serverDynamicData.ContainsKey(key))
        {
            val = serverDynamicData[key];
        }
        return val;
    }

    // #region 用户工具
    //投诉界面
    public static User user = new User();

    //展示投诉界面
    public static void showComplaintDialog()
    {
        user.showActivityDialog();
    }

    //跳转到GooglePlay
    public static void jumpToGP()
    {
        user.jumpToGP();
    }

    //退出游戏
    public static void ExitGame()
    {
        user.exitGame();
    }

    //是否可以展示更多游戏
    public static bool canShowMoreGame()
    {
        return push.canShowMoreGame();
    }
    //开始展示推荐游戏
    public static void startMoreGame()
    {
        push.startMoreGame();
    }

    //获取当前当前播放过播放广告的位置
    public static System.Collections.Generic.List<int> getVideoDisplayPosInfo()
    {
        // Returns an empty list rather than null when push is null, the JSON is not an array, or
        // parsing throws.
        System.Collections.Generic.List<int> ret = new System.Collections.Generic.List<int>();
        if (push == null) return ret;
        string data = push.getVideoPosInfo();
        try
        {
            System.Collections.Generic.List<object> temp = __Json.Deserialize(data) as System.Collections.Generic.List<object>;
            if (temp == null) return ret;
            // Each element is turned into text and kept only if it parses as an int, so for an
            // array like [1,"3","x"] the result is 1 and 3. An exception mid-loop is swallowed and
            // the entries added so far are returned.
            for(int i=0;i<temp.Count;++i){
                int val=-1;
                if (int.TryParse(temp[i].ToString(), out val)) {
                    ret.Add(val);
                }
            }
        }
        catch (System.Exception)
        {
        }
        return ret;
    }

    //取得FackBook好友列表
    public static void getFBFriends(System.Action<System.Collections.Generic.List<ThirdUser>> callback)
    {
        user.getFBFriends(callback);
    }

    //给指定FB好友分享一条消息
    public static void sendMessageToFB(string message)
    {
        user.sendMessageToFB(message);
    }
    //推tweet,成功返回true，失败返回false,
    //注意：需要unity 5.0以上版本
    public static void ShareTwitter(System.Action<bool> result,string imagePath="")
    {
        // The major version is compared as a number, so "2019.4" passes and "4.7" does not.
        if (int.Parse(Application.unityVersion.Split('.')[0]) >= 5) {
            // Sharing runs only on the version check above; otherwise the callback gets false.
            user.shareTwitter(result, imagePath);
        }
        else 
        {
            Debug.Log("twitter分享目前支持5.0以上unity打包");
            if (result!=null)
                result.Invoke(false);
        }
    }
    //上传分数
    public static void uploadRankScore(int score, System.Action<string> callback)
    {
        user.uploadRankScore(score,callback);
    }

    //获取排名数据
    public static void getRankData(System.Action<string> callback)
    {
        user.getRankData(callback);
    }
    //分享一条内容到FackBook,成功返回true，失败返回false,
    public static void ShareFacebook(System.Action<bool> result, string imagePath = "")
    {
        if (user == null) return;
        // imagePath is passed on unchanged; the default empty string is sent as is.
        user.shareFackbook(result, imagePath);
    }


    //推送动态生成的图片，目前仅限android平台，如果是ios平台，将调用默认的分享接口
    //图片数据由DynmicSharePanel.dynmicImagePath获得，如果图片未生成，则shareFackbookSlient，shareTwitter将会调用默认的图片来分享
    public static void ShareFacebookDynmic(System.Action<bool> result)
    {
        if (user == null) return;
        // Reuses shareFackbook with the literal "dynmic" in place of a file path.
        user.shareFackbook(result, "dynmic");
    }

    //不弹出分享对话框，直接分享到FackBook,成功返回true，失败返回false,
    public static void ShareFacebookSlient(System.Action<bool> result, string imagePath="")
    {
        // The same numeric check of the major version as ShareTwitter.
        if (int.Parse(Application.unityVersion.Split('.')[0]) >= 5) {
            // Same Unity major-version gate as ShareTwitter, reporting false through the callback
            // when it fails.
            user.shareFackbookSlient(result, imagePath);
        }else {
            Debug.Log("facebook分享目前支持5.0以上unity打包");
            if (result!=null)
                result.Invoke(false);
            return;
        }

    }
    //FackBook Login,回调里带回FackBook账户信息，如果失败则返回null
    public static void LoginToFacebook(System.Action<ThirdUser> callback)
    {
        user.login(callback);
    }
    //FackBook morebox排行榜,回调play中是否成功上传分数
    public static void SubmitScoreToFacebook(int score, System.Action<bool> callback)
    {
        // User takes the callback first and the score second, the reverse of this method's
        // parameters.
        user.uploadScoreToFackbook(callback, score);
    }
    //FackBook morebox排行榜,回调play里带回所有的玩家分数实体
    public static void GetFacebookScoreRank(System.Action<System.Collections.Generic.List<ThirdUser>> callback)
    {
        if (user == null) return;
        user.getFacebookFriendsScore(callback);
    }

    public static void jumpToFBPage(string url)
    {
        if (user == null) return;
        user.jumpToFBPage(url);
    }

    public static void sendGameRequest(string message,System.Action<int> callbacks){
        if (user == null) return;
        user.sendGameRequest(message,callbacks);
    }

    public static void sendJoinGroupPageShowLog(){
        if (user == null) return;
        user.sendJoinGroupPageShow();
    }

    /// <summary>
    /// Returns false rather than throwing when user is null.
    /// </summary>
    public static bool isInstallFB(){
        if (user == null) return false;
        return user.isInstallFB();
    }
    //--------------------- Firebase 参数 -------------
    public static string getRemoteStringParam(string key, string defaultVal)
    {
        // The remote-parameter getters return the caller's default when user is null, without
        // asking User.
        if (user == null) return defaultVal;
        string val = user.getRemoteStringParam(key, defaultVal);
        // Every string lookup is written to the log as "key == value".
        Debug.LogError(key + " == " + val);
        return val;
    }
    public static bool getRemoteBooleanParam(string key, bool defaultVal)
    {
        if (user == null) return defaultVal;
        return user.getRemoteBooleanParam(key, defaultVal);
    }
    public static long getRemoteLongParam(string key, long defaultVal)
    {
        if (user == null) return defaultVal;
        return user.getRemoteLongParam(key, defaultVal);
    }
    public static double getRemoteDoubleParam(string key, double defaultVal)
    {
        if (user == null) return defaultVal;
        return user.getRemoteDoubleParam(key, defaultVal);
    }


    // #region 自建本地推送
    //游戏推送（系统本地推送) delayInSeconds:几秒以后推送给用户。id: 推送消息的唯一ID，目的是为了不同的推送信息。callback:创建时候的返回的推送ID信息，就是参数id
    public static void sendPushDelay(string title, string message, long delayInSeconds,System.Action<int> callback )
    {
        // The delay is added to local DateTime.Now, then the call takes the same path as
        // sendPushAtTime; for example 3600 schedules one hour from now. A delay that pushes the
        // time outside the DateTime range throws in AddSeconds.
        System.DateTime pushTime = System.DateTime.Now;
        pushTime = pushTime.AddSeconds(delayInSeconds);
        sendPushAtTime(title, message, pushTime, callback);
    }
    //游戏推送（系统本地推送) time:给指定时间推送推送。id: 推送消息的唯一ID，目的是为了不同的推送信息。callback:创建时候的返回的推送ID信息，就是参数id
    public static void sendPushAtTime(string title, string message, System.DateTime time, System.Action<int> callback)
    {
        // When user is null the callback still fires, with 0, so callers always get an answer.
        if (user == null)
        {
            if (callback != null)callback.Invoke(0);
            return;
        }
        user.sendPushAtTime(title, message, time,callback);
    }
    //取消推送 id:创建时候的消息推送的ID
    public static void delPush(int id, System.Action<int> callback)
    {
        if (user == null)
        {
            if (callback != null) callback.Invoke(0);
            return;
        }
        // The id is sent as a string, the same form the batch overload builds.
        user.delPush(id+"",callback);
    }
    //批量取消推送 ids:创建时候的推送列表ID
    public static void delPush(System.Collections.Generic.List<int> ids, System.Action<int> callback)
    {
        // A null or empty id list is answered with 0 at once and never reaches User.
        if (user == null || ids == null || ids.Count==0)
        {
            if (callback != null) callback.Invoke(0);
            return;
        }
        string idstrs = "";
        // Joins ids with commas and no trailing comma: [3, 7, 9] becomes "3,7,9", and a single id
        // [5] becomes "5".
        for (int i = 0; i < ids.Count;++i ){
            if (i != ids.Count - 1)
            {
                idstrs += ids[i]+",";
            }
            else
            {
                idstrs += ids[i];
            }
        }
        user.delPush(idstrs, callback);
    }
}
