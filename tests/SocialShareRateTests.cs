/*
 * Drives sign-in, leaderboards, sharing and the rate pop-up through sessions seeded with 4, in
 * which the skater gets tackled. StartWith saves prefs during a first start, then starts again
 * from the same folder so the game reads them at launch. PlayToGameOver waits up to 40 s, one
 * second at a time, for a new AVERAGE SCORE line, and fails if none appears. Flags such as
 * PlayGamesPlatform.FailSignIn steer the outcome.
 */
using System.IO;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class SocialShareRateTests
{
	// A new start of the example, and a run that seed 4 gets tackled in.
	static string Start(string data = null)
	{
		data = Session.Start(data);
		// Seeding after Session.Start replaces the seed 0 it sets.
		UnityEngine.Random.InitState(4);
		return data;
	}

	// A first start that saves the given prefs, then a new start with them.
	static string StartWith(params (string key, int value)[] prefs)
	{
		string data = Start();
		Session.Run("wait 1");
		foreach (var p in prefs)
			ObscuredPrefs.SetInt(p.key, p.value);
		// Saved to disk so the next start from the same folder reads these values.
		ObscuredPrefs.Save();
		return Start(data);
	}

	static int Count(string text) => Session.Output.Count(l => l.Contains(text));

	static bool ShownText(string text) => Session.Shown().Any(l => l.Contains(text));

	// Menu, tap to start, tackled, the countdown runs out: the game-over screen. The machine's network is
	// taken as up.
	static void PlayToGameOver()
	{
		// The baseline is taken on entry, so a game-over line from an earlier game in the session
		// is not counted again.
		int before = Count("AVERAGE SCORE");
		Session.Run("wait 4");
		CheckInternetConnection net = Object.FindObjectOfType<CheckInternetConnection>();
		// CancelInvoke stops the checker's scheduled calls, so none of them runs after the flag is
		// forced to true.
		net.CancelInvoke();
		net.internetConnection = true;
		Session.Run("touch 360 460");
		for (int t = 0; t < 40 && Count("AVERAGE SCORE") == before; t++)
			Session.Run("wait 1");
		Session.Run("release", "wait 1");
		Assert.Equal(before + 1, Count("AVERAGE SCORE"));
	}

	[Fact]
	public void SignInPopUpLogOutReportsAndAchievements()
	{
		// The saved best 7 and total 30 are the values the game-over reports must carry.
		StartWith(("best", 7), ("total", 30), ("18", 1));
		Session.Run("wait 1");
		Assert.True(Session.Printed("play games: signed in as Player"));
		PlayToGameOver();
		Assert.True(Session.Printed("play games: score 7 reported on YOUR_LEADERBOARD_ID_SCORE"));
		Assert.True(Session.Printed("play games: score 30 reported on YOUR_LEADERBOARD_ID_TOTAL"));
		SocialController.GetInstance().CheckAchievements();
		Session.Run("click PlayAgain", "wait 1", "click SocialButton");
		Assert.True(ShownText("[LogOutText] LOG OUT"));
		Session.Run("click Leaderboards", "click Achievements");
		Assert.True(Session.Printed("  YOUR_LEADERBOARD_ID_SCORE: Player 7"));
		Assert.True(Session.Printed("  YOUR_ACHIEVEMENT_ID_1: unlocked"));
		Assert.True(Session.Printed("  YOUR_ACHIEVEMENT_ID_19: unlocked"));
		Assert.False(Session.Printed("YOUR_ACHIEVEMENT_ID_10"));
		Session.Run("click LogOut");
		Assert.True(Session.Printed("play games: Player signed out"));
		Assert.False(ShownText("LOG OUT") || AppSettings.IsInSocialPopUp);
		Session.Run("click SocialButton");
		// After logging out, the social button signs in again, giving two sign-in lines in total.
		Assert.Equal(2, Count("play games: signed in as Player"));
		Assert.True(ShownText("[LogOutText] LOG OUT"));
	}

	[Fact]
	public void FailedSignInIsRememberedAndOnlyTheButtonRetries()
	{
		string data = Start();
		PlayGamesPlatform.FailSignIn = true;
		Session.Run("wait 2", "click SocialButton");
		Assert.Equal(2, Count("alert: *Failed to sign in. Please check your network connection and try again [OK]"));
		// The failure is saved in CanceledLogin, so the next start from this folder makes no
		// sign-in attempt and only the button tries again.
		Assert.True(ObscuredPrefs.GetBool("CanceledLogin"));
		Assert.False(ShownText("LOG OUT"));
		Start(data);
		Session.Run("wait 2");
		Assert.False(Session.Printed("play games:"));
		Session.Run("click SocialButton");
		Assert.True(Session.Printed("play games: signed in as Player"));
		Assert.True(ShownText("[LogOutText] LOG OUT"));
	}

	[Fact]
	public void ShareButtonsOpenTheirAddressesAndShareTheScreen()
	{
		string data = Start();
		PlayToGameOver();
		Session.Run("click Facebook", "click Twitter", "click YouTube", "click DeveloperPage", "click AndroidShare", "wait 0.5");
		// The share texts carry this game's score, 0 goals.
		Assert.Contains(Session.Output, l => l.StartsWith("OpenURL http://www.facebook.com/dialog/feed?") && l.Contains("&description=Just+scored+0+goals+in+"));
		Assert.Contains(Session.Output, l => l.StartsWith("OpenURL http://twitter.com/intent/tweet?text=Just+scored+0+goals+in+"));
		Assert.True(Session.Printed("OpenURL https://www.youtube.com/user/ExampleStudio"));
		Assert.True(Session.Printed("OpenURL https://play.google.com/store/apps/developer?id=Example+Studio"));
		// The Android share writes exactly one PNG screenshot into the data folder, checked by the
		// four-byte PNG signature.
		string png = Assert.Single(Directory.GetFiles(data, "*.png"));
		Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, File.ReadAllBytes(png).Take(4));
		Assert.True(Session.Printed("android: android.content.Intent.setAction(\"ACTION_SEND\")"));
		Assert.True(Session.Printed("android: android.content.Intent.putExtra(\"EXTRA_STREAM\", android.net.Uri.parse(\"file://" + png + "\"))"));
		Assert.Contains(Session.Output, l => l.StartsWith("android: android.content.Intent.putExtra(\"EXTRA_TEXT\", \"Just scored 0 goals in ")
			&& l.EndsWith(" http://www.studio.example/\")"));
		Assert.True(Session.Printed("android: android.content.Intent.setType(\"image/png\")"));
		Assert.True(Session.Printed("startActivity(android.content.Intent.createChooser(android.content.Intent, \"Would you like to share?\"))"));

		// The iOS share coroutine is started by hand on a new object and must report the same text
		// and the saved image's size in bytes.
		IOSShare ios = new GameObject("IOSShareCaller").AddComponent<IOSShare>();
		ios.StartCoroutine(ios.ShareScreenshot());
		Session.Run("wait 0.1");
		Assert.Contains(Session.Output, l => l.StartsWith("share sheet: ") && l.Contains(": \"Just scored 0 goals in ")
			&& l.EndsWith("\", image " + new FileInfo(png).Length + " bytes"));
	}

	[Fact]
	public void RatePopUpAfterFiveGamesRateOpensItsAddressAndIsNotAskedAgain()
	{
		// Saving gamesToRate 5 makes the pop-up appear at the next game over.
		StartWith(("gamesToRate", 5));
		Session.Run("wait 1", "click RateButton");
		Assert.True(Session.Printed("OpenURL market://details?id=com.example.sportsgame/"));
		PlayToGameOver();
		Assert.True(ShownText("[RateText]"));
		// Rate stores 1; the pop-up is still up but moved above its place, and it is gone half a
		// second later.
		Session.Run("click Rate", "wait 0.3");
		Assert.True(Session.Printed("OpenURL http://www.studio.example/soccerhero/rateus_android.php"));
		Assert.Equal(1, ObscuredPrefs.GetInt("rate"));
		Assert.True(ShownText("[RateText]"));
		Assert.True(GameObject.Find("RatePopUp").transform.localPosition.y > 0);
		Session.Run("wait 0.5");
		Assert.False(ShownText("[RateText]"));
		Session.Run("click PlayAgain", "wait 1");
		PlayToGameOver();
		Assert.False(ShownText("[RateText]"));
		Assert.False(Session.Printed("Exception"));
	}

	[Theory]
	[InlineData("RateLater", 2, true)]
	[InlineData("NeverRate", 3, false)]
	public void LaterAndNeverResetTheCountAndOnlyLaterAsksAgain(string button, int rate, bool askedAgain)
	{
		StartWith(("gamesToRate", 5));
		PlayToGameOver();
		Session.Run("click " + button, "wait 0.8");
		// Later stores 2 and Never stores 3, and both zero the game count.
		Assert.Equal(rate, ObscuredPrefs.GetInt("rate"));
		Assert.Equal(0, ObscuredPrefs.GetInt("gamesToRate"));
		Assert.False(ShownText("[RateText]"));
		// Opened again in the same scene, it stands where it was, with its image.
		Object.FindObjectOfType<ShareFaceTweetRate>().OpenRatePopUp();
		GameObject popUp = GameObject.Find("RatePopUp");
		Assert.Equal(askedAgain, popUp != null && popUp.GetComponent<UnityEngine.UI.Image>().enabled && popUp.transform.localPosition.y == 0);
		Session.Run("click " + button, "wait 0.8");
		// gamesToRate is put back to 5, so only the stored rate value decides whether the next
		// game over asks again.
		ObscuredPrefs.SetInt("gamesToRate", 5);
		Session.Run("click PlayAgain", "wait 1");
		PlayToGameOver();
		Assert.Equal(askedAgain, ShownText("[RateText]"));
	}
}
