/*
 * Checks scene objects after AppSettings.RestartGame: only the first sound manager and social
 * object remain, and the menu theme plays once more. It also checks that moving the camera near
 * the Touchdown object gives exactly one crowd cheer.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The scene pieces with a rule of their own: one survivor across level loads, one cheer per touchdown zone.
public class SceneComponentsTests
{
	[Fact]
	public void AReloadedSceneKeepsTheFirstSoundManagerAndSocialObject()
	{
		Session.Start();
		Session.Run("wait 1");
		SoundManagerScript sound = SoundManagerScript.GetInstance();
		SocialController social = Object.FindObjectOfType<SocialController>();
		// The count is taken before the reload, so only lines printed after it add to the
		// comparison.
		int themes = Session.Output.Count(l => l == "sound: menu theme");
		AppSettings.RestartGame();
		Session.Run("wait 1");
		Assert.Same(sound, Object.FindObjectsOfType<SoundManagerScript>().Single());
		Assert.Same(social, Object.FindObjectsOfType<SocialController>().Single());
		Assert.Equal(themes + 1, Session.Output.Count(l => l == "sound: menu theme"));
	}

	[Fact]
	public void TheCrowdCheersOnceWhenTheCameraNearsTheTouchdownZone()
	{
		Session.Start();
		Session.Run("wait 1");
		int cheers = Session.Output.Count(l => l == "sound: crowd action");
		Camera.main.transform.position = GameObject.Find("Touchdown").transform.position + new Vector3(0, -17, -10);
		Session.Run("wait 1");
		// Moving 10 units further up must not cheer a second time.
		Camera.main.transform.position += new Vector3(0, 10, 0);
		Session.Run("wait 1");
		Assert.Equal(cheers + 1, Session.Output.Count(l => l == "sound: crowd action"));
	}
}
