// Stands in for Google Play Games (GooglePlayGames.BasicApi and .Multiplayer): the client
// configuration and its builder, the invitation and match delegates, and achievements.
namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class Invitation
	{
		public string InvitationId { get; set; }
	}

	public class TurnBasedMatch
	{
		public string MatchId { get; set; }
	}
}

namespace GooglePlayGames.BasicApi
{
	using GooglePlayGames.BasicApi.Multiplayer;

	public delegate void InvitationReceivedDelegate(Invitation invitation, bool shouldAutoAccept);

	public delegate void MatchDelegate(TurnBasedMatch match, bool shouldAutoLaunch);

	public struct PlayGamesClientConfiguration
	{
		public static readonly PlayGamesClientConfiguration DefaultConfiguration = new Builder().Build();

		private PlayGamesClientConfiguration(Builder builder)
		{
			IsRequestingAuthCode = builder.requestAuthCode;
			InvitationDelegate = builder.invitationDelegate;
			MatchDelegate = builder.matchDelegate;
		}

		public bool IsRequestingAuthCode { get; private set; }
		public InvitationReceivedDelegate InvitationDelegate { get; private set; }
		public MatchDelegate MatchDelegate { get; private set; }

		public class Builder
		{
			internal bool requestAuthCode;
			internal InvitationReceivedDelegate invitationDelegate;
			internal MatchDelegate matchDelegate;

			public Builder WithInvitationDelegate(InvitationReceivedDelegate invitationDelegate)
			{
				this.invitationDelegate = invitationDelegate;
				return this;
			}

			public Builder WithMatchDelegate(MatchDelegate matchDelegate)
			{
				this.matchDelegate = matchDelegate;
				return this;
			}

			/// <summary>
			/// The forceRefresh argument is ignored in this stub, while the library's builder keeps
			/// it in the configuration it builds.
			/// </summary>
			public Builder RequestServerAuthCode(bool forceRefresh)
			{
				requestAuthCode = true;
				return this;
			}

			public PlayGamesClientConfiguration Build()
			{
				return new PlayGamesClientConfiguration(this);
			}
		}
	}

	public class Achievement
	{
		public string Id { get; set; }
		public bool IsUnlocked { get; set; }
	}
}
