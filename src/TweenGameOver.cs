/*
 * Animates the game-over screen each time its object is enabled. Each share icon and button is
 * first snapped to an offscreen anchored position. It is then moved into place by a 0.5-second
 * ease-in-out-sine LeanTween, with delays staggered from 0.3 to 1 second so the items arrive one
 * after another. The remove-ads button joins the sequence only while the no_ads flag in
 * ObscuredPrefs is false, and is hidden otherwise. The score panel grows from zero to full scale
 * at the same time.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class TweenGameOver : MonoBehaviour {

	//public variables
	public RectTransform scorePanel;
	public RectTransform skinButton;
	public RectTransform playButton;
	public RectTransform removeAds;
	//Share Flags Icons
	public RectTransform fbFlag;
	public RectTransform tweetFlag;
	public RectTransform shareFlagAndroid;
	public RectTransform shareFlagIOS;
	public RectTransform cherryPick;
	public RectTransform youTubeFlag;

	//-------------------------- Functions --------------------------

	//-------------------------- OnEnable()
	void OnEnable () {

        // Both platform share icons use the same slot and timing, dropping from y 700 to y 143;
        // resetting each start position here makes every re-enable replay the animation from the
        // top.
        shareFlagIOS.anchoredPosition = new Vector3(131f, 700f, 0f);
        LeanTween.move(shareFlagIOS, new Vector3(131f, 143f, 0f), 0.5f).setEase(LeanTweenType.easeInOutSine).setDelay(0.3f);
        
        shareFlagAndroid.anchoredPosition = new Vector3(131f, 700f, 0f);
        LeanTween.move(shareFlagAndroid, new Vector3(131f, 143f, 0f), 0.5f).setEase(LeanTweenType.easeInOutSine).setDelay(0.3f);
        
        fbFlag.anchoredPosition = new Vector3(-131f, 700f, 0f);
        LeanTween.move(fbFlag, new Vector3(-131f, 143f, 0f), 0.5f).setEase(LeanTweenType.easeInOutSine).setDelay(0.45f);
        
        tweetFlag.anchoredPosition = new Vector3(0f, 700f, 0f);
        LeanTween.move(tweetFlag, new Vector3(0f, 143f, 0f), 0.5f).setEase(LeanTweenType.easeInOutSine).setDelay(0.6f);
        
        // These items slide in from the right to x 0 instead of dropping from above.
        youTubeFlag.anchoredPosition = new Vector3(150f, -451f, 0f);
        LeanTween.move(youTubeFlag, new Vector3(0f, -451f, 0f), 0.5f).setEase(LeanTweenType.easeInOutSine).setDelay(0.75f);
        
        cherryPick.anchoredPosition = new Vector3(200f, -475f, 0f);
        LeanTween.move(cherryPick, new Vector3(0f, -475f, 0f), 0.5f).setEase(LeanTweenType.easeInOutSine).setDelay(0.9f);
        
        if (!ObscuredPrefs.GetBool("no_ads")) {
        removeAds.anchoredPosition = new Vector3(200f, -650f, 0f);
        LeanTween.move(removeAds, new Vector3(0f, -650f, 0f), 0.5f).setEase(LeanTweenType.easeInOutSine).setDelay(1f);
        }
        else {
        // With ads removed the button is deactivated rather than animated.
        removeAds.gameObject.SetActive(false);
        }



		
		// Reset to zero first so the 0.3-second scale-up starts from nothing on every enable.
		scorePanel.localScale = Vector3.zero;
		LeanTween.scale(scorePanel, Vector3.one, 0.3f).setEase(LeanTweenType.easeInSine);

	}//END OnEnable()
	//--------------------------


}//END TweenGameOver class
