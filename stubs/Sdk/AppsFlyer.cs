// Stand-in for the AppsFlyer attribution SDK: prints the events the game tracks.
using UnityEngine;

public static class AppsFlyer
{
	static string currency = "";

	public static void setCurrencyCode(string code) { currency = code; }

	public static void trackEvent(string eventName, string eventValue)
	{
		EngineHost.Print("appsflyer: " + eventName + " " + eventValue + (currency == "" ? "" : " " + currency));
	}
}
