/*
 * A scrolling grid of limit break materials built on NGUI's UIScrollView and UIWrapContent. Init
 * copies the list, finds the last row of five, sets the wrap content's lower bound, hooks
 * OnInitializeItem and resets the scroll. The wrap content then calls OnInitializeItem for each
 * recycled row object, and RefreshItem binds up to five items to that row's group. UnInit empties
 * the list and switches to the blank object.
 */
namespace OutGame.UI
{
	using UnityEngine;
	using System.Collections.Generic;
	using Common;
	using Utility;

	public class UpgradeItem_LimitbreakPageMaterialItemViewListUI : MonoObject
	{
		[SerializeField]
		UIScrollView scroll_view_;

		[SerializeField]
		UIWrapContent wrap_content_;

		[SerializeField]
		List<UpgradeItem_LimitbreakPageMaterialItemViewGroupUI> group_ui_list_;

		[SerializeField]
		GameObject blank_obj_;

		[SerializeField]
		GameObject unblank_obj_;

		[SerializeField]
		bool auto_setting_;

		/// <summary>
		/// Index of the last row, so the rows run from 0 to this value.
		/// </summary>
		int max_scroll_count_ = 0;

		int horizon_count_ = 5;

		List<ItemInfo> material_list_ = new List<ItemInfo>();

		public void Init(List<ItemInfo> material_list)
		{
			material_list_.Clear();
			material_list_.AddRange(material_list);

			blank_obj_.SetActive(false);
			unblank_obj_.SetActive(true);

			max_scroll_count_ = CalcMaxScrollCount();

			// Real indices arrive negative and are negated in OnInitializeItem, so the lower bound
			// is the last row's index negated, and never above -1.
			wrap_content_.minIndex = Mathf.Min(-1, -max_scroll_count_);
			wrap_content_.onInitializeItem = OnInitializeItem;

			ResetPosition();
		}

		public void UnInit()
		{
			material_list_.Clear();

			blank_obj_.SetActive(true);
			unblank_obj_.SetActive(false);
		}

		public void Refresh()
		{
			foreach (UpgradeItem_LimitbreakPageMaterialItemViewGroupUI Item in group_ui_list_)
			{
				Item.Refresh();
			}
		}

		void RefreshItem(int wrap_index, int real_index)
		{
			// Row r starts at item r*5. With 12 items, row 2 starts at 10 and gets Min(5, 2) = 2
			// items.
			int index = real_index * horizon_count_;

			if (index < material_list_.Count)
			{
				int count = Mathf.Min(horizon_count_, material_list_.Count-index);

				group_ui_list_[wrap_index].SetActive(true);
				group_ui_list_[wrap_index].Init(material_list_.GetRange(index, count));
			}
			else
			{
				group_ui_list_[wrap_index].UnInit();
				group_ui_list_[wrap_index].SetActive(false);
			}
		}

		void OnInitializeItem(GameObject go, int wrap_index, int real_index)
		{
			// Rows within range use the negated real index. Beyond it, the wrap index times five
			// is at or past the item count, so the group is cleared and hidden. For example, with
			// 12 items wrap index 3 gives 15, which is 12 or more.
			if (wrap_index <= max_scroll_count_)
			{
				RefreshItem(wrap_index, -real_index);
			}
			else
			{
				RefreshItem(wrap_index, wrap_index);
			}
		}

		int CalcMaxScrollCount()
		{
			// For example, 12 items give (12-1)/5 = 2 (rows 0 to 2), and 0 or 1 items give 0.
			return Mathf.Max(0, material_list_.Count-1) / horizon_count_;
		}

		void ResetPosition()
		{
			// The spring is stopped so nothing pulls the view while it moves back to its origin.
			// Sorting and WrapContent then relayout the rows and call OnInitializeItem again.
			scroll_view_.DisableSpring();
			scroll_view_.MoveRelative(-scroll_view_.transform.localPosition);
			wrap_content_.SortAlphabetically();
			wrap_content_.WrapContent();
		}
	}
}
