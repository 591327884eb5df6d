using System.Collections.Generic;

namespace Utility
{
	/// <summary>
	/// Named values handed to a popup when it opens. A key that was not passed reads as null.
	/// </summary>
	public class Params
	{
		public static readonly Params empty = new Params();

		private Dictionary<string, object> data_dict_ = new Dictionary<string, object>();

		public Params(params ParamsData[] data_list)
		{
			foreach (ParamsData data in data_list)
			{
				data_dict_[data.key] = data.value;
			}
		}

		public object this[string key]
		{
			get
			{
				object value = null;
				data_dict_.TryGetValue(key, out value);

				return value;
			}
		}
	}
}
