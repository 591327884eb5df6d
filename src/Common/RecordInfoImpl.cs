/*
 * Holds one statistic, a RecordType key and its integer value, both freely settable. The record
 * manager creates these objects, does all accumulation, and writes the value to JSON itself.
 */
using LitJson;

namespace Common
{
	public class RecordInfoImpl : RecordInfo
	{
		//====================================================
		//メンバ変数
		//====================================================
		private RecordType		record_type_							;		// レコードタイプ
		/// <summary>
		/// Starts at 0 and holds a running total or the last overlaid value, depending on how
		/// Recording was called.
		/// </summary>
		private int				value_			= 0						;		// 記録値

		//====================================================
		//コンストラクタ
		//====================================================

		public RecordInfoImpl()
		{
		}

		//====================================================
		//Accessor
		//====================================================
		public RecordType recordType
		{
			get
			{
				return record_type_;
			}
			set
			{
				record_type_ = value;
			}
		}
		public int value
		{
			get
			{
				return value_;
			}
			set
			{
				value_ = value;
			}
		}
	}
}
