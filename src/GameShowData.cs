/*
 * Holds the display data for one promoted game, built from JSON. One Parse overload deserializes a
 * string first, and the other takes a dictionary that is already parsed. Both use the same key
 * mapping: download_link goes to downloadUrl, url_scheme to packageName and screen to
 * isHorizontal. Both return null instead of throwing when parsing fails. Each parsed instance gets
 * a clickEvt that passes the instance and the click position to JALDELIX.CallPushEvent.
 */
using System;
using System.Collections.Generic;

public class GameShowData
{
	public int id;
    public string title;
    public string icon;
    public string description;
    public string downloadUrl;
    public string img;
    public string banner;
    public bool isHorizontal;
    
    internal string logoFilePath;
    public Action<int> clickEvt;
    public string packageName;
    /// <summary>
    /// Returns def when the dictionary is null or lacks the key; otherwise it returns the value's
    /// ToString.
    /// </summary>
    static string TryGetForDic(Dictionary<string, object> dic, string key, string def)
    {
        if (dic == null) return def;
        if (dic.ContainsKey(key)) return dic[key].ToString();
        return def;
    }

    internal static GameShowData Parse(string data)
    {
        try
        {
            // If data is not a JSON object, the cast gives null, the id lookup throws, and the
            // catch returns null.
            var json = __Json.Deserialize(data) as Dictionary<string, object>;
            var result = new GameShowData();
            // id is required: a missing key or non-integer text throws, so the whole parse yields
            // null.
            result.id = int.Parse(json["id"].ToString());
            result.title = TryGetForDic(json, "title", "");
            result.icon = TryGetForDic(json, "icon", "");
            result.description = TryGetForDic(json, "description", "");
            result.downloadUrl = TryGetForDic(json, "download_link", "");
            result.img = TryGetForDic(json, "img", "");
            result.banner = TryGetForDic(json, "banner", "");
            result.packageName = TryGetForDic(json, "url_scheme", "");
            // screen defaults to "0", so a missing key gives false; only the integer 1 gives true.
            result.isHorizontal = int.Parse(TryGetForDic(json, "screen", "0")) == 1;
            // The lambda captures result, so the callback always reports this same instance.
            result.clickEvt = (pos) =>
            {
                JALDELIX.CallPushEvent(result, pos);
            };
            return result;
        }
        catch (Exception)
        {
            return null;
        }
    }

    internal static GameShowData Parse(Dictionary<string, object> json)
    {
        // A null dictionary returns null before any parsing is tried.
        if (json == null) return null;
        try
        {
            var result = new GameShowData();
            result.id = int.Parse(json["id"].ToString());
            result.title = TryGetForDic(json, "title", "");
            result.icon = TryGetForDic(json, "icon", "");
            result.description = TryGetForDic(json, "description", "");
            result.downloadUrl = TryGetForDic(json, "download_link", "");
            result.img = TryGetForDic(json, "img", "");
            result.banner = TryGetForDic(json, "banner", "");
            result.packageName = TryGetForDic(json, "url_scheme", "");
            result.isHorizontal = int.Parse(TryGetForDic(json, "screen", "0")) == 1;
            result.clickEvt = (pos) =>
            {
                JALDELIX.CallPushEvent(result, pos);
            };
            return result;
        }
        catch (Exception)
        {
            return null;
        }
    }
}
