/*
 * Global game state kept in static fields, so every script can read it and it stays set across
 * scene loads. RestartGame and RestartLevel clear the run flags and set Time.timeScale back to 1
 * before loading a scene. This undoes any slow motion that was still active. RestartGame also sets
 * Level to 0 and loads scene index 0. RestartLevel keeps Level and loads scene index 1.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class AppSettings
{
	public static bool IsInSocialPopUp;
	public static bool IsInDraftInfo;
	public static bool MDAdActive;
	public static bool MDAdSeen;
	public static bool CheckFreeAgentFX;
	public static bool IsSigningFreeAgent;
	public static bool WatchedRewardedGift;
	public static bool IsInGift;
	public static bool IsInSign;
	public static bool IsInShop;
	public static bool isEscapeMenu;
	public static bool CanceledLogin;
	public static bool ShowTouchdownInfo;
	public static bool WasSoundEnabled;
	public static bool IsAdPlaying;
	public static bool WatchedRewardedVideo;
	public static bool CanSlowTime;
	public static bool IsNotFirstLaunch;
	public static bool IsGameOver;
	public static bool IsGameStarted;
	public static bool IsTouchdown;
	public static bool IsJump;
	public static bool IsShopNeeded;
	public static bool IsLevelRestarted;
	public static bool IsSoundEnabled = true;
	public static bool attackInitPos = true;
	public static bool isInAttack;
	public static bool AttackEnd;
	public static bool isHit;
	public static bool isInGoal;
	public static bool shoting;
	public static bool isInitPositionSetup;
	public static bool slowMoEnd;
	public static bool EndShootGesture;
	public static bool EndLevel;
	public static bool animBlock = true;
	public static ObscuredInt Level;
	public static int ActualPlayerSkin;
	public static int InterstitiallCounter;
	public static Sprite LastLevelBackground;
	public static bool RandomizedAlready;

	public static float animationLoad;
	public static GameObject PlayerObject;
	public static GameObject arrow;

	public static void RestartGame()
	{
		// Clears IsLevelRestarted as well, so scene 0 starts as a fresh game and not as a replay.
		IsLevelRestarted = false;
		IsGameOver = false;
		IsGameStarted = false;
		CanSlowTime = false;
		EndLevel = false;
		Time.timeScale = 1;
		Level = 0;
		Application.LoadLevel(0);
	}

	public static void RestartLevel()
	{
		// Sets IsNotFirstLaunch and IsLevelRestarted so the reloaded scene can tell this is a
		// replay; Level keeps its current value.
		IsNotFirstLaunch = true;
		IsLevelRestarted = true;
		IsGameOver = false;
		IsGameStarted = false;
		CanSlowTime = false;
		EndLevel = false;
		Time.timeScale = 1;
		Application.LoadLevel (1);
	}

	public static void QuitGame()
	{
		// Application.Quit is only called on Android, so on any other platform this does nothing.
		if(Application.platform == RuntimePlatform.Android)
		{
			Application.Quit();
		}
	}
}
