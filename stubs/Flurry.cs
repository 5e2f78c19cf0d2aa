// Stand-in for the Flurry analytics plugin on Android: it keeps the session's user id and every event
// sent, so a run can read them, and logs each.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class FlurryAndroid
{
	public static string s_UserId;
	public static readonly List<KeyValuePair<string, Dictionary<string, string>>> s_Events = new List<KeyValuePair<string, Dictionary<string, string>>>();

	static FlurryAndroid()
	{
		Host.Resetting += () =>
		{
			s_UserId = null;
			s_Events.Clear();
		};
	}

	public static void onStartSession(string apiKey, bool initializeInUnity, bool enableLogging)
	{
		Debug.Log("Flurry session started");
	}

	public static void setUserID(string userId)
	{
		s_UserId = userId;
	}

	public static void logEvent(string eventName, Dictionary<string, string> parameters)
	{
		s_Events.Add(new KeyValuePair<string, Dictionary<string, string>>(eventName, parameters));
		Debug.Log("Flurry event " + eventName + ": " + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)));
	}
}
