using System.Collections.Generic;

namespace Utility
{
	/// <summary>
	/// The languages the game offers, in the order the option page lists them. Each one has a
	/// column of its LanguageType name in the string tables.
	/// </summary>
	public class LanguageManager : MonoSingleton<LanguageManager>
	{
		private List<LanguageType> language_list_ = new List<LanguageType>()
		{
			LanguageType.en_US,
			LanguageType.ko_KR,
			LanguageType.es_ES,
			LanguageType.zh_CN,
			LanguageType.zh_TW,
			LanguageType.ja_JP,
			LanguageType.de_DE,
			LanguageType.fr_FR,
		};

		public int GetCountOfLanguage()
		{
			return language_list_.Count;
		}

		public LanguageType GetLanguageTypeByIndex(int index)
		{
			return language_list_[index];
		}

		public bool IsUsableLanguageType(LanguageType type)
		{
			return language_list_.Contains(type);
		}
	}
}
