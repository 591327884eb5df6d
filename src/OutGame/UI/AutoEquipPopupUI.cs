/*
 * Shows the auto-equip popup. Active takes an "equipable_list" of item and slot-index pairs from
 * its params and lays them onto the serialized slot list, revealing only the slots that receive an
 * item, then starts the FSM open sequence. Clicking equip closes the popup through the popup
 * manager.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using HutongGames.PlayMaker;

namespace OutGame.UI
{
	public class AutoEquipPopupUI : PopupUI
	{
		[SerializeField]
		private PlayMakerFSM fsm_ = null;

		[SerializeField]
		private GameObject obj_ = null;

		[SerializeField]
		private GameObject disable_obj_ = null;

		[SerializeField]
		private bool auto_setting_ = false;	

		[SerializeField]
		private List<AutoEquio_EquipItemSlotUI> equip_item_slot_list_ = new List<AutoEquio_EquipItemSlotUI>();

		private List<Utility.Pair<Common.EquipmentItemInfo, int>> equipable_list_ = new List<Utility.Pair<Common.EquipmentItemInfo, int>>();

		public override PopupUIType Type { 
			get {
				return PopupUIType.AutoEquip;
			}
		}

		public override void Init()
		{
			FsmGameObject fsm_obj = fsm_.FsmVariables.GetFsmGameObject ("root_object");
			fsm_obj.Value = obj_;

			FsmGameObject disable_obj = fsm_.FsmVariables.GetFsmGameObject ("disable_object");
			disable_obj.Value = disable_obj_;

			obj_.SetActive (false);
		}

		public override void UnInit()
		{
		}

		public override void Active(Utility.Params param)
		{
			// Hard cast, so the param must hold a list of exactly this pair type.
			equipable_list_ = (List<Utility.Pair<Common.EquipmentItemInfo, int>>)param ["equipable_list"];

			// Cursor into equipable_list_. It advances only when the current slot accepts the next
			// pair, so the pairs must be ordered like the slots. Example: slots (weapon 0, armor
			// 0, armor 1) with pairs [(armor, 0)]: slot 0 rejects, slot 1 accepts and shows the
			// item, and slot 2 stays hidden. If no later slot accepts a pair, every pair after it
			// stays unshown.
			int equipable_index=0;
			for( int equip_item_slot_index=0; equip_item_slot_index < equip_item_slot_list_.Count; equip_item_slot_index++ ) {
				equip_item_slot_list_ [equip_item_slot_index].SetActiveItemSlot (false);

				if (equipable_index >= equipable_list_.Count) {
					continue;
				}

				Utility.Pair<Common.EquipmentItemInfo, int> equipable_equip = equipable_list_ [equipable_index];
				if (equip_item_slot_list_ [equip_item_slot_index].IsValidEquipSlot(equipable_equip)) {
					equipable_index++;

					equip_item_slot_list_ [equip_item_slot_index].SetActiveItemSlot (true);
					equip_item_slot_list_ [equip_item_slot_index].SetItemInfo (equipable_equip.key);
				}
			}

			fsm_.SendEvent ("OPEN_START_SEQ");
		}

		public override void Deactive()
		{
			fsm_.SendEvent ("CLOSE_START_SEQ");
		}

		public override void MoveFrame()
		{
		}

		public override void Refresh()
		{
		}

		public void OnEquipClick()
		{
			Common.UI.PopupUIManager<PopupUIType, PopupUI>.Instance.ClosePopupUI (PopupUIType.AutoEquip);
		}
	}
}
