/*
 * Tests the skin unlock rules by adding a SkinsUnlockChecker to a new GameObject and calling
 * CheckUnlocks on prefs set after EngineHost.Reset. Unlocks are read back as bool prefs keyed by
 * skin number. New marks come from the static isNew array and the newSkin pref. The static array
 * is cleared before each checker and on disposal because it outlives each test instance.
 */
using System;
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class SkinsUnlockCheckerTests : IDisposable
{
	// Reset reloads saved prefs from disk, and the checker saves: each test gets its own folder.
	readonly string dataPath = EngineHost.DataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

	public void Dispose()
	{
		Array.Clear(SkinsUnlockChecker.isNew);
		if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
	}

	static SkinsUnlockChecker Checker()
	{
		Array.Clear(SkinsUnlockChecker.isNew);
		return new GameObject("checker").AddComponent<SkinsUnlockChecker>();
	}

	static bool Unlocked(int skin) => ObscuredPrefs.GetBool(skin.ToString());

	[Fact]
	public void BestScoreUnlocksEverySkinUpToIt()
	{
		EngineHost.Reset();
		// Best 5 unlocks skins 1 to 4 only, and skin 0 is never set by the check.
		ObscuredPrefs.SetInt("best", 5);
		Checker().CheckUnlocks();
		Assert.True(Unlocked(1) && Unlocked(2) && Unlocked(3) && Unlocked(4));
		Assert.False(Unlocked(5));
		Assert.False(Unlocked(6));
		Assert.False(Unlocked(0));
	}

	[Fact]
	public void TotalGoalsIsTheAlternativeRule()
	{
		EngineHost.Reset();
		// Total 45 unlocks 3, 4 and 5 but not 1 or 8, a different range from the best rule.
		ObscuredPrefs.SetInt("total", 45);
		Checker().CheckUnlocks();
		Assert.True(Unlocked(3) && Unlocked(4) && Unlocked(5));
		Assert.False(Unlocked(1));
		Assert.False(Unlocked(8));
	}

	[Fact]
	public void InARowFlagUnlocksItsSkinOnly()
	{
		EngineHost.Reset();
		ObscuredPrefs.SetInt("best", 20);
		ObscuredPrefs.SetBool("3x3", true);
		Checker().CheckUnlocks();
		Assert.True(Unlocked(6));
		Assert.False(Unlocked(7));
	}

	[Fact]
	public void UnlockAllUnlocksEveryTeam()
	{
		EngineHost.Reset();
		ObscuredPrefs.SetBool("unlock_all", true);
		Checker().CheckUnlocks();
		for (int i = 1; i < 20; i++)
			Assert.True(Unlocked(i) && SkinsUnlockChecker.isNew[i]);
		// newSkin ends at the highest skin newly unlocked: 19 here, and 1 and 3 in the tests
		// below.
		Assert.Equal(19, ObscuredPrefs.GetInt("newSkin"));
	}

	[Fact]
	public void OnlyNewlyUnlockedSkinsAreMarkedNew()
	{
		EngineHost.Reset();
		// Skin 2, already unlocked before the check, is not marked new, so only skin 1 counts.
		ObscuredPrefs.SetBool("2", true);
		ObscuredPrefs.SetInt("best", 2);
		Checker().CheckUnlocks();
		Assert.True(SkinsUnlockChecker.isNew[1]);
		Assert.False(SkinsUnlockChecker.isNew[2]);
		Assert.Equal(1, ObscuredPrefs.GetInt("newSkin"));
	}

	[Fact]
	public void NothingNewLeavesTheMarker()
	{
		EngineHost.Reset();
		ObscuredPrefs.SetInt("newSkin", 7);
		Checker().CheckUnlocks();
		Assert.Equal(7, ObscuredPrefs.GetInt("newSkin"));
	}

	[Fact]
	public void ResetIsNewClearsMarksAndMarker()
	{
		EngineHost.Reset();
		ObscuredPrefs.SetInt("best", 4);
		SkinsUnlockChecker checker = Checker();
		checker.CheckUnlocks();
		Assert.Equal(3, ObscuredPrefs.GetInt("newSkin"));
		checker.ResetIsNew();
		Assert.DoesNotContain(true, SkinsUnlockChecker.isNew);
		Assert.Equal(0, ObscuredPrefs.GetInt("newSkin"));
		Assert.True(Unlocked(3));
	}
}
