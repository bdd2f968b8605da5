/*
 * Bridges SDK callbacks into the game through a MonoBehaviour that keeps a fixed name and survives
 * scene loads. It receives string payloads and passes them to one of three places: the handler
 * JALDELIX holds, Action fields set by other code, or JALDELIX.mInf. Handlers are looked up when
 * needed, and a payload with no handler is dropped. Mission orders are the exception: they are
 * queued in JALDELIX.missOrdersBeforeEventReg until their event is set.
 */
using UnityEngine;
using System;

public class SDKLinkUI : MonoBehaviour {


    private SDKCallbackInf _inf;
    private SDKCallbackInf inf
    {
        get
        {
            // The handler is cached only once it is non-null, so a callback registered later is
            // still found on the next call.
            if (_inf == null)
            {
                _inf = JALDELIX.user.callback;
            }
            return _inf;
        }
    }


    private static SDKLinkUI _instance;
    internal static SDKLinkUI Instance
    {
        get
        {
            if (_instance == null)
            {
                // The scene lookup result is cached on first use; if no SDKLinkUI exists it stays
                // null and the scene is searched again next time.
                _instance = FindObjectOfType<SDKLinkUI>();
            }
            return _instance;
        }
    }

	private void Awake()
	{
        // A fixed name lets anything that finds this object by name reach it, however it was
        // created.
        if ("SDKLinkUI" != name)
        {
            name = "SDKLinkUI";
        }
        DontDestroyOnLoad(gameObject);
	}

    internal void giveUserReward(string data)
    {
        if (inf != null)
            inf.giveUserReward(data);
    }



    internal void reduceUserItems(string items)
    {
        if (inf != null)
            inf.reduceUserItems(items);
    }

    private void AddItem(string data)
    {
      giveUserReward(data);

    }




    internal void getNeverReadMailNum()
    {
        int unReadCount = JALDELIX.user.getNeverReadMailNum();
        if (JALDELIX.mInf != null)
        {
            JALDELIX.mInf.OnMailCountChanged(unReadCount);
        }
    }




    internal Action<string> uploadRankCB;
    /// <summary>
    /// 上传游戏分数排行操作回调
    /// </summary>
    /// <param name="data">json 字符串，包含上传排行榜类型和上传操作结果</param>
    private void OnUploadRankScoreResultReceiver(string data)
    {
                             
         if (uploadRankCB != null)
                   uploadRankCB(data);
    }

    internal Action<string> getRanksDataCB;
    /// <summary>
    /// 获取排行榜数据操作回调
    /// </summary>
    /// <param name="data">json 字符串，包含获取的排行榜数据</param>
    private void OnGetRankDataResultReceiver(string data)
    {
        if (getRanksDataCB != null)
            getRanksDataCB(data);
    }


    private void QUARORIOMissionOrders(string data)
    {
        Debug.LogError("QUARORIOMissionOrders>>>>"+data);
        if (string.IsNullOrEmpty(data)) return;
        if (JALDELIX._onQUARORIOMissOrderEvent == null)
        {
            //save before evnet  reg
            JALDELIX.missOrdersBeforeEventReg.Add(data);
        }
        else
        JALDELIX._onQUARORIOMissOrderEvent(data);
    }
}
