// Stand-in for Google Play Games Services (GooglePlayGames plugin): signs in a local player, keeps the
// reported scores per leaderboard and the achievement progress; the Show...UI calls print them.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi { }
namespace GooglePlayGames.BasicApi.Multiplayer { }
namespace GooglePlayGames.BasicApi.SavedGame { }

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		// Setting for the host and tests: sign-in fails.
		public static bool FailSignIn;
		const string PlayerName = "Player";

		public static PlayGamesPlatform Instance { get; private set; } = new PlayGamesPlatform();

		readonly LocalUser user;
		readonly Dictionary<string, long> scores = new Dictionary<string, long>();
		readonly Dictionary<string, double> achievements = new Dictionary<string, double>();

		PlayGamesPlatform() { user = new LocalUser(this); }

		public static void ResetForTest() { Instance = new PlayGamesPlatform(); }

		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}

		public ILocalUser localUser => user;

		static void Print(string s) { EngineHost.Print("play games: " + s); }

		/// <summary>
		/// The callback runs before Authenticate returns. The real plugin answers later, once the
		/// sign-in flow on the device has finished.
		/// </summary>
		void Authenticate(Action<bool> callback)
		{
			user.authenticated = !FailSignIn;
			user.userName = user.authenticated ? PlayerName : "";
			Print(user.authenticated ? "signed in as " + PlayerName : "sign-in failed");
			callback?.Invoke(user.authenticated);
		}

		public void SignOut()
		{
			if (user.authenticated) Print(PlayerName + " signed out");
			user.authenticated = false;
			user.userName = "";
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (user.authenticated)
			{
				long best;
				if (!scores.TryGetValue(board, out best) || score > best) scores[board] = score;
				Print("score " + score + " reported on " + board);
			}
			callback?.Invoke(user.authenticated);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (user.authenticated)
			{
				double old;
				achievements.TryGetValue(achievementID, out old);
				achievements[achievementID] = Math.Max(old, Math.Min(progress, 100.0));
				if (old < 100.0 && progress >= 100.0) Print("achievement unlocked: " + achievementID);
			}
			callback?.Invoke(user.authenticated);
		}

		public void ShowLeaderboardUI()
		{
			if (!user.authenticated) { Print("leaderboards: not signed in"); return; }
			Print("leaderboards" + (scores.Count == 0 ? ": no scores" : ""));
			foreach (KeyValuePair<string, long> s in scores) Print("  " + s.Key + ": " + user.userName + " " + s.Value);
		}

		public void ShowAchievementsUI()
		{
			if (!user.authenticated) { Print("achievements: not signed in"); return; }
			Print("achievements" + (achievements.Count == 0 ? ": none" : ""));
			foreach (KeyValuePair<string, double> a in achievements)
				Print("  " + a.Key + ": " + (a.Value >= 100.0 ? "unlocked" : a.Value + "%"));
		}

		class LocalUser : ILocalUser
		{
			readonly PlayGamesPlatform platform;
			public LocalUser(PlayGamesPlatform p) { platform = p; }
			public bool authenticated { get; set; }
			public string userName { get; set; } = "";
			public void Authenticate(Action<bool> callback) { platform.Authenticate(callback); }
		}
	}
}
