/*
 * Exposes a unique-ID material selection and a parameterless experience-up callback.
 */
using Common;
using Common.UI;

namespace OutGame.UI
{
	public interface EquipmentItemExpUpPageEventListener : PageEventListener
	{
		SelectItemInfoSystem		materialInfoSystem			{ get; }

		void OnExpUp();
	}
}
