/*
 * Draws one gem slot of an equipment item in the gem change-result list. The parent list sets
 * index before Init, which reads that slot's gem, open state and background texture from the
 * item's gem slots. When a gem is present, Init also draws its grade, level and icon. Clicking
 * shows a toast if the slot is empty or not openable. Otherwise it asks the owner's gem info
 * system to select the gem and refreshes the owner's gem status view when selection succeeds.
 */
using UnityEngine;
using Common;
using Common.UI;

namespace OutGame.UI
{
	public class UpgradeItem_GemPageChangeResultSlotListItemUI : SlotUI
	{
		[SerializeField] private UpgradeItem_PageListItemGemPageUI			owner_				= null;
		[SerializeField] private UITexture									slot_texture_		= null;
		[SerializeField] private GameObject									close_ui_			= null;
		[SerializeField] private GameObject									select_obj_			= null;
		//===============================================================
		private Common.EquipmentItemInfo									equipment_item_info_	= null;
		private Common.GemItemInfo											gem_item_info_			= null;
		/// <summary>
		/// Stays -1 until the owning list assigns a position, and Init reads every slot property by
		/// this index.
		/// </summary>
		private int															index_					= -1;
		//===============================================================
		public int index
		{
			get{return index_;}
			set{index_ = value;}
		}
		//===============================================================
		public void Init(Common.EquipmentItemInfo info)
		{
			equipment_item_info_ = info;
			gem_item_info_ = equipment_item_info_.gemEquipSlot.GetGemItemInfoByIndex(index_);

			OpenSlot				(equipment_item_info_.gemEquipSlot.IsOpenable(index_));
			SetSlotTextrue			(equipment_item_info_.gemEquipSlot.GetSlotTexutreByIndex(index_));
			// The selection marker and item slot are cleared first, so an empty slot keeps nothing
			// from a previous gem.
			SetSelectObj			(false);
			SetActiveItemSlot		(false);
			if (gem_item_info_ != null)
			{
				// The marker reflects whether the owner's gem info system already has this gem's
				// unique ID selected.
				SetSelectObj		(owner_.listener.gemInfoSystem.IsSelectedByUID(gem_item_info_.uniqueID));
				SetActiveItemSlot	(true);
				HideAll				();
				SetGrade			(gem_item_info_.grade);
				SetLevel			(gem_item_info_.level);
				SetIconTexture		(gem_item_info_.gemItemTableData.iconTexture);
			}
		}
		public void UnInit()
		{
			equipment_item_info_ = null;
			gem_item_info_ = null;
		}
		public void OpenSlot(bool is_open)
		{
			close_ui_.SetActive(!is_open);
		}
		public void SetSlotTextrue(Texture texture)
		{
			slot_texture_.SetActive	(false);
			if (null != texture)
			{
				slot_texture_.SetActive	(true);
				slot_texture_.mainTexture = texture;
			}
		}
		public void SetSelectObj(bool is_selected)
		{
			select_obj_.SetActive		(is_selected);
		}
		public void OnShowGemInfoClick()
		{
			// An empty slot is checked before the locked state, so an empty locked slot shows the
			// empty-slot toast.
			if (gem_item_info_ == null)
			{
				ToastPopupUI.instance.Show(Common.StringTable.Get("KEY_SMELTEQUIPMENTITEM_50"));
				return;
			}
			if (!equipment_item_info_.gemEquipSlot.IsOpenable(index_))
			{
				// For a slot that is not openable, the toast names the grade of the item returned
				// by GetNextElevationItem.
				var upgraded_equipment_item_info = equipment_item_info_.GetNextElevationItem();
				ToastPopupUI.instance.Show(StringTable.Format("KEY_SMELTEQUIPMENTITEM_51", StringTable.Get(string.Format("KEY_GRADE_{0}", upgraded_equipment_item_info.grade))));
				return;
			}
			// The owner's gem status is refreshed only when the selection call reports success.
			if (owner_.listener.gemInfoSystem.SelectByUID(gem_item_info_.uniqueID) == true)
			{
				owner_.RefreshGemItemStatus();
			}
		}
	}
}
