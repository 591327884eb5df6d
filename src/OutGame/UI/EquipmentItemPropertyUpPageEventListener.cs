/*
 * Exposes a unique-ID material selection and a parameterless property-up callback.
 */
using Common;
using Common.UI;

namespace OutGame.UI
{
	public interface EquipmentItemPropertyUpPageEventListener : PageEventListener
	{
		SelectItemInfoSystem		materialInfoSystem			{ get; }

		void OnPropertyUp();
	}
}
