/*
 * iOS ad credentials kept as inspector fields with the same defaults as the constants; no
 * behaviour is overridden, so the base methods apply.
 */
using UnityEngine;

public class AdsManageriOS : AdsManager
{
	const string m_TestAppId = "YOUR_CHARTBOOST_IOS_APP_ID";
	const string m_TestAppSignature = "YOUR_CHARTBOOST_IOS_APP_SIGNATURE";
	
	
	public string m_AppID = "YOUR_CHARTBOOST_IOS_APP_ID";
	public string m_AppSignature = "YOUR_CHARTBOOST_IOS_APP_SIGNATURE";
}
