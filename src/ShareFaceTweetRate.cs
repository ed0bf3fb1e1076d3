/*
 * Backs the end-of-game share and rating UI. Each public button handler defers its work through
 * Invoke with a method-name string. The deferred work opens a Facebook feed dialog or a Twitter
 * intent built from URL-escaped parameters, opens an external page, or, on device, sends a
 * screenshot through an Android share chooser. The rate pop-up depends on two persisted
 * ObscuredPrefs integers: "gamesToRate" must reach 5 before it shows, and "rate" values 1 and 3
 * keep it hidden while 0 or 2 let it open. Rate, RateLater and NeverRate all end in TweenAway,
 * which slides the pop-up off and later restores it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;

public class ShareFaceTweetRate : MonoBehaviour
{
	private const string FACEBOOK_APP_ID = "YOUR_FACEBOOK_APP_ID";
	private const string FACEBOOK_URL = "http://www.facebook.com/dialog/feed";
	private const string TWITTER_ADDRESS = "http://twitter.com/intent/tweet";
	private const string TWEET_LANGUAGE = "en";


	public GameObject ratePopUp;
	public GameObject androidShare;
	public GameObject iOSShare;
	public int score;
	private CheckInternetConnection internetConnection;
	private RectTransform rateRectTransform;
	private Vector2 rateStartPosition;


	private bool isProcessing = false;

	private void Awake()
	{
		internetConnection = FindObjectOfType<CheckInternetConnection>();
	}

	private void Start ()
	{
		rateRectTransform = ratePopUp.GetComponent<RectTransform>();
		// Saved so that DisableRatePopUp can put the pop-up back where it started after TweenAway
		// slides it away.
		rateStartPosition = rateRectTransform.anchoredPosition;
	}

	private void OnEnable()
	{
		// The value shared as the goal count is AppSettings.Level.
		score = AppSettings.Level;
		// Every time the panel is enabled, the Android share button is shown and the iOS one is
		// hidden.
		androidShare.SetActive(true);
		iOSShare.SetActive(false);
		HandleRatePopUp();
	}

	
	private void HandleRatePopUp()
	{
		// When offline nothing here runs, so the pop-up keeps whatever active state it already
		// had.
		if(internetConnection.internetConnection)
		{
			
			if(ObscuredPrefs.GetInt("gamesToRate") >= 5)
			{
				ratePopUp.SetActive(true);
			}
			else
			{
				ratePopUp.SetActive(false);
			}
			
			// This is checked after the count test, so a stored 1 (rated) or 3 (never) hides the
			// pop-up even when five or more games have passed.
			if(ObscuredPrefs.GetInt("rate") == 1 || ObscuredPrefs.GetInt("rate") == 3)
			{
				ratePopUp.SetActive(false);
			}
			
		}
	}
	
	public void ShareIntentAndroid()
	{
		Debug.Log("Starting share intent android button");
		// The string must match a method name on this class, because Invoke finds the method by
		// name and runs it 0.1 s later.
		Invoke("ShareIntentAndroid2", .1f);
	}

	private void ShareIntentAndroid2()
	{
		StartCoroutine(ShareScreenshot());
	}

	public void CherryPickButton()
	{
		Invoke("CherryPickButton2", .1f);
	}
	private void CherryPickButton2()
	{
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
	}

	public void YouTubeButton()
	{
		Invoke("RedirectToYouTubeURL", .1f);
	}

	
	private void RedirectToYouTubeURL()
	{
		Application.OpenURL("https://www.youtube.com/user/ExampleStudio");
	}

	public void FacebookButton()
	{
		Invoke("FacebookButton2", .1f);
	}

	private void RedirectToFacebookURL()
	{
		Application.OpenURL("https://www.facebook.com/examplestudio");
	}

	private void FacebookButton2()
	{
		string linkParameter = "http://goo.gl/4QjjOC";
		string nameParameter = "Dribble Hero";
		string captionParameter = "by Welvinor Games";
		// score is the value copied in OnEnable, so the shared count is fixed at the moment the
		// panel was last enabled.
		string descriptionParameter = "Just scored " + score + " goals in Dribble Hero! Beat that!";
		string pictureParameter = "http://scproxy-prod.adobecc.com/api?X-Location=https%3A%2F%2Fcc-eu1-prod.adobesc.com%2Fapi%2Fv1%2Fassets%2F963abd4d-f721-4f0d-80d9-d85511edf197%2Frenditions%2Fjpg%2F500?&link=6dbfaef2-0ad5-42a5-70ca-5ec83c1fb044";
		string redirectParameter = "http://www.facebook.com/";
		
		ShareToFacebook(linkParameter, nameParameter, captionParameter, descriptionParameter, pictureParameter, redirectParameter);
	}


	public void TwitterButton()
	{
		Invoke("TwitterButton2", .1f);
	}

	
	private void RedirectToTwitterURL()
	{
		Application.OpenURL("https://www.twitter.com/examplestudio");
	}

	private void TwitterButton2()
	{
		string textToDisplay = "Just scored " + score + " goals in Dribble Hero! Beat that!";  
		ShareToTwitter(textToDisplay);
	}


	private void ShareToFacebook(string linkParameter, string nameParameter, string captionParameter, string descriptionParameter, string pictureParameter, string redirectParameter )
	{
		
		Application.OpenURL(FACEBOOK_URL + 
		                    "?app_id=" + FACEBOOK_APP_ID + 
		                    "&link=" + WWW.EscapeURL(linkParameter) +
		                    "&name=" + WWW.EscapeURL(nameParameter) +
		                    "&caption=" + WWW.EscapeURL(captionParameter) +
		                    "&description=" + WWW.EscapeURL(descriptionParameter) +
		                    "&picture=" + WWW.EscapeURL(pictureParameter) +
		                    "&redirect_uri=" + WWW.EscapeURL(redirectParameter));
	}	
	
	private void ShareToTwitter(string textToDisplay)
	{
		
		Application.OpenURL(TWITTER_ADDRESS +
		                    "?text=" + WWW.EscapeURL(textToDisplay) + 
		                    "&lang=" + WWW.EscapeURL(TWEET_LANGUAGE));
		
	}


	public void OpenRatePopUp()
	{
		// Unlike HandleRatePopUp, this ignores the games count and the connection state. It opens
		// only when the player has neither rated nor refused.
		if(ObscuredPrefs.GetInt("rate") == 0 || ObscuredPrefs.GetInt("rate") == 2)
		{
			ratePopUp.SetActive(true);
		}
	}
	
	public void Rate()
	{
		Application.OpenURL("http://www.studio.example/soccerhero/rateus_android.php");
		ObscuredPrefs.SetInt("rate", 1);
		Debug.Log("RATE BUTTON CLICKED");
		Invoke("TweenAway",.2f);
	}
	
	public void RateLater()
	{
		ObscuredPrefs.SetInt("rate", 2);
		// Resetting the count means the stored value must climb back to 5 before HandleRatePopUp
		// shows the pop-up again.
		ObscuredPrefs.SetInt("gamesToRate", 0);
		Debug.Log("LATER BUTTON CLICKED");
		Invoke("TweenAway",.2f);
	}
	
	public void NeverRate()
	{
		ObscuredPrefs.SetInt("rate", 3);
		// A stored 3 keeps the pop-up hidden in both HandleRatePopUp and OpenRatePopUp.
		ObscuredPrefs.SetInt("gamesToRate", 0);
		Debug.Log("NEVER BUTTON CLICKED");
		Invoke("TweenAway",.2f);
		
	}
	
	public void TweenAway()
	{
		// The Image is switched off before the pop-up slides to (0, 900) over 0.4 s with ease-out.
		// The disable at 0.5 s comes after the tween has finished.
		ratePopUp.GetComponent<Image>().enabled = false;
		LeanTween.move(rateRectTransform, new Vector3(0, 900, 0), 0.4f).setEase(LeanTweenType.easeOutQuad);
		Invoke("DisableRatePopUp", 0.5f);
	}

	private void DisableRatePopUp()
	{
		ratePopUp.SetActive(false);
		// Back in place for the next time it opens.
		ratePopUp.GetComponent<Image>().enabled = true;
		rateRectTransform.anchoredPosition = rateStartPosition;
	}




	#region iOS Editor Fix
	public IEnumerator ShareScreenshot()
	{
		isProcessing = true;
		// wait for graphics to render
		yield return new WaitForEndOfFrame();


		// Pixels are read only after WaitForEndOfFrame, so the capture holds the fully rendered
		// frame. The texture is encoded to PNG and destroyed at once, and only the byte array is
		// kept.
		Texture2D screenTexture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
		screenTexture.ReadPixels(new Rect(0f, 0f, Screen.width, Screen.height), 0, 0);
		screenTexture.Apply();
		byte[] dataToSave = screenTexture.EncodeToPNG();
		Destroy(screenTexture);


		// The timestamped name under persistentDataPath gives each capture its own file, down to
		// the second. Two shares within the same second write to the same path.
		string destination = Path.Combine(Application.persistentDataPath,System.DateTime.Now.ToString("yyyy-MM-dd-HHmmss") + ".png");
		File.WriteAllBytes(destination,dataToSave);


		// In the editor the screenshot is still written to disk, but no intent is sent.
		if(!Application.isEditor)
		{
			//block to open the file and share it ------------START
			AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
			AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
			intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
			
			AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
			AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse","file://" + destination);
			
			intentObject.Call<AndroidJavaObject>("putExtra",intentClass.GetStatic<string>("EXTRA_STREAM"),uriObject);
			intentObject.Call<AndroidJavaObject>("putExtra",intentClass.GetStatic<string>("EXTRA_TEXT"),"Just scored " + score + " goals in Dribble Hero! Try to beat that! http://www.studio.example/");
			
			intentObject.Call<AndroidJavaObject>("putExtra",intentClass.GetStatic<string>("EXTRA_SUBJECT"),"Dribble Hero");
			intentObject.Call<AndroidJavaObject>("setType","image/png");
			
			AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); 
			AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
			
			// createChooser wraps the intent so the user picks the receiving app, and the current
			// Unity activity starts it.
			AndroidJavaObject jChooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Would you like to share?");
			
			currentActivity.Call("startActivity", jChooser);
			//block to open the file and share it ------------END
		}





		isProcessing = false;

	}
	#endregion
}
