/*
 * Enumerates thirteen out-of-game states numbered from zero, starting at Ready and ending at
 * Leave.
 */
namespace OutGame.FSM
{
	public enum OutGameFSMType
	{
		Ready,
		Lobby,
		SelectPlayOption,
		Avatar,
		Skill,
		Elixir,
		Quest,
		Shop,
		SmeltEquipmentItem,
		SmeltGemItem,
		Mail,
		Ranking,
		Leave
	}
}
