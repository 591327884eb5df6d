/*
 * Holds a selected Utility.LanguageType and resolves string keys. ContainsString tests a key
 * before Get is called.
 */
namespace Common
{
    public interface StringTableDataManager
    {
        Utility.LanguageType selectedLanguageType { get; }

        bool SelectLanguage(Utility.LanguageType select_type);

        bool ContainsString(string key);
        string Get(string key);
    }
}
