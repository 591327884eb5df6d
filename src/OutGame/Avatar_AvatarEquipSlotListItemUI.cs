/*
 * Shows one equipment slot of the avatar. It looks up the item for its configured type and slot
 * index in the shared equip slot and shows that item, or hides the slot when it is empty. A
 * notification marker appears when the item can be smelted or can take a gem. Clicking opens the
 * owner page's equipment-slot status view.
 */
using UnityEngine;
using Common;
using Utility;

namespace OutGame
{
	namespace UI
	{
		public class Avatar_AvatarEquipSlotListItemUI : Slot_ItemUI
		{
			[SerializeField] AvatarPageUI					owner_				= null;

			[SerializeField] GameObject						notification_obj_	= null;

			[SerializeField] int							slot_index_			= 0;
			[SerializeField] EquipmentItemType				type_				= EquipmentItemType.Unknown;

			/// <summary>
			/// Set by Init and cleared by UnInit; FillUI and OnItemStatusClick dereference it, so
			/// Refresh and clicks work only in between.
			/// </summary>
			EquipmentItemEquipSlot							equip_slot_			= null;

			public void Init( EquipmentItemEquipSlot equip_slot )
			{
				this.equip_slot_		= equip_slot;

				FillUI();
			}

			public void UnInit()
			{
				this.equip_slot_		= null;
			}

			public void Refresh()
			{
				FillUI();
			}

			public void MoveFrame()
			{

			}

			#region Private Interface

			private void FillUI()
			{
				EquipmentItemInfo weapon_item_info	= this.equip_slot_.GetEquipmentItemInfo( this.type_, this.slot_index_ );

				if( null != weapon_item_info )
				{
					SetActiveItemSlot( true );

					SetItemInfo( weapon_item_info );

					// The marker is shown if either the smelter or the equiper reports work for
					// this item's uniqueID.
					notification_obj_.SetActive( AccountInfo<ItemInfoManager>.instance.smelter.HasSmeltable( weapon_item_info.uniqueID ) || AccountInfo<ItemInfoManager>.instance.equiper.IsGemItemEquipable( weapon_item_info.uniqueID ) );
				}
				else
				{
					SetActiveItemSlot( false );

					notification_obj_.SetActive( false );
				}
			}

			#endregion

			public void OnItemStatusClick()
			{
				// The item is looked up again at click time, so the current equipment is shown;
				// clicking an empty slot does nothing.
				EquipmentItemInfo weapon_item_info	= this.equip_slot_.GetEquipmentItemInfo( this.type_, this.slot_index_ );

				if( null != weapon_item_info )
				{
					this.owner_.ShowEquipmentSlotItemStatusView( weapon_item_info );
				}
			}
		} // class Avatar_AvatarEquipSlotListItemUI
	} // namespace UI
} // namespace OutGame
