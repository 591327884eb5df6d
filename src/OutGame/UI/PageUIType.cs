/*
 * Numbers the page kinds from zero; Lobby through Ranking share their numeric values with
 * OutGameFSMType.
 */
using UnityEngine;
using Common.UI;

namespace OutGame.UI
{
	public enum PageUIType
	{
		Game,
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
	}
}
