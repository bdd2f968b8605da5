using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Forwards purchases to the store's Java class; the store answers later through the
/// U3DPayCallback receiver, and only its OnSuccess makes a charge succeed.
/// </summary>
class Payment
{
    AndroidJavaClass mJava;

    // The charge waiting for the store's answer (mItem is set while one waits); a new request
    // replaces it.
    int mChargeId;
    bool mIsBuyItem;
    int mItemIdFor;
    int mConsumePath;
    PayItem mItem;
    Action<bool> mCallback;

    internal void Init()
    {
        var go = new GameObject("U3DPayCallback");
        var payCallback = go.AddComponent<U3DPayCallback>();
        payCallback.OnSuccessEvt = OnPaySuccess;
        payCallback.OnFailEvt = OnPayFail;
        if (Application.isEditor) return;
        mJava = new AndroidJavaClass("com.games.gp.sdks.pay.Payment");
        // Without a U3DPayConfig the store gets no item names; JALDELIX.Init logs that.
        bool hasConfig = GameObject.FindObjectOfType<U3DPayConfig>() != null;
        mJava.CallStatic("initPay", go.name,
            hasConfig ? U3DPayConfig.getAllCharges(false) : new string[0],
            hasConfig ? U3DPayConfig.getAllCharges(true) : new string[0]);
    }

    public void DoCharge(int cId, bool isBuyItem, int itemIdFor, int consumePath, Action<bool> _callback)
    {
        if (StartCharge(cId, isBuyItem, itemIdFor, consumePath, _callback, true))
            mJava.CallStatic("doCharge", StoreName(mItem));
    }

    /// <summary>
    /// Asks the store to replace the old item's subscription with the new one.
    /// </summary>
    public void upgardeChargeTo(int newCid, int oldCid, int itemIdFor, int consumePath, Action<bool> _callback)
    {
        PayItem oldItem = U3DPayConfig.GetPayItem(oldCid);
        if (StartCharge(newCid, true, itemIdFor, consumePath, _callback, oldItem != null))
            mJava.CallStatic("upgradeCharge", StoreName(oldItem), StoreName(mItem));
    }

    /// <summary>
    /// Keeps the request until the store answers; an unknown item, the editor or a missing Java
    /// class answers false at once.
    /// </summary>
    bool StartCharge(int cId, bool isBuyItem, int itemIdFor, int consumePath, Action<bool> _callback, bool known)
    {
        mChargeId = cId;
        mIsBuyItem = isBuyItem;
        mItemIdFor = itemIdFor;
        mConsumePath = consumePath;
        mCallback = _callback;
        mItem = U3DPayConfig.GetPayItem(cId);
        if (mItem != null && known && !Application.isEditor && mJava != null) return true;
        Answer(false);
        return false;
    }

    void OnPaySuccess(string goodsId)
    {
        if (mItem == null || goodsId != StoreName(mItem)) return;
        float price = U3DPayConfig.Instance.isMIPay ? mItem.miPrice : mItem.gpPrice;
        PlayerPrefs.SetFloat("JALDELIX_TotalPay", TotalPay + price);
        PlayerPrefs.SetFloat("JALDELIX_TodayPay", TodayPay + price);
        PlayerPrefs.SetString("JALDELIX_PayDay", Today);
        Answer(true);
    }

    void OnPayFail(string goodsId, string msg)
    {
        if (mItem != null) Answer(false);
    }

    // The payment log goes out on success and failure alike.
    void Answer(bool success)
    {
        JALDELIX.log.SendPaymentLog(mIsBuyItem, mChargeId, mItemIdFor, mConsumePath);
        var callback = mCallback;
        mItem = null;
        mCallback = null;
        if (callback != null) callback(success);
    }

    static string StoreName(PayItem item)
    {
        return U3DPayConfig.Instance.isMIPay ? item.miName : item.gpName;
    }

    public void CheckMonthValidate(int chargeId, Action<bool> _callback)
    {
        PayItem item = U3DPayConfig.GetPayItem(chargeId);
        if (Application.isEditor || mJava == null || item == null)
        {
            _callback(false);
            return;
        }
        mJava.CallStatic("checkMonthValidate", StoreName(item), OnShareResult.Create("CheckMonthValidate_Result_", _callback));
    }

    /// <summary>
    /// Java gets the store names as a JSON array and answers with the array of the valid ones.
    /// </summary>
    public void CheckMulMonthValidate(List<int> chargeIds, Action<List<int>> _callback)
    {
        var names = new Dictionary<string, int>();
        for (int i = 0; i < chargeIds.Count; i++)
        {
            PayItem item = U3DPayConfig.GetPayItem(chargeIds[i]);
            if (item != null) names[StoreName(item)] = chargeIds[i];
        }
        if (Application.isEditor || mJava == null || names.Count == 0)
        {
            _callback(new List<int>());
            return;
        }
        var goPlatform = new GameObject("CheckMulMonthValidate_Result_" + System.DateTime.Now.Ticks);
        var callCB = goPlatform.AddComponent<OnStringResult>();
        callCB.callback = delegate (string data)
        {
            var valid = new List<int>();
            var ja = __Json.Deserialize(data) as List<object>;
            if (ja != null)
            {
                for (int i = 0; i < ja.Count; i++)
                {
                    if (ja[i] != null && names.ContainsKey(ja[i].ToString())) valid.Add(names[ja[i].ToString()]);
                }
            }
            _callback(valid);
        };
        mJava.CallStatic("checkMulMonthValidate", __Json.Serialize(new List<string>(names.Keys)), goPlatform.name);
    }

    public float TotalPay
    {
        get { return PlayerPrefs.GetFloat("JALDELIX_TotalPay", 0); }
    }

    // Today's sum counts only while the last successful charge was made today.
    public float TodayPay
    {
        get { return PlayerPrefs.GetString("JALDELIX_PayDay", "") == Today ? PlayerPrefs.GetFloat("JALDELIX_TodayPay", 0) : 0; }
    }

    static string Today
    {
        get { return System.DateTime.Now.ToString("yyyy-MM-dd"); }
    }
}
