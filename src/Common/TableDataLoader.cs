/*
 * A table source with a GameTableType and a name. Load hands an XmlReader to the given callback.
 */
using System;
using System.Xml;

namespace Common
{
    public interface TableDataLoader
    {
        GameTableType type { get; }
        string tableName { get; }

        void Load(Action<XmlReader> call_back);
    }
}
