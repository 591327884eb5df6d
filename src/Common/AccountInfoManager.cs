/*
 * Owns the player's account state: login ids, timestamps, a daily reset deadline, and a list of
 * AccountInfo sections discovered by reflection. Init creates the sections, registers each
 * instance slot before any section's Init runs, then reads saved login ids. A JSON load or
 * DefaultSetting must then mark the data loaded before MoveFrame, SaveToJsonText or SaveToLocal do
 * any work. Saving writes the account fields plus one JSON object per section keyed by its
 * accountType name, compresses the result, and SaveToLocal encrypts it into PlayerPrefs; loading
 * reverses these steps.
 */
using UnityEngine;

using System.Text;
using System.Collections.Generic;

using Common;
using Net;

namespace Common
{
	public class AccountInfoManager : Utility.MonoSingleton<AccountInfoManager>
	{
        public delegate void OnChangedDaily();

        private string guest_id_ = string.Empty;
        private string google_id_ = string.Empty;
        private int user_id_ = 0;
        private string user_name_ = string.Empty;
        private bool first_login_ = false;
        private GeoIPData geo_ip_ = default(GeoIPData);
        private bool tutorialable_ = true;
        private System.DateTime create_time_ = System.DateTime.MinValue;
        private System.DateTime last_login_time_ = System.DateTime.MinValue;
        private System.DateTime save_time_ = System.DateTime.MinValue;
        private System.DateTime daily_finish_time_ = System.DateTime.MinValue;
        private System.DateTime block_time_ = System.DateTime.MinValue;
        private bool is_inited_ = false;
        private bool is_loaded_ = false;
		/// <summary>
		/// Filled by CreateAccountClass and sorted by accountType, so save, load and frame updates
		/// visit sections in that order.
		/// </summary>
		private List<AccountInfo> info_list_ = new List<AccountInfo>();

        /// <summary>
        /// Raised on each daily rollover and by DefaultSetting; handlers run synchronously inside
        /// MoveFrame, LoadFromJsonText or DefaultSetting.
        /// </summary>
        private event OnChangedDaily ev_changed_daily_ = null;

        /// <summary>
        /// Goes negative once the deadline passes; while daily_finish_time_ is MinValue it is
        /// hugely negative, so isExpireDailyTime stays true until a deadline is set.
        /// </summary>
        public System.TimeSpan remaingDailyTime { get { return this.daily_finish_time_ - ServerDateTime.UtcNow; } }
        public bool isExpireDailyTime { get { return System.TimeSpan.Zero >= this.remaingDailyTime; } }

        public bool isInited
        {
            get
            {
                return this.is_inited_;
            }
        }

        public bool isLoaded
        {
            get
            {
                return this.is_loaded_;
            }
        }

        public string guestID
        {
            get
            {
                return this.guest_id_;
            }
            set
            {
                this.guest_id_ = value;
            }
        }

        public int userID
        {
            get
            {
                return this.user_id_;
            }
            set
            {
                this.user_id_ = value;
            }
        }

        public string userName
        {
            get
            {
                return this.user_name_;
            }
            set
            {
                this.user_name_ = value;
            }
        }

        public bool firstLogin
        {
            get
            {
                return this.first_login_;
            }
            set
            {
                this.first_login_ = value;
            }
        }

        public GeoIPData geoIP
        {
            get
            {
                return this.geo_ip_;
            }
            set
            {
                this.geo_ip_ = value;
            }
        }

        public bool isTutorialable
        {
            get
            {
                return this.tutorialable_;
            }
            set
            {
                this.tutorialable_ = value;
            }
        }

        public System.DateTime createTime
        {
            get
            {
                return this.create_time_;
            }
        }

        public System.DateTime lastLoginTime
        {
            get
            {
                return this.last_login_time_;
            }
        }

        public System.DateTime saveTime
        {
            get
            {
                return this.save_time_;
            }
        }

        public System.DateTime dailyFinishTime
        {
            get
            {
                return this.daily_finish_time_;
            }
        }

        public System.DateTime blockTime
        {
            get
            {
                return this.block_time_;
            }
            set
            {
                this.block_time_ = value;
            }
        }

        public event OnChangedDaily onChangedDaily
        {
            add { this.ev_changed_daily_ += value; }
            remove { this.ev_changed_daily_ -= value; }
        }

        /// <summary>
        /// Every InitInstance call finishes before any Init runs, so a section's Init can reach
        /// another section through its static instance slot.
        /// </summary>
        public void Init()
        {
            this.CreateAccountClass();

            foreach(AccountInfo info in this.info_list_)
            {
                info.InitInstance();
            }

            foreach(AccountInfo info in this.info_list_)
            {
                info.Init();
            }

            this.is_inited_ = true;

            // 로그인 ID 정보 로드
            this.LoadLoginIDFromLocal();
        }

        /// <summary>
        /// Tears down in the reverse order of Init: sections run UnInit while their instance slots
        /// are still set, then the slots are cleared and the list is emptied, so a later Init
        /// builds fresh section objects. Every account field then returns to its initial value.
        /// </summary>
        public void UnInit()
        {
            foreach(AccountInfo info in this.info_list_)
            {
                info.UnInit();
            }

            foreach(AccountInfo info in this.info_list_)
            {
                info.UnInitInstance();
            }

            this.info_list_.Clear();

            this.is_inited_ = false;
            this.is_loaded_ = false;

            this.guest_id_ = string.Empty;
            this.google_id_ = string.Empty;
            this.user_id_ = 0;
            this.user_name_ = string.Empty;
            this.first_login_ = false;
            this.geo_ip_ = default(GeoIPData);
            this.tutorialable_ = true;
            this.create_time_ = System.DateTime.MinValue;
            this.last_login_time_ = System.DateTime.MinValue;
            this.save_time_ = System.DateTime.MinValue;
            this.daily_finish_time_ = System.DateTime.MinValue;
            this.block_time_ = System.DateTime.MinValue;
        }

        /// <summary>
        /// Does nothing until Init and then a load or DefaultSetting have run. The daily rollover
        /// happens before the sections' MoveFrame, so sections see the new deadline in the same
        /// frame.
        /// </summary>
        public void MoveFrame()
        {
            if(!this.is_inited_ || !this.is_loaded_)
                return;

            if(this.isExpireDailyTime)
            {
                this.SettingDailyFinishTime();

                // 초기화 설정
                if(this.ev_changed_daily_ != null)
                    this.ev_changed_daily_();
            }

			foreach(AccountInfo info in this.info_list_)
			{
				info.MoveFrame();
			}
        }

        /// <summary>
        /// Moves the deadline to the start of the day after ServerDateTime.UtcNow: at 15:30:20.500,
        /// adding one day and then removing 15h 30m 20s 500ms leaves 00:00:00.000 of the next day,
        /// though ticks below a millisecond are not removed.
        /// </summary>
        public void SettingDailyFinishTime()
        {
            // 내일 이 시간
            this.daily_finish_time_ = ServerDateTime.UtcNow.AddDays(1);
            this.daily_finish_time_ -= new System.TimeSpan(0, this.daily_finish_time_.Hour, this.daily_finish_time_.Minute, this.daily_finish_time_.Second, this.daily_finish_time_.Millisecond);
        }

		public string SaveToJsonText()
		{
            // Returns empty before the first load or when there are no sections, and SaveToLocal
            // then skips writing.
            if(!this.is_loaded_)
                return string.Empty;
            
			if(this.info_list_.Count == 0)
				return string.Empty;

            // save_time_ is stamped before serializing, so the saved JSON carries the time of this
            // save.
            this.save_time_ = ServerDateTime.UtcNow;

			LitJson.JsonData root_jdata = new LitJson.JsonData();

            root_jdata["user_id"] = this.user_id_;
            root_jdata["user_name"] = this.user_name_;
            root_jdata["tutorialable"] = this.tutorialable_;
            root_jdata["create_time"] = this.create_time_.ToString();
            root_jdata["last_login_time"] = this.last_login_time_.ToString();
            root_jdata["daily_finish_time"] = this.daily_finish_time_.ToString();
            root_jdata["save_time"] = this.save_time_.ToString();
            // The key is spelled geop_ip, and LoadFromJsonText reads the same spelling, so both
            // must change together.
            root_jdata["geop_ip"] = this.geo_ip_.SaveToJsonData();

			foreach(AccountInfo info in this.info_list_)
			{
				LitJson.JsonData jdata = info.SaveToJsonData();

				root_jdata[info.accountType.ToString()] = jdata;
			}

            // Building the save text also writes the login ids to PlayerPrefs as a side effect.
            this.SaveLoginIDToLocal();

			return Utility.StringCompress.Compress(root_jdata.ToJson());
		}

		/// <summary>
		/// Expects compressed JSON as produced by SaveToJsonText. Empty input or a null parse
		/// result falls back to DefaultSetting. Each top-level field is optional and keeps its
		/// current value when absent.
		/// </summary>
		public void LoadFromJsonText(string json_text)
		{
            if(string.IsNullOrEmpty(json_text))
            {
                this.DefaultSetting();
                return;
            }

			LitJson.JsonData root_jdata = LitJson.JsonMapper.ToObject(Utility.StringCompress.Decompress(json_text));
			if(root_jdata == null)
            {
                this.DefaultSetting();
				return;
			}

            if(root_jdata["user_id"] != null)
                this.user_id_ = (int)root_jdata["user_id"];

            if(root_jdata["user_name"] != null)
                this.user_name_ = (string)root_jdata["user_name"];

            if(root_jdata["tutorialable"] != null)
                this.tutorialable_ = (bool)root_jdata["tutorialable"];

            if(root_jdata["create_time"] != null)
                this.create_time_ = System.DateTime.Parse((string)root_jdata["create_time"]);

            if(root_jdata["last_login_time"] != null)
                this.last_login_time_ = System.DateTime.Parse((string)root_jdata["last_login_time"]);

            if(root_jdata["daily_finish_time"] != null)
                this.daily_finish_time_ = System.DateTime.Parse((string)root_jdata["daily_finish_time"]);

            if(root_jdata["save_time"] != null)
                this.save_time_ = System.DateTime.Parse((string)root_jdata["save_time"]);

            if(root_jdata["geop_ip"] != null)
                this.geo_ip_.LoadFromJsonData(root_jdata["geop_ip"]);

            // 다시 로드될 경우엔 다시 초기화를 해준다.
            if(this.is_loaded_)
            {
                foreach(AccountInfo info in this.info_list_)
                {
                    info.UnInit();
                    info.Init();
                }
            }

			foreach(AccountInfo info in this.info_list_)
			{
				// A section missing from the JSON receives null, and a false return from its
				// LoadFromJsonData falls back to that section's DefaultSetting.
				LitJson.JsonData jdata = root_jdata.ContainsKey(info.accountType.ToString()) ? root_jdata[info.accountType.ToString()] : null;
				if(!info.LoadFromJsonData(jdata))
					info.DefaultSetting();
			}

            // Stamped after the saved fields were read, so the loaded last_login_time value is
            // replaced by the current time.
            this.last_login_time_ = ServerDateTime.UtcNow;

            // A deadline that passed while the data was saved triggers the rollover and the event
            // here, before is_loaded_ is set.
            if(this.isExpireDailyTime)
            {
                this.SettingDailyFinishTime();

                if(this.ev_changed_daily_ != null)
                    this.ev_changed_daily_();
            }

            this.is_loaded_ = true;
		}

		public void SaveToLocal()
		{
            // Load 한 이후에만 PlayerPrefs에 적용되도록 되어 있다.
            if(!this.is_loaded_)
                return;

			string json_text = this.SaveToJsonText();
            if(string.IsNullOrEmpty(json_text))
                return;

			// The compressed text is wrapped with the user id and a fresh save time, then the
			// wrapper JSON is encrypted with AESCipher and stored under save_data_{user_id}, for
			// example save_data_42 for user 42.
			LitJson.JsonData enc_jdata = new LitJson.JsonData();

            enc_jdata["user_id"] = this.user_id_;
			enc_jdata["save_time"] = ServerDateTime.UtcNow.ToString();
			enc_jdata["data"] = json_text;

            string encoded_text = string.Empty;
            using(Security.AESCipher cipher = new Security.AESCipher("<AES_KEY_32_CHARS>", "<AES_IV_32_CHARS>"))
            {
                encoded_text = cipher.Encrypt(enc_jdata.ToJson());
            }

            PlayerPrefs.SetString(string.Format("save_data_{0}", this.user_id_), encoded_text);
			PlayerPrefs.Save();
		}

        /// <summary>
        /// Reads the encrypted wrapper stored for the current user_id_, so user_id_ must be set
        /// first, for example by LoadLoginIDFromLocal during Init. The stored copy is loaded only
        /// when its save time is later than save_time_; while save_time_ is still MinValue, any
        /// stored copy is loaded.
        /// </summary>
        public void LoadFromLocalWhenLatest()
        {
            string json_text = PlayerPrefs.GetString(string.Format("save_data_{0}", this.user_id_), string.Empty);
            if(string.IsNullOrEmpty(json_text))
                return;

            string decoded_text = string.Empty;
            using(Security.AESCipher cipher = new Security.AESCipher("<AES_KEY_32_CHARS>", "<AES_IV_32_CHARS>"))
            {
                decoded_text = cipher.Decrypt(json_text);
            }

            LitJson.JsonData enc_jdata = LitJson.JsonMapper.ToObject(decoded_text);

            if(enc_jdata["save_time"] != null)
            {
                System.DateTime save_time = System.DateTime.Parse((string)enc_jdata["save_time"]);
                if(this.save_time_ < save_time)
                    LoadFromJsonText((string)enc_jdata["data"]);
            }
        }

        /// <summary>
        /// Stores the three ids as plain JSON under login_id, using the same keys that
        /// LoadLoginIDFromLocal reads back.
        /// </summary>
        private void SaveLoginIDToLocal()
        {
            LitJson.JsonData jdata = new LitJson.JsonData();

            jdata["guest_id"] = this.guest_id_;
            jdata["google_id"] = this.google_id_;
            jdata["user_id"] = this.user_id_;

            PlayerPrefs.SetString("login_id", jdata.ToJson());
            PlayerPrefs.Save();
        }

        /// <summary>
        /// A missing login_id entry leaves all ids untouched, and each missing key keeps its
        /// current value.
        /// </summary>
        private void LoadLoginIDFromLocal()
        {
            string login_id = PlayerPrefs.GetString("login_id");
            if(string.IsNullOrEmpty(login_id))
                return;

            LitJson.JsonData jdata = LitJson.JsonMapper.ToObject(login_id);

            if(jdata["guest_id"] != null)
                this.guest_id_ = (string)jdata["guest_id"];

            if(jdata["google_id"] != null)
                this.google_id_ = (string)jdata["google_id"];

            if(jdata["user_id"] != null)
                this.user_id_ = (int)jdata["user_id"];
        }

		/// <summary>
		/// Runs for an empty or unreadable save. Sections are reset only if data was already
		/// loaded, then every section applies its defaults. The account gets fresh create and login
		/// times, the first-login and tutorial flags, and a new daily deadline, and the daily event
		/// fires before is_loaded_ is set.
		/// </summary>
		public void DefaultSetting()
		{
            // 다시 로드될 경우엔 초기화를 해준다.
            if(this.is_loaded_)
            {
                foreach(AccountInfo info in this.info_list_)
                {
                    info.UnInit();
                    info.Init();
                }
            }

			foreach(AccountInfo info in this.info_list_)
			{
				info.DefaultSetting();
			}

            this.create_time_ = ServerDateTime.UtcNow;
            this.last_login_time_ = ServerDateTime.UtcNow;
            this.first_login_ = true;
            this.tutorialable_ = true;

            this.SettingDailyFinishTime();

            if(this.ev_changed_daily_ != null)
                this.ev_changed_daily_();

            this.is_loaded_ = true;
        }

		/// <summary>
		/// Scans the public types of every loaded assembly for non-generic classes deriving from
		/// AccountInfo and creates each one with its public parameterless constructor; the
		/// IsGenericType check skips generic bases such as AccountInfo&lt;T&gt;.
		/// </summary>
		private void CreateAccountClass()
		{
			System.Reflection.Assembly[] assemblies = System.AppDomain.CurrentDomain.GetAssemblies();
			for(int i = 0; i < assemblies.Length; ++i)
			{
				System.Type[] assemblie_types = assemblies[i].GetExportedTypes();
				for(int j = 0; j < assemblie_types.Length; ++j)
				{
					if(!assemblie_types[j].IsClass)
						continue;

					if(assemblie_types[j].IsGenericType)
						continue;

					if(assemblie_types[j].IsSubclassOf(typeof(AccountInfo)))
					{
						AccountInfo info = (AccountInfo)System.Activator.CreateInstance(assemblie_types[j]);
						if(info != null)
							this.info_list_.Add(info);
					}
				}
			}

			// 정렬한다.
            this.info_list_.Sort((AccountInfo lhs, AccountInfo rhs) =>
                {
                    // Sorting ascending by accountType gives a fixed order no matter what order
                    // the assemblies were scanned in.
                    return lhs.accountType.CompareTo(rhs.accountType);
                }
            );
		}

        /// <summary>
        /// Resetting the singleton tears the account down through UnInit.
        /// </summary>
        override public void ResetSingleton ()
        {
            this.UnInit();
        }
    }
}
