/*
 * Holds the product catalogue set up on a persistent object and indexes it by charge id. Awake
 * publishes the instance and fills a static map. GetPayItem looks items up in that map.
 * getAllCharges reads the list directly and returns store product names for the active channel.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class U3DPayConfig : MonoBehaviour {
    public static U3DPayConfig Instance;
    public List<PayItem> GPPayItems;
    public bool isMIPay;

    void Awake() {
        Instance = this;
        DontDestroyOnLoad(gameObject);

        // With an empty list the static map keeps whatever earlier contents it had.
        if (GPPayItems == null || GPPayItems.Count == 0) return;

        payIndexMaps.Clear();
        for (int i = 0; i < GPPayItems.Count; i++) {
            PayItem p = GPPayItems[i];
            if (p == null) continue;

            // Items lacking both a gp and an ios name are left out of the map; a repeated chargeId
            // overwrites the earlier item.
            if (string.IsNullOrEmpty(p.gpName) && string.IsNullOrEmpty(p.iosName)) continue;

            payIndexMaps[p.chargeId] = p;
            Debug.Log("++" + p.chargeId + " , " + p.gpName + " , " + p.gpPrice);
        }
    }

    static Dictionary<int, PayItem> payIndexMaps = new Dictionary<int, PayItem>();
    /// <summary>
    /// Returns null for unknown ids or before any Awake has filled the map.
    /// </summary>
    internal static PayItem GetPayItem(int chargeId) {
        Debug.Log("GetPayItem:" + chargeId + " , " + payIndexMaps.ContainsKey(chargeId));
        if (payIndexMaps == null || payIndexMaps.Count == 0) return null;
        if (!payIndexMaps.ContainsKey(chargeId)) return null;
        PayItem p = payIndexMaps[chargeId];
        return p;
    }

    //bool?为null，是全部，true是月卡，false是非月卡
    internal static string[] getAllCharges(bool? isMonth) {
        // A null isMonth returns every item; true keeps only monthly items, false only non-monthly
        // ones.
        var lis = new List<string>();
        var inst = Instance;
        if (inst == null) {
            // Falls back to a scene search when Awake has not run yet.
            inst = GameObject.FindObjectOfType<U3DPayConfig>();
        }

        for (int i = 0; i < inst.GPPayItems.Count; i++) {
            var pi = inst.GPPayItems[i];
            if (pi == null) continue;
            if (isMonth != null && ((isMonth == true && !pi.isMonthly) || (isMonth == false && pi.isMonthly))) continue;
            // isMIPay selects miName over gpName, so the array holds names for one channel only.
            if (inst.isMIPay) {
                lis.Add(pi.miName);
            }
            else {
                lis.Add(pi.gpName);
            }
        }

        return lis.ToArray();
    }
}

[Serializable]
public class PayItem {
    public int chargeId;
    public bool isMonthly;//月卡
    public string displayName;
    public string gpName;
    public float gpPrice;//商品定价，gp渠道独有
    public string miName;
    public float miPrice;//商品定价，米的渠道独有
    public string iosName;
    public float iosPrice;	//商品定价，ios独有

}
