/*
 * Exposes a unique-ID gem selection with equip and unequip callbacks, plus a smelt-state change
 * callback for one gem.
 */
using Common;
using Common.UI;

namespace OutGame.UI
{
	public interface EquipmentItemGemPageEventListener : PageEventListener
	{
		SelectItemInfoSystem		gemInfoSystem					{ get; }

		void OnEquipGemItem();
		void OnUnequipGemItem();

		void OnChangeSmeltGemItemStateByGemItemInfo(GemItemInfo info);
	}
}
