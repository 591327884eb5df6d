/*
 * Base for inventory items. It holds a unique id and an item id and resolves the item's table row
 * from that id, caching it until the id changes. Type, inventory type, stack limit, name and
 * description are all derived from that row. The virtual members give defaults that subclasses
 * override: not equipped, level, grade and rarity 0, and a count of 1 whose setter does nothing.
 * The JSON methods save and load the two ids.
 */
using LitJson;

namespace Common
{
	public abstract class ItemInfoImpl : ItemInfo 
	{
		private int						unique_id_ = 0;
		private int						item_id_ = 0;
		private ItemTableData			item_table_data_;

		protected ItemInfoImpl()
		{
		}

		public int uniqueID
		{
			get { return unique_id_; }
			
			set { unique_id_ = value; }
		}

		public int itemID
		{
			get { return item_id_; }
			
			set { item_id_ = value; }
		}

		public ItemType		itemType
		{
			get { return itemTableData.itemType; }
		}

		public ItemInventoryType		itemInventoryType
		{
			get { return itemTableData.itemInventoryType; }
		}

		public ItemTableData	itemTableData
		{
			get
			{
				// Reloads whenever itemID no longer matches the cached row, so assigning a new
				// itemID needs no explicit refresh.
				if ((null == item_table_data_) || item_table_data_.itemID != item_id_)
				{
					item_table_data_ = GameTable<ItemTableDataManager>.instance.GetItemTableDataByID(item_id_);
				}
				
				return item_table_data_;
			}
		}

		public virtual bool isEquiped
		{
			get { return false; }
		}

		public virtual bool isMaxLevel
		{
			get { return false; }
		}

		public virtual int enhanceLevel
		{
			get { return 0; }

			set {}
		}

        public virtual int level
        {
            get { return 0; }
        }

		public virtual int grade
		{
			get { return 0; }
		}

        public virtual int rarity
        {
            get { return 0; }
        }

		public bool isMaxCount
		{
			// With the default count of 1, any item whose maxOverlapCount is 1 or less reads as
			// full.
			get { return count >= maxCount; }
		}

		public virtual int count
		{
			get { return 1; }

			set {}
		}

		public int maxCount
		{
			get { return itemTableData.maxOverlapCount; }
		}

		public string name
		{
			get { return StringTable.Get(itemTableData.name); }
		}

		public string description
		{
			get { return StringTable.Get(itemTableData.description); }
		}

		public virtual void Init()
		{}

		public virtual void UnInit()
		{}

		public virtual JsonData SaveToJsonData()
		{
			JsonData jdata = new JsonData();
			jdata["unique_id"] = unique_id_;
			jdata["item_id"] = item_id_;
			// item_type is written as text; LoadFromJsonData reads back only unique_id and
			// item_id.
			jdata["item_type"] = itemType.ToString();
			return jdata;
		}

		public virtual bool LoadFromJsonData(JsonData jdata)
		{
			if (null == jdata)
			{
				return false;
			}

			// Keys saved as null are skipped, and the fields keep their current values.
			if (null != jdata["unique_id"])
			{
				unique_id_ = (int)jdata["unique_id"];
			}

			if (null != jdata["item_id"])
			{
				item_id_ = (int)jdata["item_id"];
			}

			return true;
		}		
	}
}
