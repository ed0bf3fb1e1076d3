// Stand-in for the Supersonic (ironSource) ads SDK: an agent with a rewarded video ready after
// initRewardedVideo; showing it prints, pays out through SupersonicEvents and closes.
using System;
using UnityEngine;

public class SupersonicPlacement
{
	readonly string name;

	public SupersonicPlacement(string placementName) { name = placementName; }

	public override string ToString() { return name; }
}

public static class SupersonicEvents
{
	public static event Action<SupersonicPlacement> onRewardedVideoAdRewardedEvent;

	internal static void Rewarded(SupersonicPlacement p) { onRewardedVideoAdRewardedEvent?.Invoke(p); }
}

public static class Supersonic
{
	// Setting for the host and tests: no rewarded video is ever ready.
	public static bool NoVideo;
	public static SupersonicIAgent Agent { get; } = new LocalAgent();

	class LocalAgent : SupersonicIAgent
	{
		bool video, interstitial, offerwall;

		static void Print(string s) { EngineHost.Print("supersonic: " + s); }

		public void start() { Print("started"); }
		/// <summary>
		/// These four calls do nothing here. The real agent passes app lifecycle and user details
		/// on to the native SDK.
		/// </summary>
		public void onResume() { }
		public void onPause() { }
		public void setAge(int age) { }
		public void setGender(string gender) { }

		public void initRewardedVideo(string appKey, string userId) { video = true; Print("rewarded video initialised for " + userId); }
		public bool isRewardedVideoAvailable() { return video && !NoVideo; }
		public void showRewardedVideo() { showRewardedVideo("DefaultRewardedVideo"); }
		public void showRewardedVideo(string placementName)
		{
			if (!isRewardedVideoAvailable()) { Print("no rewarded video ready"); return; }
			SupersonicPlacement p = getPlacementInfo(placementName);
			Print("rewarded video plays (" + p + ")");
			// The reward event fires before showRewardedVideo returns and no video is shown. The
			// real SDK raises it later, after the user has watched the video.
			SupersonicEvents.Rewarded(p);
			Print("rewarded video closed");
		}
		public SupersonicPlacement getPlacementInfo(string name) { return new SupersonicPlacement(name); }

		public void initInterstitial(string appKey, string userId) { interstitial = true; }
		public void showInterstitial() { Print(interstitial ? "interstitial shown and closed" : "no interstitial ready"); }
		public bool isInterstitialAdAvailalbe() { return interstitial; }

		public void initOfferwall(string appKey, string userId) { offerwall = true; }
		public void showOfferwall() { Print(offerwall ? "offerwall shown and closed" : "no offerwall ready"); }
		public bool isOfferwallAvailable() { return offerwall; }
		public void getOfferwallCredits() { Print("offerwall credits: 0"); }
	}
}
