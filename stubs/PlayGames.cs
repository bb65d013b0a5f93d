// Plain stand-in for the Play Games services plug-in: a local leaderboard that keeps the best score
// per board and answers on the next frame, as the real service answers later; not its code.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
	public class PlayGamesClientConfiguration
	{
		public class Builder
		{
			public PlayGamesClientConfiguration Build ()
			{
				return new PlayGamesClientConfiguration ();
			}
		}
	}
}

namespace GooglePlayGames
{
	using GooglePlayGames.BasicApi;

	public class PlayGamesPlatform : ISocialPlatform
	{
		public static PlayGamesPlatform Instance { get; private set; }

		readonly Dictionary<string, long> bestScores = new Dictionary<string, long> ();
		readonly LocalUser user = new LocalUser ();

		public ILocalUser localUser { get { return user; } }

		public static void InitializeInstance (PlayGamesClientConfiguration configuration)
		{
			Instance = new PlayGamesPlatform ();
		}

		/// <summary>Makes this platform the one Social talks to.</summary>
		public static PlayGamesPlatform Activate ()
		{
			if (Instance == null)
				InitializeInstance (new PlayGamesClientConfiguration.Builder ().Build ());
			Social.Active = Instance;
			return Instance;
		}

		public void ReportScore (long score, string board, Action<bool> callback)
		{
			bool signedIn = user.authenticated;
			if (signedIn) {
				long best;
				bestScores [board] = bestScores.TryGetValue (board, out best) ? Math.Max (best, score) : score;
				Debug.Log ("PlayGames: score " + score + " reported to " + board);
			}
			PlayerLoop.OnNextFrame (() => callback (signedIn));
		}

		public void ShowLeaderboardUI (string board)
		{
			long best;
			bestScores.TryGetValue (board, out best);
			Debug.Log ("PlayGames: leaderboard " + board + ": " + user.userName + " " + best);
		}

		class LocalUser : ILocalUser
		{
			public bool authenticated { get; private set; }
			public string userName { get { return "Player"; } }

			public void Authenticate (Action<bool> callback)
			{
				PlayerLoop.OnNextFrame (() => {
					authenticated = true;
					callback (true);
				});
			}
		}
	}
}
