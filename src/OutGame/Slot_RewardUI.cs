/*
 * Fills a slot from reward data. Every reward gets its icon and count. Equipment and gems also get
 * rarity and grade from their item table data, combinables get grade only, and other types get
 * nothing more.
 */
using UnityEngine;
using Common;
using Utility;

namespace OutGame
{
	namespace UI
	{
		public class Slot_RewardUI : SlotUI
		{
			public void SetRewardData( RewardData data )
			{
				HideAll();
				SetIconTexture( data.iconTexture );
				// The count is cast to int before display, and a count of 0 hides the label.
				SetCount( (int)data.count );

				switch( data.itemType )
				{
				case ItemType.Equipment:
					// The reward's table data is cast to the table type matching its item type to
					// reach rarity and grade.
					EquipmentItemTableData equipment_data = data.itemTableData as EquipmentItemTableData;

					SetRarity( equipment_data.rarity );
					SetGrade( equipment_data.grade );
					break;
				case ItemType.Gem:
					GemItemTableData gem_data = data.itemTableData as GemItemTableData;

					SetRarity( gem_data.rarity );
					SetGrade( gem_data.grade );
					break;
				case ItemType.Combinable:
					CombinableItemTableData combinable_data	= data.itemTableData as CombinableItemTableData;

					SetGrade( combinable_data.grade );
					break;
				default :
					break;
				}
			}
		} // class Slot_RewardUI
	} // namespace UI
} // namespace OutGame
