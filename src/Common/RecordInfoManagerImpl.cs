/*
 * Owns a fixed set of statistics records, one for each RecordType value from 0 through 16, created
 * at Init. The records are indexed both by position and by type. Also owns the event receiver that
 * feeds them. Recording either adds to or replaces a record's value, and a type with no record is
 * ignored. Save writes a flat JSON object keyed by "record_type_" plus the enum name, and each
 * successful load also counts one login.
 */
using System;
using System.Collections.Generic;
using LitJson;

namespace Common
{
	//====================================================
	//外部参照用 RecordInfoManager
	//====================================================
	public class RecordInfoManagerImpl : AccountInfo<RecordInfoManager>, RecordInfoManager
	{
		//====================================================
		//メンバ変数
		//====================================================
		List<RecordInfoImpl>								info_list_			= new List<RecordInfoImpl>();			// 複数所有する場合はアクセス頻度が高い方のキーで保持
		Dictionary<RecordType,RecordInfoImpl>			info_dict_			= new Dictionary<RecordType,RecordInfoImpl>();	// record_type をキー

		RecordEventReceiverImpl								event_receiver_		= new RecordEventReceiverImpl();

		//====================================================
		//コンストラクタ
		//====================================================
		public RecordInfoManagerImpl() : base()
		{
		}
		//====================================================
		//Accessor
		//====================================================
		public override AccountType accountType
		{
			get
			{
				return AccountType.Record;
			}
		}
		//====================================================
		//仮想関数
		//====================================================
		public override void Init()
		{
			// Records are made for RecordType values 0 through 16, cast from the loop counter. Any
			// type outside that range gets no entry, so lookups return null or 0 and Recording
			// does nothing for it.
			for(int i = 0; i < 17; ++i)
			{
				RecordInfoImpl info = new RecordInfoImpl();
				info.recordType	= (RecordType)(i);
				info.value		= 0;
				info_list_.Add(info);
				info_dict_.Add(info.recordType,info);
			}

			// The receiver starts only after the records exist, so its first events find their
			// entries instead of being dropped.
			event_receiver_.Init();
		}
		public override void UnInit()
		{
			// The receiver is detached before the records are cleared, so no event lands while the
			// collections are being emptied.
			event_receiver_.UnInit();

			info_list_.Clear();
			info_dict_.Clear();
		}
		public override void MoveFrame()
		{
		}

		public int GetCountOfRecordInfo()
		{
			return info_list_.Count;
		}
		public RecordInfo GetRecordInfoByIndex( int index )
		{
			if(index < info_list_.Count)
			{
				return info_list_[index];
			}
			return null;
		}
		public RecordInfo GetRecordInfoByRecordType( RecordType type )
		{
			RecordInfoImpl find_info = null;
			if(true == info_dict_.TryGetValue(type,out find_info))
			{
				return find_info;
			}
			return null;
		}

		public int GetRecordValueByRecordType( RecordType type )
		{
			RecordInfoImpl find_info = null;
			if(true == info_dict_.TryGetValue(type,out find_info))
			{
				return find_info.value;
			}
			// A missing type gives 0, which cannot be told apart from a recorded 0.
			return 0;
		}

		public void Recording( RecordType record_type, int count, RecordingOption option )
		{
			RecordInfoImpl find_info = null;
			if(true == info_dict_.TryGetValue(record_type,out find_info))
			{
				// With a value of 5 and a count of 3, Accumulate gives 8 and Overlay gives 3. Any
				// other option leaves the value unchanged.
				if(RecordingOption.Accumulate == option)
				{
					find_info.value += count;
				}
				else if(RecordingOption.Overlay == option)
				{
					find_info.value = count;
				}
			}
		}

		//====================================================
		//セーブ＆ロード
		//====================================================
		public override JsonData SaveToJsonData()
		{
			JsonData result = null;
			if(0 < info_list_.Count)
			{
				result = new JsonData();
				foreach(RecordInfoImpl data in info_list_)
				{
					// The key uses the enum's name, for example "record_type_LoginCount". Renaming
					// an enum member changes the key, and the old saved value is then no longer
					// read.
					result["record_type_" + data.recordType] = data.value;
				}
			}
			return result;
		}

		public override bool LoadFromJsonData( JsonData jdata )
		{
			if(null == jdata)
			{
				return false;
			}
			// Only keys for existing records are read. Extra keys are ignored, and missing ones
			// keep the value from Init.
			foreach(RecordInfoImpl data in info_list_)
			{
				if(null != jdata["record_type_" + data.recordType])
					data.value = (int)jdata["record_type_" + data.recordType];
			}

			// Every load with non-null data adds 1 to LoginCount after the saved values are
			// applied. Calling this twice counts two logins, and null input returns before
			// counting.
			Recording( RecordType.LoginCount, 1, RecordingOption.Accumulate );
			return true;
		}

		public override void DefaultSetting()
		{
			base.DefaultSetting();
		}
	}
}
