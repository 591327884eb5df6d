/*
 * Overlay with no members of its own; Game_SkillItemUI shows it while the skill lacks MP.
 */
using UnityEngine;

namespace InGame.UI
{
	public class Game_SkillItemLackMpUI : Utility.MonoObject 
	{
	}
}
