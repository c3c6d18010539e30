// Stand-in for Google Play Games (sign-in, leaderboards and achievements service) and for the
// engine's Social API that routes to it: a local stand-in player, best score per leaderboard,
// recorded achievements. Callbacks answer at once. State and test switches: StandIns.PlayGamesStandIn.
using System;
using System.Collections.Generic;
using GooglePlayGames;
using StandIns;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.Impl;

namespace UnityEngine
{
	public static class Social
	{
		static readonly ILocalUser noUser = new LocalUser(() => false);
		public static ISocialPlatform Active { get; set; }
		public static ILocalUser localUser { get { return Active == null ? noUser : Active.localUser; } }

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (Active == null) callback?.Invoke(false); else Active.ReportProgress(achievementID, progress, callback);
		}

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			if (Active == null) callback?.Invoke(false); else Active.ReportScore(score, board, callback);
		}

		public static void ShowAchievementsUI() { Active?.ShowAchievementsUI(); }
		public static void ShowLeaderboardUI() { Active?.ShowLeaderboardUI(); }
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILeaderboard { }
	public interface ILocalUser { void Authenticate(Action<bool> callback); }

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void ReportScore(long score, string board, Action<bool> callback);
		void ShowAchievementsUI();
		void ShowLeaderboardUI();
	}
}

namespace UnityEngine.SocialPlatforms.Impl
{
	public class LocalUser : ILocalUser
	{
		readonly Func<bool> signIn;
		public LocalUser(Func<bool> signIn) { this.signIn = signIn; }
		public void Authenticate(Action<bool> callback) { bool ok = signIn(); callback?.Invoke(ok); }
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	public static class GameCenterMarker { }
}

namespace GooglePlayGames.BasicApi
{
	public static class BasicApiMarker { }
}

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();
		public static void Activate() { UnityEngine.Social.Active = Instance; }

		public ILocalUser localUser { get; }
		PlayGamesPlatform() { localUser = new LocalUser(SignIn); }

		static bool SignIn()
		{
			PlayGamesStandIn.SignedIn = !PlayGamesStandIn.RefuseSignIn;
			Engine.Print(PlayGamesStandIn.SignedIn ? "Play Games: signed in as " + PlayGamesStandIn.PlayerName : "Play Games: sign-in refused");
			return PlayGamesStandIn.SignedIn;
		}

		static bool CheckSignedIn()
		{
			if (!PlayGamesStandIn.SignedIn) Engine.Print("Play Games: not signed in");
			return PlayGamesStandIn.SignedIn;
		}

		public void SignOut() { PlayGamesStandIn.SignedIn = false; Engine.Print("Play Games: signed out"); }

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			bool ok = CheckSignedIn();
			if (ok)
			{
				long best;
				// This stub keeps the larger score for every board, while the real service keeps
				// whichever score is better under each leaderboard's sort order, which can be
				// lower-is-better.
				if (!PlayGamesStandIn.BestScores.TryGetValue(board, out best) || score > best) PlayGamesStandIn.BestScores[board] = score;
				Engine.Print("Play Games: score " + score + " reported to " + board);
			}
			callback?.Invoke(ok);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			bool ok = CheckSignedIn();
			if (ok)
			{
				PlayGamesStandIn.Achievements[achievementID] = progress;
				Engine.Print("Play Games: achievement " + achievementID + " " + progress + "%");
			}
			callback?.Invoke(ok);
		}

		public void ShowAchievementsUI()
		{
			if (!CheckSignedIn()) return;
			Engine.Print("Play Games achievements:" + (PlayGamesStandIn.Achievements.Count == 0 ? " none" : ""));
			foreach (KeyValuePair<string, double> a in PlayGamesStandIn.Achievements) Engine.Print("  " + a.Key + " " + a.Value + "%");
		}

		/// <summary>
		/// In this stub, nothing opens a native screen: every board prints one line with the single
		/// local player's best score.
		/// </summary>
		public void ShowLeaderboardUI()
		{
			if (!CheckSignedIn()) return;
			if (PlayGamesStandIn.BestScores.Count == 0) Engine.Print("Play Games leaderboards: none");
			foreach (string board in PlayGamesStandIn.BestScores.Keys) PrintBoard(board);
		}

		public void ShowLeaderboardUI(string board) { if (CheckSignedIn()) PrintBoard(board); }

		static void PrintBoard(string board)
		{
			long best;
			Engine.Print("Play Games leaderboard " + board + ": " + (PlayGamesStandIn.BestScores.TryGetValue(board, out best) ? PlayGamesStandIn.PlayerName + " " + best : "no scores"));
		}
	}
}

namespace StandIns
{
	public static class PlayGamesStandIn
	{
		/// <summary>
		/// The name is fixed here, whereas the real one comes from the signed-in account.
		/// </summary>
		public const string PlayerName = "stand-in player";
		public static bool RefuseSignIn;
		public static bool SignedIn;
		public static readonly Dictionary<string, long> BestScores = new Dictionary<string, long>();
		public static readonly Dictionary<string, double> Achievements = new Dictionary<string, double>();

		public static void Reset()
		{
			RefuseSignIn = false;
			SignedIn = false;
			BestScores.Clear();
			Achievements.Clear();
			UnityEngine.Social.Active = null;
		}
	}
}
