/*
 * Loads an XML table stored as a TextAsset under Resources and walks it element by element. Each
 * time it reaches an element whose name is the table name followed by "_data", it hands the live
 * XmlReader to the callback. For example, tableName "item" loads "Table/item" and stops on each
 * "item_data" element.
 */
using UnityEngine;
using System.Xml;
using System.IO;

namespace Common
{

// Ǿ 
public class TableDataLoaderImpl : TableDataLoader
{
	public TableDataLoaderImpl()
	{
	}

	// ̺ 
	public GameTableType type
	{
		get { return type_; }
		set { type_ = value; }
	}

	// ̺ 
	public string tableName
	{
		get { return table_name_; }
		set { table_name_ = value; }
	}

	// ̺ 
	private string tablePath { get { return string.Format("Table/{0}", table_name_); } }

	private string tableNode { get { return string.Format("{0}_data", table_name_); } }

	// ε
	public void Load(System.Action<XmlReader> call_back)
	{
		TextAsset textAsset = Resources.Load<TextAsset>(tablePath);
		if (null == textAsset)
		{
			// When the asset is missing, the method returns quietly and never calls the callback.
			return;
		}

		using (StringReader read_stream = new StringReader(textAsset.text))
		{
			using (XmlReader data = XmlReader.Create(read_stream))
			{
				while (data.Read())
				{
					if (data.NodeType == XmlNodeType.Element)
					{
						if (tableNode == data.Name && null != call_back)
						{
							// The callback receives the same reader that drives the loop. Anything
							// it reads moves the loop's position forward.
							call_back(data);
						}
					}
				}
			}
		}
	}

	private GameTableType type_ = GameTableType.Unknown; // ̺ 
	private string table_name_ = string.Empty; // ̺ 
}
}
