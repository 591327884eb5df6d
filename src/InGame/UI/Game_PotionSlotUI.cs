/*
 * Passes Init, UnInit and MoveFrame on to every potion slot in the serialized list, in list order.
 * Refresh does nothing, so slots fetch their potions again only through UnInit followed by Init.
 */
using UnityEngine;
using System.Collections.Generic;

namespace InGame.UI
{
	public class Game_PotionSlotUI : Utility.MonoObject 
	{
		//-----------------------------------------------------------
		// Component
		//-----------------------------------------------------------
		[UnityEngine.SerializeField]
		private List<Game_PotionItemUI>			potion_slot_item_ui_list_;

		//-----------------------------------------------------------
		// Method
		//-----------------------------------------------------------
		public void Init()
		{
			// Each slot looks up its own potion from its serialized type.
			foreach(var slot_ui in potion_slot_item_ui_list_)
			{
				slot_ui.Init();
			}
		}

		public void UnInit()
		{
			foreach (var slot_ui in potion_slot_item_ui_list_)
			{
				slot_ui.UnInit();
			}
		}

		public void MoveFrame()
		{
			foreach (var slot_ui in potion_slot_item_ui_list_)
			{
				slot_ui.MoveFrame();
			}
		}

		public void Refresh()
		{
		}
	}
}
