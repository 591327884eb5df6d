/*
 * Holds the shop table rows and answers lookups by position, shop ID, product ID and category.
 * ParseItem is called once per XML row: it reads the row's attributes into a new item and files
 * that item in three collections, which are the parse-order list, the ID dictionary and the
 * per-category lists. The category getters share one cached list, so repeated calls for the same
 * category skip the dictionary lookup.
 */
using System.Xml;
using System.Collections.Generic;

namespace Common
{
	public class ShopTableDataManagerImpl : GameTable<ShopTableDataManager>, ShopTableDataManager
	{
		/// <summary>
		/// Rows in the order ParseItem received them; GetShopTableDataByIndex and
		/// GetShopTableDataByProductID read from here.
		/// </summary>
		private List<ShopTableDataImpl> data_list_ = new List<ShopTableDataImpl>();
		private Dictionary<int, ShopTableDataImpl> data_dict_ = new Dictionary<int, ShopTableDataImpl>();
		private Dictionary<ShopCategory, List<ShopTableDataImpl>> group_data_dict_ = new Dictionary<ShopCategory, List<ShopTableDataImpl>> ();
		/// <summary>
		/// The list for the last category found, or null. A list is created only when an item is
		/// added to it, so index 0 always exists and shows which category is cached.
		/// </summary>
		private List<ShopTableDataImpl> cached_shop_data_ = null;
		public override GameTableType[] types
		{
			get
			{
				return new GameTableType[] { GameTableType.Shop };
			}
		}
		public int GetCountOfShopTableData() {
			return data_list_.Count;
		}

		public ShopTableData GetShopTableDataByIndex(int index) {
			// Any index at or past the count returns null.
			if (index < data_list_.Count) {
				return data_list_[index];
			}

			return null;
		}

		public ShopTableData GetShopTableDataByID(int id) {
			ShopTableDataImpl tmp = null;
			if (data_dict_.TryGetValue(id, out tmp)) {
				return tmp;
			}
			return null;
		}

		public ShopTableData GetShopTableDataByProductID(string product_id) {
			// Scans in parse order and returns the first row whose product ID matches, or null if
			// none does.
			return data_list_.Find(v => v.productID == product_id);
		}

		public int GetCountOfCategoryShopTableData(ShopCategory category) {
			// For example, asking twice for the same category reuses the cached list. A category
			// with no rows leaves the cache null through the out parameter, so the next call looks
			// up again.
			if (cached_shop_data_ == null || cached_shop_data_[0].category != category) {
				if (!group_data_dict_.TryGetValue(category, out cached_shop_data_)) {
					return 0;
				}
			}
			return cached_shop_data_.Count;
		}

		public ShopTableData GetCategoryShopTableDataByIndex(ShopCategory category, int index) {
			if (cached_shop_data_ == null || cached_shop_data_[0].category != category) {
				if (!group_data_dict_.TryGetValue(category, out cached_shop_data_)) {
					return null;
				}
			}
			// An index past the category's count returns null, the same as an unknown category.
			if (index < cached_shop_data_.Count) {
				return cached_shop_data_[index];
			}

			return null;
		}

		public override void ParseItem(int index, XmlReader reader)
		{
			var shop_id = reader.GetAttribute("shop_id");
			var category = reader.GetAttribute("category");
			var sub_category = reader.GetAttribute("sub_category");
			var price_type = reader.GetAttribute("price_type");
			var price = reader.GetAttribute("price");
			var product_id = reader.GetAttribute("product_id");
			var limit_saletype = reader.GetAttribute("limited_sale_type");
			var limit_salecount = reader.GetAttribute("limited_sale_count");

			var reward_table_id = reader.GetAttribute("reward_table_id");
			var reward_count = reader.GetAttribute("reward_count");

			var buyable = reader.GetAttribute("buyable");
			var showable = reader.GetAttribute("showable");
			var tag = reader.GetAttribute("tag");
			var name = reader.GetAttribute("name");
			var short_description = reader.GetAttribute("short_description");
			var description = reader.GetAttribute("description");
			var icon_path = reader.GetAttribute("icon_path");
			ShopTableDataImpl item = new ShopTableDataImpl();
			item.shopID = shop_id.ToInt();
			item.category = category.ToShopCategory();
			item.subCategory = sub_category;
			item.priceType = price_type.ToPriceType();
			item.price = price.ToInt();
			item.productID = product_id;
			item.limitedSaleType = limit_saletype.ToShopLimitedSaleType();
			item.limitedSaleCount = limit_salecount.ToInt();
			item.isBuyable = buyable.ToBool();
			item.isShowable = showable.ToBool();
			item.rewardID = reward_table_id.ToInt();
			item.rewardCount = reward_count.ToInt();
			item.tag = tag;
			item.name = name;
			item.shortDescription = short_description;
			item.description = description;
			item.iconPath = icon_path;

			/** 그룹화 */
			List<ShopTableDataImpl> group_list = null;
			// The first item of a category creates that category's list.
			if (!group_data_dict_.TryGetValue(item.category, out group_list))
			{
				group_list = new List<ShopTableDataImpl>();
				group_data_dict_.Add(item.category, group_list);

			}
			// Dictionary.Add throws on a repeated shop_id, so that row never reaches the ordered
			// list or its group.
			data_dict_.Add(item.shopID, item);
			data_list_.Add(item);

			/** 그룹핑된 리스트 */
			group_list.Add(item);
		}
	}
}
