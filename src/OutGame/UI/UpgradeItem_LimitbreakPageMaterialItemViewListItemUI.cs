/*
 * One selectable material slot. It inherits slot drawing, keeps its bound item, shows that item's
 * state in the owner's material selection system as a highlight, and toggles that state on click.
 */
namespace OutGame.UI
{
	using UnityEngine;
	using Common;
	using Utility;

	public class UpgradeItem_LimitbreakPageMaterialItemViewListItemUI : Slot_ItemUI
	{
		[SerializeField]
		UpgradeItem_PageListItemLimitbreakPageUI owner_;

		[SerializeField]
		GameObject select_obj_;

		ItemInfo info_;

		public void Init(ItemInfo info)
		{
			info_ = info;

			SetItemInfo(info_);
			FillUI();
		}

		public void UnInit()
		{
			info_ = null;
		}

		public void Refresh()
		{
			FillUI();
		}

		public void SetSelectObj(bool is_selected)
		{
			select_obj_.SetActive(is_selected);
		}

		void FillUI()
		{
			// After UnInit a Refresh returns early and leaves the highlight as it was.
			if (info_ == null)
			{
				return;
			}

			SetSelectObj(owner_.listener.materialInfoSystem.IsSelectedByUID(info_.uniqueID));
		}

		public void OnSelecteInfoClick()
		{
			// A selected item is deselected and any other is selected. This method does not update
			// the highlight itself; a later Refresh does.
			if (owner_.listener.materialInfoSystem.IsSelectedByUID(info_.uniqueID))
			{
				owner_.listener.materialInfoSystem.DeselectByUID(info_.uniqueID);
				return;
			}

			owner_.listener.materialInfoSystem.SelectByUID(info_.uniqueID);
		}
	}
}
