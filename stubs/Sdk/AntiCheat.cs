// Stand-in for CodeStage Anti-Cheat Toolkit's ObscuredTypes: ObscuredPrefs and ObscuredInt, kept plain
// (no obscuring, no decoding) on top of UnityEngine.PlayerPrefs.
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	public static class ObscuredPrefs
	{
		public static int GetInt(string key) { return PlayerPrefs.GetInt(key); }
		public static void SetInt(string key, int value) { PlayerPrefs.SetInt(key, value); }
		public static float GetFloat(string key) { return PlayerPrefs.GetFloat(key); }
		public static void SetFloat(string key, float value) { PlayerPrefs.SetFloat(key, value); }
		public static bool GetBool(string key) { return PlayerPrefs.GetInt(key) != 0; }
		public static void SetBool(string key, bool value) { PlayerPrefs.SetInt(key, value ? 1 : 0); }
		public static void Save() { PlayerPrefs.Save(); }
	}

	[System.Serializable]
	public struct ObscuredInt
	{
		private int value;
		public static implicit operator ObscuredInt(int v) { return new ObscuredInt { value = v }; }
		public static implicit operator int(ObscuredInt o) { return o.value; }
		public override string ToString() { return value.ToString(); }
	}
}
