/*
 * One localized string: a key and its text for each Utility.LanguageType.
 */
namespace Common
{
    public interface StringTableData
    {
        string key { get; }

        string Get(Utility.LanguageType language);
    }
}
