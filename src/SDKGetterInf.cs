/*
 * A proxy for a Java interface that answers Java's requests for game data. It returns user data
 * from an optional SDKCallback. It also builds a JSON object with score, dropCount, level,
 * dayCharge and totalPrice from JALDELIX values.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 三方登录接口
/// </summary>
internal class SDKGetterInf : AndroidJavaProxy
{

    /// <summary>
    /// While this is null, getUserData returns "".
    /// </summary>
    internal SDKCallback callback;

    private void PrintLog(string message)
    {
        Debug.LogError("SDKGetterInf " + message);
    }

    public SDKGetterInf() : base("com.games.gp.sdks.account.SDKGetterInf")
    {
        PrintLog("Init");
    }


    internal string getUserData()
    {
        PrintLog("getUserData");
        if (callback != null)
            return callback.GetUserData();
        return "";
    }

	internal string GetActivityNeedDataJson() {
		PrintLog ("GetActivityNeedData");
		Dictionary<string,object> datas = new Dictionary<string, object> ();
		datas ["score"] = JALDELIX.mInf.GetMaxScore ();
		datas ["dropCount"] = JALDELIX.mInf.GetUserData ();
		datas ["level"] = JALDELIX.mInf.GetGameLevel(true);
		datas["dayCharge"] = JALDELIX.TodayPay;
		datas["totalPrice"] = JALDELIX.TotalPay;
		return  __Json.Serialize (datas);
	}

}
