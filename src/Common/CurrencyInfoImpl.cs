/*
 * Keeps a balance for each currency type and a manager that owns them.
 * CurrencyInfoManagerImpl.Init creates one CurrencyInfoImpl for each type cast from 0 through 3.
 * It stores each entry in a list, which fixes the save and load order, and in a dictionary keyed
 * by type. It also subscribes to each entry's supply and consume events, so every balance change
 * is re-raised through the manager's own events. Callers address currencies by type, and types
 * without an entry are ignored or read as 0 or false. Save and load use the same per-type key, so
 * Init must run before LoadFromJsonData has any entries to fill.
 */
using LitJson;
using System;
using System.Collections.Generic;

namespace Common
{
    // 통화 정보
    public class CurrencyInfoImpl : CurrencyInfo
    {
        /// <summary>
        /// The type setter does not clear item_id_ or item_table_data_, so those caches keep the
        /// values resolved for the earlier type until UnInit resets them.
        /// </summary>
        CurrencyType type_ = CurrencyType.Unknown;
        int value_ = 0;
        /// <summary>
        /// Zero means "not resolved yet". If the table lookup itself returns 0, the lookup runs
        /// again on every read.
        /// </summary>
        int item_id_ = 0;
        /// <summary>
        /// Null means "not loaded yet". This is filled on first read of itemTableData.
        /// </summary>
        OtherItemTableData item_table_data_ = null;

        public delegate void OnSupply(CurrencyInfo info, int value);  //통화 획득 델리게이트
        public delegate void OnConsume(CurrencyInfo info, int value); //통화 소모 델리게이트

        public event OnSupply onSupply;   //통화 획득 이벤트 
        public event OnConsume onConsume; //통화 소모 이벤트

        public CurrencyInfoImpl() { }

        //통화 타입
        public CurrencyType type
        {
            get { return type_; }
            set { type_ = value; }
        }
        //통화 값
        public int value
        {
            get { return value_; }
            set { value_ = value; }
        }
        //아이템 아이디
        public int itemID
        {
            get
            {
                if (0 == item_id_)
                {
                    // The item id is resolved once from the currency type through its
                    // OtherItemType mapping, then cached.
                    item_id_ = GameTable<ItemTableDataManager>.instance.GetOtherItemIDOfFirstByType(type_.ToOtherItemType());
                }
                return item_id_;
            }
        }
        //아이템 테이블 데이터
        public OtherItemTableData itemTableData
        {
            get
            {
                if (null == item_table_data_)
                {
                    // Reading itemID here triggers the id lookup first when it has not run yet.
                    item_table_data_ = GameTable<ItemTableDataManager>.instance.GetItemTableDataByID<OtherItemTableData>(itemID);
                }
                return item_table_data_;
            }
        }
        //텍스쳐 아이콘
        public UnityEngine.Texture iconTexture
        {
            get
            {
                // This is null when the table has no entry for the resolved item id, and the icon
                // is then null too.
                if (itemTableData != null)
                { return itemTableData.iconTexture; }
                return null;
            }
        }
        public void Init()
        {
        }

        //언이니셜라이즈
        public void UnInit()
        {
            type_ = CurrencyType.Unknown;
            value_ = 0;
            item_id_ = 0;
            item_table_data_ = null;
        }

        //공급
        public void Supply(int value)
        {
            // The amount is added as given. Listeners receive the supplied amount, not the new
            // balance.
            value_ += value;

            if (onSupply != null) //델리게이트
            {
                onSupply(this, value);
            }
        }

        //소비여부 체크
        public bool IsConsume(int value)
        {
            // The check is inclusive: a balance of 50 allows consuming 50 but not 51.
            return value_ >= value;
        }

        //소비
        public void Consume(int value)
        {
            // The balance clamps at zero. For example, a balance of 30 with Consume(50) leaves 0,
            // yet onConsume still reports 50, the requested amount.
            value_ = Math.Max(0, value_ - value);

            if (onConsume != null)
            {
                onConsume(this, value);
            }
        }

        //json 데이터 저장
        public JsonData SaveToJsonData()
        {
            JsonData jdata = new JsonData();
            // The type is written as its enum name. LoadFromJsonData does not read it back,
            // because the manager already knows the type from the key.
            jdata["type"] = type_.ToString();
            jdata["value"] = value_;

            return jdata;
        }

        //json 데이터에서 로드
        public bool LoadFromJsonData(JsonData jdata)
        {
            // Returning false makes the manager call DefaultSetting for this entry, and that
            // method leaves the balance unchanged.
            if (null == jdata)
            { return false; }

            if (null != jdata["value"])
            { value_ = (int)jdata["value"]; }

            return true;
        }

        //초기화 
        public void DefaultSetting()
        {
        }
    }
    // 통화 정보 매니저
    // 통화 정보을 컨트롤한다
    public class CurrencyInfoManagerImpl : AccountInfo<CurrencyInfoManager>, CurrencyInfoManager
    {
        public delegate void OnSupply(CurrencyInfo info, int value);    //공급 
        public delegate void OnConsume(CurrencyInfo info, int value);   //소비

        public event OnSupply onSupply;   //공급 이벤트 
        public event OnConsume onConsume; //소비 이벤트

        /// <summary>
        /// Creation order follows the type cast order 0..3. Save and load walk this list.
        /// </summary>
        List<CurrencyInfoImpl> info_list_ = new List<CurrencyInfoImpl>();
        /// <summary>
        /// This map provides lookup by type. Dictionary.Add throws on a duplicate key, so calling
        /// Init twice without UnInit fails.
        /// </summary>
        Dictionary<CurrencyType, CurrencyInfoImpl> info_dict_ = new Dictionary<CurrencyType, CurrencyInfoImpl>();

        public CurrencyInfoManagerImpl() { }

        // 계정 정보의 타입
        public override AccountType accountType
        {
            get { return AccountType.Currency; }
        }

        // 초기화
        public override void Init()
        {
            for (int i = 0; i < 4; i++)
            {
                CurrencyInfoImpl currency_info = new CurrencyInfoImpl();
                currency_info.type = (CurrencyType)i;
                // Each entry's events are forwarded through the manager, so listeners subscribe
                // once instead of to every currency.
                currency_info.onSupply += OnSupplyReceive;
                currency_info.onConsume += OnConsumeReceive;
                currency_info.Init();

                info_list_.Add(currency_info);
                info_dict_.Add(currency_info.type, currency_info);
            }
        }

        // 초기화 종료
        public override void UnInit()
        {
            foreach (var currency_info in info_list_)
            {
                currency_info.UnInit();
                // Unsubscribing before the lists are cleared drops the manager's handler
                // references from the old entries.
                currency_info.onSupply -= OnSupplyReceive;
                currency_info.onConsume -= OnConsumeReceive;
            }
            info_list_.Clear();
            info_dict_.Clear();
        }

        // 프레임이 변경
        public override void MoveFrame()
        {
        }

        // 타입의 통화 정보
        public CurrencyInfo GetCurrencyInfoOfType(CurrencyType type)
        {
            CurrencyInfoImpl info = null;
            // Returns null when the type has no entry, such as before Init or after UnInit.
            info_dict_.TryGetValue(type, out info);
            return info;
        }

        // 통화의 값
        public int Value(CurrencyType type)
        {
            CurrencyInfoImpl info = null;
            if (info_dict_.TryGetValue(type, out info))
            { return info.value; }
            // Unknown types read as a zero balance.
            return 0;
        }

        // 공급
        public void Supply(CurrencyType type, int value)
        {
            CurrencyInfoImpl info = null;
            if (info_dict_.TryGetValue(type, out info))
            {
                // Supplying an unknown type does nothing and raises no event.
                info.Supply(value);
            }
        }

        // 소비 가능한가? 체크
        public bool IsConsumable(CurrencyType type, int value)
        {
            CurrencyInfoImpl info = null;
            if (info_dict_.TryGetValue(type, out info))
            { return info.IsConsume(value); }
            // Unknown types are never consumable.
            return false;
        }

        // 소비
        public void Consume(CurrencyType type, int value)
        {
            CurrencyInfoImpl info = null;
            if (info_dict_.TryGetValue(type, out info))
            {
                info.Consume(value);
            }
        }

        void OnSupplyReceive(CurrencyInfo info, int value) //공급 이벤트
        {
            if (onSupply != null)
            {
                // The same info and amount from the entry are passed on unchanged.
                onSupply(info, value);
            }
        }

        void OnConsumeReceive(CurrencyInfo info, int value) //소비 이벤트
        {
            if (onConsume != null)
            {
                onConsume(info, value);
            }
        }

        // json data로 저장
        public override JsonData SaveToJsonData()
        {
            JsonData jdata = null;
            // Returns null, not an empty object, when there are no entries.
            if (0 < info_list_.Count)
            {
                jdata = new JsonData();
                foreach (var info in info_list_)
                {
                    // The key is "currency_type_" plus the type's ToString, the same format
                    // LoadFromJsonData rebuilds. Renaming an enum member therefore leaves older
                    // saved data unmatched.
                    jdata[string.Format("currency_type_{0}", info.type)] = info.SaveToJsonData();
                }
            }
            return jdata;
        }

        // json data에서 로드
        public override bool LoadFromJsonData(JsonData jdata)
        {
            if (null == jdata)
            { return false; }

            foreach (var info in info_list_)
            {
                string key = string.Format("currency_type_{0}", info.type);
                // A missing key or a failed entry load falls back to that entry's DefaultSetting.
                // The method returns true either way.
                if (false == jdata.ContainsKey(key) || false == info.LoadFromJsonData(jdata[key]))
                {
                    info.DefaultSetting();
                }
            }

            return true;
        }

        // 기본 설정으로 한다
        public override void DefaultSetting()
        {
            foreach (var info in info_list_)
            {
                // Each entry's DefaultSetting is empty, so this leaves the balances as they are.
                info.DefaultSetting();
            }
        }
    }
}
