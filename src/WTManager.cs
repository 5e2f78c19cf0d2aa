/*
 * Turns purchase results from the Android plugin into static events: Error signals failure, and
 * any other text is read as JSON.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Prime31;

public class WTManager : MonoBehaviour
{
	public static event Action<string> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;
	
	public void Start()
	{
		DontDestroyOnLoad( gameObject );
	}
	
	public void WTPurchaseCallback(string outputStr)
	{
		if (outputStr == "Error") {
			purchaseFailedEvent.fire(outputStr);
			return;
		}
		Dictionary<string, object> dict = outputStr.dictionaryFromJson();
		// Throws if the JSON lacks an ItemName key.
		string item = dict["ItemName"].ToString();
		purchaseSucceededEvent.fire(item);
	}
}
