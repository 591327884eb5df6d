/*
 * One localized string: a key plus one text per language, filled by the string table manager. Get
 * returns an empty string for a language that has no text. AddText overwrites any existing text,
 * so the last text seen for a language wins.
 */
namespace Common
{   // namespace Common started

using System.Collections.Generic;
using Utility;

public class StringTableDataImpl:
    StringTableData
{   // class StringTableDataImpl started
    private string key_ = string.Empty;
    private Dictionary<LanguageType, string> string_data_ = new Dictionary<LanguageType, string>();


    public string key{
        get{ return this.key_; }
        set{ this.key_ = value; }
    }

    public string Get(LanguageType language){
        string text = string.Empty;
        if(this.string_data_.TryGetValue(language, out text)){
            return text;
        }

        return string.Empty;
    }

    public void AddText(LanguageType type, string text){
        if(this.string_data_.ContainsKey(type)){
            this.string_data_[type] = text;
        }else{
            this.string_data_.Add(type, text);
        }
    }
}   // class StringTableDataImpl ended
}   // namespace Common ended
