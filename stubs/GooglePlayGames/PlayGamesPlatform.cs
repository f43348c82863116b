// Stand-in for the Google Play Games plug-in (no sign-in service here): the social platform behind
// Social keeps whether the player is signed in, prints each call and calls back.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		public static bool DebugLogEnabled;
		public static PlayGamesPlatform Instance { get; private set; }

		bool signedIn;
		readonly HashSet<string> unlocked = new HashSet<string>();
		readonly Dictionary<string, int> steps = new Dictionary<string, int>();

		public static PlayGamesPlatform Activate()
		{
			Instance = Instance ?? new PlayGamesPlatform();
			Social.Active = Instance;
			return Instance;
		}

		public ILocalUser localUser { get { return this; } }

		public void Authenticate(Action<bool> callback)
		{
			// Sign-in always succeeds here and calls back at once with true, unlike the real
			// plug-in, which signs in through the Play Games service and can call back false.
			if (!signedIn) { Console.WriteLine("Play Games: signed in"); }
			signedIn = true;
			callback(true);
		}

		public void SignOut()
		{
			if (signedIn) { Console.WriteLine("Play Games: signed out"); }
			signedIn = false;
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			Console.WriteLine("Play Games: score " + score + " to " + board + (signedIn ? "" : " refused, not signed in"));
			callback(signedIn);
		}

		/// <summary>An achievement unlocks once; a repeated report changes nothing and is not printed.</summary>
		public void ReportProgress(string achievement, double progress, Action<bool> callback)
		{
			if (signedIn && progress >= 100 && unlocked.Add(achievement)) { Console.WriteLine("Play Games: achievement " + achievement + " unlocked"); }
			callback(signedIn);
		}

		public void IncrementAchievement(string achievement, int count, Action<bool> callback)
		{
			if (signedIn)
			{
				steps[achievement] = (steps.TryGetValue(achievement, out int n) ? n : 0) + count;
				Console.WriteLine("Play Games: achievement " + achievement + " at " + steps[achievement] + " steps");
			}
			callback(signedIn);
		}

		public void ShowLeaderboardUI() { Console.WriteLine(signedIn ? "Play Games: leaderboards shown" : "Play Games: not signed in"); }

		public void ShowAchievementsUI() { Console.WriteLine(signedIn ? "Play Games: achievements shown" : "Play Games: not signed in"); }
	}
}
