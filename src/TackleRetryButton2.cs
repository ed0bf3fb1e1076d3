/*
 * Sets up the retry options shown after a tackle and handles the retry paid for with a video,
 * using TackledCounterUpdateScript.retryClicked to stop that countdown from ending the game.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class TackleRetryButton2 : MonoBehaviour {

	public GameObject retryAd;
	public GameObject retryFree;
	public GameObject retryError;
	public AdsController adsController;
	bool result;
	public TackledCounterUpdateScript tackledCounter;

	void OnEnable () {
		Time.timeScale = 1;
		SoundManagerScript.GetInstance ().PlayWhistle ();

		retryError.SetActive (false);

		// Players with no_ads, and anyone on level 0, get the free retry; everyone else must watch
		// a video.
		if (ObscuredPrefs.GetBool ("no_ads") || AppSettings.Level == 0 ) {
			retryAd.SetActive (false);
			retryFree.SetActive (true);
		}

		else {
			retryAd.SetActive (true);
			retryFree.SetActive (false);
		}
	}

	public void HideError()
	{
		retryError.SetActive (false);
		tackledCounter.retryClicked = false;
	}

	public void RetryAdButton()
	{
		Debug.Log ("ddddddddddddddddddddddddddddddd");
		GameController.IsVideoPause = true;
		// IsVideoPause is set before the call and cleared again when no video could be shown.
		if (!adsController.ShowRewardedVideo ()) 
		{
			retryError.SetActive (true);
			Debug.Log ("NO REWARDED VIDEO READY");
			GameController.IsVideoPause = false;
		} 
		else 
		{
			ObscuredPrefs.SetInt("retries_this_session", ObscuredPrefs.GetInt("retries_this_session") + 1);
			tackledCounter.retryClicked = true;
			retryError.SetActive (false);
		}
	}


}
