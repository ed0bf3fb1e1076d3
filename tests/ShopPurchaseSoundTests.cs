/*
 * Drives the shop, purchases, restore and the sound button by clicking objects by name, after a 4
 * s wait that brings up the menu. State is read by finding active objects by name and by capturing
 * the lines of a show command. Billing and connectivity are steered by setting flags on Unibiller,
 * UnibillDribble and the shop's connection checker before a click.
 */
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopPurchaseSoundTests
{
	const string RemoveAds = "com.seldetro.soccer.removeads", UnlockAll = "com.seldetro.soccer.unlockall";

	/// <summary>
	/// GameObject.Find returns only active objects, so this tells whether the named object is
	/// currently shown.
	/// </summary>
	static bool Active(string name) => GameObject.Find(name) != null;

	/// <summary>
	/// Each call runs a new show, so Session.Output grows by one screen dump per check.
	/// </summary>
	static bool Showing(string line) => Session.Shown().Contains(line);

	static string Icon() => Object.FindObjectOfType<SoundButtonUpdateScript>().icon.sprite.name;

	static void Start(string data = null)
	{
		Session.Start(data);
		Session.Run("wait 4");
	}

	[Fact]
	public void ShopBrowsesScrollsQuicklyAndGoesBack()
	{
		Start();
		Session.Run("click ShopButton", "click Next");
		// One click past the first page lands on a locked skin with a goal requirement, which
		// offers no Select.
		Assert.True(Showing("[TeamName] WARSAW") && Showing("[Requirement] SCORE 1 GOAL") && Showing("[Locked] LOCKED"));
		Assert.False(Active("Select"));
		Session.Run("click Previous", "click Previous");
		Assert.True(Showing("[TeamName] UNLOCK ALL"));
		Assert.True(Active("UnlockAll") && Active("RestoreFlag"));
		Assert.False(Active("Select") || Active("Locked"));
		// From the unlock-all page, a click and a 2 s hold of Next reach skin 11, and a 1 s hold
		// of Previous goes back six, to skin 5.
		Session.Run("click Next", "hold Next 2");
		Assert.Equal(11, AppSettings.ActualPlayerSkin);
		Assert.True(Showing("[TeamName] MANCHESTER"));
		Session.Run("hold Previous 1");
		Assert.Equal(5, AppSettings.ActualPlayerSkin);
		Session.Run("click Back");
		Assert.True(Active("MainMenu") && !Active("Shop"));
		// Back keeps the skater in use, Skater 0, rather than the browsed skin 5, and shows it
		// again.
		Assert.Equal("Skater 0(Clone)", AppSettings.PlayerObject.name);
		Assert.True(AppSettings.PlayerObject.activeSelf);
	}

	[Fact]
	public void LikeOpensThePageAndUnlocksOnlyWithInternet()
	{
		Start();
		Session.Run("click ShopButton");
		ShopControllerScript shop = ShopControllerScript.GetInstance();
		// The handler is invoked directly with the connection flag forced, so the outcome does not
		// depend on the machine's network.
		shop.internetConnection.internetConnection = false;
		shop.like.GetComponent<Button>().onClick.Invoke();
		Session.Run("wait 2.5");
		Assert.True(Active("LikeError"));
		Assert.False(Session.Printed("OpenURL") || ObscuredPrefs.GetBool("37"));
		Session.Run("click LikeErrorOk");
		Assert.False(Active("LikeError"));

		shop.internetConnection.internetConnection = true;
		shop.like.GetComponent<Button>().onClick.Invoke();
		Session.Run("wait 1");
		Assert.True(Session.Printed("OpenURL https://www.facebook.com/examplestudio") && ObscuredPrefs.GetBool("liked"));
		// The pref under key 37 is not yet set 1 s after the like, but it is by 2.5 s, when Select
		// also appears.
		Assert.False(ObscuredPrefs.GetBool("37"));
		Session.Run("wait 1.5");
		Assert.True(ObscuredPrefs.GetBool("37") && Active("Select"));
	}

	[Fact]
	public void UnpaidPurchaseClosesLoadingAndRestoreShowsItsResult()
	{
		Start();
		Session.Run("click RemoveAdsButton");
		Assert.True(Showing("[LoadingIAPText] LOADING..."));
		Session.Run("wait 1.5");
		// Without a paid mark the purchase fails within 1.5 s and the loading screen closes.
		Assert.False(Active("LoadingIAP"));
		Assert.True(Session.Printed("Purchase failed: " + RemoveAds));
		Session.Run("click ShopButton", "click Previous", "click UnlockAll", "wait 1.5");
		Assert.True(Session.Printed("Purchase failed: " + UnlockAll));
		Assert.False(Active("LoadingIAP") || ObscuredPrefs.GetBool("no_ads") || ObscuredPrefs.GetBool("unlock_all") || ObscuredPrefs.GetBool("1"));

		Session.Run("click RestoreFlag", "click Restore");
		Assert.True(Showing("[RestoreText] RESTORING...") && Showing("[RestoreButtonText] WAIT"));
		Session.Run("wait 1.5");
		Assert.True(Showing("[RestoreText] RESTORE\nSUCCESSFUL") && Showing("[RestoreButtonText] DONE"));
		Assert.False(ObscuredPrefs.GetBool("unlock_all"));
		Session.Run("click Restore");
		Assert.False(Active("RestorePopUp"));
	}

	[Fact]
	public void BillerNotReadyAlertsAndRetriesInitialisation()
	{
		Start();
		// Both the biller and UnibillDribble are put back to uninitialised, so the click must
		// initialise again, and that fails with a critical error.
		Unibill.Unibiller.FailInitialise = true;
		UnibillDribble.isInit = false;
		Session.Run("click RemoveAdsButton");
		Assert.True(Session.Printed("alert: Purchase failed. Please check your network connection and try again"));
		Assert.True(Session.Printed("unibill: initialised, 2 items, CRITICAL_ERROR"));
		Assert.False(Active("LoadingIAP") || Session.Printed("unibill: purchase of"));
		Session.Run("click RestoreButton", "click Restore");
		Assert.True(Showing("[RestoreText] RESTORE FAILED") && Showing("[RestoreButtonText] RETRY"));

		Unibill.Unibiller.FailInitialise = false;
		// The first retry only initialises, and the restore request comes with the next click.
		Session.Run("click Restore");
		Assert.True(UnibillDribble.isInit);
		Session.Run("click Restore");
		Assert.True(Session.Printed("unibill: restore asked"));
	}

	[Fact]
	public void PaidItemsUnlockSkinsAndHideRemoveAdsAtGameOver()
	{
		Start();
		Unibill.Unibiller.MarkPaidForTest(UnlockAll);
		Unibill.Unibiller.MarkPaidForTest(RemoveAds);
		Session.Run("click RemoveAdsButton", "wait 1.5");
		Assert.True(ObscuredPrefs.GetBool("no_ads"));
		Session.Run("click ShopButton", "click Previous", "click UnlockAll", "wait 1.5");
		Assert.True(ObscuredPrefs.GetBool("unlock_all") && !Active("LoadingIAP"));
		// Keys 1 to 19 each hold one skin's unlock, and unlock-all sets every one of them.
		Assert.True(Enumerable.Range(1, 19).All(i => ObscuredPrefs.GetBool(i.ToString())));
		Session.Run("click Next", "click Next");
		Assert.True(Showing("[TeamName] WARSAW") && Showing("[NewMark] NEW") && Showing("[NewOnButton] NEW"));
		Session.Run("click Select", "wait 0.5");
		Assert.Equal(1, ObscuredPrefs.GetInt("currentSkin"));
		Assert.True(Active("MainMenu") && AppSettings.PlayerObject.activeSelf);
		Assert.Equal("Skater 1(Clone)", AppSettings.PlayerObject.name);

		// Seed 2 gives a run that ends in game over within 25 s, where the paid no_ads keeps the
		// remove-ads button hidden.
		UnityEngine.Random.InitState(2);
		Session.Run("touch 360 460", "wait 25");
		Assert.True(Active("GameOver"));
		Assert.False(Active("GameOverRemoveAds"));
	}

	[Fact]
	public void SoundButtonMutesAndTheChoiceHolds()
	{
		string data = Session.Start();
		Session.Run("wait 4", "click SoundButton");
		Assert.False(ObscuredPrefs.GetBool("sound"));
		Assert.Equal("sound off", Icon());
		Session.Run("click ShopButton");
		Assert.False(Session.Printed("sound: button click"));

		// Restarting in the same folder carries the saved mute into the new start.
		Session.Start(data);
		Session.Run("wait 4");
		Assert.False(Session.Printed("sound: menu theme"));
		Assert.Equal("sound off", Icon());
		Session.Run("click SoundButton");
		Assert.True(ObscuredPrefs.GetBool("sound"));
		Assert.Equal("sound on", Icon());
		Session.Run("click ShopButton");
		Assert.True(Session.Printed("sound: button click"));
	}
}
