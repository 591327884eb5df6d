using UnityEngine;
using System.Collections.Generic;
using System;
#if UNITY_EDITOR
#endif

namespace Common
{
	public class ElixirTableDataManagerImpl : Common.GameTable<ElixirTableDataManager>, ElixirTableDataManager
	{
		public ElixirTableDataManagerImpl()
		{
		}	

		public override GameTableType[] types
		{
			get
			{
				return new GameTableType[1] { GameTableType.Elixir };
			}
		}

		public int GetCountOfElixirTableData()
		{
			return data_list_.Count;
		}

		public ElixirTableData GetElixirTableDataByIndex(int index)
		{
			if (index < data_list_.Count)
			{
				return data_list_[index];
			}

			return null;
		}

		public ElixirTableData GetElixirTableDataByID(int id)
		{
			ElixirTableDataImpl ret = null;

			if (data_dict_.TryGetValue(id, out ret))
			{
				return ret;
			}

			return null;
		}

		public bool IsInvalidElixirID(int elixir_id)
		{
			return !data_dict_.ContainsKey(elixir_id);
		}

		override public void ParseItem(int index, System.Xml.XmlReader reader)
		{
			string id_str = reader.GetAttribute("elixir_id");
			string max_level_str = reader.GetAttribute("max_level");

			string name_str = reader.GetAttribute("name");
			string icon_path_str = reader.GetAttribute("icon_path");

			ElixirTableDataImpl data = new ElixirTableDataImpl();
			data.id = id_str.ToInt();
			data.maxLevel = max_level_str.ToInt();
			data.name = name_str;
			data.iconPath = icon_path_str;

			data_list_.Add(data);
			data_dict_.Add(data.id, data);
		}

		List<ElixirTableDataImpl> data_list_ = new List<ElixirTableDataImpl>();
		Dictionary<int, ElixirTableDataImpl> data_dict_ = new Dictionary<int, ElixirTableDataImpl>();
	}
}
