/*
 * Sends analytics events from Unity to a static Java class through an AndroidJavaClass bridge.
 * Init must run first; until then mJava stays null and every send method returns without doing
 * anything. In the editor, Init creates no bridge and each method also skips the call. The charge
 * methods look up a pay item by id and send its gpName, displayName, chargeId and gpPrice as JSON
 * text fields.
 */
using UnityEngine;
using System.Collections.Generic;
class Analystics
{
    AndroidJavaClass mJava;
    internal void Init()
    {
        if (Application.isEditor) return;
        // This is only reached outside the editor, so mJava is set just on device builds.
        mJava = new AndroidJavaClass("com.games.gp.sdks.analysis.Analystics");
    }
    public void SendLog(string category, string action, string label)
    {
        if (!Application.isEditor)
        {
            if (mJava != null)
            {
				mJava.CallStatic("Send", category, action, label);
            }
        }
    }
	public void SendStreamEvent(string eventName,string param,bool newUserEvent){
		if (!Application.isEditor)
		{
			if (mJava != null)
			{
				// The Java side gets the flag as the integer 1 or 0, not as a bool.
				mJava.CallStatic("sendStreamEvent", eventName, param, newUserEvent?1:0);
			}
		}
	}
	/// <param name="pageName">like 'rank'</param>
	/// <param name="ids">pay ids</param>
	public void SendViewCharges(string pageName, List<int> ids)
    {
		if (!Application.isEditor)
		{
			if (mJava == null) return;
			// A null or empty id list sends no event at all, not an empty array.
			if (ids == null || ids.Count==0) return;
			List<Dictionary<string,string>> products= new List<Dictionary<string,string>>();
			for(int i=0;i<ids.Count;i++)
			{
				var item = U3DPayConfig.GetPayItem(ids[i]);
				var product  = new Dictionary<string,string>();
				product.Add("id", item.gpName);
				product.Add("name", item.displayName);
				// Joining with "" turns the numbers into strings, so every value in the dictionary
				// is a string.
				product.Add("index", ""+item.chargeId);
				product.Add("price", ""+item.gpPrice);
				products.Add(product);
			}
			// The JSON is an array with one object per id; for example, ids [3, 5] gives two
			// objects.
			var json = __Json.Serialize(products);
			mJava.CallStatic("sendViewCharges", pageName, json);
		}
	}
	
	/// <param name="pageName">like 'rank'</param>
	/// <param name="chargeId">pay id</param>
	public void SendCallCharge(string pageName,int chargeId){
		if (!Application.isEditor)
		{
			if (mJava == null) return;
			var item = U3DPayConfig.GetPayItem(chargeId);
			var product  = new Dictionary<string,string>();
			product.Add("id", item.gpName);
			product.Add("name", item.displayName);
			product.Add("index", ""+item.chargeId);
			product.Add("price", ""+item.gpPrice);
			// A single object is sent here, not the array that SendViewCharges sends.
			string json = __Json.Serialize(product);
			mJava.CallStatic("sendCallCharge", pageName, json);
		}
	}
	public void SendChargeSuccess(string pageName,int chargeId){
		if (!Application.isEditor)
		{
			if (mJava == null) return;
			var item = U3DPayConfig.GetPayItem(chargeId);
			var product  = new Dictionary<string,string>();
			product.Add("id", item.gpName);
			product.Add("name", item.displayName);
			product.Add("index", ""+item.chargeId);
			product.Add("price", ""+item.gpPrice);
			string json = __Json.Serialize(product);
			mJava.CallStatic("sendChargeSuccess", pageName, json);
		}
	}
}
