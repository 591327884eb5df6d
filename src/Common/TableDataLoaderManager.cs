using System.Collections.Generic;
using System.Text;

namespace Common
{
	/// <summary>
	/// Hands out the loader of each game table kind. Each kind is read from the file named by the
	/// snake_case of its GameTableType name: GameTableType.AvatarLevel reads Table/avatar_level
	/// (Resources/Table/avatar_level.xml), one avatar_level_data element per row.
	/// Nothing initialises it, so the instance is made on first access.
	/// </summary>
	public class TableDataLoaderManager
	{
		private static TableDataLoaderManager instance_ = null;

		private Dictionary<GameTableType, TableDataLoaderImpl> loader_dict_ = new Dictionary<GameTableType, TableDataLoaderImpl>();

		public static TableDataLoaderManager instance
		{
			get
			{
				if (null == instance_)
				{
					instance_ = new TableDataLoaderManager();
				}
				return instance_;
			}
		}

		/// <summary>
		/// Unknown and Max are no tables and give null.
		/// </summary>
		public TableDataLoader GetTableLoaderByType(GameTableType type)
		{
			if (type <= GameTableType.Unknown || type >= GameTableType.Max)
			{
				return null;
			}

			TableDataLoaderImpl loader = null;
			if (false == loader_dict_.TryGetValue(type, out loader))
			{
				loader = new TableDataLoaderImpl();
				loader.type = type;
				loader.tableName = GetTableNameByType(type);
				loader_dict_.Add(type, loader);
			}
			return loader;
		}

		/// <summary>
		/// AvatarAchievementLevel gives "avatar_achievement_level", SerialAD gives "serial_ad".
		/// </summary>
		public static string GetTableNameByType(GameTableType type)
		{
			string text = type.ToString();
			StringBuilder builder = new StringBuilder();
			for (int i = 0; i < text.Length; ++i)
			{
				char c = text[i];
				// A capital starts a word unless it follows another capital that is not itself
				// followed by a small letter (the "AD" of SerialAD stays one word).
				if (0 < i && char.IsUpper(c) && (char.IsLower(text[i - 1]) || (i + 1 < text.Length && char.IsLower(text[i + 1]))))
				{
					builder.Append('_');
				}
				builder.Append(char.ToLowerInvariant(c));
			}
			return builder.ToString();
		}
	}
}
