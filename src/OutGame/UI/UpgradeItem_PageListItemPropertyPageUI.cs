/*
 * Property page of the equipment upgrade list. After the base class binds the listener, the smelt
 * state's selected equipment goes to an upgrade view and a material view. Lifecycle, refresh and
 * per-frame calls are forwarded to both.
 */
using UnityEngine;
using Common;
using OutGame.FSM;
using Utility;

namespace OutGame.UI
{
	public class UpgradeItem_PageListItemPropertyPageUI : UpgradeItem_PageListItemUI<EquipmentItemPropertyUpPageEventListener>
	{
		[SerializeField]
		private UpgradeItem_PropertyPageUpgradeItemViewUI upgrade_item_view_ui_;

		[SerializeField]
		private UpgradeItem_PropertyPageMaterialItemViewUI material_item_view_ui_;

		public override void Init()
		{
			// Must precede the child Init calls so the listener is bound.
			base.Init();

			upgrade_item_view_ui_.Init( State<SmeltEquipmentItemState>.Instance.selectedInfo);
			material_item_view_ui_.Init( State<SmeltEquipmentItemState>.Instance.selectedInfo );
		}

		public override void UnInit()
		{
			// Children are torn down before the listener is cleared by base.UnInit.
			upgrade_item_view_ui_.UnInit();
			material_item_view_ui_.UnInit();
			base.UnInit();
		}

		public override void Refresh()
		{
			upgrade_item_view_ui_.Refresh();
			material_item_view_ui_.Refresh();
		}

		public override void MoveFrame()
		{
			upgrade_item_view_ui_.MoveFrame();
			material_item_view_ui_.MoveFrame();
		}

		public override void RefreshChangeResult()
		{
			upgrade_item_view_ui_.RefreshChangeResult();
		}

		public override void RefreshMaterialView()
		{
			material_item_view_ui_.RefreshMaterialView();
		}
	}
	
}
