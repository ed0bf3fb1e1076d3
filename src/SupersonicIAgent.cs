/*
 * Contract for an ad agent covering lifecycle, user data and three ad kinds: rewarded video,
 * interstitial and offerwall. Each kind is initialised with an app key and user id, then checked
 * for availability and shown.
 */
using UnityEngine;

//====================================================//
public interface SupersonicIAgent {
	void start();
	void onResume();
	void onPause();
	void setAge(int age);
	void setGender(string gender);
	void initRewardedVideo(string appKey, string userId);
	void showRewardedVideo();
	bool isRewardedVideoAvailable();
	/// <summary>
	/// Overload that shows a rewarded video for a named placement.
	/// </summary>
	void showRewardedVideo(string placementName);
	SupersonicPlacement getPlacementInfo(string name);

	void initInterstitial(string appKey, string userId);

	void showInterstitial();
	bool isInterstitialAdAvailalbe();

	void initOfferwall(string appKey, string userId);

	void showOfferwall();
	bool isOfferwallAvailable();
	void getOfferwallCredits();

}
