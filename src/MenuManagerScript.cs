/*
 * Switches between the main menu, skin shop and game-over views by turning their cameras on and
 * off, and keeps the chosen skin in ObscuredPrefs. Other code reaches it through the static
 * instance set in Awake, and the static IsMainMenu and IsRestartNeeded flags are read elsewhere,
 * for example by the background scroller. Leaving the shop either saves the selection (ShopSelect,
 * then SkinToMenu) or goes back to the saved skin (SkitToMenuBack). A saved random-skin flag makes
 * a random owned skin be chosen at start.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class MenuManagerScript : MonoBehaviour {
	public GameObject loadingIAPCanvas;
	public GameObject mainMenuCamera, gameOverCamera, skinCamera;
	public GameObject tackledCanvas;
	public GameObject tutorialAnim;
	public GameObject socialCanvas;
	public SkinsUnlockChecker skinChecker;
	public PlayerSpawnerScript playerSpawner;
	public static bool IsMainMenu, IsRestartNeeded;
	public GameObject shopPanel;


	public static MenuManagerScript instance;

	public NewSkinMenuButton newSkinsMenuButton;

	void Awake() {
		instance = this;
	}

	void Start () {
		AppSettings.IsInShop = false;
		// GameOverToSkin sets IsShopNeeded before restarting, so after the reload the shop opens
		// instead of the menu.
		if(AppSettings.IsShopNeeded) {
			ShowSkin();
		}
		else {
			ShowMainMenu();
		}

		//unlock random chars
		if(ObscuredPrefs.GetBool("random_char") && !AppSettings.IsLevelRestarted) {
			RandomizePlayer();
		}
	}
	
	void OnLevelWasLoaded() {
		if(!ObscuredPrefs.GetBool("no_ads")) {
			if(ObscuredPrefs.GetInt("gamesToAd") >= 5) {
				if(AppSettings.IsNotFirstLaunch) {
			}
			}
		}
	}

	//hide tutorial popup on settings
	public void HideTutorialPopup() {
		TutorialPopupManager.instance.hide();
	}

	public void ShowMainMenu() {
		tutorialAnim.SetActive(true);
		// Coming from a game over, or with IsRestartNeeded set, the menu first restarts the game.
		if(AppSettings.IsGameOver || IsRestartNeeded) {
			AppSettings.RestartGame();
		}
		mainMenuCamera.SetActive(true);
		gameOverCamera.SetActive(false);
		skinCamera.SetActive(false);
		AppSettings.IsShopNeeded = false;
		IsMainMenu = true;
		IsRestartNeeded = false;
	}

	void Skin() {
		ShowSkin();
	}

	public void ShowSkin() {
		IsMainMenu = false;
		tutorialAnim.SetActive (false);
		AppSettings.IsInShop = true;
		mainMenuCamera.SetActive(false);
		gameOverCamera.SetActive(false);
		skinCamera.SetActive(true);
		ObscuredPrefs.SetInt ("shop_visits_this_session", ObscuredPrefs.GetInt ("shop_visits_this_session") + 1);

		if (ObscuredPrefs.GetBool ("random_char")) {
		} else {
			Debug.Log ("Not random, showing actual skin");
		}
	}

	public void SkitToMenuBack() {
		int prevSkin = ObscuredPrefs.GetInt ("currentSkin");
		// Drops the shop choice by reloading the skin from currentSkin, and nothing is written to
		// the prefs.
		AppSettings.ActualPlayerSkin = ObscuredPrefs.GetInt("currentSkin");
		newSkinsMenuButton.CheckSkins ();
		playerSpawner.actualPlayer = prevSkin - 1;
		playerSpawner.ShowNext ();

		tutorialAnim.SetActive(true);
		mainMenuCamera.SetActive(true);
		gameOverCamera.SetActive(false);
		skinCamera.SetActive(false);
		AppSettings.IsShopNeeded = false;
		AppSettings.IsInShop = false;
		IsMainMenu = true;
		IsRestartNeeded = false;
	}

	public void ShopSelect() {
		Invoke("SkinToMenu", 0.1f);
	}
	
	public void SkinToMenu() {

		//random skin
		if(AppSettings.ActualPlayerSkin == 41) {
			RandomizePlayer();
			ObscuredPrefs.SetBool("random_char", true);
		}
		else {
			ObscuredPrefs.SetBool("random_char", false);
		}
		
		//set player skin
		ObscuredPrefs.SetInt("currentSkin", AppSettings.ActualPlayerSkin);
		ObscuredPrefs.Save ();
		newSkinsMenuButton.CheckSkins ();
		AppSettings.IsInShop = false;
		skinChecker.ResetIsNew();
		ShowMainMenu ();
	}
	
	public void GameOverToSkin() {
		AppSettings.IsShopNeeded = true;
		AppSettings.RestartGame();
	}

	void RandomizePlayer() {
		List<int> availableSkins = new List<int>();
		// Collects every skin id from -1 to 27 whose bool pref, keyed by the id as text, is true,
		// then picks one with equal chance: with ids -1, 3 and 7 owned, Range(0, 3) returns 0, 1
		// or 2. At least one flag must be set, since an empty list has no index 0.
		for(int i = -1; i < 28; i++) {
			if(ObscuredPrefs.GetBool(i.ToString())) {
				availableSkins.Add(i);
			}
		}

		int skinToActivate = Random.Range(0, availableSkins.Count);
		Debug.Log ("randomized player = " + availableSkins[skinToActivate]);
		playerSpawner.SelectSkin(availableSkins[skinToActivate]);
	}

	public void ShowSocialCanvas() {
		socialCanvas.SetActive(true);
	}
	
	public void HideSocialCanvas() {
		socialCanvas.SetActive(false);
	}

	public void ShowLoadingIAPCanvas() {
		loadingIAPCanvas.SetActive(true);
	}
	
	public void HideLoadingIAPCanvas() {
		loadingIAPCanvas.SetActive(false);
	}
}
