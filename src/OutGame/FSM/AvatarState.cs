/*
 * Runs the avatar page. On entry it shows the actor, switches the camera, sets up item selection
 * with handlers, and opens the top bar and the avatar page, which then call back into this state.
 * Equip and unequip actions update the selected avatar's slots and the actor, refresh the page and
 * save locally. Paid actions register one-shot success and failure handlers on
 * CurrencyConsumeAgent, add their price and call Consume. A failure chosen as MoveToShop opens the
 * shop on that currency. Back and Home return to the lobby.
 */
using UnityEngine;
using System.Collections.Generic;
using Utility;
using Common;
using Common.UI;
using OutGame.UI;

namespace OutGame.FSM
{
	public class AvatarState : State<AvatarState>, AvatarPageEventListener, BackButtonTopbarEvenetListener, CurrencyTopbarEventListener
	{
		public override int Type { get { return (int)OutGameFSMType.Avatar; } }

		public SelectItemInfoSystem selectSaleItemSystem { get { return selectItemInfoSystem_; } }

		private SelectItemInfoSystemImpl	selectItemInfoSystem_ = new SelectItemInfoSystemImpl();

		private AvatarPageUI				page_ui_;

		public override void StateActive()
		{
		}

		public override void StateEnter()
		{
			ActorObject.instance.Show(true);
			ActorObject.instance.ClearRoation();

			OutGame.CameraController.instance.ChangeSetting(OutGame.CameraSettingType.Avatar);

			selectItemInfoSystem_.onSelected += OnSelectedReceive;
			selectItemInfoSystem_.onDeselected += OnDeselectedReceive;
			selectItemInfoSystem_.Init(20, false);

			TopBarUIManager.instance.ShowTopBarUI(TopBarFlags.BackButton_Currency, this);
			
			page_ui_ = PageUIManager<OutGame.UI.PageUIType, OutGame.UI.PageUI>.instance.ShowPage<AvatarPageUI>(UI.PageUIType.Avatar, this);
		}

		public override void StateLeave()
		{
			// Removes the same handlers that StateEnter added, so entering the state again does
			// not double them.
			selectItemInfoSystem_.onSelected -= OnSelectedReceive;
			selectItemInfoSystem_.onDeselected -= OnDeselectedReceive;
			selectItemInfoSystem_.UnInit();

			// The selection callbacks check for this null, so a late selection event after leaving
			// is ignored.
			page_ui_ = null;
		}

		public override void StateMoveFrame()
		{
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				OnBack();
			}
		}


		public void OnChargeCurrency(Common.CurrencyType currency_type)
		{
			MoveToShop(currency_type);
		}
		

		public void OnBack()
		{
			// The Base view closes all popups and returns to the lobby, while the BatchSale view
			// only switches back to Base. Any other view type does nothing.
			switch(page_ui_.viewType)
			{
			case OutGame.UI.AvatarPageViewType.Base:
				PopupUIManager<UI.PopupUIType, UI.PopupUI>.Instance.ClosePopupUIAll();
				OutGameFSM.instance.SetNextState(OutGameFSMType.Lobby, true);
				break;

			case OutGame.UI.AvatarPageViewType.BatchSale:
				page_ui_.ChangeViewType(UI.AvatarPageViewType.Base);
				break;
			}
		}

		public void OnHome()
		{
			OutGameFSM.instance.SetNextState(OutGameFSMType.Lobby, true);
		}

		public void OnInventoryLevelUp()
		{
			ItemInventory inventory = AccountInfo<ItemInfoManager>.instance.inventory;

			// The agent clears its events after either outcome, so each call adds a fresh pair.
			// The inventory is leveled up only here, after the price has been charged. If
			// LevelUpInventory returns false, no refresh, toast or save follows.
			CurrencyConsumeAgent.instance.onSuccess += () =>
			{
				// 성공
				if (AccountInfo<ItemInfoManager>.instance.LevelUpInventory())
				{
					page_ui_.Refresh();
                    ToastPopupUI.instance.Show(StringTable.Format("KEY_AVATAR_21", inventory.maxSlotCount));

					AccountInfoManager.instance.SaveToLocal();
				}
			};
			
			CurrencyConsumeAgent.instance.onFail += (CurrencyType currency_type, ConsumeFailType fail_type) => 
			{
				// 실패
				if(ConsumeFailType.MoveToShop == fail_type)
				{
					MoveToShop(currency_type);
				}
			};
						
			CurrencyConsumeAgent.instance.AddPriceData(inventory.inventoryLevelTableData.priceType, inventory.inventoryLevelTableData.price);
			// Consume starts a coroutine and returns at once, so the handlers above run later,
			// after any message box prompts.
			CurrencyConsumeAgent.instance.Consume();
		}

		public void OnSaleAllBySelectedItem()
		{
			// The sale currency and total are read before the items are removed and the selection
			// is cleared. The supply and the toast use these saved values.
			CurrencyInfo currency_info = AccountInfo<CurrencyInfoManager>.instance.GetCurrencyInfoOfType(selectItemInfoSystem_.salePriceType);
			int value = selectItemInfoSystem_.salePrice;

			AccountInfo<ItemInfoManager>.instance.RemoveItemInfoByItemList(selectItemInfoSystem_.GetItemInfoList());
			selectItemInfoSystem_.DeselectAll(false);
			
			AccountInfo<CurrencyInfoManager>.instance.Supply(currency_info.type, value);
			
			// The Base view needs a full refresh. Other views only refresh their view controller.
			if(AvatarPageViewType.Base == page_ui_.viewType)
			{
				page_ui_.Refresh();
			}
			else
			{
				page_ui_.RefreshViewController();
			}

			ToastPopupUI.instance.Show(StringTable.Format("KEY_AVATAR_22", value, currency_info.itemTableData.name));
			
			AccountInfoManager.instance.SaveToLocal();
		}

		public void OnAutoEquipItem()
		{
			AvatarInfo info = AccountInfo<AvatarInfoManager>.instance.selectedAvatarInfo;
			List<Pair<EquipmentItemInfo, int>> equiped_item_info_list = AccountInfo<ItemInfoManager>.instance.equiper.AutoEquipItemAll(AccountInfo<AvatarInfoManager>.instance.selectedAvatarInfo.itemEquipSlotUID);

			// If nothing was equipped, a toast is shown and the method returns without touching
			// the actor, the page or the save.
			if(0 >= equiped_item_info_list.Count)
			{
				ToastPopupUI.instance.Show(StringTable.Get("KEY_AVATAR_23"));
				return;
			}

			// The actor only needs the key of each pair, which is the equipped item. The whole
			// list, int values included, goes to the AutoEquip popup.
			foreach(Pair<EquipmentItemInfo, int> pair in equiped_item_info_list)
			{
				// 액터 생성
				ActorObject.instance.EquipItem(pair.key);
			}

			page_ui_.Refresh();

			PopupUIManager<UI.PopupUIType, UI.PopupUI>.Instance.OpenPopupUI(UI.PopupUIType.AutoEquip, new Params(new ParamsData("equipable_list", equiped_item_info_list)));

			AccountInfoManager.instance.SaveToLocal();
		}

		public void OnEquipItemByEquipmentItem(EquipmentItemInfo info)
		{
			AvatarInfo avatar_info = AccountInfo<AvatarInfoManager>.instance.selectedAvatarInfo;
			avatar_info.itemEquipSlot.AutoEquipItem(info);

			// 액터 생성
			ActorObject.instance.EquipItem(info);

			page_ui_.Refresh();

			AccountInfoManager.instance.SaveToLocal();
		}

		public void OnUnEquipItemByEquipmentItem(EquipmentItemInfo info)
		{
			AvatarInfo avatar_info = AccountInfo<AvatarInfoManager>.instance.selectedAvatarInfo;
			avatar_info.itemEquipSlot.UnequipItem(info);

			// 액터 제거
			ActorObject.instance.UnequipItem(info);

			page_ui_.Refresh();

			AccountInfoManager.instance.SaveToLocal();
		}

		public void OnUnEquipByGemItem(GemItemInfo info)
		{
			// Nothing happens for a null gem or one that is not equipped, so no price is charged.
			if(null == info || false == info.isEquiped)
			{
				return;
			}
			
			// The gem is unequipped only after the extraction price has been charged. The slot is
			// looked up by the UID the gem records.
			CurrencyConsumeAgent.instance.onSuccess += () =>
			{
				// 성공
				GemItemEquipSlot equipment_item_slot = AccountInfo<ItemInfoManager>.instance.GetGemItemEquipSlotByUID(info.equipedSlotUID);
				equipment_item_slot.UnequipItem(info);

				page_ui_.Refresh();
			};
			
			CurrencyConsumeAgent.instance.onFail += (CurrencyType currency_type, ConsumeFailType fail_type) => 
			{
				// 실패
				if(ConsumeFailType.MoveToShop == fail_type)
				{
					MoveToShop(currency_type);
				}
			};
			
			CurrencyConsumeAgent.instance.AddPriceData(info.gemItemTableData.extractionPriceType, info.gemItemTableData.extractionPrice);
			CurrencyConsumeAgent.instance.Consume();

			// The save runs right away, while the charge and the unequip happen later in the
			// consume coroutine.
			AccountInfoManager.instance.SaveToLocal();
		}

		public void OnChangeSmeltEquipmentItemState(EquipmentItemInfo info)
		{
			// The item is handed to the smelt state through its instance before the state switch,
			// so that state can use it on entry.
			SmeltEquipmentItemState.Instance.selectedInfo = info;

			OutGameFSM.instance.SetNextState(OutGameFSMType.SmeltEquipmentItem, true);
		}
		
		public void OnChangeSmeltGemItemState(GemItemInfo info)
		{
			SmeltGemItemState.Instance.selectedInfo = info;

			OutGameFSM.instance.SetNextState(OutGameFSMType.SmeltGemItem, true);
		}

		private void OnSelectedReceive()
		{
			// Selection changes only matter outside the Base view, and only while the page is
			// still open.
			if(null == page_ui_ || AvatarPageViewType.Base == page_ui_.viewType)
			{
				return;
			}

			page_ui_.RefreshSaleView();
		}
			

		private void OnDeselectedReceive()
		{
			if(null == page_ui_ || AvatarPageViewType.Base == page_ui_.viewType)
			{
				return;
			}
			
			page_ui_.RefreshSaleView();	
		}

		private void MoveToShop(CurrencyType currency_type)
		{
			// Opens the shop on the Box category, with the currency's enum name as the
			// subcategory; for example, RedCash becomes "RedCash".
			ShopState.Instance.shopCategory = ShopCategory.Box;
			ShopState.Instance.subCategory = currency_type.ToString();
			
			OutGameFSM.instance.SetNextState(OutGameFSMType.Shop, true);
		}
	}
}
