/*
 * Records analytics events for page jumps, play results, spending and payments by calling static
 * methods of a Java class through Android JNI. Each public sender keeps the same order: InitLog
 * with one _LogType, then a run of Set* calls that each pass one field through its own static
 * call, then SendLog with the same type. Init must run first on a device. Until then, and always
 * in the Unity editor, mJava is null and every call does nothing. Level values are read from
 * JALDELIX.mInf at send time, and prices come from U3DPayConfig.
 */
#region Health_sdk

using System;
using UnityEngine;

/// <summary>
/// 日志发送类
/// </summary>
internal class __LogSender
{
    /// <summary>
    /// This handle stays null in the editor or before Init, and every forwarding method checks it
    /// before calling through it.
    /// </summary>
    AndroidJavaClass mJava;
    /// <summary>
    /// Skipping creation in the editor leaves mJava null, so the editor and an uninitialised device
    /// fall through the same null guard; calling Init again replaces the handle.
    /// </summary>
    internal void Init()
    {
        if (Application.isEditor)
        {
            return;
        }
        mJava = new AndroidJavaClass("com.games.gp.sdks.account.log.LogAPI");
    }

    #region 对外接口
    //----------------------------------------
    // - 发送pv日志 参数依次是 pv记录 来源 相关操作或类型
    //----------------------------------------


    /// <summary>
    /// 发送页面跳转日志
    /// </summary>
    /// <param name="isPage">是否pv</param>
    /// <param name="from">当前或发生跳转操作的页面名</param>
    /// <param name="to">跳转到的页面名</param>
    /// <param name="mark">备注</param>
    public void SendPageLog(bool isPage , string from, string to , string mark )
    {
        InitLog(_LogType.页面跳转日志);
        // pv记录 页面操作：1 按钮跳转：2,
        this.SetPageType(isPage ? 1 : 2);
        // The page names and remark are forwarded as given, since none of the page setters
        // inspects its argument.
        this.SetPageFrom(from);
        this.SetPageTo(to);
        this.SetPageRemark(mark);
        SendLog(_LogType.页面跳转日志);
    }

    /// <summary>
    /// A start record reuses the death log type. Result -100 sets it apart from the 0 or 1 sent by
    /// SendGameOverLog; revive count, distance and score are -1, and time and coins are 0.
    /// </summary>
    public void SendStartGameLog()
    {
        SendPlayLog(-100, -1, -1, -1,0, 0);
    }

    /// <summary>
    /// Example: isWin true, 2 revives, distance 80.7 and score 1231.9 give result 1, and
    /// SendPlayLog then truncates distance to 80 and score to 1231.
    /// </summary>
    public void SendGameOverLog(bool isWin, int revieveCount, float distance, float score, int gameTimeSeconds, int coinCollection)
    {
        SendPlayLog(isWin ? 1 : 0, revieveCount, distance, score, gameTimeSeconds, coinCollection);
    }

    /// <summary>
    /// Shared by the start and game-over logs, so code becomes the Result field. The level is not
    /// passed in; it is read from JALDELIX.mInf.GetGameLevel(false) when the record is built.
    /// </summary>
    private void SendPlayLog(int code, int revieveCount, float distance,float score ,int gameTimeSeconds, int coinCollection)
    {
        InitLog(_LogType.死亡日志);
        //Score 1231  //分数，0或者空至输入不限长度的数字
        this.SetDeathScore((int)score);
        //Distance 80 //距离，0或者空至输入不限长度的数字
        this.SetDeathDistance((int)distance);
        //DeadRoadName 1 //关卡名，0或者空至输入不限长度的数字
        this.SetDeathRoadName(JALDELIX.mInf.GetGameLevel(false));
        //RevieveCount 0 //复活次数，0或者空至输入不限长度的数字
        this.SetDeathRevieveCount(revieveCount);
        //CoinCollection 201 //金币数，0或者空至输入不限长度的数字
        this.SetDeathCoinCollection(coinCollection);
        //GameTime 40 //游戏时长，0或者空至输入不限长度的数字
        this.SetDeathGameTime(gameTimeSeconds);
        //Result 1 //游戏结果，1为成功通关，0为失败
        this.SetDeathResult(code);

        SendLog(_LogType.死亡日志);
    }


    /// <summary>
    /// 消费日志
    /// </summary>
    /// <param name="isBuyItem">道具经常，false人物解锁</param>
    /// <param name="costCount">花费游戏币或者道具载</param>
    /// <param name="coinOrDiamondId">使用游戏币或道具载类型</param>
    /// <param name="itemIdFor">道具或人物Id</param>
    ///<param name="consumePath">消费途径</param>
    public void SendConsumeLog(bool isBuyItem, int costCount, int coinOrDiamondId, int itemIdFor, int consumePath)
    {
        // The fields map as follows: costCount goes to DiamondNum, coinOrDiamondId to CardNum, and
        // itemIdFor to both ItemId and the HeroId suffix. Distance gets the current level and
        // MaxLevel the top level, which differ only in the bool passed to GetGameLevel.
        InitLog(_LogType.消费日志);
        //HeroId //道具为 1_道具Id，人物为 4_人物Id

        this.SetConsumeHeroId((isBuyItem ? "1" : "4") + "_" + itemIdFor);
        //CardNum //游戏币，0或者空至输入不限长度的数字
        this.SetConsumeCardNum(coinOrDiamondId);
        //ItemId //道具Id，0或者空至输入不限长度的数字
        this.SetConsumeItemId(itemIdFor);
        //Distance //距离，0或者空至输入不限长度的数字
        this.SetConsumeDistance(JALDELIX.mInf.GetGameLevel(false));
        //DiamondNum //钻石,0或者空至输入不限长度的数字
        this.SetConsumeDiamondNum(costCount);
        //Path //途径 0或者空至输入不限长度的数字
        this.SetConsumePath(consumePath);
        //MaxLevel //最高关卡,0或者空至输入不限长度的数字
        this.SetConsumeMaxLevel(JALDELIX.mInf.GetGameLevel(true));
        
         SendLog(_LogType.消费日志);
    }

    /// <summary>
    /// 发送冲值日志
    /// </summary>
    /// <param name="isBuyItem">道具或者人物</param>
    /// <param name="chargeId">商店id</param>
    /// <param name="itemIdFor">道具或者人物Id</param>
    public void SendPaymentLog(bool isBuyItem, int chargeId, int itemIdFor, int consumePath)
    {
        //注意：充值请求SDK成功或失败都上报

        try
        {
            // A chargeId with no config entry does not stop the log: payItem is null, money stays
            // 0, and the record is still sent with that chargeId.
            PayItem payItem = U3DPayConfig.GetPayItem(chargeId);
            float money = 0;

            money = payItem != null ? payItem.gpPrice : 0;

            if (payItem == null)
            {
                Debug.Log("config is null");
            }
            else
            {
                Debug.Log("config : " + payItem.gpPrice);
            }

            InitLog(_LogType.计费日志);
            //ChargeId 1 //商店Id，必须为正整数
            this.SetChargeId(chargeId);
            //HeroId //道具为 1_道具Id，人物为 4_人物Id
            this.SetChargeHeroId((isBuyItem ? "1" : "4") + "_" + itemIdFor);
            //Money 0.05 //金额，可以为0或者正整数
            this.SetChargeMoney( money);
            //Level 10 //关卡
            this.SetChargeLevel(JALDELIX.mInf.GetGameLevel(false));
            //Path 玩家充值金钱的途径 0或者空至输入不限长度的数字
            this.SetChargePath(consumePath);
            //MaxLevel 6 //最高关卡
            this.SetChargeMaxLevel(JALDELIX.mInf.GetGameLevel(true));
           

            this.SendLog(_LogType.计费日志);
        }
        catch (Exception e)
        {
            // Any exception in the block is logged here and swallowed, so the caller never sees a
            // payment log failure. This covers the config lookup, the JALDELIX.mInf level calls
            // and the JNI calls.
            Debug.LogError("sendPaymentLog Exception ====" + e.Message);
        }
    }

    #endregion


    #region logrequest函数

    /// <summary>
    /// Only the enum's integer value crosses to Java, not its name, so renumbering _LogType changes
    /// what the Java side receives.
    /// </summary>
    internal  void InitLog(_LogType logType)
    {
        if (Application.isEditor)
        {
            return;
        }
        if (null == mJava)
        {
            return;
        }
        mJava.CallStatic("initLogT", (int)logType);
    }
    /// <summary>
    /// Closes the sequence that InitLog started; each public sender passes the same type it opened
    /// with.
    /// </summary>
    internal void SendLog(_LogType logType)
    {
        if (Application.isEditor)
        {
            return;
        }
        if (null == mJava)
        {
            return;
        }
        mJava.CallStatic("sendLog", (int)logType);
    }

    internal void SendPageLog(int logType, string data, string callback)
    {

    }

    // 死亡事件属性
    internal void SetDeathScore(int score)
    {
        if (Application.isEditor)
        {
            return;
        }
        if (null == mJava)
        {
            return;
        }
        // Each setter below repeats the same two guards and then calls the Java static method
        // whose name matches its own with a lower-case first letter. AndroidJavaClass builds the
        // JNI signature from the C# argument type, so an int argument needs an int parameter on
        // the Java side.
        mJava.CallStatic("setDeathScore", score);
    }
    internal void SetDeathDistance(int distance)
    {
        if (Application.isEditor)
        {
            return;
        }
        if (null == mJava)
        {
            return;
        }
        mJava.CallStatic("setDeathDistance", distance);
    }
    /// <summary>
    /// The value is an int, and SendPlayLog fills it with the current level from
    /// JALDELIX.mInf.GetGameLevel(false).
    /// </summary>
    internal void SetDeathRoadName(int deadRoadName)
    {
        if (Application.isEditor)
        {
            return;
        }
        if (null == mJava)
        {
            return;
        }
        mJava.CallStatic("setDeathRoadName", deadRoadName);
    }
    internal void SetDeathRevieveCount(int revieveCount)
    {
        if (Application.isEditor)
        {
            return;
        }
        if (null == mJava)
        {
            return;
        }
        mJava.CallStatic("setDeathRevieveCount", revieveCount);
    }
    /// <summary>
    /// A string argument becomes a Java String in the JNI signature, so the Java setDeathItemCosts
    /// must accept String for the call to resolve.
    /// </summary>
    internal void SetDeathItemCosts(string itemCosts)
    {
        if (Application.isEditor)
        {
            return;
        }
        if (null == mJava)
        {
            return;
        }
        mJava.CallStatic("setDeathItemCosts", itemCosts);
    }
    internal void SetDeathDiamondNum(int diamondNum)
    {
        if (Application.isEditor)
        {
            return;
        }
        if (null == mJava)
        {
            return;
        }
        mJava.CallStatic("setDeathDiamondNum", diamondNum);
    }
    internal void SetDeathResult(int result)
    {
        if (Application.isEditor)
        {
            return;
        }
        if (null == mJava)
        {
            return;
        }
        mJava.CallStatic("setDeathResult", result);
    }
    internal void SetDeathItems(string items)
    {
        if (Application.isEditor)
        {
            return;
        }
        if (null == mJava)
        {
            return;
        }
        mJava.CallStatic("setDeathItems", items);
    }
    internal void SetDeathGameStar(int gameStar)
    {
        if (Application.isEditor)
        {
            return;
        }
        if (null == mJava)
        {
            return;
        }
        mJava.CallStatic("setDeathGameStar", gameStar);
    }
    internal void SetDeathCoinCollection(int coinCollection)
    {
        if (Application.isEditor)
        {
            return;
        }
        if (null == mJava)
        {
            return;
        }
        // SendPlayLog passes the coin count unchanged, while score and distance reach their
        // setters truncated from float.
        mJava.CallStatic("setDeathCoinCollection", coinCollection);
    }
    internal void SetDeathGameTime(int gameTime)
    {
        if (Application.isEditor)
        {
            return;
        }
        if (null == mJava)
        {
            return;
        }
        mJava.CallStatic("setDeathGameTime", gameTime);
    }
    internal void SetDeathPath(int path)
    {
        if (Application.isEditor)
        {
            return;
        }
        if (null == mJava)
        {
            return;
        }
        mJava.CallStatic("setDeathPath", path);
    }
    internal void SetDeathHeroId(string heroId)
    {
        if (Application.isEditor)
        {
            return;
        }
        if (null == mJava)
        {
            return;
        }
        mJava.CallStatic("setDeathHeroId", heroId);
    }

    // 消费事件属性
    internal void SetConsumeItemId(int itemId)
    {
        if (Application.isEditor)
        {
            return;
        }
        if (null == mJava)
        {
            return;
        }
        mJava.CallStatic("setConsumeItemId", itemId);
    }
    /// <summary>
    /// SendConsumeLog fills this with the current level from GetGameLevel(false), not with a
    /// distance measured in play.
    /// </summary>
    internal void SetConsumeDistance(int distance)
    {
        if (Application.isEditor)
        {
            return;
        }
        if (null == mJava)
        {
            return;
        }
        mJava.CallStatic("setConsumeDistance", distance);
    }
    internal void SetConsumeMaxLevel(int maxLevel)
    {
        if (Application.isEditor)
        {
            return;
        }
        if (null == mJava)
        {
            return;
        }
        mJava.CallStatic("setConsumeMaxLevel", maxLevel);
    }
    internal void SetConsumeCardNum(int cardNum)
    {
        if (Application.isEditor)
        {
            return;
        }
        if (null == mJava)
        {
            return;
        }
        mJava.CallStatic("setConsumeCardNum", cardNum);
    }
    internal void SetConsumeDiamondNum(int diamondNum)
    {
        if (Application.isEditor)
        {
            return;
        }
        if (null == mJava)
        {
            return;
        }
        mJava.CallStatic("setConsumeDiamondNum", diamondNum);
    }
    internal void SetConsumePath(int path)
    {
        if (Application.isEditor)
        {
            return;
        }
        if (null == mJava)
        {
            return;
        }
        mJava.CallStatic("setConsumePath", path);
    }
    /// <summary>
    /// This receives the "1_" or "4_" prefixed string built in SendConsumeLog, not a bare id.
    /// </summary>
    internal void SetConsumeHeroId(string heroId)
    {
        if (Application.isEditor)
        {
            return;
        }
        if (null == mJava)
        {
            return;
        }
        mJava.CallStatic("setConsumeHeroId", heroId);
    }

    // 充值事件属性
    internal void SetChargeMoney(float money)
    {
        if (Application.isEditor)
        {
            return;
        }
        if (null == mJava)
        {
            return;
        }
        // A float argument makes the JNI signature use a Java float, so setChargeMoney must take
        // float. The price reaches Java with its fraction, unlike the play log values, which are
        // cast to int first.
        mJava.CallStatic("setChargeMoney", money);
    }
    internal void SetChargeMaxLevel(int maxLevel)
    {
        if (Application.isEditor)
        {
            return;
        }
        if (null == mJava)
        {
            return;
        }
        mJava.CallStatic("setChargeMaxLevel", maxLevel);
    }
    internal void SetChargeId(int chargeId)
    {
        if (Application.isEditor)
        {
            return;
        }
        if (null == mJava)
        {
            return;
        }
        // No range check is made here; SendPaymentLog forwards the chargeId as given, even when no
        // config entry matched it.
        mJava.CallStatic("setChargeId", chargeId);
    }
    internal void SetChargeLevel(int level)
    {
        if (Application.isEditor)
        {
            return;
        }
        if (null == mJava)
        {
            return;
        }
        mJava.CallStatic("setChargeLevel", level);
    }
    internal void SetChargePath(int path)
    {
        if (Application.isEditor)
        {
            return;
        }
        if (null == mJava)
        {
            return;
        }
        mJava.CallStatic("setChargePath", path);
    }
    internal void SetChargeHeroId(string heroId)
    {
        if (Application.isEditor)
        {
            return;
        }
        if (null == mJava)
        {
            return;
        }
        mJava.CallStatic("setChargeHeroId", heroId);
    }

    // 页面事件属性
    internal void SetPageType(int type)
    {
        if (Application.isEditor)
        {
            return;
        }
        if (null == mJava)
        {
            return;
        }
        // SendPageLog passes only 1 or 2 here, derived from its bool.
        mJava.CallStatic("setPageType", type);
    }
    internal void SetPageFrom(string from)
    {
        if (Application.isEditor)
        {
            return;
        }
        if (null == mJava)
        {
            return;
        }
        mJava.CallStatic("setPageFrom", from);
    }
    internal void SetPageTo(string To)
    {
        if (Application.isEditor)
        {
            return;
        }
        if (null == mJava)
        {
            return;
        }
        mJava.CallStatic("setPageTo", To);
    }
    internal void SetPageRemark(string remark)
    {
        if (Application.isEditor)
        {
            return;
        }
        if (null == mJava)
        {
            return;
        }
        // SendPageLog calls this last, just before SendLog, so the remark is the final field set
        // for a page record.
        mJava.CallStatic("setPageRemark", remark);
    }

#endregion
}
#endregion
