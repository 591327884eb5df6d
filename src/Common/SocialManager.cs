/*
 * Wraps Google Play Games through Unity's Social API to handle sign-in, achievements and
 * leaderboards. Init builds the platform configuration only if no instance exists yet, then
 * activates the platform and starts authentication. Every later call goes through isLogin. The UI,
 * achievement and score methods return without doing anything when the user is not signed in.
 * Login and Logout report through their callback, and they skip the platform call when the user is
 * already in the requested state.
 */
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;
using Utility;

namespace Common
{
public class SocialManager : MonoSingleton<SocialManager>
{
	public SocialManager()
	{
	}

	// α ?
	public bool isLogin
	{
		get { return Social.localUser.authenticated; }
	}

	public string userID
	{
		get { return Social.localUser.id; }
	}

	public void Init(Action<bool> on_result)
	{
		PlayGamesPlatform.DebugLogEnabled = false;

		// The configuration is built only once, so calling Init again reuses the existing
		// instance.
		if (null == PlayGamesPlatform.Instance)
		{
			// invitation  
			InvitationReceivedDelegate invitation_delegate = delegate (Invitation invitation, bool shouldAutoAccept)
			{
			};

			// match 
			MatchDelegate match_delegate = delegate (TurnBasedMatch match, bool shouldAutoLaunch)
			{
			};

			// configuration 
			PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
				.WithInvitationDelegate(invitation_delegate)
				.WithMatchDelegate(match_delegate)
				.RequestServerAuthCode(true)
				.Build();

			PlayGamesPlatform.InitializeInstance(config);
		}

		// Activate makes Play Games the Social.Active platform, so Social.localUser and the Social
		// UI calls below go to it.
		PlayGamesPlatform.Activate();

		// Login()   ȿ   Ž̹Ƿ Solution A, Solution B ߿ Ѱ ؼ ΰ .
		// Solution A :   .
		PlayGamesPlatform.Instance.Authenticate(on_result, true);
	}

	public void UnInit()
	{
	}

	// α
	public void Login(Action<bool> on_result)
	{
		// ̹ α ִ.
		if (isLogin)
		{
			// Already signed in: reports success without authenticating again.
			if (null != on_result)
			{
				on_result(true);
			}

			return;
		}

		Social.localUser.Authenticate(on_result);
	}

	// α׾ƿ
	public void Logout(Action<bool> on_result)
	{
		// α ״.
		if (false == isLogin)
		{
			if (null != on_result)
			{
				// If the user is already signed out, the callback gets false and no sign-out is
				// attempted.
				on_result(false);
			}

			return;
		}

		PlayGamesPlatform.Instance.SignOut();

		if (null != on_result)
		{
			on_result(true);
		}
	}

	public void ShowAchievementsUI()
	{
		if (false == isLogin)
		{
			return;
		}

		Social.ShowAchievementsUI();
	}

	public bool IsCompleteAchievement(string achievement_id)
	{
		if (string.Empty != achievement_id && isLogin)
		{
			Achievement achievement = PlayGamesPlatform.Instance.GetAchievement(achievement_id);
			if (null != achievement)
			{
				return achievement.IsUnlocked;
			}
		}
		
		// Returns true when the id is empty, when the user is not signed in, or when no
		// achievement is found.
		return true;
	}

	public void ReportAchievement(string achievement_id)
	{
		if (false == isLogin)
		{
			return;
		}

		// ϰ  ̵.
		PlayGamesPlatform.Instance.ReportProgress(achievement_id, 100.0, delegate (bool success)
		{
		});
	}

	// ŷ
	public void ShowLeaderBoard()
	{
		if (false == isLogin)
		{
			return;
		}

		Social.ShowLeaderboardUI();
	}

	// ŷ 
	public void ReportScore(string board, long score)
	{
		if (false == isLogin)
		{
			return;
		}

		// The score comes before the board id here. The result is discarded.
		PlayGamesPlatform.Instance.ReportScore(score, board, delegate (bool success)
		{
		});
	}

	public override void ResetSingleton()
	{
		UnInit();
	}
}
}
