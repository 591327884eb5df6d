/*
 * Status panel for one selected gem, owned by the gem page list item. Init stores the gem and
 * fills its name, slot icon and content rows. The click handlers use the stored gem to deselect it
 * and refresh the owner, to start smelting through the owner's listener, or to confirm unequipping
 * at its extraction price.
 */
using UnityEngine;
using Common;
using Common.UI;

namespace OutGame.UI
{
	public class UpgradeItem_GemPageItemStatusViewUI : Utility.MonoObject
	{
		[SerializeField] private UpgradeItem_PageListItemGemPageUI			owner_				= null;
		[SerializeField] private UpgradeItem_GemPageItemStatusViewNameUI	name_ui_			= null;
		[SerializeField] private Slot_ItemUI								slot_ui_			= null;
		[SerializeField] private UpgradeItem_GemPageItemStatusViewContentListUI		content_list_ui_	= null;
		//===============================================================
		private Common.GemItemInfo											info_				= null;

		//===============================================================
		public void Init(Common.GemItemInfo info)
		{
			info_ = info;
			
			name_ui_.SetName(info_.name);
			slot_ui_.SetItemInfo(info_);
			content_list_ui_.SetInfo(info_);
		}
		public void UnInit()
		{
			info_ = null;
		}

		//NOTE: Unity Event
		public void OnHideClick()
		{
			// Deselecting by unique ID and then refreshing the owner lets the owner update its
			// views for the new selection.
			owner_.listener.gemInfoSystem.DeselectByUID(info_.uniqueID);
			owner_.RefreshGemItemStatus();
		}
		public void OnUpgradeClick()
		{
			owner_.listener.OnChangeSmeltGemItemStateByGemItemInfo(info_);
		}
		public void OnUnEquipClick()
		{
			// The OK button shows the gem's extraction price type and amount before the box opens.
			MessageBoxUI.instance.okPriceType = info_.gemItemTableData.extractionPriceType.ToPriceType();
			MessageBoxUI.instance.okText = info_.gemItemTableData.extractionPrice.ToString();
			// The handler is registered before Show, so pressing OK in the Ok_Cancel box calls the
			// listener's OnUnequipGemItem.
			MessageBoxUI.instance.onOKOnce += owner_.listener.OnUnequipGemItem;
			MessageBoxUI.instance.Show(StringTable.Get("KEY_SMELTEQUIPMENTITEM_43"), MessageBoxType.Ok_Cancel, "default");
		}
	}
}
