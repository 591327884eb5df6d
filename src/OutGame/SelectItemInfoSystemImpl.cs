/*
 * Selects individual items by unique id on top of SelectItemSystemImpl's id list. Each selected id
 * is resolved through ItemInfoManager on every request. RefreshInfo totals experience, material
 * cost, sale value, count and probabilities of the selected items, which feeds the lazy total
 * properties of the base class.
 */
using System.Collections.Generic;
using Common;

namespace OutGame
{
	public class SelectItemInfoSystemImpl : SelectItemSystemImpl, SelectItemInfoSystem
	{
		/*====================================================================*/
		/* プロパティメソッド
		/*====================================================================*/

		/* 選択システムの種類の取得 */
		public override SelectItemSystemType systemType { get { return SelectItemSystemType.ItemInfo; } }

		/*====================================================================*/
		/* パブリックメソッド
		/*====================================================================*/

		/* 選択されているかの判定 */
		public bool IsSelectedByUID(int uid)
		{
			return IsSelectedByID(uid);
		}

		/* 選択を試みる */
		public bool SelectByUID(int uid)
		{
			return SelectByID(uid);
		}
			
		/* 選択の解除を試みる */
		public bool DeselectByUID(int uid)
		{
			return DeselectByID(uid);
		}
			
		/* 選択アイテム情報の総数取得 */
		public int GetCountOfItemInfo()
		{
			return GetCountOfID();
		}
			
		/* 選択アイテム情報の取得（インデックス指定） */
		public ItemInfo GetItemInfoByIndex(int index)
		{
			// An index past the end becomes id 0 from GetIDByIndex, which is then passed to the
			// lookup.
			return AccountInfo<ItemInfoManager>.instance.GetItemInfoByUniqueID(GetIDByIndex(index));
		}

		/* 選択アイテム情報の取得（先頭） */
		public ItemInfo GetFirstItemInfo()
		{
			return GetItemInfoByIndex(0);
		}

		/* 選択アイテム情報の取得（末尾） */
		public ItemInfo GetLastItemInfo()
		{
			// An empty selection uses index 0 rather than -1.
			return GetItemInfoByIndex(UnityEngine.Mathf.Max(0, GetCountOfID() - 1));
		}

		/* 選択アイテム情報の取得（型指定・インデックス指定） */
		public T GetItemInfoByIndex<T>(int index) where T : class, ItemInfo
		{
			ItemInfo info = GetItemInfoByIndex(index);

			if (info == null)
			{
				return default(T);
			}

			// Yields null when the item is not a T.
			return info as T;
		}

		/* 選択アイテム情報の取得（型指定・先頭） */
		public T GetFirstItemInfo<T>() where T : class, ItemInfo
		{
			return GetItemInfoByIndex<T>(0);
		}

		/* 選択アイテム情報の取得（型指定・末尾） */
		public T GetLastItemInfo<T>() where T : class, ItemInfo
		{
			return GetItemInfoByIndex<T>(UnityEngine.Mathf.Max(0, GetCountOfID() - 1));
		}

		/* 選択アイテム情報のリスト取得 */
		public List<ItemInfo> GetItemInfoList()
		{
			List<ItemInfo> item_info_list = new List<ItemInfo>();

			// The count is read on each pass, and the list keeps selection order.
			for (int i = 0; i < GetCountOfItemInfo(); ++i)
			{
				item_info_list.Add(GetItemInfoByIndex(i));
			}

			return item_info_list;
		}

		/* 情報を更新 */
		public override void RefreshInfo()
		{
			// The base resets the totals first, so the loop sums from zero.
			base.RefreshInfo();

			for (int i = 0; i < GetCountOfItemInfo(); ++i)
			{
				ItemInfo info = GetItemInfoByIndex(i);

				// The base getters clear refreshable_ before calling this, so these += reads do
				// not start another refresh. Sums span all items: items selling for 100 with count
				// 2 and 50 with count 1 give salePrice 250 and saleCount 3.
				useMaterialExp		+= info.GetUseMaterialExp();
				// The setter writes only while the type is Unknown, so the first item's currency
				// is kept for the whole selection.
				materialPriceType	= info.GetUseMaterialPriceType();
				materialPrice		+= info.GetUseMaterialPrice();
				salePriceType		= info.itemTableData.salePriceType;
				salePrice			+= info.itemTableData.salePrice * info.count;
				saleCount			+= info.count;
				propertyProb		+= info.GetUseMaterialPropertyProb();
				limitebreakProb		+= info.GetUseMaterialLimitbreakProb();
			}
		}
	}
}
