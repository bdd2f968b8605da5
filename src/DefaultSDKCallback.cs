/*
 * Implements SDKCallback with placeholder behaviour: notifications only write to the Unity log,
 * and queries return fixed values, namely empty user data and 1 for score and level.
 */
using System.Collections.Generic;
using UnityEngine;

internal class DefaultSDKCallback : SDKCallback
{
    public void OnMailCountChanged(int count)
    {
        Debug.Log("OnMailCountChanged:" + count);
    }

    public void UseUIMode(int modeId)
    {
        Debug.Log("UseUIMode:" + modeId);
    }

    /// <summary>
    /// The reward items are ignored; only the raw data is logged.
    /// </summary>
    public void OnGotServerData(string data, List<GRewardItem> items)
    {
        Debug.Log("OnGotServerData:" + data);
    }

    public string GetUserData()
    {
        return "";
    }

    public void JumpPage(string data)
    {
        Debug.Log("JumpPage:" + data);
    }

    public int GetMaxScore()
    {
        return 1;
    }

    public int GetGameLevel(bool isMax)
    {
        return 1;
    }

    public void ShowTips(string tip)
    {
        // Tips are logged at error level, unlike the other callbacks here.
        Debug.LogError("ShowTips:" + tip);
    }
}
