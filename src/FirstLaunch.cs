/*
 * Marks skin 0 as new while firstLaunchEver or showDraftNew is not set, and sets key "0" once
 * "liked" is true. Five seconds after Start it stores firstLaunchEver and calls the
 * SkinsUnlockChecker's IsNewInShop.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class FirstLaunch : MonoBehaviour {

	public FirstLaunch(){
		
	}
	SkinsUnlockChecker skinChecker;

	void Awake () {
		// FirstLaunchPref uses this reference, so a SkinsUnlockChecker must exist in the scene
		// when Awake runs.
		skinChecker = FindObjectOfType<SkinsUnlockChecker>();
	}

	void Start()
	{
		// The delay means that leaving within five seconds keeps the first-launch state for the
		// next start.
		Invoke("FirstLaunchPref", 5);
		if(!ObscuredPrefs.GetBool("firstLaunchEver"))
		{
			ObscuredPrefs.SetInt("newSkin", 0);
			SkinsUnlockChecker.isNew[0] = true;
		}

		if(!ObscuredPrefs.GetBool("showDraftNew"))
		{
			ObscuredPrefs.SetInt("newSkin", 0);
			SkinsUnlockChecker.isNew[0] = true;
		}


		if(!ObscuredPrefs.GetBool("0") && ObscuredPrefs.GetBool("liked"))
		{
			ObscuredPrefs.SetBool("0", true);
		}
	}

	void Update () {
	
	}

	void FirstLaunchPref()
	{
		ObscuredPrefs.SetBool("firstLaunchEver", true);
		skinChecker.IsNewInShop();
	}
}
