/*
 * Overlay whose lifecycle methods do nothing; Game_PotionItemUI only switches its active state.
 */
using UnityEngine;

namespace InGame.UI
{
	public class Game_PotionItemDisableUI : Utility.MonoObject 
	{
		//-----------------------------------------------------------
		// Method
		//-----------------------------------------------------------
		public void Init()
		{
		}

		public void UnInit()
		{
		}

		public void MoveFrame()
		{
		}

	}
}
