/*
 * Declares the callbacks an SDK layer uses to query game state, hand over server rewards and show
 * UI.
 */
using System.Collections.Generic;

public interface SDKCallback
{
    void OnMailCountChanged(int count);
	void UseUIMode(int modeId);
	void OnGotServerData(string data,List<GRewardItem> items);
	string GetUserData();
	void JumpPage(string data);
    int GetMaxScore();
    int GetGameLevel(bool isMax);
    void ShowTips(string tip);
}
