/*
 * Covers what follows a tackle: the video and free retries, the no-video error, and the game-over
 * bookkeeping. Seed 1 with ScoreOne or ScoreTwo scores one or two goals, and the touch at 420 800
 * then brings the retry screen within 2 s. Seed 0 with the finger lifted gets the skater tackled
 * at level 0. Retries are chosen by clicking buttons by name.
 */
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class TackleGameOverTests
{
	// Seed 1: one or two goals; the finger then held toward a defender tackles the skater at once.
	static readonly string[] ScoreOne = { "wait 4", "touch 360 460", "wait 13", "touch 360 300", "drag 360 700", "release", "wait 4" };
	/// <summary>
	/// ScoreTwo is ScoreOne plus a second flick, the same commands RunTests uses for two goals.
	/// </summary>
	static readonly string[] ScoreTwo = ScoreOne.Concat(new[] { "wait 16", "touch 360 300", "drag 360 700", "release", "wait 5" }).ToArray();

	// Seed 0: the skater left alone at level 0 is tackled within 9 s.
	static void StartTackledAtLevelZero(string data = null)
	{
		Session.Start(data);
		UnityEngine.Random.InitState(0);
		Session.Run("wait 4", "touch 360 460", "release", "wait 9");
	}

	static bool Active(string name) => GameObject.Find(name) != null;

	[Fact]
	public void VideoRetryThenSecondTackleEndsTheGameAndBestIsKeptForTheNextStart()
	{
		string data = Session.Start();
		UnityEngine.Random.InitState(1);
		Session.Run(ScoreTwo);
		// At level 2 the retry is offered for a video, while at level 0 it is free.
		Session.Run("touch 420 800", "wait 2");
		List<string> shown = Session.Shown();
		Assert.Contains("[RetryAdText] WATCH A VIDEO TO RETRY", shown);
		Assert.DoesNotContain(shown, l => l.StartsWith("[RetryFreeText]"));

		Session.Run("click RetryAd", "wait 1");
		Assert.True(Session.Printed("supersonic: rewarded video plays"));
		Assert.True(AppSettings.IsLevelRestarted);
		Assert.Equal(2, (int)AppSettings.Level);
		// The retried level-2 game ends at the second tackle, and best, actual and total all
		// become 2.
		Session.Run("wait 12");
		Assert.False(Active("Tackled"));
		shown = Session.Shown();
		Assert.Contains("[Best] 2", shown);
		Assert.Contains("[Actual] 2", shown);
		Assert.Contains("[NewBest] NEW BEST!", shown);
		Assert.Equal(2, ObscuredPrefs.GetInt("total"));
		Assert.True(Session.Printed("play games: score 2 reported on YOUR_LEADERBOARD_ID_TOTAL"));

		Session.Run("click PlayAgain", "wait 1");
		Assert.Equal(0, (int)AppSettings.Level);
		Assert.False(AppSettings.IsLevelRestarted);
		Assert.True(Active("MainMenu") && !Active("GameOver"));

		StartTackledAtLevelZero(data);
		// In the same folder, best 2 carries over while this game scores 0, and gamesToRate counts
		// two games.
		Session.Run("wait 13");
		shown = Session.Shown();
		Assert.Contains("[Best] 2", shown);
		Assert.Contains("[Actual] 0", shown);
		Assert.DoesNotContain(shown, l => l.StartsWith("[NewBest]"));
		Assert.Equal(2, ObscuredPrefs.GetInt("gamesToRate"));
	}

	[Fact]
	public void FreeRetryAtLevelZeroRestartsSceneOneWithCountdownAndInvincibility()
	{
		StartTackledAtLevelZero();
		List<string> shown = Session.Shown();
		Assert.Contains("[RetryFreeText] RETRY FOR FREE", shown);
		Assert.DoesNotContain(shown, l => l.StartsWith("[RetryAdText]"));

		Session.Run("click RetryFree", "wait 0.6");
		Assert.True(AppSettings.IsLevelRestarted);
		GameObject player = AppSettings.PlayerObject;
		List<string> counts = new List<string>();
		for (int i = 0; i < 8; i++)
		{
			// Substring(15) drops the 15-character "[RestartCount] " prefix, leaving the digit.
			counts.AddRange(Session.Shown().Where(l => l.StartsWith("[RestartCount]")).Select(l => l.Substring(15)));
			if (i == 6)
			{
				// 3 s into scene 1: play has started by itself, the skater blinks without its tackle collider.
				Assert.True(AppSettings.IsGameStarted && Session.Printed("sound: trumpet"));
				Assert.True(player.GetComponent<Invincibility>().blinking);
				Assert.False(player.transform.GetChild(2).GetComponent<CircleCollider2D>().enabled);
			}
			Session.Run("wait 0.5");
		}
		// Half-second polls over 4 s must see the countdown 3, 2, 1, 0 in that order.
		Assert.Equal(new[] { "3", "2", "1", "0" }, counts.Distinct());
		Session.Run("wait 0.6");
		Assert.Equal(0, (int)AppSettings.Level);
		Assert.False(player.GetComponent<Invincibility>().blinking);
		Assert.True(player.transform.GetChild(2).GetComponent<CircleCollider2D>().enabled);
	}

	[Fact]
	public void NoVideoShowsTheErrorAndHoldsTheCountdownUntilItIsClosed()
	{
		Session.Start();
		UnityEngine.Random.InitState(1);
		Session.Run(ScoreOne);
		Session.Run("touch 420 800", "wait 2");
		Supersonic.NoVideo = true;
		Session.Run("click RetryAd");
		Assert.Contains("[RetryErrorText] NO VIDEO AVAILABLE", Session.Shown());
		Assert.False(Session.Printed("rewarded video plays"));
		// While the error is open, 13 s pass with no game over and no restart, so the countdown is
		// held.
		Session.Run("wait 13");
		Assert.False(Active("GameOver"));
		Assert.False(AppSettings.IsLevelRestarted);
		Session.Run("click RetryErrorOk", "wait 1.5");
		Assert.False(Active("RetryError"));
		Assert.True(Active("GameOver"));
	}

	[Fact]
	public void GameOverRecordsAverageCountersStreaksUnlocksAndSlidesIn()
	{
		StartTackledAtLevelZero();
		ObscuredPrefs.SetInt("best", 3);
		ObscuredPrefs.SetInt("total", 10);
		ObscuredPrefs.SetFloat("average_score", 4f);
		ObscuredPrefs.SetInt("games_since_update", 2);
		ObscuredPrefs.SetInt("gamesToAd", 1);
		ObscuredPrefs.SetInt("rate", 1);
		ObscuredPrefs.SetInt("gamesToRate", 4);
		ObscuredPrefs.SetInt("3tdinarow", 2);
		ObscuredPrefs.SetInt("5tdinarow", 2);
		// Level 3 becomes this game's score: total 10 + 3 = 13, and average (4 × 2 + 3) / 3 =
		// 11/3. The 3-in-a-row streak sets 3x3, while 5tdinarow drops to 0.
		AppSettings.Level = 3;
		for (int i = 0; i < 60 && !Active("GameOver"); i++)
			Session.Run("wait 0.25");
		// Just after game over the panel is still scaling and the share button is still above 143,
		// and 1.6 s later both are in place.
		Assert.True(GameObject.Find("ScorePanel").transform.localScale.x < 1);
		Assert.True(((RectTransform)GameObject.Find("Facebook").transform).anchoredPosition.y > 143);
		Session.Run("wait 1.6");
		Assert.Equal(Vector3.one, GameObject.Find("ScorePanel").transform.localScale);
		Assert.Equal(143f, ((RectTransform)GameObject.Find("Facebook").transform).anchoredPosition.y);
		Assert.Equal(0f, ((RectTransform)GameObject.Find("GameOverRemoveAds").transform).anchoredPosition.x);

		Assert.False(Active("NewBest"));
		Assert.Equal(13, ObscuredPrefs.GetInt("total"));
		Assert.Equal(11f / 3, ObscuredPrefs.GetFloat("average_score"), 4);
		Assert.Equal(2, ObscuredPrefs.GetInt("gamesToAd"));
		// With rate already 1, gamesToRate is not advanced.
		Assert.Equal(4, ObscuredPrefs.GetInt("gamesToRate"));
		Assert.True(ObscuredPrefs.GetBool("3x3"));
		Assert.Equal(0, ObscuredPrefs.GetInt("5tdinarow"));
		Assert.False(ObscuredPrefs.GetBool("5x3"));
		// Skin 2 unlocks from best 3 and skin 6 from the new 3x3 flag.
		Assert.True(ObscuredPrefs.GetBool("6") && ObscuredPrefs.GetBool("2"));
		Assert.True(Session.Printed("play games: score 13 reported on YOUR_LEADERBOARD_ID_TOTAL"));

		// Going to the shop from game over also resets Level to 0.
		Session.Run("click GameOverShopButton", "wait 1");
		Assert.Equal(0, (int)AppSettings.Level);
		Assert.True(Active("Shop") && !Active("MainMenu"));
	}
}
