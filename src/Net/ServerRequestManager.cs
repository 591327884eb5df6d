using UnityEngine;
using Utility;
using System.Collections;
using Net.Packets;
using System.Collections.Generic;
using Net;

namespace Net
{
	/// <summary>
	/// 서버 요청 메시지 관리자.
	/// </summary>
	public class ServerRequestManager : MonoSingleton<ServerRequestManager>
	{
		

		/// <summary>
		/// Only the auth endpoint is fixed; game, ranking and log endpoints are learned from an
		/// auth ack.
		/// </summary>
		private readonly string auth_server_host_ = "auth.game-server.example";
		private readonly int auth_server_port_ = 36941;

		private string game_server_host_ = string.Empty;
		private int game_server_port_ = 0;

		private string ranking_server_host_ = string.Empty;
		private int ranking_server_port_ = 0;

		private string log_server_host_ = string.Empty;
		private int log_server_port_ = 0;

		/// <summary>
		/// Zero until a MakeSessionKey ack arrives; requests sent earlier carry 0 as their key.
		/// </summary>
		private long session_key_ = 0;

		private List<ServerRequest> request_list_ = new List<ServerRequest>();

		public long sessionKey
		{
			get { return session_key_; }
		}

		public string authServerUrl
		{
			get { return string.Format("http://{0}:{1}", auth_server_host_, auth_server_port_); }
		}

		public string gameServerUrl
		{
			get { return string.Format("http://{0}:{1}", game_server_host_, game_server_port_); }
		}

		public string rankingServerUrl
		{
			get { return string.Format("http://{0}:{1}", ranking_server_host_, ranking_server_port_); }
		}

		public string logServerUrl
		{
			get { return string.Format("http://{0}:{1}", log_server_host_, log_server_port_); }
		}


		/// <summary>
		/// 초기화.
		/// </summary>
		public void Init()
		{
            // Process-wide: this replaces any certificate callback set elsewhere and accepts a
            // certificate only when there are no policy errors.
            System.Net.ServicePointManager.ServerCertificateValidationCallback = ( sender, certificate, chain, sslPolicyErrors ) => { return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None; };
		}

		/// <summary>
		/// 언-초기화.
		/// </summary>
		public void UnInit()
		{
            
			// Disposes every pending request and empties the list, so none of them is advanced by
			// MoveFrame afterwards.
			request_list_.RemoveAll( v => 
				{
					v.Dispose();
					return true;
				} );

			// Endpoints and key go back to their pre-login values, so a new auth request must
			// precede any game, ranking or log request.
			game_server_host_ = string.Empty;
			game_server_port_ = 0;
			ranking_server_host_ = string.Empty;
			ranking_server_port_ = 0;
			log_server_host_ = string.Empty;
			log_server_port_ = 0;
			
			session_key_ = 0;
		}

        

		/// <summary>
		/// 프레임 이동.
		/// </summary>
		public void MoveFrame()
		{
			// Advances each request once per call and drops it in the same pass once isDone is
			// true. Order of the remaining requests is kept.
			request_list_.RemoveAll( v =>
				{
					v.FrameMove();
					return v.isDone;
				} );
		}

		/// <summary>
		/// 게스트 로그인 요청(개발중 버전).
		/// :게이트 서버로 요청(게스트 ID생성, 계정 생성, 계정 로그인).
		/// </summary>
		/// <param name="guest_id">Guest identifier.</param>
		/// <param name="version">Version.</param>
		public void SendGuestAuthDevReq( string guest_id, string version, System.Action<GuestAuthDevAck> on_result )
		{
			var packet = new GuestAuthDevReq();
			packet.version = version;
			packet.guestID = guest_id;
			// Unlike the game requests, this one carries no session key.
			request_list_.Add( new ServerRequest( authServerUrl, packet, (ack_param) =>
				{
					GuestAuthDevAck ack = ack_param as GuestAuthDevAck;
					// A null or differently typed ack leaves the endpoints untouched, and
					// on_result is then never called.
					if ( null != ack )
					{
						game_server_host_ = ack.gameServerHost;
						game_server_port_ = ack.gameServerPort;
						ranking_server_host_ = ack.rankingServerHost;
						ranking_server_port_ = ack.rankingServerPort;
						log_server_host_ = ack.logServerHost;
						log_server_port_ = ack.logServerPort;
						// Endpoints and clock are updated before on_result, so the callback can
						// already send to the game server.
						ServerDateTime.dateTime = ack.serverDateTime;
						if ( null != on_result )
							on_result(ack);
					}
				} ) );
		}

		/// <summary>
		/// 게스트 로그인 요청.
		/// :게이트 서버로 요청(게스트 ID생성, 계정 생성, 계정 로그인).
		/// </summary>
		/// <param name="guest_id">Guest identifier.</param>
		/// <param name="version">Version.</param>
		public void SendGuestAuthReq( string guest_id, string version, System.Action<GuestAuthAck> on_result )
		{
			var packet = new GuestAuthReq();
			packet.version = version;
			packet.guestID = guest_id;
			// Same endpoint and clock handling as the development guest login.
			request_list_.Add( new ServerRequest( authServerUrl, packet, (ack_param) =>
				{
					GuestAuthAck ack = ack_param as GuestAuthAck;
					if ( null != ack )
					{
						game_server_host_ = ack.gameServerHost;
						game_server_port_ = ack.gameServerPort;
						ranking_server_host_ = ack.rankingServerHost;
						ranking_server_port_ = ack.rankingServerPort;
						log_server_host_ = ack.logServerHost;
						log_server_port_ = ack.logServerPort;
						ServerDateTime.dateTime = ack.serverDateTime;
						if ( null != on_result )
							on_result(ack);
					}
				} ) );
		}

		/// <summary>
		/// GooglePlay 로그인.
		/// :게이트 서버로 요청(구글 플레이 인증, 계정 생성, 계정 로그인).
		/// </summary>
		/// <param name="google_play_id">Google play identifier.</param>
		/// <param name="version">Version.</param>
		public void SendGooglePlayAuthReq( string google_play_id, string version, System.Action<GooglePlayAuthAck> on_result )
		{
			var packet = new GooglePlayAuthReq();
			packet.version = version;
			packet.googleID = google_play_id;
			// Same endpoint and clock handling as the guest login.
			request_list_.Add( new ServerRequest( authServerUrl, packet, (ack_param) =>
				{
					GooglePlayAuthAck ack = ack_param as GooglePlayAuthAck;
					if ( null != ack )
					{
						game_server_host_ = ack.gameServerHost;
						game_server_port_ = ack.gameServerPort;
						ranking_server_host_ = ack.rankingServerHost;
						ranking_server_port_ = ack.rankingServerPort;
						log_server_host_ = ack.logServerHost;
						log_server_port_ = ack.logServerPort;
						ServerDateTime.dateTime = ack.serverDateTime;
						if ( null != on_result )
							on_result(ack);
					}
				} ) );
		}

		/// <summary>
		/// 게임센터 로그인 요청.
		/// :게이트 서버로 요청(게임센터 인증, 계정 생성, 계정 로그인).
		/// </summary>
		/// <param name="game_center_id">Apple id.</param>
		/// <param name="version">Version.</param>
		public void SendGameCenterAuthReq( string game_center_id, string version, System.Action<GameCenterAuthAck> on_result )
		{
			var packet = new GameCenterAuthReq();
			packet.version = version;
			packet.gameCenterID = game_center_id;
			// Same endpoint and clock handling as the guest login.
			request_list_.Add( new ServerRequest( authServerUrl, packet, (ack_param) =>
				{
					GameCenterAuthAck ack = ack_param as GameCenterAuthAck;
					if ( null != ack )
					{
						game_server_host_ = ack.gameServerHost;
						game_server_port_ = ack.gameServerPort;
						ranking_server_host_ = ack.rankingServerHost;
						ranking_server_port_ = ack.rankingServerPort;
						log_server_host_ = ack.logServerHost;
						log_server_port_ = ack.logServerPort;
						ServerDateTime.dateTime = ack.serverDateTime;
						if ( null != on_result )
							on_result(ack);
					}
				} ) );
		}

		/// <summary>
		/// 세션 키 생성.
		/// :게이트 서버로 요청(유저 ID로 세션 키 생성 요청).
		/// </summary>
		/// <param name="user_id">User id.</param>
		public void SendMakeSessionKey( int user_id, System.Action<MakeSessionKeyAck> on_result )
		{
			var packet = new MakeSessionKeyReq();
			// No key exists yet at this point, so 0 is sent to the auth server.
			packet.sessionKey = 0;
			packet.userID = user_id;
			request_list_.Add( new ServerRequest( authServerUrl, packet, (ack_param) =>
				{
					MakeSessionKeyAck ack = ack_param as MakeSessionKeyAck;
					if ( null != ack )
					{
						// Every later game and ranking request sends this stored key.
						session_key_ = ack.sessionKey;
						if ( null != on_result )
							on_result(ack);
					}
				} ) );
		}

		/// <summary>
		/// 세션 키 부활.
		/// :게임 서버로 요청(레디스의 세션 키가 사라졌을 경우 부활 시킴).
		/// </summary>
		/// <param name="user_id">User id.</param>
		public void SendResurrectSessionKey( int user_id, System.Action<ResurrectSessionKeyAck> on_result )
		{
			var packet = new ResurrectSessionKeyReq();
			// Sends the currently stored key, which is 0 if no key was made since the last UnInit.
			packet.sessionKey = session_key_;
			packet.userID = user_id;
			request_list_.Add( new ServerRequest( gameServerUrl, packet, (ack_param) =>
				{
					ResurrectSessionKeyAck ack = ack_param as ResurrectSessionKeyAck;
					if ( null != ack )
					{
						// Clock is resynced before on_result, the same as the auth acks.
						ServerDateTime.dateTime = ack.serverDateTime;
						if ( null != on_result )
							on_result(ack);
					}
				} ) );
		}

		/// <summary>
		/// 세션 키 해제.
		/// :게임 서버로 요청(유저 ID의 사용중인 세션 키를 해제).
		/// </summary>
		/// <param name="user_id">User id.</param>
		public void SendRemoveSessionKeyReq( int user_id, System.Action<RemoveSessionKeyAck> on_result )
		{
			var packet = new RemoveSessionKeyReq();
			// The local key is kept after this ack; only UnInit sets it back to 0.
			packet.sessionKey = session_key_;
			packet.userID = user_id;
			request_list_.Add( new ServerRequest( gameServerUrl, packet, (ack_param) =>
				{
					RemoveSessionKeyAck ack = ack_param as RemoveSessionKeyAck;
					if ( null != ack )
					{
						if ( null != on_result )
							on_result(ack);
					}
				} ) );
		}

		/// <summary>
		/// 서버 상태 체크 요청.
		/// :게임 서버로 요청(서버 상태 및 점검 체크).
		/// </summary>
		/// <param name="user_id">User id.</param>
		public void SendCheckServerStateReq( int user_id, System.Action<CheckServerStateAck> on_result )
		{
			var packet = new CheckServerStateReq();
			packet.sessionKey = session_key_;
			packet.userID = user_id;
			request_list_.Add( new ServerRequest( gameServerUrl, packet, (ack_param) =>
				{
					CheckServerStateAck ack = ack_param as CheckServerStateAck;
					if ( null != ack )
					{
						// Clock is resynced on every state check, so regular checks keep UtcNow
						// close to server time.
						ServerDateTime.dateTime = ack.serverDateTime;
						if ( null != on_result )
							on_result(ack);
					}
				} ) );
		}

		/// <summary>
		/// 계정 로그인 요청.
		/// :게임 서버로 요청(로그인 계정 처리).
		/// </summary>
		/// <param name="user_id">User identifier.</param>
		public void SendAccountLoginReq( int user_id, System.Action<AccountLoginAck> on_result )
		{
			var packet = new AccountLoginReq();
			packet.sessionKey = session_key_;
			packet.userID = user_id;
			request_list_.Add( new ServerRequest( gameServerUrl, packet, (ack_param) =>
				{
					AccountLoginAck ack = ack_param as AccountLoginAck;
					if ( null != ack )
					{
						if ( null != on_result )
							on_result(ack);
					}
				} ) );
		}

		/// <summary>
		/// 보상 데이터 다운로드 요청.
		/// :게임 서버로 요청(보상 데이터를 다운로드).
		/// </summary>
		/// <param name="user_id">User id.</param>
		public void SendDownloadRewardDataReq( int user_id, System.Action<DownloadRewardDataAck> on_result )
		{
			var packet = new DownloadRewardDataReq();
			packet.sessionKey = session_key_;
			packet.userID = user_id;
			request_list_.Add( new ServerRequest( gameServerUrl, packet, (ack_param) =>
				{
					DownloadRewardDataAck ack = ack_param as DownloadRewardDataAck;
					if ( null != ack )
					{
						if ( null != on_result )
							on_result(ack);
					}
				} ) );
		}

		/// <summary>
		/// 유저 데이터 저장 요청.
		/// :게임 서버로 요청(유저 데이터를 저장).
		/// </summary>
		/// <param name="user_id">User id.</param>
		/// <param name="user_data">User data(json string).</param>
		/// <param name="remove_session_key">세션 키도 해제.</param>
		public void SendSaveUserDataReq( int user_id, string user_data, bool remove_session_key, System.Action<SaveUserDataAck> on_result )
		{
			var packet = new SaveUserDataReq();
			// Goes out with whatever key is stored, so a save before MakeSessionKey sends 0.
			packet.sessionKey = session_key_;
			packet.userID = user_id;
			packet.userData = user_data;
			// Only asks the server to remove the key; the locally stored session_key_ is left as
			// it is.
			packet.removeSessionKey = remove_session_key;
			request_list_.Add( new ServerRequest( gameServerUrl, packet, (ack_param) =>
				{
					SaveUserDataAck ack = ack_param as SaveUserDataAck;
					if ( null != ack )
					{
						if ( null != on_result )
							on_result(ack);
					}
				} ) );
		}

		/// <summary>
		/// 구글 플레이 ID 연결 요청.
		/// 게임 서버로 요청(구글 플레이 ID를 연결).
		/// </summary>
		/// <param name="user_id">User id.</param>
		/// <param name="google_id">Google Play ID.</param>
		public void SendLinkGooglePlusIDReq( int user_id, string google_id, System.Action<LinkGooglePlayIDAck> on_result )
		{
			var packet = new LinkGooglePlayIDReq();
			packet.sessionKey = session_key_;
			packet.userID = user_id;
			// Sent to the game server with the stored session key; this ack changes no local
			// state.
			packet.googleID = google_id;
			request_list_.Add( new ServerRequest( gameServerUrl, packet, (ack_param) =>
				{
					LinkGooglePlayIDAck ack = ack_param as LinkGooglePlayIDAck;
					if ( null != ack )
					{
						if ( null != on_result )
							on_result(ack);
					}
				} ) );
		}

		/// <summary>
		/// 쿠폰 코드 보상 요청.
		/// :게임 서버로 요청(쿠폰 코드의 보상을 지급).
		/// </summary>
		/// <param name="user_id">User id.</param>
		/// <param name="coupon_id">Coupon id.</param>
		public void SendCouponRewardReq( int user_id, string coupon_id, System.Action<CouponRewardAck> on_result )
		{
			var packet = new CouponRewardReq();
			packet.sessionKey = session_key_;
			packet.userID = user_id;
			packet.couponID = coupon_id;
			request_list_.Add( new ServerRequest( gameServerUrl, packet, (ack_param) =>
				{
					CouponRewardAck ack = ack_param as CouponRewardAck;
					if ( null != ack )
					{
						if ( null != on_result )
							on_result(ack);
					}
				} ) );
		}

		/// <summary>
		/// 랭킹 목록 다운 로드 요청.
		/// :랭킹 서버로 요청(랭킹 목록 다운로드).
		/// </summary>
		/// <param name="type_index">Type index.</param>
		/// <param name="user_id">User id.</param>
		/// <param name="user_name">User name.</param>
		/// <param name="min">Minimum.</param>
		/// <param name="max">Max.</param>
		public void SendDownloadRankingListReq( int type_index, int user_id, string user_name, int min, int max, System.Action<DownloadRankingListAck> on_result )
		{
			// Goes to the ranking server; min and max are passed on exactly as given, without
			// range checks.
			var packet = new DownloadRankingListReq();
			packet.sessionKey = session_key_;
			packet.typeIndex = type_index;
			packet.userID = user_id;
			packet.userName = user_name;
			packet.min = min;
			packet.max = max;
			request_list_.Add( new ServerRequest( rankingServerUrl, packet, (ack_param) =>
				{
					DownloadRankingListAck ack = ack_param as DownloadRankingListAck;
					if ( null != ack )
					{
						if ( null != on_result )
							on_result(ack);
					}
				} ) );
		}

		/// <summary>
		/// 랭킹 스코어 업데이트 요청.
		/// :랭킹 서버로 요청(랭킹 스코어 데이터 업데이트).
		/// </summary>
		/// <param name="type_index">Type index.</param>
		/// <param name="user_id">User id.</param>
		/// <param name="user_name">User name.</param>
		/// <param name="score">Score.</param>
		public void SendUpdateRankingScoreReq( int type_index, int user_id, string user_name, double score, System.Action<UpdateRankingScoreAck> on_result )
		{
			var packet = new UpdateRankingScoreReq();
			packet.sessionKey = session_key_;
			packet.typeIndex = type_index;
			packet.userID = user_id;
			packet.userName = user_name;
			packet.score = score;
			request_list_.Add( new ServerRequest( rankingServerUrl, packet, (ack_param) =>
				{
					UpdateRankingScoreAck ack = ack_param as UpdateRankingScoreAck;
					if ( null != ack )
					{
						if ( null != on_result )
							on_result(ack);
					}
				} ) );
		}

		/// <summary>
		/// 유저 로그인 로그 요청.
		/// :로그 서버로 요청(로그인한 유저 정보를 로깅).
		/// </summary>
		/// <param name="user_id">User identifier.</param>
		/// <param name="user_name">User's name.</param>
		/// <param name="first_login">If set to <c>true</c> first login.</param>
		/// <param name="user_level">User level.</param>
		/// <param name="user_coin">User coin.</param>
		/// <param name="user_red_cash">User red cash.</param>
		/// <param name="user_blue_cash">User blue cash.</param>
		/// <param name="country">Country.</param>
		/// <param name="platform">Platform.</param>
		public void SendUserLoginLogReq( int user_id, string user_name, bool first_login, int user_level, int user_coin, int user_red_cash, int user_blue_cash, string country, string platform, System.Action<UserLoginLogAck> on_result )
		{
			var packet = new UserLoginLogReq();
			// Log requests set no session key, so they can be sent before MakeSessionKey.
			packet.userID = user_id;
			packet.userName = user_name;
			packet.firstLogin = first_login;
			packet.userLevel = user_level;
			packet.userCoin = user_coin;
			packet.userRedCash = user_red_cash;
			packet.userBlueCash = user_blue_cash;
			packet.country = country;
			packet.platform = platform;
			request_list_.Add( new ServerRequest( logServerUrl, packet, (ack_param) =>
				{
					UserLoginLogAck ack = ack_param as UserLoginLogAck;
					if ( null != ack )
					{
						if ( null != on_result )
							on_result(ack);
					}
				} ) );
		}

		/// <summary>
		/// 빌링 로그 요청.
		/// :로그 서버로 요청(인앱 결재 로그 정보를 로깅).
		/// </summary>
		/// <param name="user_id">User id.</param>
		/// <param name="billing_type">Billing type.</param>
		/// <param name="billing_pay">Billing pay.</param>
		/// <param name="billing_market">Billing market.</param>
		/// <param name="billing_count">Billing count.</param>
		/// <param name="receipt">Receipt.</param>
		/// <param name="user_name">User name.</param>
		/// <param name="first_login">If set to <c>true</c> first login.</param>
		/// <param name="user_level">User level.</param>
		/// <param name="user_coin">User coin.</param>
		/// <param name="user_red_cash">User red cash.</param>
		/// <param name="user_blue_cash">User blue cash.</param>
		/// <param name="country">Country.</param>
		/// <param name="platform">Platform.</param>
		public void SendBillingLogReq( int user_id, string billing_type, int billing_pay, string billing_market, int billing_count, string receipt, string user_name, bool first_login, int user_level, int user_coin, int user_red_cash, int user_blue_cash, string country, string platform, System.Action<BillingLogAck> on_result )
		{
			var packet = new BillingLogReq();
			packet.userID = user_id;
			packet.billingType = billing_type;
			packet.billingPay = billing_pay;
			packet.billingMarket = billing_market;
			packet.billingCount = billing_count;
			packet.receipt = receipt;
			packet.userName = user_name;
			packet.firstLogin = first_login;
			packet.userLevel = user_level;
			packet.userCoin = user_coin;
			packet.userRedCash = user_red_cash;
			packet.userBlueCash = user_blue_cash;
			packet.country = country;
			packet.platform = platform;
			request_list_.Add( new ServerRequest( logServerUrl, packet, (ack_param) =>
				{
					BillingLogAck ack = ack_param as BillingLogAck;
					if ( null != ack )
					{
						if ( null != on_result )
							on_result(ack);
					}
				} ) );
		}

		/// <summary>
		/// 상점 로그 요청.
		/// :로그 서버로 요청(상점 구입 로그 정보를 로깅).
		/// </summary>
		/// <param name="user_id">User id.</param>
		/// <param name="shop_id">Shop id.</param>
		/// <param name="user_name">User name.</param>
		/// <param name="first_login">If set to <c>true</c> first login.</param>
		/// <param name="user_level">User level.</param>
		/// <param name="user_coin">User coin.</param>
		/// <param name="user_red_cash">User red cash.</param>
		/// <param name="user_blue_cash">User blue cash.</param>
		/// <param name="country">Country.</param>
		/// <param name="platform">Platform.</param>
		public void SendShopLogReq( int user_id, int shop_id, string user_name, bool first_login, int user_level, int user_coin, int user_red_cash, int user_blue_cash, string country, string platform, System.Action<ShopLogAck> on_result )
		{
			var packet = new ShopLogReq();
			packet.userID = user_id;
			packet.shopID = shop_id;
			packet.userName = user_name;
			packet.firstLogin = first_login;
			packet.userLevel = user_level;
			packet.userCoin = user_coin;
			packet.userRedCash = user_red_cash;
			packet.userBlueCash = user_blue_cash;
			packet.country = country;
			packet.platform = platform;
			request_list_.Add( new ServerRequest( logServerUrl, packet, (ack_param) =>
				{
					ShopLogAck ack = ack_param as ShopLogAck;
					if ( null != ack )
					{
						if ( null != on_result )
							on_result(ack);
					}
				} ) );
		}

		/// <summary>
		/// 크래쉬 덤프 로그 요청.
		/// 크래시 덤프 로그 정보를 로깅.
		/// </summary>
		/// <param name="user_id">User id.</param>
		/// <param name="version">Version.</param>
		/// <param name="log_type">Log type.</param>
		/// <param name="log_string">Log string.</param>
		/// <param name="stack_trace">Stack trace.</param>
		/// <param name="user_name">User name.</param>
		/// <param name="first_login">If set to <c>true</c> first login.</param>
		/// <param name="user_level">User level.</param>
		/// <param name="user_coin">User coin.</param>
		/// <param name="user_red_cash">User red cash.</param>
		/// <param name="user_blue_cash">User blue cash.</param>
		/// <param name="country">Country.</param>
		/// <param name="platform">Platform.</param>
		public void SendCrashDumpLogReq( int user_id, string version, string log_type, string log_string, string stack_trace, string user_name, bool first_login, int user_level, int user_coin, int user_red_cash, int user_blue_cash, string country, string platform, System.Action<CrashDumpLogAck> on_result )
		{
			var packet = new CrashDumpLogReq();
			packet.userID = user_id;
			packet.version = version;
			packet.logType = log_type;
			packet.logString = log_string;
			packet.stackTrace = stack_trace;
			packet.userName = user_name;
			packet.firstLogin = first_login;
			packet.userLevel = user_level;
			packet.userCoin = user_coin;
			packet.userRedCash = user_red_cash;
			packet.userBlueCash = user_blue_cash;
			packet.country = country;
			packet.platform = platform;
			request_list_.Add( new ServerRequest( logServerUrl, packet, (ack_param) =>
				{
					CrashDumpLogAck ack = ack_param as CrashDumpLogAck;
					if ( null != ack )
					{
						if ( null != on_result )
							on_result(ack);
					}
				} ) );
		}

		/// <summary>
		/// Resetting the singleton clears requests, endpoints and key in the same way as UnInit.
		/// </summary>
		public override void ResetSingleton()
		{
			UnInit();
		}
	}
}
