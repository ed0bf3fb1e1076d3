/*
 * Runs whole sessions through Session, each starting a fresh game and feeding it touch, drag,
 * release and wait commands. The tests then check what the game shows and prints, its prefs and
 * the scene. A seed set after Session.Start replaces the seed 0 that Start sets, which fixes the
 * waves. A second Session.Start with the returned folder reloads the prefs saved before it.
 */
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

// Launch, a run, slow motion, scoring.
public class RunTests
{
	/// <summary>
	/// Reads AppSettings.PlayerObject at each call, so a player object replaced between calls is
	/// picked up.
	/// </summary>
	static GameObject Skater()
	{
		return AppSettings.PlayerObject;
	}

	[Fact]
	public void LaunchShowsHoldToPlayPlaysTheThemeAndKeepsTheSavedSound()
	{
		string data = Session.Start();
		Session.Run("wait 6");
		var shown = Session.Shown();
		Assert.Contains("[HoldToPlay] HOLD TO PLAY", shown);
		Assert.DoesNotContain(shown, l => l.StartsWith("[Loading]"));
		Assert.True(Session.Printed("sound: menu theme"));
		Assert.True(ObscuredPrefs.GetBool("firstLaunchEver"));

		// Sound is turned off and saved to disk before restarting in the same folder, so the
		// relaunch must read it and skip the theme.
		ObscuredPrefs.SetBool("sound", false);
		ObscuredPrefs.Save();
		Session.Start(data);
		Session.Run("wait 1");
		Assert.False(Session.Printed("sound: menu theme"));
	}

	[Fact]
	public void TapOnTheStartAreaStartsARunThatFollowsTheFingerAndMeetsAWave()
	{
		Session.Start();
		Random.InitState(1);
		// A tap in the first second, before the 4 s the menu needs, must not start a run.
		Session.Run("touch 360 460", "release", "wait 1");
		Assert.False(AppSettings.IsGameStarted);
		Session.Run("wait 3", "touch 360 460", "wait 1");
		Assert.True(AppSettings.IsGameStarted);
		Assert.Equal(1, ObscuredPrefs.GetInt("gamesplayed"));
		float startY = Skater().transform.position.y;
		Session.Run("drag 100 460", "wait 1");
		Assert.True(Skater().transform.position.x < -1);
		Assert.True(Skater().transform.position.y > startY);
		Assert.True(Camera.main.transform.position.y > -17);
		Assert.Contains(Object.FindObjectsOfType<OpponentControllScript>(), o => o.transform.position.y > 0);
		// The keeper wears the first wave's colour: defender types 2k and 2k + 1 go with keeper k.
		int type = Object.FindObjectsOfType<OpponentControllScript>()[0].name[^8] - '0';
		// For example, with defender type 5 the only keeper found among Goalkeeper 0 to 3 must be
		// Goalkeeper 2.
		Assert.Equal(new[] { type / 2 }, Enumerable.Range(0, 4).Where(k => GameObject.Find("Goalkeeper " + k) != null));
		Session.Run("drag 360 460", "wait 8");
		Assert.True(Session.Printed("SpawnNext"));
		Assert.Equal(2, Object.FindObjectsOfType<BackgroundSizeScript>().Length);
	}

	[Fact]
	public void LiftingTheFingerSlowsTimeAndDrainsThePauseBarUntilATouch()
	{
		Session.Start();
		Session.Run("wait 4", "touch 360 460", "wait 2", "release", "wait 0.5");
		Assert.True(Time.timeScale < 0.5f);
		var fill = GameObject.Find("PauseBarFill").GetComponent<UnityEngine.UI.Image>();
		Assert.True(fill.fillAmount < 1);
		Session.Run("touch 360 460", "wait 2");
		Assert.True(Time.timeScale > 0.9f);
	}

	[Fact]
	public void FlicksInTheTouchdownZoneScoreTwoGoals()
	{
		Session.Start();
		Random.InitState(2);
		// Seed 2 with 13 s of holding reaches the attack, where time stands at 0 until a flick.
		Session.Run("wait 4", "touch 360 460", "wait 13");
		Assert.True(AppSettings.isInAttack);
		Assert.Equal(0, Time.timeScale);
		Session.Run("touch 360 300", "drag 360 700", "release", "wait 4");
		Assert.Equal(1, (int)AppSettings.Level);
		Assert.Contains("[Counter] 1", Session.Shown());
		Session.Run("wait 16", "touch 360 300", "drag 360 700", "release", "wait 5");
		Assert.Equal(2, (int)AppSettings.Level);
		Assert.Contains("[Counter] 2", Session.Shown());
	}
}
