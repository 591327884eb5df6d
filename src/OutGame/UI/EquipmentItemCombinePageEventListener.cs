/*
 * Exposes a unique-ID material selection and a parameterless combine callback.
 */
using Common;
using Common.UI;

namespace OutGame.UI
{
	public interface EquipmentItemCombinePageEventListener : PageEventListener
	{
		SelectItemInfoSystem		materialInfoSystem			{ get; }

		void OnCombine();
	}
}
