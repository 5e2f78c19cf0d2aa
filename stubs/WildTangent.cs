// Stand-in for WildTangent's Java plugin class com.wildtangent.unity.WTPlugin, which AndroidJavaClass
// finds by that name. It answers a purchase on the next frame to the object and method that the game
// names: "Error", or the bought item once a test's own call set Billing.s_PayPurchases.
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace com.wildtangent.unity
{
	public static class WTPlugin
	{
		public static void initWT(string partnerName, string siteName, string gameName, string signatureKey)
		{
			Debug.Log("WT plugin started for " + gameName);
		}

		public static void initPurchase(string itemName, string callbackObject)
		{
			string answer = Billing.s_PayPurchases ? JsonSerializer.Serialize(new Dictionary<string, string> { { "ItemName", itemName } }) : "Error";
			Host.UnitySendMessage(callbackObject, "WTPurchaseCallback", answer);
		}
	}
}
