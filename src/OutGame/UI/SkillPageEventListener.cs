/*
 * Declares one callback for levelling up a given skill.
 */
using Common;
using Common.UI;

namespace OutGame.UI
{
	public interface SkillPageEventListener : PageEventListener
	{
		void OnSkillLevelUp( SkillInfo info );
	}
}
