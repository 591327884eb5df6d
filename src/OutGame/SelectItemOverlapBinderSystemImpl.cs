/*
 * Selects by item id rather than unique id. Each selected id is resolved to an ItemOverlapBinder
 * through ItemInfoManager on every request. It inherits the base selection rules and does not
 * override RefreshInfo, so the cost and sale totals stay at zero and Unknown after each refresh.
 */
using System.Collections.Generic;
using Common;

namespace OutGame
{
	public class SelectItemOverlapBinderSystemImpl : SelectItemSystemImpl, SelectItemOverlapBinderSystem
	{
		/*====================================================================*/
		/* プロパティメソッド
		/*====================================================================*/

		/* 選択システムの種類の取得 */
		public override SelectItemSystemType systemType { get { return SelectItemSystemType.ItemOverlapBinder; } }

		/*====================================================================*/
		/* パブリックメソッド
		/*====================================================================*/

		/* 選択されているかの判定 */
		public bool IsSelectedByItemID(int item_id)
		{
			// The id here is an item id, so one entry stands for that item id as a whole.
			return IsSelectedByID(item_id);
		}

		/* 選択を試みる */
		public bool SelectByItemID(int item_id)
		{
			return SelectByID(item_id);
		}
			
		/* 選択の解除を試みる */
		public bool DeselectByItemID(int item_id)
		{
			return DeselectByID(item_id);
		}
			
		/* 選択アイテム集約管理情報の総数取得 */
		public int GetCountOfItemOverlapBinder()
		{
			return GetCountOfID();
		}
			
		/* 選択アイテム集約管理情報の取得（インデックス指定） */
		public ItemOverlapBinder GetItemOverlapBinderByIndex(int index)
		{
			// An index past the end gives id 0 to the lookup.
			return AccountInfo<ItemInfoManager>.instance.GetItemOverlapBinderByItemID(GetIDByIndex(index));
		}

		/* 選択アイテム集約管理情報の取得（先頭） */
		public ItemOverlapBinder GetFirstItemOverlapBinder()
		{
			return GetItemOverlapBinderByIndex(0);
		}

		/* 選択アイテム集約管理情報の取得（末尾） */
		public ItemOverlapBinder GetLastItemOverlapBinder()
		{
			// Index 0 is used when nothing is selected.
			return GetItemOverlapBinderByIndex(UnityEngine.Mathf.Max(0, GetCountOfID() - 1));
		}

		/* 選択アイテム集約管理情報の取得（型指定・インデックス指定） */
		public T GetItemOverlapBinderByIndex<T>(int index) where T : class, ItemOverlapBinder
		{
			ItemOverlapBinder info = GetItemOverlapBinderByIndex(index);

			if (info == null)
			{
				return default(T);
			}

			// Null when the binder is not a T.
			return info as T;
		}

		/* 選択アイテム集約管理情報の取得（型指定・先頭） */
		public T GetFirstItemOverlapBinder<T>() where T : class, ItemOverlapBinder
		{
			return GetItemOverlapBinderByIndex<T>(0);
		}

		/* 選択アイテム集約管理情報の取得（型指定・末尾） */
		public T GetLastItemOverlapBinder<T>() where T : class, ItemOverlapBinder
		{
			return GetItemOverlapBinderByIndex<T>(UnityEngine.Mathf.Max(0, GetCountOfID() - 1));
		}

		/* 選択アイテム集約管理情報のリスト取得 */
		public List<ItemOverlapBinder> GetItemOverlapBinderList()
		{
			List<ItemOverlapBinder> item_overlap_binder_list = new List<ItemOverlapBinder>();

			// The count is read on each pass, and the list keeps selection order.
			for (int i = 0; i < GetCountOfItemOverlapBinder(); ++i)
			{
				item_overlap_binder_list.Add(GetItemOverlapBinderByIndex(i));
			}

			return item_overlap_binder_list;
		}
	}
}
