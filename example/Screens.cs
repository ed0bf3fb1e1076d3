// The host's screens for both scenes: main menu, tackled, game over, shop, pop-ups, escape menu and the
// local leaderboard, with their buttons wired to the scripts' public methods as a scene wires them.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Build;

public static class Screens
{
	/// <summary>
	/// Build order matters. The cover check in Commands treats a later-built root UI object that
	/// has an Image as lying over every screen built before it. Here only GameOver and Escape are
	/// such roots, both built inactive.
	/// </summary>
	public static void Build(bool restart, GameController gc, MenuManagerScript menu, PlayerSpawnerScript spawner,
		SkinsUnlockChecker skinChecker, CheckInternetConnection internet, AdsController ads)
	{
		GameObject social = Go("Social");
		social.Add<DontDestroy2>();
		// Scene 1 makes no SocialController, so the social buttons further down are left out
		// there.
		SocialController socialController = restart ? null : social.Add<SocialController>();
		UnibillDribble unibill = Go("Unibill").Add<UnibillDribble>();
		unibill.menuManager = menu;
		if (!restart)
		{
			TutorialPopupManager tutorial = Ui("TutorialPopupManager", null).AddComponent<TutorialPopupManager>();
			tutorial.popup = Ui("TutorialPopUp", tutorial.gameObject);
			Label("TutorialText", tutorial.popup, "HOLD TO RUN, LIFT FOR SLOW MOTION, FLICK UP TO SHOOT");
			// The close button calls the menu's hide method, not a method on the popup manager.
			Btn("TutorialClose", tutorial.popup, menu.HideTutorialPopup);
		}

		// Main menu.
		GameObject main = Ui("MainMenu", null);
		// The HideMainMenu trigger leads to the Hidden state, and MapEvent ties that state to a
		// DisableObject event.
		Animator hide = Anim(main, "HideMainMenu", "Hidden");
		hide.MapEvent("Hidden", "DisableObject");
		MenuAnimationScript start = main.Add<MenuAnimationScript>();
		start.hideMenu = hide;
		start.touchPos = new Vector2(0, -20);
		start.delta = 3;
		// Random menu animation is on only in scene 0.
		start.IsRandomAnimationEnabled = !restart;
		menu.mainMenuCamera = main;
		if (restart)
			Ui("HoldToPlayRestarted", main).AddComponent<HoldToPlayRestarted>();
		else
		{
			Ui("Logo", main).AddComponent<TweenLogo>();
			LoadingScript loading = Ui("LoadingScreen", main).AddComponent<LoadingScript>();
			loading.Loading = Label("Loading", loading.gameObject, "LOADING...").gameObject;
			loading.HoldToPlay = Label("HoldToPlay", loading.gameObject, "HOLD TO PLAY").gameObject;
			BlinkObject blink = Ui("Stars", main).AddComponent<BlinkObject>();
			blink.starsContainer = Img("StarsContainer", blink.gameObject).gameObject;
			blink.blinkTime = 0.5f;
			Ui("FirstLaunch", main).AddComponent<FirstLaunch>();
		}
		Button shopButton = Btn("ShopButton", main, menu.ShowSkin);
		shopButton.gameObject.Add<ButtonClickSoundScript>();
		NewSkinMenuButton newSkin = shopButton.gameObject.Add<NewSkinMenuButton>();
		newSkin.newSprite = Label("NewSkinMark", shopButton.gameObject, "NEW").gameObject;
		menu.newSkinsMenuButton = newSkin;
		// The button is made with no calls, because SoundButtonUpdateScript does not exist until
		// after Btn returns. Its OnClick is added once the component is there.
		SoundButtonUpdateScript sound = Btn("SoundButton", main).gameObject.Add<SoundButtonUpdateScript>();
		sound.GetComponent<Button>().onClick.AddListener(sound.OnClick);
		sound.icon = Img("SoundIcon", sound.gameObject);
		sound.mute = Art("sound off");
		sound.unMute = Art("sound on");
		Button removeAds = Btn("RemoveAdsButton", main, unibill.PurchaseRemoveAds);
		RemoveAdsSwitchSprite adsSprite = removeAds.gameObject.Add<RemoveAdsSwitchSprite>();
		adsSprite.removeAds = Art("remove ads first games");
		adsSprite.removeAdsPressed = Art("remove ads first games pressed");
		removeAds.gameObject.Add<DisableButtonForFewSeconds>();
		// Listeners run in the order they were added, so a click first calls PurchaseRemoveAds and
		// then disables the button.
		removeAds.onClick.AddListener(removeAds.GetComponent<DisableButtonForFewSeconds>().DisableButton);
		// The lambda reads TutorialPopupManager.instance only when clicked, not while the scene is
		// built.
		Btn("HelpButton", main, () => TutorialPopupManager.instance.show());
		GameObject tutorialAnim = Ui("TutorialAnim", null);
		tutorialAnim.Add<TutorialDelay>().handObject = Img("Hand", tutorialAnim).gameObject;
		menu.tutorialAnim = tutorialAnim;
		// Both controllers share one tutorial animation object, and Scenes.Restart reads it
		// through menu.
		gc.tutorialAnim = tutorialAnim;

		// Tackled screen.
		GameObject tackled = Ui("Tackled", null, false);
		// GameOver is made here, before its contents, because the tackled counter needs it. As a
		// root with an Image built after Tackled and MainMenu, it covers them whenever it is
		// active.
		GameObject gameOver = Img("GameOver", null, false).gameObject;
		TackleRetryButton2 retry = tackled.Add<TackleRetryButton2>();
		retry.adsController = ads;
		retry.retryAd = Btn("RetryAd", tackled, retry.RetryAdButton).gameObject;
		// The ad retry calls the retry script, while the free retry goes straight to
		// gc.RestartLevel.
		retry.retryFree = Btn("RetryFree", tackled, gc.RestartLevel).gameObject;
		Label("RetryAdText", retry.retryAd, "WATCH A VIDEO TO RETRY");
		Label("RetryFreeText", retry.retryFree, "RETRY FOR FREE");
		retry.retryError = Ui("RetryError", tackled);
		Label("RetryErrorText", retry.retryError, "NO VIDEO AVAILABLE");
		Btn("RetryErrorOk", retry.retryError, retry.HideError);
		// The counter label starts at "11".
		TackledCounterUpdateScript tackledCounter = Label("TackledCounter", tackled, "11").gameObject.Add<TackledCounterUpdateScript>();
		tackledCounter.gameOverCamera = gameOver;
		tackledCounter.retryError = retry.retryError;
		tackledCounter.countdown = Source(tackledCounter.gameObject, "countdown");
		// TackledFade is a plain Go with a SpriteRenderer, not a UI object, even though its parent
		// is a UI object.
		tackledCounter.fade = Sprite(Go("TackledFade", tackled), "black", 30, 40);
		retry.tackledCounter = tackledCounter;
		gc.tackled = tackled;
		menu.tackledCanvas = tackled;

		// Game-over screen.
		GameOverUpdateScript record = gameOver.Add<GameOverUpdateScript>();
		GameObject scorePanel = Ui("ScorePanel", gameOver);
		record.best = Label("Best", scorePanel);
		record.actual = Label("Actual", scorePanel);
		record.newBest = Label("NewBest", scorePanel, "NEW BEST!").gameObject;
		// Only the NEW BEST label pulses.
		record.newBest.AddComponent<TweenPulse>();
		TweenGameOver tween = gameOver.Add<TweenGameOver>();
		tween.scorePanel = Rect(scorePanel);
		tween.skinButton = Rect(Btn("GameOverShopButton", gameOver, menu.GameOverToSkin).gameObject);
		tween.playButton = Rect(Btn("PlayAgain", gameOver, gc.RestartGame).gameObject);
		tween.removeAds = Rect(Btn("GameOverRemoveAds", gameOver, unibill.PurchaseRemoveAds).gameObject);
		ShareFaceTweetRate share = gameOver.Add<ShareFaceTweetRate>();
		tween.fbFlag = Rect(Btn("Facebook", gameOver, share.FacebookButton).gameObject);
		tween.tweetFlag = Rect(Btn("Twitter", gameOver, share.TwitterButton).gameObject);
		tween.shareFlagAndroid = Rect(Btn("AndroidShare", gameOver, share.ShareIntentAndroid).gameObject);
		tween.shareFlagAndroid.gameObject.Add<DisableForIOS>();
		share.androidShare = tween.shareFlagAndroid.gameObject;
		// The iOS share button has no click call. It carries only IOSShare and DisableForAndroid.
		tween.shareFlagIOS = Rect(Btn("IOSShareButton", gameOver).gameObject);
		tween.shareFlagIOS.gameObject.Add<IOSShare>();
		tween.shareFlagIOS.gameObject.Add<DisableForAndroid>();
		share.iOSShare = tween.shareFlagIOS.gameObject;
		tween.cherryPick = Rect(Btn("DeveloperPage", gameOver, share.CherryPickButton).gameObject);
		tween.youTubeFlag = Rect(Btn("YouTube", gameOver, share.YouTubeButton).gameObject);
		// The rate pop-up has an Image but a parent, so the cover check does not count it as
		// covering.
		GameObject rate = Img("RatePopUp", gameOver, false).gameObject;
		Label("RateText", rate, "ENJOYING THE GAME? RATE IT!");
		Btn("Rate", rate, share.Rate);
		Btn("RateLater", rate, share.RateLater);
		Btn("NeverRate", rate, share.NeverRate);
		share.ratePopUp = rate;
		// This error object is shared with NoInternetError further down, through its
		// internetErrorPopUpGameOver field.
		GameObject internetError = Ui("InternetErrorGameOver", gameOver, false);
		Label("InternetErrorText", internetError, "NO INTERNET CONNECTION");
		gc.gameOverCamera = gameOver;
		gc.ratePopUp = rate;
		gc.internetErrorPopUpGameOver = internetError;
		menu.gameOverCamera = gameOver;

		// Shop: active at load so its instance is set, hidden by the menu's start.
		GameObject shop = Ui("Shop", null);
		ShopControllerScript shopScript = shop.Add<ShopControllerScript>();
		shopScript.skinChecker = skinChecker;
		shopScript.spawnerScript = spawner;
		shopScript.internetConnection = internet;
		shopScript.nameText = Label("TeamName", shop);
		shopScript.infoText = Label("Requirement", shop);
		shopScript.best = Label("ShopBest", shop);
		shopScript.total = Label("ShopTotal", shop);
		// Holding an arrow through Commands.Hold calls the EventTrigger's pointer-down, runs time,
		// then pointer-up. For Previous this means LeftButtonDown, then LeftButtonUp. A click
		// calls spawner.ShowPrevious.
		shopScript.back = Arrow("Previous", shop, spawner.ShowPrevious, shopScript.LeftButtonDown, shopScript.LeftButtonUp);
		shopScript.foreward = Arrow("Next", shop, spawner.ShowNext, shopScript.RightButtonDown, shopScript.RightButtonUp);
		Button select = Btn("Select", shop, menu.ShopSelect);
		shopScript.select = select.gameObject;
		shopScript.selectText = Label("SelectText", select.gameObject, "SELECT");
		shopScript.selectLocked = Label("Locked", shop, "LOCKED").gameObject;
		shopScript.selectSprite = Art("select");
		shopScript.signSprite = Art("sign");
		// Unlike select and like, the unlock field holds the Button itself, not its object.
		shopScript.unlock = Btn("UnlockAll", shop, unibill.PurchaseUnlockAll);
		shopScript.like = Btn("Like", shop, shopScript.LikeButtonUnlock).gameObject;
		shopScript.likeError = Ui("LikeError", shop, false);
		Label("LikeErrorText", shopScript.likeError, "NO INTERNET CONNECTION");
		Btn("LikeErrorOk", shopScript.likeError, shopScript.HideLikeError);
		// The shop's NEW mark starts hidden, while the one on the button starts shown.
		shopScript.newSkin = Label("NewMark", shop, "NEW", false).gameObject;
		shopScript.newSkinOnButton = Label("NewOnButton", shop, "NEW").gameObject;
		Btn("Back", shop, menu.SkitToMenuBack);
		menu.skinCamera = shop;
		menu.shopPanel = shop;
		gc.shopCanvas = shop;

		// Restore pop-up, loading canvas of purchases, social pop-up, escape menu.
		RestorePopUp restore = Ui("RestorePopUpCanvas", null).AddComponent<RestorePopUp>();
		restore.popUp = Ui("RestorePopUp", restore.gameObject, false);
		unibill.restorePopUp = restore;
		unibill.restoreErrorText = Label("RestoreText", restore.popUp, "RESTORE PURCHASES");
		// Three distinct names open or use this pop-up: "RestoreButton" on the main menu and
		// "RestoreFlag" in the shop open it, and "Restore" inside it runs RestorePurchases.
		Button restoreButton = Btn("Restore", restore.popUp, unibill.RestorePurchases);
		unibill.restoreButtonText = Label("RestoreButtonText", restoreButton.gameObject, "RESTORE");
		Btn("RestoreClose", restore.popUp, restore.HidePopUp);
		Btn("RestoreButton", main, restore.ShowPopUp);
		shopScript.restoreFlag = Btn("RestoreFlag", shop, restore.ShowPopUp).gameObject;
		shopScript.restorePopUp = restore.popUp;
		gc.restorePopUp = restore.popUp;
		// The loading canvas starts inactive and has no Image, so it never covers other screens.
		GameObject loadingIAP = Ui("LoadingIAP", null, false);
		Label("LoadingIAPText", loadingIAP, "LOADING...");
		gc.loadingIAP = loadingIAP;
		menu.loadingIAPCanvas = loadingIAP;

		GameObject socialCanvas = Ui("SocialCanvas", null);
		GameObject socialPopUp = Ui("SocialPopUp", socialCanvas, false);
		Img("SocialIcon", socialPopUp).gameObject.Add<SocialIcon>().gpgIcon = Art("play games icon");
		Label("SocialPlatform", socialPopUp).gameObject.Add<SocialPlatformText>();
		if (socialController != null)
		{
			socialController.socialPopUp = socialPopUp;
			Btn("SocialButton", main, socialController.ShowSocialPopUp);
			Btn("RateButton", main, gc.RunRateURL);
			Btn("Leaderboards", socialPopUp, socialController.ShowLeaderboard);
			Btn("Achievements", socialPopUp, socialController.ShowAchievements);
			Btn("LogOut", socialPopUp, socialController.LogOut);
			Btn("SocialClose", socialPopUp, socialController.HideSocialPopUp);
		}
		// The log-out label is built in both scenes, even when no social controller exists.
		Label("LogOutText", socialPopUp).gameObject.Add<SocialPopUpLogoutButton>();
		NoInternetError noInternet = Ui("NoInternet", null).AddComponent<NoInternetError>();
		noInternet.internetErrorPopUp = Ui("InternetError", noInternet.gameObject, false);
		noInternet.internetErrorPopUpGameOver = internetError;
		Btn("InternetErrorOk", noInternet.internetErrorPopUp, noInternet.HideError);
		ShowBuyErrorPopUp buyError = Ui("BuyError", null).AddComponent<ShowBuyErrorPopUp>();
		// Unlike the internet error pop-up, the buy error pop-up is built active.
		buyError.errorObject = Ui("BuyErrorPopUp", buyError.gameObject);
		Label("BuyErrorText", buyError.errorObject, "PURCHASE FAILED");
		Btn("BuyErrorOk", buyError.errorObject, buyError.HideError);
		gc.socialPopUp = socialPopUp;
		menu.socialCanvas = socialCanvas;

		// Escape is the last root with an Image, so when active it covers every earlier screen,
		// the game-over screen included.
		GameObject escape = Img("Escape", null, false).gameObject;
		Label("EscapeText", escape, "PAUSED");
		Btn("Resume", escape, gc.HideEscapePopUp);
		Btn("Quit", escape, gc.QuitGame);
		gc.escapeCanvas = escape;

		GameObject leaderboard = Ui("LocalLeaderboard", null, false);
		leaderboard.Add<LeaderboardSerializer>();
		LeaderboardUpdateScript list = leaderboard.Add<LeaderboardUpdateScript>();
		list.nicknames = Label("Nicknames", leaderboard);
		list.points = Label("Points", leaderboard);
		list.nicknames.gameObject.Add<LetterSpacing>().spacing = 10;
		// The leaderboard is opened from the main menu and closed from itself by toggling its own
		// active state. It has no Image on its root.
		Btn("LeaderboardClose", leaderboard, () => leaderboard.SetActive(false));
		Btn("LeaderboardButton", main, () => leaderboard.SetActive(true));
	}

	// A shop arrow: its click, and the pointer-down/up events that scroll quickly while held.
	static Button Arrow(string name, GameObject parent, UnityEngine.Events.UnityAction click, UnityEngine.Events.UnityAction down, UnityEngine.Events.UnityAction up)
	{
		Button b = Btn(name, parent, click);
		// The arrow's normal and disabled sprites are named after it, for example "Next" and "Next
		// disabled".
		b.gameObject.Add<ButtonDisabledSprite>().enabled = Art(name);
		b.GetComponent<ButtonDisabledSprite>().disabled = Art(name + " disabled");
		// The left arrow is the right one mirrored; its light pulse keeps the mirroring.
		b.gameObject.Add<TweenPulseLight>().positive = name == "Next";
		// Only Previous is flipped, by a -1 x scale.
		if (name != "Next")
			b.transform.localScale = new Vector3(-1, 1, 1);
		// The EventTrigger entries run alongside onClick: a press calls down, a release calls up,
		// and a full click also calls click.
		EventTrigger trigger = b.gameObject.Add<EventTrigger>();
		trigger.triggers.Add(Entry(EventTriggerType.PointerDown, down));
		trigger.triggers.Add(Entry(EventTriggerType.PointerUp, up));
		return b;
	}

	static EventTrigger.Entry Entry(EventTriggerType type, UnityEngine.Events.UnityAction call)
	{
		EventTrigger.Entry e = new EventTrigger.Entry();
		e.eventID = type;
		// The callback passes event data, which the lambda drops so that a call with no arguments
		// can be used.
		e.callback.AddListener(data => call());
		return e;
	}
}
