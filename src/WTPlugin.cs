/*
 * Static wrapper that forwards setup and purchase calls to a Java class; off Android, each call
 * returns without doing anything.
 */
using UnityEngine;

public class WTPlugin
{
	private static AndroidJavaClass _plugin;

	static WTPlugin()
	{
		if (Application.platform != RuntimePlatform.Android)
			return;
		_plugin = new AndroidJavaClass("com.wildtangent.unity.WTPlugin");
	}
	
	// initializes WT class.  This should be used when the app starts.
	public static void init(string partnerName, string siteName, string gameName, string signatureKey)
	{
		if (Application.platform != RuntimePlatform.Android)
			return;
		_plugin.CallStatic("initWT", partnerName, siteName, gameName, signatureKey);
	}

	public static void startPurchase(string itemName)
	{
		if (Application.platform != RuntimePlatform.Android)
			return;
		// Passes the name of the GameObject that hosts WTPurchaseCallback, which handles the
		// result string.
		_plugin.CallStatic( "initPurchase", itemName, "WTManager" );
	}
}
