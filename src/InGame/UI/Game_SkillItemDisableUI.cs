/*
 * Overlay with no members of its own; Game_SkillItemUI shows it when a skill cannot activate.
 */
using UnityEngine;

namespace InGame.UI
{
	public class Game_SkillItemDisableUI : Utility.MonoObject 
	{
	}
}
