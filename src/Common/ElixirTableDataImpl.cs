/*
 * Holds one elixir definition from the elixir table: an id, a level cap, a name key resolved
 * through StringTable on every read, and an icon path whose texture is loaded on first request and
 * then cached.
 */
using UnityEngine;

namespace Common
{
	public class ElixirTableDataImpl : ElixirTableData
	{
		public ElixirTableDataImpl()
		{
		}	

		public int id
		{
			get { return id_; }
			set { id_ = value; }
		}

		public int maxLevel
		{
			get { return max_level_; }
			set { max_level_ = value; }
		}

		public string name
		{
			get { return StringTable.Get(name_); }
			set { name_ = (value != null) ? value : string.Empty; }
		}

		public string iconPath
		{
			get { return icon_path_; }
			set { icon_path_ = (value != null) ? value : string.Empty; }
		}

		public Texture iconTexture
		{
			get
			{
				// A null result is not stored as loaded, so a failed lookup is tried again on the
				// next read.
				if (null == icon_texture_)
				{
					icon_texture_ = GameAssetData<GameIconAssetData>.instance.GetGameIconByPath(icon_path_);
				}

				return icon_texture_;
			}
		}

		int				id_ = 0;
		int				max_level_ = 0;

		string			name_ = string.Empty;
		Texture			icon_texture_ = null;
		string			icon_path_ = string.Empty;
	}
}
