/*
 * Upgrade view of the property page. It shows the equipment's name and slot and owns the
 * change-result panel, which it initialises and refreshes with the same equipment.
 * RefreshChangeResult refreshes that panel alone, without redrawing the name or slot.
 */
using UnityEngine;
using Common;
using Utility;

namespace OutGame.UI
{
	public class UpgradeItem_PropertyPageUpgradeItemViewUI : MonoObject
	{
		[SerializeField]
		private UpgradeItem_PropertyPageUpgradeItemViewNameUI name_ui_;

		[SerializeField]
		private Slot_ItemUI slot_ui_;

		[SerializeField]
		private UpgradeItem_PropertyPageUpgradeItemViewChangeResultUI change_result_ui_;

		EquipmentItemInfo info_;

		public void Init( EquipmentItemInfo info )
		{
			info_ = info ;
			FillUI();
			// Receives the info passed in rather than info_; the two hold the same reference.
			change_result_ui_.Init(info);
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

		public void RefreshChangeResult()
		{
			change_result_ui_.Refresh();
		}


		private void FillUI()
		{
			name_ui_.SetName( info_.name );
			slot_ui_.SetItemInfo( info_ );
		}
	}
}
