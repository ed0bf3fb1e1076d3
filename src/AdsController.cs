using UnityEngine;

/// <summary>
/// Rewarded video through the Supersonic agent. A video that pays out sets
/// AppSettings.WatchedRewardedVideo, which GameController turns into a level restart.
/// </summary>
public class AdsController : MonoBehaviour {

	public string appKey = "YOUR_SUPERSONIC_APP_KEY";
	public string userId = "player";

	//-------------------------- Start()
	void Start () {

		SupersonicEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;
		Supersonic.Agent.start();
		Supersonic.Agent.initRewardedVideo(appKey, userId);

	}//END Start()
	//--------------------------


	// The events are static, so a destroyed controller must stop listening.
	void OnDestroy () {

		SupersonicEvents.onRewardedVideoAdRewardedEvent -= RewardedVideoAdRewardedEvent;

	}//END OnDestroy()


	//-------------------------- ShowRewardedVideo()
	public bool ShowRewardedVideo()
	{
		if (!Supersonic.Agent.isRewardedVideoAvailable())
		{
			return false;
		}

		Supersonic.Agent.showRewardedVideo();
		return true;
	}//END ShowRewardedVideo()
	//--------------------------


	void RewardedVideoAdRewardedEvent(SupersonicPlacement placement)
	{
		Debug.Log("Rewarded video paid out: " + placement);
		AppSettings.WatchedRewardedVideo = true;
	}

}//END AdsController class
