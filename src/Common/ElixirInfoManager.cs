/*
 * Elixir and slot contract: level-up and slot limit break by UID, four readiness checks, elixir
 * lookup by index or UID, slot creation and slot lookup, and two change events.
 */
namespace Common
{
	public interface ElixirInfoManager {
		event ElixirInfoManagerImpl.OnElixirLevelUpInSlot onElixirLevelUpInSlot;
		event ElixirInfoManagerImpl.OnChangeElixirBattlePower onChangeElixirBattlePower;

		bool LevelUpElixir(int uid);
		bool LimitbreakLevelUpElixirSlot(int uid);

		bool IsConsumableLevelUpMaterial(int uid);
		bool IsElixirLevelUpable(int uid);
		/// <summary>
		/// Smelt and limit break checks take a slot UID, while level-up checks take an elixir UID.
		/// </summary>
		bool IsElixirSlotSmeltableAll(int uid);
		bool IsElixirSlotLimitbreakable(int uid);

		int GetCountOfElixirInfo();

		ElixirInfo GetElixirInfoByIndex(int index);
		ElixirInfo GetElixirInfoByUID(int uid);

		ElixirSlot CreateElixirSlot();	
		ElixirSlot GetElixirSlotByUID(int uid);		
	}
}
