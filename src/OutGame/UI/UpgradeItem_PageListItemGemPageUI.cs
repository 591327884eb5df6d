/*
 * Gem page of the equipment upgrade list. Like the other pages, it feeds the selected equipment
 * into an upgrade view and a material view and forwards calls to them. It also drives a third
 * status view, which appears only while the first selected gem is equipped and is rechecked on
 * every Init and Refresh.
 */
using UnityEngine;
using Common;
using OutGame.FSM;
using Utility;

namespace OutGame.UI
{
	public class UpgradeItem_PageListItemGemPageUI : UpgradeItem_PageListItemUI<EquipmentItemGemPageEventListener>
	{
		[SerializeField]
		private UpgradeItem_GemPageUpgradeItemViewUI upgrade_item_view_ui_;

		[SerializeField]
		private UpgradeItem_GemPageMaterialItemViewUI material_item_view_ui_;

		[SerializeField]
		private UpgradeItem_GemPageItemStatusViewUI item_status_view_ui_;

		public override void Init()
		{
			// Binds the listener that RefreshGemItemStatus reads, so it has to run before that
			// call.
			base.Init();

			upgrade_item_view_ui_.Init( State<SmeltEquipmentItemState>.Instance.selectedInfo);
			material_item_view_ui_.Init( State<SmeltEquipmentItemState>.Instance.selectedInfo );
			RefreshGemItemStatus();
		}

		public override void UnInit()
		{
			upgrade_item_view_ui_.UnInit();
			material_item_view_ui_.UnInit();
			base.UnInit();
		}

		public override void Refresh()
		{
			upgrade_item_view_ui_.Refresh();
			material_item_view_ui_.Refresh();
			RefreshGemItemStatus();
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

		/// <summary>
		/// Shows the status view for the gem at selection index 0 only when it is equipped. With no
		/// selection, or an unequipped gem, the view is released and hidden.
		/// </summary>
		public void RefreshGemItemStatus()
		{
			if( listener.gemInfoSystem.HasSelected() )
			{
				GemItemInfo itemInfo = listener.gemInfoSystem.GetItemInfoByIndex<GemItemInfo>(0);
				if( itemInfo.isEquiped ){
		
					item_status_view_ui_.SetActive( true );
					item_status_view_ui_.Init( itemInfo );
					// Returns early so the hide path below is skipped.
					return ;
				}
			}
			
			item_status_view_ui_.UnInit();
			item_status_view_ui_.SetActive( false );
		}
	}

	
}
