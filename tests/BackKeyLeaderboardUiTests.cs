/*
 * Drives the game end to end through Session and then checks the scene. Session.Start boots it and
 * returns a data folder that a later Start can reuse to reload saved state. Session.Run feeds
 * scripted input: waits, key presses, clicks, touches, and focus or pause changes. Results are
 * read from scene objects found through EngineHost, from the texts Session.Shown lists, and from
 * printed output lines. The tests share static state such as Time.timeScale, the leaderboard
 * instance and the prefs, and the assembly turns off parallel test runs.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BackKeyLeaderboardUiTests
{
	// Any object of the scene by name, active or not.
	static GameObject Obj(string name) => EngineHost.All<Transform>().Select(t => t.gameObject).First(g => g.name == name);
	/// <summary>
	/// Uses activeSelf, the object's own flag, so a child of an inactive parent still counts as
	/// open.
	/// </summary>
	static bool Open(string name) => Obj(name).activeSelf;
	static string SpriteOf(string name) => Obj(name).GetComponent<Image>().sprite.name;

	[Fact]
	public void BackKeyFreezesTimeClosesAfterTheGuardAndQuitEnds()
	{
		Session.Start();
		Session.Run("wait 4", "key Escape");
		Assert.True(Open("Escape"));
		Assert.Equal(0, Time.timeScale);
		Assert.Contains(Session.Shown(), l => l == "[EscapeText] PAUSED");
		// A second press straight away is ignored and the menu stays open; only after a 0.3 s wait
		// does Escape close it and restore time scale 1.
		Session.Run("key Escape");
		Assert.True(Open("Escape"));
		Session.Run("wait 0.3", "key Escape");
		Assert.False(Open("Escape"));
		Assert.Equal(1, Time.timeScale);
		Session.Run("key Escape", "wait 0.3", "click Resume");
		Assert.False(Open("Escape"));
		Assert.Equal(1, Time.timeScale);
		// Quitting is checked both through the printed line and through the host's QuitRequested
		// flag, after a further second of waiting.
		Session.Run("key Escape", "wait 0.3", "click Quit", "wait 1");
		Assert.True(Session.Printed("Application.Quit"));
		Assert.True(EngineHost.QuitRequested);
	}

	[Fact]
	public void BackKeyClosesPopUpsAndScreensInOrder()
	{
		Session.Start();
		Session.Run("wait 4");
		// Each pop-up is opened together with the LoadingIAP overlay; one Escape must close both
		// without opening the escape menu.
		foreach (string popUp in new[] { "RatePopUp", "RestorePopUp", "InternetErrorGameOver", "SocialPopUp" })
		{
			Obj(popUp).SetActive(true);
			Obj("LoadingIAP").SetActive(true);
			Session.Run("key Escape", "wait 0.2");
			Assert.False(Open(popUp));
			Assert.False(Open("LoadingIAP"));
			Assert.False(Open("Escape"));
		}
		// The loading overlay closes and the press goes on to the escape menu.
		Obj("LoadingIAP").SetActive(true);
		Session.Run("key Escape");
		Assert.False(Open("LoadingIAP"));
		Assert.True(Open("Escape"));
		// Closes the menu opened above, which needs the 0.3 s wait first.
		Session.Run("wait 0.3", "key Escape");

		// From the shop, Escape goes back to the main menu instead of opening the escape menu.
		Session.Run("click ShopButton", "wait 0.5", "key Escape", "wait 0.2");
		Assert.False(Open("Shop"));
		Assert.True(Open("MainMenu"));
		Assert.False(Open("Escape"));

		// With Tackled active, the first Escape only closes RetryError and prints no toast; the
		// second prints the toast and still opens no menu.
		Obj("Tackled").SetActive(true);
		Obj("RetryError").SetActive(true);
		Session.Run("key Escape");
		Assert.False(Open("RetryError"));
		Assert.False(Session.Printed("toast:"));
		Session.Run("key Escape");
		Assert.True(Session.Printed("toast: Device Back Key will not work on this screen"));
		Assert.False(Open("Escape"));

		Obj("GameOver").SetActive(true);
		Session.Run("key Escape");
		Assert.True(Open("Escape"));
		Assert.Equal(0, Time.timeScale);
		Session.Run("wait 0.3", "key Escape");
		Assert.False(Open("Escape"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void FocusOrPauseOpensTheMenuOnceAndOnlyDuringARun()
	{
		Session.Start();
		// Losing focus before the touch below opens nothing; after the touch, pausing opens the
		// menu and freezes time.
		Session.Run("wait 4", "focus off");
		Assert.False(Open("Escape"));
		Session.Run("focus on", "touch 360 460", "wait 2", "pause on");
		Assert.True(Open("Escape"));
		Assert.Equal(0, Time.timeScale);
		// After Resume, a repeated pause on without an intervening pause off does not reopen the
		// menu; pause off and then focus off does.
		Session.Run("wait 0.3", "click Resume", "pause on");
		Assert.False(Open("Escape"));
		Session.Run("pause off", "focus off");
		Assert.True(Open("Escape"));
		Session.Run("wait 0.3", "click Resume");
		Obj("Tackled").SetActive(true);
		// With Tackled active, neither focus loss nor pause opens the menu.
		Session.Run("focus off", "pause on");
		Assert.False(Open("Escape"));
	}

	[Fact]
	public void LeaderboardKeepsTheTenBestAndListsThemAfterANewStart()
	{
		string data = Session.Start();
		Session.Run("wait 4", "click LeaderboardButton");
		LeaderboardSerializer board = LeaderboardSerializer.GetInstance();
		// i * 7 % 13 for i = 1..12 gives 7,1,8,2,9,3,10,4,11,5,12,6. All are distinct, so the top
		// ten are 12 down to 3, and p2 (1) and p4 (2) drop out.
		for (int i = 1; i <= 12; i++)
			board.AddResult("p" + i, i * 7 % 13);
		Assert.Equal(new[] { 12, 11, 10, 9, 8, 7, 6, 5, 4, 3 }, board.GetTop10().Select(p => p.Value));
		Assert.Equal(12, board.GetBest());

		// Starting again on the same data folder must bring the board back from disk.
		Session.Start(data);
		Session.Run("wait 4", "click LeaderboardButton");
		Assert.Equal(12, LeaderboardSerializer.GetInstance().GetBest());
		List<string> shown = Session.Shown();
		// Names are listed upper-cased with a rank prefix, in score order: 12 is p11, 11 is p9 and
		// 10 is p7. The points list follows the same order, one per line.
		Assert.Contains(shown, l => l.StartsWith("[Nicknames] 1. P11\n2. P9\n3. P7\n"));
		Assert.Contains(shown, l => l.StartsWith("[Points] 12\n11\n10\n"));
		Session.Run("click LeaderboardClose");
		Assert.False(Open("LocalLeaderboard"));
	}

	[Fact]
	public void LeaderboardFileHoldingAnotherTypeIsRefused()
	{
		string data = Session.Start();
		string file = Path.Combine(data, "leaderboard.dat");
		using (FileStream s = File.Create(file))
			new BinaryFormatter().Serialize(s, new Dictionary<string, int> { { "x", 99 } });
		FileInfo before = new FileInfo(file);
		Session.Start(data);
		Session.Run("wait 4", "click LeaderboardButton");
		Assert.True(Session.Printed("Unexpected type in leaderboard file"));
		Assert.Empty(LeaderboardSerializer.GetInstance().GetTop10());
		// Kept as it was, not saved over.
		FileInfo after = new FileInfo(file);
		// Equal length and last-write time show the file was not rewritten.
		Assert.Equal((before.Length, before.LastWriteTimeUtc), (after.Length, after.LastWriteTimeUtc));
	}

	[Fact]
	public void UiPiecesOfTheMenuShopAndPopUps()
	{
		Session.Start();
		Session.Run("wait 0.25");
		bool stars = Open("StarsContainer");
		Session.Run("wait 0.5");
		// The stars' active flag differs between 0.25 s and 0.75 s, so they blink.
		Assert.NotEqual(stars, Open("StarsContainer"));
		Assert.False(Open("Hand"));
		Session.Run("wait 3");
		Assert.True(Open("Hand"));
		Assert.Contains(Session.Shown(), l => l.StartsWith("[label] ") && l.EndsWith(" fps)"));
		// With fresh data, the first-games sprite shows; the test below sets gamesplayed to 2 and
		// expects the plain sprite.
		Assert.Equal("remove ads first games", SpriteOf("RemoveAdsButton"));

		// A second click 2.9 s after the first is refused, yet 0.2 s later (3.1 s in) the button
		// is interactable again.
		Session.Run("click RemoveAdsButton", "wait 2.9", "click RemoveAdsButton");
		Assert.True(Session.Printed("RemoveAdsButton can't be clicked"));
		Session.Run("wait 0.2");
		Assert.True(Obj("RemoveAdsButton").GetComponent<Button>().interactable);

		Session.Run("click HelpButton");
		Assert.Equal(0, Time.timeScale);
		Assert.Contains(Session.Shown(), l => l.StartsWith("[TutorialText]"));
		Session.Run("click TutorialClose");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Open("TutorialPopUp"));

		// The click-sound count taken before and after shows that the shop button plays the sound.
		int clicks = Session.Output.Count(l => l == "sound: button click");
		Session.Run("click ShopButton");
		Assert.True(Session.Output.Count(l => l == "sound: button click") > clicks);
		float next = Obj("Next").transform.localScale.x;
		Session.Run("wait 0.45");
		Assert.NotEqual(next, Obj("Next").transform.localScale.x);
		// Next's x scale pulses within 1..1.1. Previous pulses within -1.1..-1, its negative x
		// scale mirroring it.
		Assert.InRange(Obj("Next").transform.localScale.x, 1, 1.1f);
		Assert.InRange(Obj("Previous").transform.localScale.x, -1.1f, -1);
		Obj("Next").GetComponent<Button>().interactable = false;
		Session.Run("wait 0.1");
		// Turning interactable off must swap in the disabled sprite within 0.1 s.
		Assert.Equal("Next disabled", SpriteOf("Next"));

		Assert.False(Open("BuyErrorPopUp"));
		Obj("BuyError").GetComponent<ShowBuyErrorPopUp>().ShowError();
		Session.Run("click BuyErrorOk");
		Assert.False(Open("BuyErrorPopUp"));
		// One ShowError opens both InternetError and InternetErrorGameOver, and a single Ok click
		// closes both.
		Obj("NoInternet").GetComponent<NoInternetError>().ShowError();
		Assert.True(Open("InternetError") && Open("InternetErrorGameOver"));
		Session.Run("click InternetErrorOk");
		Assert.False(Open("InternetError") || Open("InternetErrorGameOver"));
	}

	[Fact]
	public void RemoveAdsSpriteOnlyForTheFirstTwoGames()
	{
		string data = Session.Start();
		ObscuredPrefs.SetInt("gamesplayed", 2);
		// Saved before the restart so that the new value is on disk when Session.Start(data)
		// reloads it.
		ObscuredPrefs.Save();
		Session.Start(data);
		Session.Run("wait 1");
		Assert.Equal("RemoveAdsButton", SpriteOf("RemoveAdsButton"));
	}

	[Fact]
	public void LetterSpacingShiftsEachLinesQuadsByAlignment()
	{
		Session.Start();
		Text text = new GameObject("spaced").AddComponent<Text>();
		text.text = "ab\ncd";
		text.fontSize = 40;
		LetterSpacing spacing = text.gameObject.AddComponent<LetterSpacing>();
		spacing.spacing = 10;
		float[] Shifts(TextAnchor anchor)
		{
			text.alignment = anchor;
			// The 20 blank vertices are 5 quads of 4, one per character of "ab\ncd" including the
			// newline. Each quad's first x starts at 0, so the value read back is the shift alone.
			List<UIVertex> verts = Enumerable.Repeat(new UIVertex(), 20).ToList();
			spacing.ModifyVertices(verts);
			return Enumerable.Range(0, 5).Select(q => verts[q * 4].position.x).ToArray();
		}
		// Each letter moves 4 further than the one before it on its line, and the newline's quad
		// stays at 0. Centre alignment pulls each line back by half its added width (-2), right
		// alignment by all of it (-4).
		Assert.Equal(new float[] { 0, 4, 0, 0, 4 }, Shifts(TextAnchor.UpperLeft));
		Assert.Equal(new float[] { -2, 2, 0, -2, 2 }, Shifts(TextAnchor.MiddleCenter));
		Assert.Equal(new float[] { -4, 0, 0, -4, 0 }, Shifts(TextAnchor.LowerRight));
	}

	[Fact]
	public void CustomTimerRampsUpAndBackOnUnscaledTime()
	{
		Session.Start();
		Session.Run("wait 4", "key Escape");
		// Time scale is 0 here, so the timer can only advance on unscaled time.
		Assert.Equal(0, Time.timeScale);
		CustomTimer timer = Obj("PauseTimer").GetComponent<CustomTimer>();
		timer.StartTimer();
		Session.Run("wait 1.5");
		// The third argument makes xUnit compare both values rounded to one decimal place.
		Assert.Equal(0.5f, timer.GetScalledTime(), 1);
		Session.Run("wait 2");
		Assert.False(timer.started);
		Assert.True(timer.GetCurrnetTime() > 2.9f);
		// A second start must also stop by itself, and this time the current time reads 0 once 3.5
		// s have passed.
		timer.StartTimer();
		Session.Run("wait 3.5");
		Assert.False(timer.started);
		Assert.Equal(0, timer.GetCurrnetTime());
	}
}
