/*
 * Signs the player in to Google Play Games, which Start activates as Unity's social platform, and
 * sends saved progress to it. Start activates the platform before trying an automatic sign-in, and
 * ObscuredPrefs holds both the sign-in flag and the game data that is sent. The social popup opens
 * only once the player is signed in, and AppSettings.IsInSocialPopUp tracks whether it is shown.
 * CheckReportScore and CheckAchievements read saved prefs and send scores and unlocks through
 * Social's static calls, whose callbacks only log the outcome.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;
using UnityEngine.SocialPlatforms.GameCenter;

public class SocialController : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake each time a SocialController wakes, so it refers to the one that woke most
	/// recently; GetInstance returns this same field.
	/// </summary>
	public static SocialController Instance;

	public GameObject socialPopUp;
	private CheckInternetConnection internetChecker;

	/// <summary>
	/// Leaderboard ids used by CheckReportScore: the first receives the saved best score, the
	/// second the saved total.
	/// </summary>
	public static string leaderboardIDscore = "YOUR_LEADERBOARD_ID_SCORE";
	public static string leaderboardIDtotal = "YOUR_LEADERBOARD_ID_TOTAL";

	/// <summary>
	/// Achievement ids used by CheckAchievements; the first unlocks after any played game, and each
	/// later one unlocks from the saved bool whose key is its position minus one, so warsaw, the
	/// second, reads key "1".
	/// </summary>
	public static string amsterdam = "YOUR_ACHIEVEMENT_ID_1";
	public static string warsaw = "YOUR_ACHIEVEMENT_ID_2";
	public static string moscow = "YOUR_ACHIEVEMENT_ID_3";
	public static string glasgow = "YOUR_ACHIEVEMENT_ID_4";
	public static string inter = "YOUR_ACHIEVEMENT_ID_5";
	public static string lisbon = "YOUR_ACHIEVEMENT_ID_6";
	public static string liverpool = "YOUR_ACHIEVEMENT_ID_7";
	public static string londonclub = "YOUR_ACHIEVEMENT_ID_8";
	public static string londonfc = "YOUR_ACHIEVEMENT_ID_9";
	public static string lyon = "YOUR_ACHIEVEMENT_ID_10";
	public static string turin = "YOUR_ACHIEVEMENT_ID_11";
	public static string manchester = "YOUR_ACHIEVEMENT_ID_12";
	public static string milan = "YOUR_ACHIEVEMENT_ID_13";
	public static string dortmund = "YOUR_ACHIEVEMENT_ID_14";
	public static string munich = "YOUR_ACHIEVEMENT_ID_15";
	public static string paris = "YOUR_ACHIEVEMENT_ID_16";
	public static string roma = "YOUR_ACHIEVEMENT_ID_17";
	public static string schalke = "YOUR_ACHIEVEMENT_ID_18";
	public static string madrit = "YOUR_ACHIEVEMENT_ID_19";
	public static string barcelona = "YOUR_ACHIEVEMENT_ID_20";

	private void Awake()
	{
		Instance = this;
		internetChecker = FindObjectOfType<CheckInternetConnection>();
	}

	void Start()
	{
		// Keeps this object alive across scene loads.
		DontDestroyOnLoad(gameObject);
		// Activation must come before Authenticate so that Social.localUser and Social.Active are
		// the Play Games ones; ShowLeaderboard and ShowAchievements cast Social.Active to
		// PlayGamesPlatform and depend on this.
		PlayGamesPlatform.Activate();
		Authenticate();

		GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
	}

	//Authenticate User
	void Authenticate()
	{
		Debug.Log("Authenticate Authenticate Authenticate Authenticate");

		// A failed sign-in stores CanceledLogin, so automatic sign-in is not tried again at start
		// until a sign-in through ShowSocialPopUp succeeds.
		if (Social.localUser.authenticated == false && !ObscuredPrefs.GetBool("CanceledLogin")){
			// Authenticate returns at once; the result only arrives later in this callback.
			Social.localUser.Authenticate (success => {
				if (success) {
					Debug.Log ("You've logged in");
					ObscuredPrefs.SetBool("CanceledLogin", false);
				}

				else {
					Debug.Log ("You've failed to log in");
					ObscuredPrefs.SetBool("CanceledLogin", true);

					UnityAndroidExtras.instance.alert("*Failed to sign in. Please check your network connection and try again", "OK");
				}
			});
		}
	}

	//Log In and Show Popup
	public void ShowSocialPopUp()
	{
		// A player who is already signed in sees the popup at once; otherwise a sign-in starts and
		// the popup opens only in its success callback.
		if (Social.localUser.authenticated) 
		{
			socialPopUp.SetActive (true);
			AppSettings.IsInSocialPopUp = true;
		}
		else {
			Social.localUser.Authenticate (success => {
				if (success) {
					Debug.Log ("You've logged in");
					// Clearing the flag here lets automatic sign-in run again at the next start.
					ObscuredPrefs.SetBool("CanceledLogin", false);
					socialPopUp.SetActive (true);
					AppSettings.IsInSocialPopUp = true;

				}
				else{
					Debug.Log("You've failed to log in");

					// Unlike the automatic sign-in, a failure here leaves CanceledLogin as it was.
					UnityAndroidExtras.instance.alert("*Failed to sign in. Please check your network connection and try again", "OK");
				}
			});
		}
	}

	public void HideSocialPopUp()
	{
		socialPopUp.SetActive (false);
		AppSettings.IsInSocialPopUp = false;
	}

	public void LogOut()
	{
		// Signs out of Play Games first, then closes the popup and clears IsInSocialPopUp through
		// HideSocialPopUp.
		PlayGamesPlatform.Instance.SignOut ();
		HideSocialPopUp ();
	}

	//Show Leaderboard
	public void ShowLeaderboard()
	{
		((PlayGamesPlatform)Social.Active).ShowLeaderboardUI ();
	}

	//Show Achievements
	public void ShowAchievements()
	{
		((PlayGamesPlatform)Social.Active).ShowAchievementsUI ();
	}

	public void CheckReportScore()
	{
		// Nothing is sent while signed out, and the saved ints are widened to long for
		// ReportScore; for example, a best of 42 and a total of 310 go to the score and total
		// leaderboards respectively.
		if (Social.localUser.authenticated) {
			ReportScore (ObscuredPrefs.GetInt ("best"), leaderboardIDscore);
			ReportScore (ObscuredPrefs.GetInt ("total"), leaderboardIDtotal);
		}
	}

	//reporting & unlocking 

	private void ReportScore(long score, string leaderboardID)
	{
		Debug.Log ("Reporting score " + score + " on leaderboard " + leaderboardID);
		// The report is asynchronous and its callback only logs, so a failed report is not retried
		// here.
		Social.ReportScore(score, leaderboardID, success => {
			Debug.Log (success ? "Reported score successfully" : "Failed to report score");
			Debug.Log ("New Score: " + score);
		});
	}

	private void UnlockAchievement(string achievementID)
	{
		// A progress of 100.0 is full completion, which unlocks the achievement rather than
		// advancing it.
		Social.ReportProgress(achievementID, 100.0, result => {
			if(result) {
				Debug.Log ("Successfully reported achievement progress " + achievementID);
			}
			else {
				Debug.Log ("Failed to report achievement " + achievementID);
			}
		});
	}

	public void CheckAchievements()
	{
		Debug.Log ("checking achievements!");
		
		// Every condition is checked on each call, so achievements that are already unlocked are
		// reported again; for example, a saved true under key "10" sends turin.
		if (ObscuredPrefs.GetInt("gamesplayed") > 0) {
			UnlockAchievement (amsterdam);
		}
		if (ObscuredPrefs.GetBool("1")) {
			UnlockAchievement (warsaw);
		}
		if (ObscuredPrefs.GetBool("2")) {
			UnlockAchievement (moscow);
		}
		if (ObscuredPrefs.GetBool("3")) {
			UnlockAchievement (glasgow);
		}
		if (ObscuredPrefs.GetBool("4")) {
			UnlockAchievement (inter);
		}
		if (ObscuredPrefs.GetBool("5")) {
			UnlockAchievement (lisbon);
		}
		if (ObscuredPrefs.GetBool("6")) {
			UnlockAchievement (liverpool);
		}
		if (ObscuredPrefs.GetBool("7")) {
			UnlockAchievement (londonclub);
		}
		if (ObscuredPrefs.GetBool("8")) {
			UnlockAchievement (londonfc);
		}
		if (ObscuredPrefs.GetBool("9")) {
			UnlockAchievement (lyon);
		}
		if (ObscuredPrefs.GetBool("10")) {
			UnlockAchievement (turin);
		}
		if (ObscuredPrefs.GetBool("11")) {
			UnlockAchievement (manchester);
		}
		if (ObscuredPrefs.GetBool("12")) {
			UnlockAchievement (milan);
		}
		if (ObscuredPrefs.GetBool("13")) {
			UnlockAchievement (dortmund);
		}
		if (ObscuredPrefs.GetBool("14")) {
			UnlockAchievement (munich);
		}
		if (ObscuredPrefs.GetBool("15")) {
			UnlockAchievement (paris);
		}
		if (ObscuredPrefs.GetBool("16")) {
			UnlockAchievement (roma);
		}
		if (ObscuredPrefs.GetBool("17")) {
			UnlockAchievement (schalke);
		}
		if (ObscuredPrefs.GetBool("18")) {
			UnlockAchievement (madrit);
		}
		if (ObscuredPrefs.GetBool("19")) {
			UnlockAchievement (barcelona);
		}
	}

	//Get Instance
	public static SocialController GetInstance()
	{
		return Instance;
	}
}
