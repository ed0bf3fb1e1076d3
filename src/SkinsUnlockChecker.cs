using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Unlocks team skins by the shop's rules: saved bool key "N" per skin id, "newSkin" holds the
/// highest skin id still marked new (0 when none).
/// </summary>
public class SkinsUnlockChecker : MonoBehaviour {

	// Ids 0-20: 20 is the shop's "unlock all" entry.
	public static bool[] isNew = new bool[21];

	// Per skin id: best score, total goals (0 = no total rule), in-a-row key. Skin 0 is free.
	static readonly int[] bestNeeded = {0, 1, 2, 4, 5, 6, 0, 0, 7, 8, 0, 9, 10, 12, 0, 13, 15, 0, 0, 17};
	static readonly int[] totalNeeded = {0, 0, 0, 15, 30, 45, 0, 0, 70, 80, 0, 90, 100, 110, 0, 120, 130, 0, 0, 140};
	static readonly string[] inARow = {null, null, null, null, null, null, "3x3", "5x3", null, null, "6x3", null, null, null, "7x3", null, null, "9x3", "10x3", null};

	public void CheckUnlocks()
	{
		int best = ObscuredPrefs.GetInt("best");
		int total = ObscuredPrefs.GetInt("total");
		bool all = ObscuredPrefs.GetBool("unlock_all");
		bool unlocked = false;

		for(int i = 1; i < bestNeeded.Length; i++)
		{
			if(ObscuredPrefs.GetBool(i.ToString()))
			{
				continue;
			}
			bool met = inARow[i] != null ? ObscuredPrefs.GetBool(inARow[i])
				: best >= bestNeeded[i] || (totalNeeded[i] > 0 && total >= totalNeeded[i]);
			if(all || met)
			{
				ObscuredPrefs.SetBool(i.ToString(), true);
				isNew[i] = true;
				unlocked = true;
			}
		}

		if(unlocked)
		{
			IsNewInShop();
		}
	}

	public void ResetIsNew()
	{
		for(int i = 0; i < isNew.Length; i++)
		{
			isNew[i] = false;
		}
		ObscuredPrefs.SetInt("newSkin", 0);
		ObscuredPrefs.Save();
	}

	public void IsNewInShop()
	{
		int newest = 0;
		for(int i = 0; i < isNew.Length; i++)
		{
			if(isNew[i])
			{
				newest = i;
			}
		}
		ObscuredPrefs.SetInt("newSkin", newest);
		ObscuredPrefs.Save();
	}
}
