/*
 * Shows an equipment item in the enhance page's upgrade view. Init stores the item, writes its
 * name and slot icon, and hands the same item to the change-result panel. Refresh rewrites those
 * fields from the stored item, while MoveFrame and RefreshChangeResult only forward to the panel.
 */
using UnityEngine;
using Common;

namespace OutGame.UI
{
	public class UpgradeItem_EnhancePageUpgradeItemViewUI : Utility.MonoObject
	{
		[SerializeField] private UpgradeItem_EnhancePageUpgradeItemViewNameUI name_ui_ = null;
		[SerializeField] private Slot_ItemUI slot_ui_ = null;
		[SerializeField] private UpgradeItem_EnhancePageUpgradeItemViewChangeResultUI change_result_ui_ = null;
		//===============================================================
		private Common.EquipmentItemInfo info_ = null;
		//===============================================================
		public void Init(Common.EquipmentItemInfo info)
		{
			// The item is stored before FillUI runs because FillUI reads it, so Refresh only works
			// after Init.
			info_ = info;
			FillUI();
			change_result_ui_.Init (info);
		}
		public void UnInit()
		{
			info_ = null;
			change_result_ui_.UnInit ();
		}
		public void Refresh()
		{
			FillUI ();
			change_result_ui_.Refresh ();
		}
		public void MoveFrame()
		{
			change_result_ui_.MoveFrame ();
		}
		public void RefreshChangeResult()
		{
			change_result_ui_.Refresh ();
		}


		// [ implementation ] ============================================
		// UI
		//-------------
		private void FillUI()
		{
			name_ui_.SetName	(info_.name);
			slot_ui_.SetItemInfo(info_);
		}
	}
}
