/*
 * Exposes a stacked-material selection by item ID and a parameterless elevation callback.
 */
using Common;
using Common.UI;

namespace OutGame.UI
{
	public interface EquipmentItemElevationUpPageEventListener : PageEventListener
	{
		SelectItemOverlapBinderSystem		materialBinderSystem		{ get; }

		void OnElevationUp();
	}
}
