/*
 * Option page of the equipment upgrade list. It pairs an upgrade view with an option list rather
 * than a material view, and both receive the smelt state's selected equipment. RefreshChangeResult
 * and RefreshMaterialView are not overridden, so they fall through to the base no-ops.
 */
using UnityEngine;
using Common;
using OutGame.FSM;
using Utility;

namespace OutGame.UI
{
	public class UpgradeItem_PageListItemOptionPageUI : UpgradeItem_PageListItemUI<EquipmentItemChangeSubAbilityPageEventListener>
	{
		[SerializeField]
		private UpgradeItem_OptionPageUpgradeItemViewUI upgrade_item_view_ui_;

		[SerializeField]
		private UpgradeItem_OptionPageOptionListUI option_list_ui_;

		public override void Init()
		{
			// Binds the typed listener before the children are initialised.
			base.Init();

			upgrade_item_view_ui_.Init( State<SmeltEquipmentItemState>.Instance.selectedInfo);
			option_list_ui_.Init( State<SmeltEquipmentItemState>.Instance.selectedInfo);

		}

		public override void UnInit()
		{
			// Children are released before base.UnInit clears the listener.
			upgrade_item_view_ui_.UnInit();
			option_list_ui_.UnInit();
			base.UnInit();
		}

		public override void Refresh()
		{
			upgrade_item_view_ui_.Refresh();
			option_list_ui_.Refresh();
		}

		public override void MoveFrame()
		{
			upgrade_item_view_ui_.MoveFrame();
			option_list_ui_.MoveFrame();
		}
	}

	
}
