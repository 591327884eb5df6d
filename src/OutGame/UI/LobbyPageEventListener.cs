/*
 * Declares lobby callbacks for switching to another out-game state, starting a stage of a normal
 * dungeon by IDs, and claiming the selected serial AD reward.
 */
using Common;
using Common.UI;

namespace OutGame.UI
{
	public interface LobbyPageEventListener : PageEventListener
	{
		void OnChangeStateByFSMType			( OutGame.FSM.OutGameFSMType type );
		void OnPlayGame						( int normal_dungeon_id , int stage_id );
		void OnGainRewardFromSelectedSerialAD	();
	}
}
