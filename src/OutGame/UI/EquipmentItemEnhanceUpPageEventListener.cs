/*
 * Exposes two stacked-item selections by item ID, one for materials and one for protection, with a
 * parameterless enhance callback.
 */
using Common;
using Common.UI;

namespace OutGame.UI
{
	public interface EquipmentItemEnhanceUpPageEventListener : PageEventListener
	{
		SelectItemOverlapBinderSystem		materialBinderSystem	{ get; }
		SelectItemOverlapBinderSystem		protectionBinderSystem	{ get; }

		void OnEnhanceUp();
	}
}
