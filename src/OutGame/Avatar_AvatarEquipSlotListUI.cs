/*
 * Passes each lifecycle call to every slot cell in list order. All cells share the one equip slot
 * object and differ only in the type and index set on each of them.
 */
using UnityEngine;
using System.Collections.Generic;
using Common;
using Utility;

namespace OutGame
{
	namespace UI
	{
		public class Avatar_AvatarEquipSlotListUI : MonoObject
		{
			/// <summary>
			/// Assigned in the inspector; every method iterates it, so it must not be null.
			/// </summary>
			[SerializeField]
			List< Avatar_AvatarEquipSlotListItemUI >		item_ui_list_		= null;

			[SerializeField]
			bool											auto_settings_		= false;

			/// <summary>
			/// The same equip slot goes to every cell; each cell picks its own item from it.
			/// </summary>
			public void Init( EquipmentItemEquipSlot equip_slot )
			{
				foreach( Avatar_AvatarEquipSlotListItemUI item_ui in this.item_ui_list_ )
				{
					item_ui.Init( equip_slot );
				}
			}

			public void UnInit()
			{
				foreach( Avatar_AvatarEquipSlotListItemUI item_ui in this.item_ui_list_ )
				{
					item_ui.UnInit();
				}
			}

			public void Refresh()
			{
				foreach( Avatar_AvatarEquipSlotListItemUI item_ui in this.item_ui_list_ )
				{
					item_ui.Refresh();
				}
			}

			public void MoveFrame()
			{
				foreach( Avatar_AvatarEquipSlotListItemUI item_ui in this.item_ui_list_ )
				{
					item_ui.MoveFrame();
				}
			}
		} // class Avatar_AvatarEquipSlotListUI
	} // namespace UI
} // namespace OutGame
