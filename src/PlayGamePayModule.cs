/*
 * Holds the data and receiver types behind the Play Games bridge. It parses JSON into
 * PlayGameUserInfo and SDKMessage, and it provides named GameObject receivers that survive scene
 * loads, turn a string from Java into a C# callback and by default remove themselves afterwards.
 * It also has an editor-only helper that posts test requests to a server.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayGameUserInfo {
	public string displayName;

	public string playerId;

	public string name;

	/// <summary>
	/// Returns null unless the text deserializes to a JSON object; missing keys become "".
	/// </summary>
	public static PlayGameUserInfo Parse(string data){
		Dictionary<string,object> _data = (__Json.Deserialize(data) as Dictionary<string,object>);
		if (_data == null)
			return null;
		PlayGameUserInfo ret = new PlayGameUserInfo ();
		ret.displayName = _data.ContainsKey("displayName")?_data["displayName"].ToString():"";
		ret.playerId = _data.ContainsKey("playerId")?_data["playerId"].ToString():"";
		ret.name = _data.ContainsKey("name")?_data["name"].ToString():"";
		return ret;
	}
}

public class SDKMessage
{
	/// <summary>
	/// -1 marks a message without "status"; a status that is not an integer becomes 0, because
	/// int.TryParse writes 0 on failure.
	/// </summary>
	public int status = -1;
	public string data = "";
	/// <summary>
	/// Every key except status and data, kept as strings; null when there are none, which tryGet
	/// treats as all keys missing.
	/// </summary>
	Dictionary<string,string> values = null;

	public string tryGet(string key, string defaultVal = "")
	{
		if (values == null || !values.ContainsKey (key))
			return defaultVal;
		return values[key];
	}

	public static SDKMessage Parse(string message){
		SDKMessage sdkMessage = new SDKMessage();
		// Null or empty input keeps the defaults: status -1, data "", no values.
		if (string.IsNullOrEmpty (message)) {
			
		} else {
			Dictionary<string,object> m = (__Json.Deserialize(message) as Dictionary<string,object>);
			if (m != null) {
				if (m.ContainsKey ("status"))
					int.TryParse (m ["status"].ToString (), out sdkMessage.status);
				if (m.ContainsKey ("data"))
					sdkMessage.data = m ["data"].ToString ();
				// Example: {"status":"1","data":"x","id":"p"} yields status 1, data "x" and values
				// {"id":"p"}.
				foreach (string key in m.Keys) {
					if ("status".Equals (key) || "data".Equals (key))
						continue;
					if(sdkMessage.values == null)
						sdkMessage.values = new Dictionary<string, string>();
					sdkMessage.values.Add (key, m [key].ToString ());
				}
			}
		}
		return sdkMessage;
	}
}

internal class OnShareResult : MonoBehaviour
{
	internal Action<bool> callback = null;

	internal void OnResult (string data)
	{
		int status = 0;
		// Empty or non-numeric answers parse to 0 and report failure; only an answer that parses
		// to 1 reports success.
		int.TryParse (data, out status);
		// 如果返回值为1，那么分享成功，其他则分享失败
		if (status == 1) {
			callback (true);
		} else {
			callback (false);
		}

		// Destroying the object after the callback means each receiver answers once.
		GameObject.DestroyObject (gameObject);
	}

	void Awake(){
		// Keeps the receiver alive across scene loads while its answer is pending.
		DontDestroyOnLoad (gameObject);
	}

	/// <summary>
	/// Makes a one-shot receiver for the callback and gives its name, to which Java answers.
	/// </summary>
	internal static string Create (string prefix, Action<bool> callback)
	{
		var goPlatform = new GameObject (prefix + DateTime.Now.Ticks);
		goPlatform.AddComponent<OnShareResult> ().callback = callback;
		return goPlatform.name;
	}
}

internal class OnStringResult : MonoBehaviour {

	internal Action<string> callback = null;
	/// <summary>
	/// When true, OnResult removes the receiver after the first answer: only the component if the
	/// GameObject name contains "SDKLinkUI", otherwise the whole object.
	/// </summary>
	internal bool autoDestroy = true;

	internal void OnResult (string data)
	{
		callback (data);

		if (autoDestroy) {
			if (gameObject.name.Contains ("SDKLinkUI")) {
				Destroy (this);
			} else {
				DestroyObject (gameObject);
			}
		}
	}
	void Awake(){
		DontDestroyOnLoad (gameObject);
	}
}



/// <summary>
/// 这个类的目的是为了模拟手机的交互,使用方法看注释即可
/// </summary>
public class ServerTest :  MonoBehaviour {
	/**
	 * 你可以在场景中挂载ServerTest脚本，用来在PC上测试服务器的一些访问请求,手机无效
	 */
	private static ServerTest _instance = null;
	/// <summary>
	/// In the editor, logs a hint when no instance has registered; Awake stores an instance only in
	/// the editor, so on a device this returns null.
	/// </summary>
	public static ServerTest Instance { get {
			if (Application.isEditor && _instance==null)
				Debug.LogError("你可以在场景中挂载ServerTest脚本，用来在PC上测试服务器的一些访问请求,手机无效");
			return _instance;
		}}

	public string channelId = "9000000";
	public int appId = 0;
	public string uid = "";
	public string version = "1";

	void Awake() {
		if (Application.isEditor) {
			DontDestroyOnLoad (gameObject);
			_instance = this;
		}
	}

	/// <summary>
	/// Posts only in the editor and with a callback; otherwise the coroutine ends at once without
	/// calling back. The fixed fields go into the form first, then each entry of datas.
	/// </summary>
	public System.Collections.IEnumerator getFromServer (string url, Dictionary<string, string> datas, Action<string> callback){	
		if (Application.isEditor && callback != null){
			url = "http://api.gameserver.example/" + url;
			WWWForm form = new WWWForm();
			form.AddField ( "channel_id", channelId);
			form.AddField ( "app_id", appId);
			form.AddField ( "guid", uid);
			form.AddField ( "version", version);
			form.AddField ("unlock", 1);
			if (datas != null) {
				foreach (string key in datas.Keys) {
					string val = datas[key];
					form.AddField(key,val);
				}
			}
			WWW www = new WWW (url, form);

			// Waits for the request to finish, then passes the response text to the callback
			// before disposing the request.
			yield return www;
			callback (www.text);
			www.Dispose ();
		}

	}

	public void getFromServer_ (string url, Dictionary<string, string> datas, Action<string> callback){
		// The coroutine runs on this component, so it stops if its GameObject is destroyed or
		// deactivated.
		StartCoroutine (getFromServer (url, datas, callback));
	}
}
