/*
 * Declares avatar page callbacks for inventory level-up, selling the selected items, and
 * equipping, unequipping and smelting equipment or gems. It also exposes the unique-ID selection
 * used for selling. AvatarPageViewType separates the base and batch-sale views, with Unknown at
 * -1.
 */
using Common;
using Common.UI;

namespace OutGame.UI
{
	public interface AvatarPageEventListener : PageEventListener
	{
		SelectItemInfoSystem		selectSaleItemSystem			{ get; }

		void OnInventoryLevelUp();
		void OnSaleAllBySelectedItem();
		void OnAutoEquipItem();

		void OnEquipItemByEquipmentItem		( EquipmentItemInfo info );
		void OnUnEquipItemByEquipmentItem	( EquipmentItemInfo info );
		void OnUnEquipByGemItem				( GemItemInfo info );

		void OnChangeSmeltEquipmentItemState(EquipmentItemInfo info);
		void OnChangeSmeltGemItemState(GemItemInfo info);
	}

	public enum AvatarPageViewType
	{
		Unknown = -1,
		Base,
		BatchSale
	}
}
