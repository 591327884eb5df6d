// Part of the game's server stand-in: the answers of the auth, game, ranking and log servers,
// computed from each request and the accounts, sessions, mails, coupons and rankings it keeps in
// memory while it runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using LitJson;
using Net;
using Net.Packets;

namespace GameServer
{
	public class GameService
	{
		/// <summary>
		/// The key the client signs its requests with (Net/ServerRequest.cs, MakeSignKey).
		/// </summary>
		public const string SIGN_KEY = "SIGN_KEY_PLACEHOLDER";

		/// <summary>
		/// Not a client page: queues a reward mail for a user (json: user_id, item_id, count).
		/// </summary>
		public const string PAGE_SEND_MAIL = "/admin/send_mail";

		/// <summary>
		/// A session key not used for this long expires; ResurrectSessionKey brings it back.
		/// </summary>
		public static readonly TimeSpan SESSION_IDLE_TIME = TimeSpan.FromMinutes(10);

		private class Account
		{
			public int userID;
			public string guestID = string.Empty;
			public string googleID = string.Empty;
			public string gameCenterID = string.Empty;
			public string userData = string.Empty;
			public List<KeyValuePair<int, long>> mails = new List<KeyValuePair<int, long>>();
			public HashSet<string> usedCoupons = new HashSet<string>();
			public HashSet<string> usedPromotions = new HashSet<string>();
		}

		private class Session
		{
			public long key;
			public DateTime lastUsed;
		}

		private class Coupon
		{
			public bool usable;
			public DateTime start;
			public DateTime end;
			public string promotion;
			public KeyValuePair<int, long>[] rewards;
		}

		private class RankRow
		{
			public int userID;
			public string userName;
			public double score;
			public long order;
		}

		private class Page
		{
			public Action<JsonData> template;
			public Func<JsonData, JsonData, ServerErrorType> handler;
		}

		private readonly object lock_ = new object();
		private readonly string host_;
		private readonly int port_;
		private readonly Dictionary<string, Page> pages_ = new Dictionary<string, Page>();

		private readonly Dictionary<int, Account> accounts_ = new Dictionary<int, Account>();
		private readonly Dictionary<string, int> guest_ids_ = new Dictionary<string, int>();
		private readonly Dictionary<string, int> google_ids_ = new Dictionary<string, int>();
		private readonly Dictionary<string, int> game_center_ids_ = new Dictionary<string, int>();
		private int last_user_id_ = 1000;

		private readonly Dictionary<int, Session> sessions_ = new Dictionary<int, Session>();
		/// <summary>
		/// Every key made and not removed, with its user: an expired one can be resurrected.
		/// </summary>
		private readonly Dictionary<long, int> issued_keys_ = new Dictionary<long, int>();

		private readonly Dictionary<string, Coupon> coupons_ = new Dictionary<string, Coupon>();
		private readonly Dictionary<int, List<RankRow>> rankings_ = new Dictionary<int, List<RankRow>>();
		private long rank_order_ = 0;
		private readonly List<string> logs_ = new List<string>();

		public GameService(string host, int port)
		{
			host_ = host;
			port_ = port;

			AddCoupons();

			Add(PacketKey.PAGE_GUEST_AUTH_DEV, AuthTemplate, (req, ack) => GuestAuth(req, ack));
			Add(PacketKey.PAGE_GUEST_AUTH, AuthTemplate, (req, ack) => GuestAuth(req, ack));
			Add(PacketKey.PAGE_GOOGLE_PLAY_AUTH, AuthTemplate, (req, ack) => PlatformAuth(req, ack, PacketKey.GOOGLE_ID, google_ids_, (a, id) => a.googleID = id));
			Add(PacketKey.PAGE_GAME_CENTER_AUTH, AuthTemplate, (req, ack) => PlatformAuth(req, ack, PacketKey.GAME_CENTER_ID, game_center_ids_, (a, id) => a.gameCenterID = id));
			Add(PacketKey.PAGE_MAKE_SESSION_KEY, ack => ack[PacketKey.SESSION_KEY] = 0L, MakeSessionKey);
			Add(PacketKey.PAGE_RESURRECT_SESSION_KEY, TimeTemplate, ResurrectSessionKey);
			Add(PacketKey.PAGE_REMOVE_SESSION_KEY, null, RemoveSessionKey);
			Add(PacketKey.PAGE_CHECK_SERVER_STATE, TimeTemplate, (req, ack) => CheckSession(req));
			Add(PacketKey.PAGE_ACCOUNT_LOGIN, ack => ack[PacketKey.USER_DATA] = string.Empty, AccountLogin);
			Add(PacketKey.PAGE_DOWNLOAD_REWARD_DATA, RewardListTemplate, DownloadRewardData);
			Add(PacketKey.PAGE_SAVE_USER_DATA, null, SaveUserData);
			Add(PacketKey.PAGE_LINK_GOOGLE_PLAY_ID, null, LinkGooglePlayID);
			Add(PacketKey.PAGE_COUPON_REWARD, RewardListTemplate, CouponReward);
			Add(PacketKey.PAGE_DOWNLOAD_RANKING_LIST, RankingListTemplate, DownloadRankingList);
			Add(PacketKey.PAGE_UPDATE_RANKING_SCORE, ack => { ack[PacketKey.RANK] = -1; ack[PacketKey.SCORE] = 0.0; }, UpdateRankingScore);
			foreach (string page in new[] { PacketKey.PAGE_USER_LOGIN_LOG, PacketKey.PAGE_BILLING_LOG, PacketKey.PAGE_SHOP_LOG, PacketKey.PAGE_CRASH_DUMP_LOG })
			{
				string name = page;
				Add(page, null, (req, ack) => Log(name, req));
			}
			Add(PAGE_SEND_MAIL, null, SendMail);
		}

		/// <summary>
		/// Answers one request: 404 for a page it does not know, else the page's ack with every key
		/// written. A body whose sign_key is not the client's signature of its json gets
		/// FailedUnkown.
		/// </summary>
		public HttpAnswer Handle(string path, string body)
		{
			Page page;
			if (!pages_.TryGetValue(path, out page))
				return new HttpAnswer(404, string.Empty);

			JsonData ack = new JsonData();
			ack[PacketKey.ERROR_TYPE] = (int)ServerErrorType.None;
			if (page.template != null)
				page.template(ack);

			ServerErrorType error;
			JsonData req = ReadSignedJson(body);
			if (req == null)
			{
				error = ServerErrorType.FailedUnkown;
			}
			else
			{
				lock (lock_)
				{
					error = page.handler(req, ack);
				}
			}

			ack[PacketKey.ERROR_TYPE] = (int)error;
			return new HttpAnswer(200, ack.ToJson());
		}

		public static string MakeSignKey(string json)
		{
			using (HMACMD5 hmac = new HMACMD5(Encoding.ASCII.GetBytes(SIGN_KEY)))
			{
				byte[] hash = hmac.ComputeHash(Encoding.ASCII.GetBytes(json));
				var builder = new StringBuilder();
				foreach (byte b in hash)
					builder.Append(b.ToString("x2"));
				return builder.ToString();
			}
		}

		private static JsonData ReadSignedJson(string body)
		{
			string json = null;
			string sign_key = null;
			foreach (string field in (body ?? string.Empty).Split('&'))
			{
				int equal = field.IndexOf('=');
				if (equal < 0)
					continue;
				string name = field.Substring(0, equal);
				string value = Uri.UnescapeDataString(field.Substring(equal + 1).Replace('+', ' '));
				if (name == PacketKey.FORM_JSON)
					json = value;
				else if (name == PacketKey.FORM_SIGN_KEY)
					sign_key = value;
			}

			if (string.IsNullOrEmpty(json) || sign_key != MakeSignKey(json))
				return null;

			try
			{
				JsonData req = JsonMapper.ToObject(json);
				return req.IsObject ? req : null;
			}
			catch (Exception)
			{
				return null;
			}
		}

		private void Add(string page, Action<JsonData> template, Func<JsonData, JsonData, ServerErrorType> handler)
		{
			pages_[page] = new Page { template = template, handler = handler };
		}

		#region templates: the keys of each ack, with the values an error answer keeps
		private void AuthTemplate(JsonData ack)
		{
			ack[PacketKey.GAME_SERVER_HOST] = host_;
			ack[PacketKey.GAME_SERVER_PORT] = port_;
			ack[PacketKey.RANKING_SERVER_HOST] = host_;
			ack[PacketKey.RANKING_SERVER_PORT] = port_;
			ack[PacketKey.LOG_SERVER_HOST] = host_;
			ack[PacketKey.LOG_SERVER_PORT] = port_;
			TimeTemplate(ack);
			ack[PacketKey.BLOCK_TIME] = string.Empty;
			ack[PacketKey.GUEST_ID] = string.Empty;
			ack[PacketKey.USER_ID] = 0;

			// Common.GeoIPData's own keys. The stand-in locates no one: no country, latitude and
			// longitude 0. (An empty location would be saved back by GeoIPData as invalid JSON.)
			JsonData location = NewArray();
			location.Add(0.0);
			location.Add(0.0);
			JsonData geoip = new JsonData();
			geoip["country"] = string.Empty;
			geoip["location"] = location;
			ack[PacketKey.GEOIP] = geoip;
		}

		private static void TimeTemplate(JsonData ack)
		{
			ack[PacketKey.SERVER_DATE_TIME] = DateTime.UtcNow.ToString("o", CultureInfo.InvariantCulture);
		}

		private static void RewardListTemplate(JsonData ack)
		{
			ack[PacketKey.REWARD_LIST] = NewArray();
		}

		private static void RankingListTemplate(JsonData ack)
		{
			ack[PacketKey.RANKING] = -1;
			ack[PacketKey.SCORE] = 0.0;
			ack[PacketKey.RANKING_DATA_LIST] = NewArray();
		}

		private static JsonData NewArray()
		{
			JsonData array = new JsonData();
			array.SetJsonType(JsonType.Array);
			return array;
		}
		#endregion

		#region auth server
		private ServerErrorType GuestAuth(JsonData req, JsonData ack)
		{
			// An empty guest id is a first run: it gets a new guest id and account. A guest id the
			// server has not seen yet gets a new account under that id.
			string guest_id = Text(req, PacketKey.GUEST_ID);
			if (guest_id.Length == 0)
				guest_id = Guid.NewGuid().ToString("N");

			int user_id;
			Account account;
			if (guest_ids_.TryGetValue(guest_id, out user_id))
				account = accounts_[user_id];
			else
				account = NewAccount(guest_id);

			WriteAccount(ack, account);
			return ServerErrorType.None;
		}

		private ServerErrorType PlatformAuth(JsonData req, JsonData ack, string id_key, Dictionary<string, int> ids, Action<Account, string> set_id)
		{
			string platform_id = Text(req, id_key);
			if (platform_id.Length == 0)
				return ServerErrorType.FailedUnkown;

			int user_id;
			Account account;
			if (ids.TryGetValue(platform_id, out user_id))
			{
				account = accounts_[user_id];
			}
			else
			{
				account = NewAccount(Guid.NewGuid().ToString("N"));
				set_id(account, platform_id);
				ids[platform_id] = account.userID;
			}

			WriteAccount(ack, account);
			return ServerErrorType.None;
		}

		private Account NewAccount(string guest_id)
		{
			var account = new Account();
			account.userID = ++last_user_id_;
			account.guestID = guest_id;
			accounts_[account.userID] = account;
			guest_ids_[guest_id] = account.userID;
			return account;
		}

		private static void WriteAccount(JsonData ack, Account account)
		{
			ack[PacketKey.GUEST_ID] = account.guestID;
			ack[PacketKey.USER_ID] = account.userID;
		}

		/// <summary>
		/// A new key replaces the user's old one; when there was one the answer warns with
		/// WarningExistSessionKey (another device is logged in), and still carries the new key.
		/// </summary>
		private ServerErrorType MakeSessionKey(JsonData req, JsonData ack)
		{
			int user_id = Int(req, PacketKey.USER_ID);
			if (!accounts_.ContainsKey(user_id))
				return ServerErrorType.FailedUnkown;

			Session old_session;
			bool exist = sessions_.TryGetValue(user_id, out old_session) && !IsIdle(old_session);
			if (old_session != null)
				issued_keys_.Remove(old_session.key);

			long key;
			do
			{
				key = Random.Shared.NextInt64(1L << 32, long.MaxValue);
			}
			while (issued_keys_.ContainsKey(key));

			sessions_[user_id] = new Session { key = key, lastUsed = DateTime.UtcNow };
			issued_keys_[key] = user_id;
			ack[PacketKey.SESSION_KEY] = key;

			return exist ? ServerErrorType.WarningExistSessionKey : ServerErrorType.None;
		}
		#endregion

		#region game server
		private static bool IsIdle(Session session)
		{
			return DateTime.UtcNow - session.lastUsed > SESSION_IDLE_TIME;
		}

		/// <summary>
		/// No live key for the user (never made, removed or expired) → FailedExpireSessionKey; the
		/// user's live key is another one → FailedDifferenceSessionKey.
		/// </summary>
		private ServerErrorType CheckSession(JsonData req)
		{
			int user_id = Int(req, PacketKey.USER_ID);
			Session session;
			if (!sessions_.TryGetValue(user_id, out session))
				return ServerErrorType.FailedExpireSessionKey;
			if (IsIdle(session))
			{
				sessions_.Remove(user_id);
				return ServerErrorType.FailedExpireSessionKey;
			}
			if (session.key != Long(req, PacketKey.SESSION_KEY))
				return ServerErrorType.FailedDifferenceSessionKey;

			session.lastUsed = DateTime.UtcNow;
			return ServerErrorType.None;
		}

		private ServerErrorType ResurrectSessionKey(JsonData req, JsonData ack)
		{
			int user_id = Int(req, PacketKey.USER_ID);
			long key = Long(req, PacketKey.SESSION_KEY);

			Session session;
			if (sessions_.TryGetValue(user_id, out session) && !IsIdle(session) && session.key != key)
				return ServerErrorType.FailedDifferenceSessionKey;

			int owner;
			if (!issued_keys_.TryGetValue(key, out owner) || owner != user_id)
				return ServerErrorType.FailedExpireSessionKey;

			sessions_[user_id] = new Session { key = key, lastUsed = DateTime.UtcNow };
			return ServerErrorType.None;
		}

		private ServerErrorType RemoveSessionKey(JsonData req, JsonData ack)
		{
			ServerErrorType error = CheckSession(req);
			if (error != ServerErrorType.None)
				return error;

			RemoveSession(Int(req, PacketKey.USER_ID));
			return ServerErrorType.None;
		}

		private void RemoveSession(int user_id)
		{
			Session session;
			if (sessions_.TryGetValue(user_id, out session))
			{
				issued_keys_.Remove(session.key);
				sessions_.Remove(user_id);
			}
		}

		private ServerErrorType AccountLogin(JsonData req, JsonData ack)
		{
			ServerErrorType error = CheckSession(req);
			if (error != ServerErrorType.None)
				return error;

			ack[PacketKey.USER_DATA] = accounts_[Int(req, PacketKey.USER_ID)].userData;
			return ServerErrorType.None;
		}

		private ServerErrorType SaveUserData(JsonData req, JsonData ack)
		{
			ServerErrorType error = CheckSession(req);
			if (error != ServerErrorType.None)
				return error;

			int user_id = Int(req, PacketKey.USER_ID);
			Account account;
			if (!accounts_.TryGetValue(user_id, out account))
				return ServerErrorType.FailedSaveInvalidUserID;

			account.userData = Text(req, PacketKey.USER_DATA);
			// The save when the app goes to the background ends the live session; its key stays
			// issued, so the resume can resurrect it.
			if (Bool(req, PacketKey.REMOVE_SESSION_KEY))
				sessions_.Remove(user_id);

			return ServerErrorType.None;
		}

		/// <summary>
		/// Hands out the mails queued for the user once: they leave the queue.
		/// </summary>
		private ServerErrorType DownloadRewardData(JsonData req, JsonData ack)
		{
			ServerErrorType error = CheckSession(req);
			if (error != ServerErrorType.None)
				return error;

			Account account = accounts_[Int(req, PacketKey.USER_ID)];
			WriteRewards(ack, account.mails);
			account.mails.Clear();
			return ServerErrorType.None;
		}

		private ServerErrorType LinkGooglePlayID(JsonData req, JsonData ack)
		{
			ServerErrorType error = CheckSession(req);
			if (error != ServerErrorType.None)
				return error;

			Account account = accounts_[Int(req, PacketKey.USER_ID)];
			string google_id = Text(req, PacketKey.GOOGLE_ID);
			if (google_id.Length == 0)
				return ServerErrorType.FailedUnkown;

			if (account.googleID.Length > 0 && account.googleID != google_id)
				return ServerErrorType.FailedDifferentGoogleAccount;

			int owner;
			if (google_ids_.TryGetValue(google_id, out owner) && owner != account.userID)
				return ServerErrorType.FailedOtherGoogleAccountLinked;

			account.googleID = google_id;
			google_ids_[google_id] = account.userID;
			return ServerErrorType.None;
		}

		/// <summary>
		/// A coupon gives its rewards once to a user, and only one coupon of a promotion does.
		/// </summary>
		private ServerErrorType CouponReward(JsonData req, JsonData ack)
		{
			ServerErrorType error = CheckSession(req);
			if (error != ServerErrorType.None)
				return error;

			Account account = accounts_[Int(req, PacketKey.USER_ID)];
			string coupon_id = Text(req, PacketKey.COUPON_ID).Trim().ToUpperInvariant();

			Coupon coupon;
			if (!coupons_.TryGetValue(coupon_id, out coupon))
				return ServerErrorType.FailedNotFoundCouponID;
			if (!coupon.usable)
				return ServerErrorType.FailedUnusableCouponID;
			DateTime now = DateTime.UtcNow;
			if (now < coupon.start || coupon.end <= now)
				return ServerErrorType.FailedInvalidCouponTime;
			if (account.usedCoupons.Contains(coupon_id))
				return ServerErrorType.FailedUsedCouponID;
			if (coupon.promotion != null && account.usedPromotions.Contains(coupon.promotion))
				return ServerErrorType.FailedUsedPromotion;

			account.usedCoupons.Add(coupon_id);
			if (coupon.promotion != null)
				account.usedPromotions.Add(coupon.promotion);

			WriteRewards(ack, coupon.rewards);
			return ServerErrorType.None;
		}

		private static void WriteRewards(JsonData ack, IEnumerable<KeyValuePair<int, long>> rewards)
		{
			JsonData list = NewArray();
			foreach (var reward in rewards)
			{
				JsonData item = new JsonData();
				item[PacketKey.ITEM_ID] = reward.Key;
				item[PacketKey.COUNT] = reward.Value;
				list.Add(item);
			}
			ack[PacketKey.REWARD_LIST] = list;
		}

		/// <summary>
		/// The server's own coupons. Item ids are those of the game's item table (Resources/Table/
		/// other_item.xml: 5001 coin, 5002 red cash, 5003 blue cash). Ids have the client's form,
		/// XXXX-XXXX-XXXX-XXXX, to which the options screen turns what is typed.
		/// </summary>
		private void AddCoupons()
		{
			DateTime always_start = DateTime.MinValue;
			DateTime always_end = DateTime.MaxValue;
			coupons_["WELC-OME0-0000-0001"] = new Coupon { usable = true, start = always_start, end = always_end, promotion = null, rewards = new[] { new KeyValuePair<int, long>(5001, 1000) } };
			coupons_["LAUN-CHRE-D000-0001"] = new Coupon { usable = true, start = always_start, end = always_end, promotion = "launch", rewards = new[] { new KeyValuePair<int, long>(5002, 10) } };
			coupons_["LAUN-CHBL-UE00-0001"] = new Coupon { usable = true, start = always_start, end = always_end, promotion = "launch", rewards = new[] { new KeyValuePair<int, long>(5003, 10) } };
			coupons_["SPRI-NG20-2000-0001"] = new Coupon { usable = true, start = new DateTime(2020, 3, 1, 0, 0, 0, DateTimeKind.Utc), end = new DateTime(2020, 6, 1, 0, 0, 0, DateTimeKind.Utc), promotion = null, rewards = new[] { new KeyValuePair<int, long>(5001, 500) } };
			coupons_["RECA-LLED-0000-0001"] = new Coupon { usable = false, start = always_start, end = always_end, promotion = null, rewards = new[] { new KeyValuePair<int, long>(5001, 99999) } };
		}

		/// <summary>
		/// Admin page: queues a reward mail that the user's next DownloadRewardData hands out.
		/// </summary>
		private ServerErrorType SendMail(JsonData req, JsonData ack)
		{
			return QueueMailLocked(Int(req, PacketKey.USER_ID), Int(req, PacketKey.ITEM_ID), Long(req, PacketKey.COUNT));
		}

		public ServerErrorType QueueMail(int user_id, int item_id, long count)
		{
			lock (lock_)
			{
				return QueueMailLocked(user_id, item_id, count);
			}
		}

		private ServerErrorType QueueMailLocked(int user_id, int item_id, long count)
		{
			Account account;
			if (!accounts_.TryGetValue(user_id, out account) || count <= 0)
				return ServerErrorType.FailedUnkown;
			account.mails.Add(new KeyValuePair<int, long>(item_id, count));
			return ServerErrorType.None;
		}
		#endregion

		#region ranking server
		private List<RankRow> Ranking(int type_index)
		{
			List<RankRow> rows;
			if (!rankings_.TryGetValue(type_index, out rows))
			{
				rows = new List<RankRow>();
				rankings_[type_index] = rows;
			}
			return rows;
		}

		/// <summary>
		/// Rows min..max (0-based, inclusive) of the ranking sorted by score, high first (equal
		/// scores: the earlier one first), and the user's own place and score.
		/// </summary>
		private ServerErrorType DownloadRankingList(JsonData req, JsonData ack)
		{
			ServerErrorType error = CheckSession(req);
			if (error != ServerErrorType.None)
				return error;

			int user_id = Int(req, PacketKey.USER_ID);
			List<RankRow> rows = Ranking(Int(req, PacketKey.TYPE_INDEX));
			int min = Math.Max(0, Int(req, PacketKey.MIN));
			int max = Math.Min(rows.Count - 1, Int(req, PacketKey.MAX));

			JsonData list = NewArray();
			for (int i = min; i <= max; ++i)
			{
				JsonData row = new JsonData();
				row[PacketKey.USER_ID] = rows[i].userID;
				row[PacketKey.USER_NAME] = rows[i].userName;
				row[PacketKey.USER_SCORE] = rows[i].score;
				list.Add(row);
			}
			ack[PacketKey.RANKING_DATA_LIST] = list;

			int place = rows.FindIndex(v => v.userID == user_id);
			ack[PacketKey.RANKING] = place;
			ack[PacketKey.SCORE] = place >= 0 ? rows[place].score : 0.0;
			return ServerErrorType.None;
		}

		private ServerErrorType UpdateRankingScore(JsonData req, JsonData ack)
		{
			ServerErrorType error = CheckSession(req);
			if (error != ServerErrorType.None)
				return error;

			int user_id = Int(req, PacketKey.USER_ID);
			List<RankRow> rows = Ranking(Int(req, PacketKey.TYPE_INDEX));
			RankRow row = rows.Find(v => v.userID == user_id);
			if (row == null)
			{
				row = new RankRow { userID = user_id };
				rows.Add(row);
			}
			row.userName = Text(req, PacketKey.USER_NAME);
			row.score = Double(req, PacketKey.SCORE);
			row.order = ++rank_order_;

			rows.Sort((lhs, rhs) => lhs.score != rhs.score ? rhs.score.CompareTo(lhs.score) : lhs.order.CompareTo(rhs.order));

			int place = rows.IndexOf(row);
			ack[PacketKey.RANK] = place;
			ack[PacketKey.SCORE] = row.score;
			return ServerErrorType.None;
		}
		#endregion

		#region log server
		private ServerErrorType Log(string page, JsonData req)
		{
			string line = page + " " + req.ToJson();
			logs_.Add(line);
			Console.WriteLine("log " + line);
			return ServerErrorType.None;
		}
		#endregion

		#region reading a request: a missing or null key reads as empty
		private static JsonData Value(JsonData req, string key)
		{
			if (!((IDictionary)req).Contains(key))
				return null;
			return req[key];
		}

		private static string Text(JsonData req, string key)
		{
			JsonData value = Value(req, key);
			if (value == null)
				return string.Empty;
			return value.IsString ? (string)value : value.ToJson();
		}

		private static long Long(JsonData req, string key)
		{
			JsonData value = Value(req, key);
			if (value == null)
				return 0;
			if (value.IsInt)
				return (int)value;
			if (value.IsLong)
				return (long)value;
			if (value.IsDouble)
				return (long)(double)value;
			return 0;
		}

		private static int Int(JsonData req, string key)
		{
			return (int)Long(req, key);
		}

		private static double Double(JsonData req, string key)
		{
			JsonData value = Value(req, key);
			if (value != null && value.IsDouble)
				return (double)value;
			return Long(req, key);
		}

		private static bool Bool(JsonData req, string key)
		{
			JsonData value = Value(req, key);
			return value != null && value.IsBoolean && (bool)value;
		}
		#endregion
	}
}
