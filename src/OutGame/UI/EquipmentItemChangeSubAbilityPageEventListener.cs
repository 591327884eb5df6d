/*
 * Declares one parameterless callback for changing an equipment item's sub ability.
 */
using Common;
using Common.UI;

namespace OutGame.UI
{
	public interface EquipmentItemChangeSubAbilityPageEventListener : PageEventListener
	{
		void OnChangeSubAbility();
	}
}
