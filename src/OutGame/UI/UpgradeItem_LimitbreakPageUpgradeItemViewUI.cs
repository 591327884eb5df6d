/*
 * Top part of the limit break page. It shows the equipment's name and slot and forwards Init,
 * UnInit, Refresh and MoveFrame to the change result view, so both follow the same item.
 */
namespace OutGame.UI
{
	using UnityEngine;
	using Common;
	using Utility;

	public class UpgradeItem_LimitbreakPageUpgradeItemViewUI : MonoObject
	{
		[SerializeField]
		UpgradeItem_LimitbreakPageUpgradeItemViewNameUI name_ui_;

		[SerializeField]
		Slot_ItemUI slot_ui_;

		[SerializeField]
		UpgradeItem_LimitbreakPageUpgradeItemViewChangeResultUI change_result_ui_;

		EquipmentItemInfo info_;

		public void Init(EquipmentItemInfo info)
		{
			info_ = info;

			FillUI();
			change_result_ui_.Init(info_);
		}

		public void UnInit()
		{
			info_ = null;

			change_result_ui_.UnInit();
		}

		public void Refresh()
		{
			FillUI();
			change_result_ui_.Refresh();
		}

		public void MoveFrame()
		{
			change_result_ui_.MoveFrame();
		}

		/// <summary>
		/// Refreshes only the change result view and leaves the name and slot as they were drawn.
		/// </summary>
		public void RefreshChangeResult()
		{
			change_result_ui_.Refresh();
		}

		void FillUI()
		{
			name_ui_.SetName(info_.name);
			slot_ui_.SetItemInfo(info_);
		}
	}
}
