// Stand-in for Google Play Games' PlayGamesPlatform (plug-in absent): a plain sign-in of a local player named by the
// setting PLAYGAMES_PLAYER, a leaderboard that keeps reported scores in a file, and the real-time client (RealTime).
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		public static bool DebugLogEnabled;
		static PlayGamesPlatform sInstance;
		public static PlayGamesPlatform Instance { get { return sInstance ?? (sInstance = new PlayGamesPlatform()); } }

		readonly PlayGamesLocalUser mUser;
		public RealTimeClient RealTime { get; private set; }

		PlayGamesPlatform()
		{
			mUser = new PlayGamesLocalUser(this);
			RealTime = new RealTimeClient();
		}

		public static void InitializeInstance(PlayGamesClientConfiguration config)
		{
			if (sInstance != null) sInstance.RealTime.LeaveRoom();
			sInstance = new PlayGamesPlatform();
		}

		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}

		/// <summary>The player's name: the setting PLAYGAMES_PLAYER, "Player" when unset.</summary>
		internal static string PlayerName
		{
			get { string n = Environment.GetEnvironmentVariable("PLAYGAMES_PLAYER"); return string.IsNullOrEmpty(n) ? "Player" : n; }
		}

		public ILocalUser localUser { get { return mUser; } }
		public bool IsAuthenticated() { return mUser.authenticated; }

		public void Authenticate(ILocalUser user, Action<bool> callback)
		{
			// The real plug-in can fail or be cancelled and then passes false to the callback.
			// This stub signs in at once, shows no sign-in screen and always passes true.
			mUser.SignIn();
			if (DebugLogEnabled) Debug.Log("[Play Games] signed in as " + mUser.userName);
			if (callback != null) callback(true);
		}

		public void SignOut()
		{
			mUser.SignOut();
			if (DebugLogEnabled) Debug.Log("[Play Games] signed out");
		}

		// Leaderboard: lines "board<TAB>player<TAB>score" in playgames_scores.txt under Application.persistentDataPath.
		static string ScoresFile { get { return Path.Combine(Application.persistentDataPath, "playgames_scores.txt"); } }

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			bool ok = mUser.authenticated;
			if (ok)
			{
				Directory.CreateDirectory(Application.persistentDataPath);
				File.AppendAllText(ScoresFile, board + "\t" + mUser.userName + "\t" + score + "\n");
			}
			if (callback != null) callback(ok);
		}

		public void ShowLeaderboardUI() { ShowLeaderboardUI(null); }

		/// <summary>Logs the best score of each player on the board (every board when id is empty), best first.</summary>
		public void ShowLeaderboardUI(string board)
		{
			Dictionary<string, long> best = new Dictionary<string, long>();
			if (File.Exists(ScoresFile))
				foreach (string line in File.ReadAllLines(ScoresFile))
				{
					string[] f = line.Split('\t');
					long s;
					if (f.Length != 3 || !long.TryParse(f[2], out s) || (!string.IsNullOrEmpty(board) && f[0] != board)) continue;
					string key = f[0] + " " + f[1];
					if (!best.ContainsKey(key) || best[key] < s) best[key] = s;
				}
			List<KeyValuePair<string, long>> rows = new List<KeyValuePair<string, long>>(best);
			rows.Sort((a, b) => b.Value.CompareTo(a.Value));
			Debug.Log("[Play Games] leaderboard " + board + ":" + (rows.Count == 0 ? " no scores" : ""));
			foreach (KeyValuePair<string, long> r in rows) Debug.Log("  " + r.Key + " " + r.Value);
		}
	}

	/// <summary>The signed-in local player.</summary>
	public class PlayGamesLocalUser : ILocalUser
	{
		readonly PlayGamesPlatform mPlatform;
		bool mSignedIn;
		internal PlayGamesLocalUser(PlayGamesPlatform platform) { mPlatform = platform; }
		internal void SignIn() { mSignedIn = true; }
		internal void SignOut() { mSignedIn = false; }

		public void Authenticate(Action<bool> callback) { mPlatform.Authenticate(this, callback); }
		public bool authenticated { get { return mSignedIn; } }
		public string userName { get { return mSignedIn ? PlayGamesPlatform.PlayerName : string.Empty; } }
		public string id { get { return mSignedIn ? "g_" + PlayGamesPlatform.PlayerName : "0"; } }
	}
}
