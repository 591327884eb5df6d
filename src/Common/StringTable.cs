namespace Common
{   // namespace Common started

using UnityEngine;

public static class StringTable
{   // class StringTable started
    /// <summary>
    /// Until the string table is ready, the key is returned unchanged.
    /// </summary>
    public static string Get(string key)
    {   // Get started
        if(false == GameTable<StringTableDataManager>.IsInvalid){
            return GameTable<StringTableDataManager>.instance.Get(key);
        }

        return key;
    }   // Get ended

    /// <summary>
    /// The translated text is the format pattern, so its braces must match param or string.Format
    /// throws FormatException.
    /// </summary>
    public static string Format(string key, params object[] param)
    {   // Format started
        return string.Format(StringTable.Get(key), param);
    }   // Format ended
}   // class StringTable ended
}   // namespace Common ended
