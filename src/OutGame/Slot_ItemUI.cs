/*
 * Fills a slot from an item: it clears the optional widgets, then sets the equip marker, icon,
 * rarity, grade and level. Equipment also gets its enhance level, gems get nothing more, and other
 * items get a count. The binder variant shows only an icon and a count.
 */
using Common;
using Utility;

namespace OutGame
{
	namespace UI
	{
		public class Slot_ItemUI : SlotUI
		{
			public void SetItemInfo( ItemInfo info )
			{
				// Clearing first keeps widgets from a previously shown item out of the new one.
				HideAll();
				SetActiveEquipObj( info.isEquiped );
				SetIconTexture( info.itemTableData.iconTexture );

				SetRarity( info.rarity );
				SetGrade( info.grade );
				SetLevel( info.level );

				switch( info.itemType )
				{
				case ItemType.Equipment:
					SetEnhanceLevel( info.enhanceLevel );
					break;
				case ItemType.Gem:
					break;
				default:
					SetCount( info.count );
					break;
				}
			}

			public void SetItemOverlapBinder( ItemOverlapBinder binder )
			{
				HideAll();
				SetIconTexture( binder.iconTexture );
				// Only the icon and count are set, so a binder slot never shows rarity, grade or
				// level.
				SetCount( binder.count );
			}
		} // class Slot_ItemUI
	} // namespace UI
} // namespace OutGame
