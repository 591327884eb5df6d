/*
 * Exposes a unique-ID material selection and a parameterless limit-break callback.
 */
using Common;
using Common.UI;

namespace OutGame.UI
{
	public interface EquipmentItemLimitbreakUpPageEventListener : PageEventListener
	{
		SelectItemInfoSystem		materialInfoSystem			{ get; }

		void OnLimitbreakUp();
	}
}
