// Stands in for Google Play Games (GooglePlayGames.PlayGamesPlatform): the Social platform of Google
// Play Games with no Google service behind it. Sign-in succeeds only when the environment setting
// GPGS_PLAYER_ID gives a local player id (then Social.localUser answers that id); without it the
// player is not signed in. Achievements and scores are kept in memory.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		/// <summary>The environment setting that gives the signed-in local player's id.</summary>
		public const string PlayerIdSetting = "GPGS_PLAYER_ID";

		private static PlayGamesPlatform instance_;

		private readonly PlayGamesClientConfiguration configuration_;
		private readonly PlayGamesLocalUser local_user_;
		private readonly Dictionary<string, Achievement> achievements_ = new Dictionary<string, Achievement>();
		private readonly Dictionary<string, long> best_scores_ = new Dictionary<string, long>();

		private PlayGamesPlatform(PlayGamesClientConfiguration configuration)
		{
			configuration_ = configuration;
			local_user_ = new PlayGamesLocalUser(this);
		}

		public static bool DebugLogEnabled { get; set; }

		/// <summary>Null until InitializeInstance or Activate.</summary>
		public static PlayGamesPlatform Instance { get { return instance_; } }

		public static void InitializeInstance(PlayGamesClientConfiguration configuration)
		{
			instance_ = new PlayGamesPlatform(configuration);
		}

		/// <summary>Makes Play Games the platform behind UnityEngine.Social.</summary>
		public static PlayGamesPlatform Activate()
		{
			if (null == instance_)
			{
				instance_ = new PlayGamesPlatform(PlayGamesClientConfiguration.DefaultConfiguration);
			}
			Social.Active = instance_;
			return instance_;
		}

		public ILocalUser localUser { get { return local_user_; } }

		public bool IsAuthenticated()
		{
			return local_user_.authenticated;
		}

		/// <summary>Signs in the player the GPGS_PLAYER_ID setting names; without it, fails.</summary>
		public void Authenticate(Action<bool> callback, bool silent)
		{
			Authenticate((success, message) => {
				if (null != callback)
				{
					callback(success);
				}
			}, silent);
		}

		public void Authenticate(Action<bool, string> callback, bool silent)
		{
			var player_id = Environment.GetEnvironmentVariable(PlayerIdSetting);
			if (string.IsNullOrEmpty(player_id))
			{
				local_user_.SignOut();
				Log("no local player: sign-in failed");
				if (null != callback)
				{
					callback(false, "no local player (" + PlayerIdSetting + " not set)");
				}
				return;
			}
			local_user_.SignIn(player_id);
			Log("signed in " + player_id);
			if (null != callback)
			{
				callback(true, string.Empty);
			}
		}

		public void Authenticate(ILocalUser user, Action<bool> callback)
		{
			Authenticate(callback, false);
		}

		public void Authenticate(ILocalUser user, Action<bool, string> callback)
		{
			Authenticate(callback, false);
		}

		public void SignOut()
		{
			local_user_.SignOut();
		}

		/// <summary>The achievement as reported so far; null when signed out or never reported.</summary>
		public Achievement GetAchievement(string achievementId)
		{
			Achievement found;
			if (!IsAuthenticated() || !achievements_.TryGetValue(achievementId, out found))
			{
				return null;
			}
			return found;
		}

		/// <summary>Progress 100 (or more) unlocks the achievement; it never locks again.</summary>
		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (!IsAuthenticated() || string.IsNullOrEmpty(achievementID))
			{
				Answer(callback, false);
				return;
			}
			Achievement achievement;
			if (!achievements_.TryGetValue(achievementID, out achievement))
			{
				achievement = new Achievement { Id = achievementID };
				achievements_.Add(achievementID, achievement);
			}
			achievement.IsUnlocked |= 100.0 <= progress;
			Answer(callback, true);
		}

		/// <summary>Keeps the player's best score of each board.</summary>
		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (!IsAuthenticated() || string.IsNullOrEmpty(board))
			{
				Answer(callback, false);
				return;
			}
			long best;
			if (!best_scores_.TryGetValue(board, out best) || best < score)
			{
				best_scores_[board] = score;
			}
			Answer(callback, true);
		}

		public void ShowAchievementsUI()
		{
			Log(string.Format("achievements UI ({0} reported)", achievements_.Count));
		}

		public void ShowLeaderboardUI()
		{
			Log(string.Format("leaderboard UI ({0} boards)", best_scores_.Count));
		}

		private static void Answer(Action<bool> callback, bool success)
		{
			if (null != callback)
			{
				callback(success);
			}
		}

		private static void Log(string message)
		{
			if (DebugLogEnabled)
			{
				Debug.Log("[PlayGamesPlatform] " + message);
			}
		}
	}

	public class PlayGamesLocalUser : ILocalUser
	{
		private readonly PlayGamesPlatform platform_;
		private string id_ = string.Empty;
		private bool authenticated_;

		internal PlayGamesLocalUser(PlayGamesPlatform platform)
		{
			platform_ = platform;
		}

		public string userName { get { return id_; } }
		public string id { get { return id_; } }
		public bool isFriend { get { return false; } }
		public UserState state { get { return authenticated_ ? UserState.Online : UserState.Offline; } }
		public Texture2D image { get { return null; } }
		public bool authenticated { get { return authenticated_; } }
		public bool underage { get { return false; } }
		public IUserProfile[] friends { get { return new IUserProfile[0]; } }

		public void Authenticate(Action<bool> callback)
		{
			platform_.Authenticate(callback, false);
		}

		public void Authenticate(Action<bool, string> callback)
		{
			platform_.Authenticate(callback, false);
		}

		internal void SignIn(string player_id)
		{
			id_ = player_id;
			authenticated_ = true;
		}

		internal void SignOut()
		{
			id_ = string.Empty;
			authenticated_ = false;
		}
	}
}
