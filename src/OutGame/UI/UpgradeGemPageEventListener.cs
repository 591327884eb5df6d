/*
 * Exposes a unique-ID material selection with experience-up and elevation-up callbacks.
 */
using Common;
using Common.UI;

namespace OutGame.UI
{
	public interface UpgradeGemPageEventListener : PageEventListener
	{
		SelectItemInfoSystem		selectMaterialSystem		{ get; }

		void OnExpUp();
		void OnElevationUp();
	}
}
