/*
 * Declares elixir callbacks: level-up for a given elixir and a parameterless limit-break level-up.
 */
using Common;
using Common.UI;

namespace OutGame.UI
{
	public interface ElixirPageEventListener : PageEventListener
	{
		void OnLevelUp				( ElixirInfo info );
		void OnLimitbreakLevelUp	();
	}
}
