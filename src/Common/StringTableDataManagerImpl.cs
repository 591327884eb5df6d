/*
 * Loads the localized string tables and resolves keys to text in the selected language. The
 * selected language starts as the game option's language in Init. SelectLanguage can change it,
 * but it rejects any language that LanguageManager does not report as usable. Get returns an empty
 * string for a null or empty key, returns the key itself when it is unknown, and returns an empty
 * string when the key has no text in the selected language.
 */
namespace Common
{   // namespace Common started

using System.Collections.Generic;
using System.Xml;
using Utility;

public class StringTableDataManagerImpl : 
    GameTable<StringTableDataManager>,
    StringTableDataManager
{   // class StringTableDataManagerImpl started
    /// <summary>
    /// All nine string table types feed this one dictionary. The same key in two files merges into
    /// a single entry, and the text loaded later replaces earlier text for the same language.
    /// </summary>
    public override GameTableType[] types{
        get{ return new GameTableType[] { GameTableType.StringAbility, GameTableType.StringItem, GameTableType.StringSkill,
                                        GameTableType.StringQuest, GameTableType.StringShop, GameTableType.StringDungeon,
                                        GameTableType.StringCommon, GameTableType.StringOutGame, GameTableType.StringInGame }; }
    }

    public LanguageType selectedLanguageType{
        get{ return this.selected_lang_type_; }
    }

    private List<StringTableDataImpl> data_list_ = new List<StringTableDataImpl>();
    private Dictionary<string, StringTableDataImpl> data_dict_ = new Dictionary<string, StringTableDataImpl>();
    private LanguageType selected_lang_type_;

    public override void Init()
    {   // Init started
        base.Init();

        this.selected_lang_type_ = GameOption.instance.language;
    }   // Init ended

    public bool SelectLanguage(LanguageType select_type){
        if(false == LanguageManager.instance.IsUsableLanguageType(select_type)){
            return false;
        }

        this.selected_lang_type_ = select_type;
        return true;
    }

    public bool ContainsString(string key){
        return this.data_dict_.ContainsKey(key);
    }

    /// <summary>
    /// Only the dictionary is consulted here, so looking up text in the selected language needs no
    /// further state.
    /// </summary>
    public string Get(string key){
        if(string.IsNullOrEmpty(key)){
            return string.Empty;
        }

        StringTableDataImpl text = null;
        if(this.data_dict_.TryGetValue(key, out text)){
            return text.Get(this.selected_lang_type_);
        }

        return key;
    }

    public override void ParseItem(int index, XmlReader reader)
    {   // ParseItem started
        var key_attr = reader.GetAttribute("key");
        // For each language known to LanguageManager, the attribute named after that language
        // type's ToString is read. Missing attributes are skipped, so an entry is created only
        // when at least one language column is present.
        for(int i = 0; i < LanguageManager.instance.GetCountOfLanguage(); ++i){
            var type = LanguageManager.instance.GetLanguageTypeByIndex(i);
            var text_attr = reader.GetAttribute(type.ToString());
            if(null == text_attr){
                continue;
            }

            // Turns each literal backslash-n in the XML text into a real newline.
            text_attr = text_attr.Replace("\\n", "\n");

            StringTableDataImpl item = null;
            if(false == this.data_dict_.TryGetValue(key_attr, out item)){
                item = new StringTableDataImpl();
                item.key = key_attr;

                this.data_list_.Add(item);
                this.data_dict_.Add(item.key, item);
            }

            item.AddText(type, text_attr);
        }
    }   // ParseItem ended
}   // class StringTableDataManagerImpl ended
}   // namespace Common ended
