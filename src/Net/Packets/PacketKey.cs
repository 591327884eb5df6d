/*
 * Holds, as string constants, every web page path and JSON key the packet classes use. The
 * constants are grouped by the server a page belongs to and by whether a Req writes the key or an
 * Ack reads it. Each page path starts with a slash and a server prefix: /auth, /game, /ranking or
 * /log. Because these are consts, their values are copied into each assembly at compile time, so a
 * changed value reaches only code that is rebuilt after the change.
 */
namespace Net.Packets
{
	/// <summary>
	/// The web pages and JSON keys of the packets, shared by the client's Req/Ack classes and the
	/// server stand-in (stubs/GameServer links this file), so both sides use the same names.
	/// </summary>
	public static class PacketKey
	{
		// auth server
		public const string PAGE_GUEST_AUTH_DEV = "/auth/guest_auth_dev";
		/// <summary>
		/// The auth pages answer with AuthAck or a subclass of it, except make_session_key, whose
		/// answer is a MakeSessionKeyAck.
		/// </summary>
		public const string PAGE_GUEST_AUTH = "/auth/guest_auth";
		public const string PAGE_GOOGLE_PLAY_AUTH = "/auth/google_play_auth";
		public const string PAGE_GAME_CENTER_AUTH = "/auth/game_center_auth";
		public const string PAGE_MAKE_SESSION_KEY = "/auth/make_session_key";
		// game server
		public const string PAGE_RESURRECT_SESSION_KEY = "/game/resurrect_session_key";
		public const string PAGE_REMOVE_SESSION_KEY = "/game/remove_session_key";
		public const string PAGE_CHECK_SERVER_STATE = "/game/check_server_state";
		public const string PAGE_ACCOUNT_LOGIN = "/game/account_login";
		public const string PAGE_DOWNLOAD_REWARD_DATA = "/game/download_reward_data";
		public const string PAGE_SAVE_USER_DATA = "/game/save_user_data";
		public const string PAGE_LINK_GOOGLE_PLAY_ID = "/game/link_google_play_id";
		public const string PAGE_COUPON_REWARD = "/game/coupon_reward";
		// ranking server
		public const string PAGE_DOWNLOAD_RANKING_LIST = "/ranking/download_ranking_list";
		public const string PAGE_UPDATE_RANKING_SCORE = "/ranking/update_ranking_score";
		// log server
		public const string PAGE_USER_LOGIN_LOG = "/log/user_login";
		public const string PAGE_BILLING_LOG = "/log/billing";
		public const string PAGE_SHOP_LOG = "/log/shop";
		public const string PAGE_CRASH_DUMP_LOG = "/log/crash_dump";

		// form fields of every request body
		public const string FORM_JSON = "json";
		/// <summary>
		/// These two name form fields of the request body, not keys inside the JSON.
		/// </summary>
		public const string FORM_SIGN_KEY = "sign_key";

		// Req
		public const string SESSION_KEY = "session_key";
		/// <summary>
		/// Every Req writes user_id, and UserAuthAck and each ranking row read it, so one key
		/// serves both directions.
		/// </summary>
		public const string USER_ID = "user_id";
		public const string VERSION = "version";
		/// <summary>
		/// guest_id goes out with both guest logins and comes back in UserAuthAck.
		/// </summary>
		public const string GUEST_ID = "guest_id";
		public const string GOOGLE_ID = "google_id";
		public const string GAME_CENTER_ID = "game_center_id";
		public const string USER_DATA = "user_data";
		public const string REMOVE_SESSION_KEY = "remove_session_key";
		public const string COUPON_ID = "coupon_id";
		public const string TYPE_INDEX = "type_index";
		/// <summary>
		/// user_name is sent by the ranking requests and UserLogReq, and read back from each row of
		/// a ranking list.
		/// </summary>
		public const string USER_NAME = "user_name";
		public const string MIN = "min";
		public const string MAX = "max";
		/// <summary>
		/// score is sent by UpdateRankingScoreReq and read by both ranking acks.
		/// </summary>
		public const string SCORE = "score";
		public const string FIRST_LOGIN = "first_login";
		public const string USER_LEVEL = "user_level";
		public const string USER_COIN = "user_coin";
		public const string USER_RED_CASH = "user_red_cash";
		public const string USER_BLUE_CASH = "user_blue_cash";
		public const string COUNTRY = "country";
		public const string PLATFORM = "platform";
		public const string BILLING_TYPE = "billing_type";
		public const string BILLING_PAY = "billing_pay";
		public const string BILLING_MARKET = "billing_market";
		public const string BILLING_COUNT = "billing_count";
		public const string RECEIPT = "receipt";
		public const string SHOP_ID = "shop_id";
		public const string LOG_TYPE = "log_type";
		public const string LOG_STRING = "log_string";
		public const string STACK_TRACE = "stack_trace";

		// Ack
		public const string ERROR_TYPE = "error_type";
		public const string GAME_SERVER_HOST = "game_server_host";
		public const string GAME_SERVER_PORT = "game_server_port";
		public const string RANKING_SERVER_HOST = "ranking_server_host";
		public const string RANKING_SERVER_PORT = "ranking_server_port";
		public const string LOG_SERVER_HOST = "log_server_host";
		public const string LOG_SERVER_PORT = "log_server_port";
		public const string SERVER_DATE_TIME = "server_date_time";
		public const string BLOCK_TIME = "block_time";
		public const string GEOIP = "geoip";
		public const string REWARD_LIST = "reward_list";
		public const string ITEM_ID = "item_id";
		public const string COUNT = "count";
		/// <summary>
		/// DownloadRankingListAck reads ranking and UpdateRankingScoreAck reads rank; the two keys
		/// are not interchangeable.
		/// </summary>
		public const string RANKING = "ranking";
		public const string RANK = "rank";
		public const string RANKING_DATA_LIST = "ranking_data_list";
		public const string USER_SCORE = "user_score";
	}
}
