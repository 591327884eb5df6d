/*
 * Enumerates eight language-region codes, from en_US at zero to fr_FR at seven.
 */
using UnityEngine;

namespace Utility
{
	public enum LanguageType
	{
		en_US,
		ko_KR,
		es_ES,
		zh_CN,
		zh_TW,
		ja_JP,
		de_DE,
		fr_FR,
	}
}
