/*
 * Drives the equipment smelting screen as an FSM state. It owns a binder of selection systems
 * named "Material", "Protection" and "Gem" that the page UI fills, and the current page type
 * decides which of them get configured. Each paid upgrade queues success and fail callbacks on
 * CurrencyConsumeAgent, adds a price and calls Consume. On success the smelter changes the
 * selected item, selections are cleared, the page refreshes, and a popup compares a clone taken
 * beforehand with the item. A currency shortage sends the player to the shop, and StateLeave
 * resets the page type so the next entry opens on Level.
 */
using UnityEngine;
using System.Collections.Generic;
using Common;
using Common.UI;
using Utility;
using OutGame.UI;
using Net.Packets;

namespace OutGame.FSM
{
	public class SmeltEquipmentItemState : State<SmeltEquipmentItemState>, UI.SmeltEquipmentItemPageEventListener, UI.BackButtonTopbarEvenetListener, UI.CurrencyTopbarEventListener, UI.EquipmentItemExpUpPageEventListener, UI.EquipmentItemEnhanceUpPageEventListener, UI.EquipmentItemChangeSubAbilityPageEventListener, UI.EquipmentItemElevationUpPageEventListener, UI.EquipmentItemCombinePageEventListener, UI.EquipmentItemPropertyUpPageEventListener, UI.EquipmentItemGemPageEventListener, UI.EquipmentItemLimitbreakUpPageEventListener
	{
		#region variables
		private EquipmentItemInfo selected_info_ = null;		// 선택된 장비
		/// <summary>
		/// Assigned from ShowPage in StateEnter and set to null in StateLeave; the selection
		/// handlers check it for null.
		/// </summary>
		private UpgradeItemPageUI page_ui_ = null;
		/// <summary>
		/// Holds the named selection systems; the properties below ask it by name and type on every
		/// access instead of caching the result.
		/// </summary>
		private SelectItemSystemBinderImpl system_binder_ = new SelectItemSystemBinderImpl();
		/// <summary>
		/// Unknown means no page has been chosen yet; StateEnter turns it into Level.
		/// </summary>
		private SmeltEquipmentItemPageType page_type_ = SmeltEquipmentItemPageType.Unknown;
		#endregion
		#region prioerties
		public override int Type { get { return (int)OutGameFSMType.SmeltEquipmentItem; } }	
		public SelectItemInfoSystem materialInfoSystem { get { return materialInfoSystemImpl; } }
		public SelectItemOverlapBinderSystem materialBinderSystem { get { return materialBinderSystemImpl; } }
		public SelectItemInfoSystem protectionInfoSystem { get { return protectionInfoSystemImpl; } }
		public SelectItemOverlapBinderSystem protectionBinderSystem { get { return protectionBinderSystemImpl; } }
		public SelectItemInfoSystem gemInfoSystem { get { return gemInfoSystemImpl; } }
				
		/// <summary>
		/// Each read goes through GetSystemByName, so it returns whatever system_binder_ holds
		/// under that name at the time.
		/// </summary>
		private SelectItemInfoSystemImpl materialInfoSystemImpl { get { return system_binder_.GetSystemByName<SelectItemInfoSystemImpl>("Material"); } }
		private SelectItemOverlapBinderSystemImpl materialBinderSystemImpl { get { return system_binder_.GetSystemByName<SelectItemOverlapBinderSystemImpl>("Material"); } }
		private SelectItemInfoSystemImpl protectionInfoSystemImpl { get { return system_binder_.GetSystemByName<SelectItemInfoSystemImpl>("Protection"); } }
		private SelectItemOverlapBinderSystemImpl protectionBinderSystemImpl { get { return system_binder_.GetSystemByName<SelectItemOverlapBinderSystemImpl>("Protection"); } }
		public SelectItemInfoSystemImpl gemInfoSystemImpl { get { return system_binder_.GetSystemByName<SelectItemInfoSystemImpl>("Gem"); } }

		public EquipmentItemInfo selectedInfo { get { return selected_info_; } set { selected_info_ = value; } }
		public SmeltEquipmentItemPageType currentSmeltPageType { get { return page_type_; } set { page_type_ = value; } }
		#endregion

		public override void StateActive()
		{

		}

		public override void StateEnter()
		{
			// The actor model is hidden and its rotation cleared while this screen is open.
			ActorObject.instance.Show(false);
			ActorObject.instance.ClearRoation();

			// The handlers are attached and Init is called before ShowPage assigns page_ui_, so a
			// selection event raised in that window would find page_ui_ null, which the selection
			// handlers check for.
			system_binder_.onVerifySelected += this.OnVerfiySelectedReceive;
			system_binder_.onSelected += this.OnSelectedReceive;
			system_binder_.onDeselected += this.OnDeselectedReceive;
			system_binder_.Init();

			// A page type set through currentSmeltPageType before entry is kept; otherwise the
			// screen opens on Level.
			if( page_type_ == SmeltEquipmentItemPageType.Unknown )
				page_type_ = SmeltEquipmentItemPageType.Level;			

			// Must come after Init and the default above, since it configures the systems for
			// page_type_.
			RefreshSystemBinderByPageType();
			
			TopBarUIManager.instance.ShowTopBarUI( TopBarFlags.BackButton_Currency, this );
			// The state passes itself to the page as its listener, which is how the page reaches
			// the handlers below.
			this.page_ui_ = PageUIManager<PageUIType, PageUI>.instance.ShowPage<UpgradeItemPageUI>( PageUIType.SmeltEquipmentItem, this );
		}
		
		public override void StateLeave()
		{
			// Detaching mirrors StateEnter, so the handlers are not attached a second time on the
			// next entry.
			system_binder_.onVerifySelected -= this.OnVerfiySelectedReceive;
			system_binder_.onSelected -= this.OnSelectedReceive;
			system_binder_.onDeselected -= this.OnDeselectedReceive;
			system_binder_.UnInit();
			
			page_ui_ = null;
			// Reset so the next StateEnter falls back to Level unless a caller sets
			// currentSmeltPageType first.
			page_type_ = SmeltEquipmentItemPageType.Unknown;
		}
		
		public override void StateMoveFrame()
		{
			// Escape is handled the same way as the back button.
			if( UnityEngine.Input.GetKeyDown(KeyCode.Escape) )
				this.OnBack();
		}
		
		#region Event handlers
		public void OnBack()
		{
			// Every open popup is closed before switching to the Avatar state.
			Common.UI.PopupUIManager<OutGame.UI.PopupUIType, OutGame.UI.PopupUI>.Instance.ClosePopupUIAll();
			OutGameFSM.instance.SetNextState( OutGameFSMType.Avatar, true );
		}

		public void OnHome()
		{
			// Unlike OnBack, open popups are not closed here.
			OutGameFSM.instance.SetNextState( OutGameFSMType.Lobby, true );
		}
		
		public void OnChargeCurrency( CurrencyType currency_type )
		{
			MoveToShop( currency_type );
		}
		#endregion

		#region SmeltEquipmentItemPageEventListener implemenation
		/// <summary>
		/// The selection systems are reconfigured for the new page before the page UI checks its
		/// page type.
		/// </summary>
		public void OnChangePageType( SmeltEquipmentItemPageType type )
		{
			page_type_ = type;
			RefreshSystemBinderByPageType();

			page_ui_.CheckSelectedPageType();
		}
		#endregion

		#region EquipmentItemExpUpPageEventListener implementation
		public void OnExpUp()
		{
			// This callback runs when the agent reports a successful charge, not when OnExpUp
			// returns, and prev_info is cloned inside it so it reflects the item just before the
			// smelter changes it.
			CurrencyConsumeAgent.instance.onSuccess += ()=>{
				var prev_info = selected_info_.CloneItem();
				
				// All selected materials are passed. The selection is cleared and the popup opened
				// only when the smelter reports success, and curr_info is selected_info_ itself
				// rather than a copy.
				if( AccountInfo.instance.smelter.ExpUpItem(selected_info_.uniqueID, this.materialInfoSystem.GetItemInfoList()) )
				{
					this.materialInfoSystem.DeselectAll();
					this.page_ui_.Refresh();
					
					PopupUIManager<PopupUIType, PopupUI>.Instance.OpenPopupUI( PopupUIType.ItemResult, new Params(new ParamsData("type", SmeltEquipmentItemPageType.Level), new ParamsData("prev_info", prev_info), new ParamsData("curr_info", selected_info_)) );
				}
			};
			
			// Only a currency shortage leads anywhere; any other failure type is ignored here.
			CurrencyConsumeAgent.instance.onFail += (CurrencyType currency_type, ConsumeFailType fail_type)=>{
				if( ConsumeFailType.CurrencyShortage == fail_type )
					MoveToShop(currency_type);
			};
			
			// The price is read from the material info system rather than from the item's table
			// data.
			CurrencyConsumeAgent.instance.AddPriceData(this.materialInfoSystem.materialPriceType, this.materialInfoSystem.materialPrice);
			CurrencyConsumeAgent.instance.Consume();

			// This runs right after Consume returns, whatever the outcome of the charge.
			MonoSingleton<AccountInfoManager>.instance.SaveToLocal();
		}
		#endregion

		#region EquipmentItemEnhanceUpPageEventListener implementation
		public void OnEnhanceUp ()
		{
			CurrencyConsumeAgent.instance.onSuccess += ()=>{
				var prev_info = selected_info_.CloneItem();
				// Only index 0 of each binder system is used.
				var material_binder = this.materialBinderSystem.GetItemOverlapBinderByIndex<CombinableItemOverlapBinder>(0);
				var protection_binder = this.protectionBinderSystem.GetItemOverlapBinderByIndex<CombinableItemOverlapBinder>(0);
				
				// After the local enhance succeeds, user data is saved to the server behind a wait
				// overlay, and the UI is updated only when that request comes back.
				if( AccountInfo.instance.smelter.EnhanceUpItem(selected_info_.uniqueID, material_binder, protection_binder) )
				{
					WaitRequestUI.Instance.Show(true);
					MonoSingleton<NetworkAgent>.instance.SendSaveUserDataReq( false, (ack)=>{
						WaitRequestUI.Instance.Show(false);

						// A nonzero errorType removes only the wait overlay, leaving the
						// selections and the page as they were.
						if( 0 == ack.errorType )
						{
							// At max enhance level both selections are dropped. Otherwise a
							// binder's selection is dropped only when its count is 0 or below, so
							// a material binder with count 2 stays selected while one at 0 is
							// cleared. A null binder is skipped.
							if( selected_info_.isMaxEnhanceLevel )
							{
								this.materialBinderSystem.DeselectAll();
								this.protectionBinderSystem.DeselectAll();
							}
							else
							{
								if( null != material_binder && 0 >= material_binder.count )
									this.materialBinderSystem.DeselectAll();
								
								if( null != protection_binder && 0 >= protection_binder.count )
									this.protectionBinderSystem.DeselectAll();
							}

							this.page_ui_.Refresh();
							PopupUIManager<PopupUIType, PopupUI>.Instance.OpenPopupUI( PopupUIType.ItemResult, new Params(new ParamsData("type", SmeltEquipmentItemPageType.Enhance), new ParamsData("prev_info", prev_info), new ParamsData("curr_info", selected_info_)) );
						}
					});
				}
			};
			
			CurrencyConsumeAgent.instance.onFail += (CurrencyType currency_type, ConsumeFailType fail_type)=>{
				if( ConsumeFailType.CurrencyShortage == fail_type )
					MoveToShop(currency_type);
			};
			
			// The price comes from the table data for the selected item's next enhance level.
			CurrencyConsumeAgent.instance.AddPriceData(selected_info_.nextEnhanceLevelTableData.priceType, selected_info_.nextEnhanceLevelTableData.price);
			CurrencyConsumeAgent.instance.Consume();

			MonoSingleton<AccountInfoManager>.instance.SaveToLocal();
		}
		#endregion

		#region EquipmentItemChangeSubAbilityPageEventListener implementation
		public void OnChangeSubAbility ()
		{
			CurrencyConsumeAgent.instance.onSuccess += ()=>{
				var prev_info = selected_info_.CloneItem();

				// An empty ability list is passed and no materials are used; only the reset price
				// is charged.
				if( AccountInfo.instance.smelter.GenerateSubAbilityByUID(selected_info_.uniqueID, new List<AbilityType>()) )
				{
					this.page_ui_.Refresh();
					PopupUIManager<PopupUIType, PopupUI>.Instance.OpenPopupUI( PopupUIType.ItemResult, new Params(new ParamsData("type", SmeltEquipmentItemPageType.Option), new ParamsData("prev_info", prev_info), new ParamsData("curr_info", selected_info_)) );
				}

			};
			
			CurrencyConsumeAgent.instance.onFail += (CurrencyType currency_type, ConsumeFailType fail_type)=>{
				if( ConsumeFailType.CurrencyShortage == fail_type )
					MoveToShop(currency_type);
			};
			
			CurrencyConsumeAgent.instance.AddPriceData(selected_info_.subAbilityTableData.resetPriceType, selected_info_.subAbilityTableData.resetPrice);
			CurrencyConsumeAgent.instance.Consume();

			MonoSingleton<AccountInfoManager>.instance.SaveToLocal();
		}
		#endregion

		#region EquipmentItemElevationUpPageEventListener implementation
		public void OnElevationUp ()
		{
			CurrencyConsumeAgent.instance.onSuccess += ()=>{
				var prev_info = selected_info_.CloneItem();
				// Only the first material binder is handed to the smelter, and all material
				// selections are cleared on success.
				var material_binders = this.materialBinderSystem.GetItemOverlapBinderByIndex<CombinableItemOverlapBinder>(0);
				
				if( AccountInfo.instance.smelter.ElevationItem(selected_info_.uniqueID, material_binders) )
				{
					this.materialBinderSystem.DeselectAll();
					this.page_ui_.Refresh();
					
					PopupUIManager<PopupUIType, PopupUI>.Instance.OpenPopupUI( PopupUIType.ItemResult, new Params(new ParamsData("type", SmeltEquipmentItemPageType.Elevation), new ParamsData("prev_info", prev_info), new ParamsData("curr_info", selected_info_)) );
				}
			};
			
			CurrencyConsumeAgent.instance.onFail += (CurrencyType currency_type, ConsumeFailType fail_type)=>{
				if( ConsumeFailType.CurrencyShortage == fail_type )
					MoveToShop(currency_type);
			};
			
			CurrencyConsumeAgent.instance.AddPriceData(selected_info_.equipmentItemTableData.elevationPriceType, selected_info_.equipmentItemTableData.elevationPrice);
			CurrencyConsumeAgent.instance.Consume();

			MonoSingleton<AccountInfoManager>.instance.SaveToLocal();
		}
		#endregion

		#region EquipmentItemCombinePageEventListener implementation
		public void OnCombine ()
		{
			CurrencyConsumeAgent.instance.onSuccess += ()=>{
				var prev_info = selected_info_.CloneItem();
				// Only the material info at index 0 is used.
				var material_info = this.materialInfoSystem.GetItemInfoByIndex(0);
				
				// selectedInfo is the property over the same field as selected_info_.
				if( AccountInfo.instance.smelter.CombineItem(selectedInfo.uniqueID, material_info) )
				{
					this.materialInfoSystem.DeselectAll();
					this.page_ui_.Refresh();
					
					PopupUIManager<PopupUIType, PopupUI>.Instance.OpenPopupUI( PopupUIType.ItemResult, new Params(new ParamsData("type", SmeltEquipmentItemPageType.Combine), new ParamsData("prev_info", prev_info), new ParamsData("curr_info", selected_info_)) );
				}
			};
			
			CurrencyConsumeAgent.instance.onFail += (CurrencyType currency_type, ConsumeFailType fail_type)=>{
				if( ConsumeFailType.CurrencyShortage == fail_type )
					MoveToShop(currency_type);
			};
			
			CurrencyConsumeAgent.instance.AddPriceData(selected_info_.equipmentItemTableData.combinePriceType, selected_info_.equipmentItemTableData.combinePrice);
			CurrencyConsumeAgent.instance.Consume();

			MonoSingleton<AccountInfoManager>.instance.SaveToLocal();
		}
		#endregion

		#region EquipmentItemPropertyUpPageEventListener implementation
		public void OnPropertyUp ()
		{
			CurrencyConsumeAgent.instance.onSuccess += ()=>{
				var prev_info = selected_info_.CloneItem();
				var material_info = this.materialInfoSystem.GetItemInfoByIndex(0);
				
				if( AccountInfo.instance.smelter.PropertyLevelUpItem(selected_info_.uniqueID, material_info) )
				{
					this.materialInfoSystem.DeselectAll();
					this.page_ui_.Refresh();
					
					PopupUIManager<PopupUIType, PopupUI>.Instance.OpenPopupUI( PopupUIType.ItemResult, new Params(new ParamsData("type", SmeltEquipmentItemPageType.Property), new ParamsData("prev_info", prev_info), new ParamsData("curr_info", selected_info_)) );
				}
			};
			
			CurrencyConsumeAgent.instance.onFail += (CurrencyType currency_type, ConsumeFailType fail_type)=>{
				if( ConsumeFailType.CurrencyShortage == fail_type )
					MoveToShop(currency_type);
			};
			
			CurrencyConsumeAgent.instance.AddPriceData(selected_info_.propertyLevelTableData.priceType, selected_info_.propertyLevelTableData.price);
			CurrencyConsumeAgent.instance.Consume();

			MonoSingleton<AccountInfoManager>.instance.SaveToLocal();
		}
		#endregion

		#region EquipmentItemGemPageEventListener implementation
		public void OnEquipGemItem()
		{
			// Equipping a gem costs no currency. It reads the first selected gem and stops if none
			// is selected or that gem is already equipped.
			var gem_item_info = this.gemInfoSystem.GetItemInfoByIndex<GemItemInfo>(0);
			
			if( null == gem_item_info || true == gem_item_info.isEquiped )
				return;
			
			var slot = selected_info_.gemEquipSlot;
			
			// The selection is cleared and the page refreshed only when the slot accepts the gem;
			// once the guards pass, the local save below runs either way.
			if( slot.EquipItem(gem_item_info) )
			{
				this.gemInfoSystem.DeselectAll();
				this.page_ui_.Refresh();
			}
			
			MonoSingleton<AccountInfoManager>.instance.SaveToLocal();
		}
		
		public void OnUnequipGemItem()
		{
			var gem_item_info = this.gemInfoSystem.GetItemInfoByIndex<GemItemInfo>(0);
			
			// Removing a gem is charged, and nothing happens when no gem is selected or the gem is
			// not equipped.
			if( null == gem_item_info || false == gem_item_info.isEquiped )
				return;
			
			// gem_item_info is captured when this method runs, so the callback unequips the gem
			// that was selected at the time of the request.
			CurrencyConsumeAgent.instance.onSuccess += ()=>{
				var slot = this.selected_info_.gemEquipSlot;
				
				slot.UnequipItem( gem_item_info );
				this.gemInfoSystem.DeselectAll();
				this.page_ui_.Refresh();
			};

			CurrencyConsumeAgent.instance.onFail += (CurrencyType currency_type, ConsumeFailType fail_type)=>{
				if( ConsumeFailType.CurrencyShortage == fail_type )
					MoveToShop(currency_type);
			};
			
			// The gem's own extraction price is charged, not a price of the equipment item.
			CurrencyConsumeAgent.instance.AddPriceData(gem_item_info.gemItemTableData.extractionPriceType, gem_item_info.gemItemTableData.extractionPrice);
			CurrencyConsumeAgent.instance.Consume();

			MonoSingleton<AccountInfoManager>.instance.SaveToLocal();
		}

		public void OnChangeSmeltGemItemStateByGemItemInfo( GemItemInfo info )
		{
			// The gem is handed to SmeltGemItemState before the switch, so that state already
			// holds it when it is entered.
			SmeltGemItemState.Instance.selectedInfo = info;
			OutGameFSM.instance.SetNextState( OutGameFSMType.SmeltGemItem, true );
		}
		#endregion

		#region EquipmentItemLimitbreakUpPageEventListener implementation
		public void OnLimitbreakUp ()
		{
			CurrencyConsumeAgent.instance.onSuccess += ()=>{
				var prev_info = selected_info_.CloneItem();
				var material_info = this.materialInfoSystem.GetItemInfoByIndex(0);
				
				if( AccountInfo.instance.smelter.LimitbreakLevelUpItem(selected_info_.uniqueID, material_info) )
				{
					this.materialInfoSystem.DeselectAll();
					this.page_ui_.Refresh();
					
					PopupUIManager<PopupUIType, PopupUI>.Instance.OpenPopupUI( PopupUIType.ItemResult, new Params(new ParamsData("type", SmeltEquipmentItemPageType.Limitbreak), new ParamsData("prev_info", prev_info), new ParamsData("curr_info", selected_info_)) );
				}
			};
			
			CurrencyConsumeAgent.instance.onFail += (CurrencyType currency_type, ConsumeFailType fail_type)=>{
				if( ConsumeFailType.CurrencyShortage == fail_type )
					MoveToShop(currency_type);
			};
			
			// The price comes from the table data for the selected item's next limit-break level.
			CurrencyConsumeAgent.instance.AddPriceData(selectedInfo.nextLimitbreakLevelTableData.priceType, selectedInfo.nextLimitbreakLevelTableData.price);
			CurrencyConsumeAgent.instance.Consume();
			
			MonoSingleton<AccountInfoManager>.instance.SaveToLocal();
		}
		#endregion

		#region private methods
		private void RefreshSystemBinderByPageType()
		{
			// ResetInfo runs first, so each page starts from the reset state rather than keeping
			// the previous page's configuration.
			system_binder_.ResetInfo();

			switch( this.page_type_ )
			{
				case SmeltEquipmentItemPageType.Level:
				{
					// Level is the only page that configures the material info system with 10 and
					// false; the other pages pass 1 and true.
					this.materialInfoSystemImpl.Init(10, false);
				}
				break;
					
				case SmeltEquipmentItemPageType.Enhance:
				{
					this.materialBinderSystemImpl.Init(1, true);
					this.protectionBinderSystemImpl.Init(1, true);
				}
				break;
					
				// Option configures no selection system, matching OnChangeSubAbility, which takes
				// no materials.
				case SmeltEquipmentItemPageType.Option:
				{
				}
				break;
					
				case SmeltEquipmentItemPageType.Elevation:
				{
					this.materialBinderSystemImpl.Init(1, true);
				}
				break;
					
				case SmeltEquipmentItemPageType.Combine:
				{
					this.materialInfoSystemImpl.Init(1, true);
				}
				break;
					
				case SmeltEquipmentItemPageType.Property:
				{
					this.materialInfoSystemImpl.Init(1, true);
				}
				break;
					
				case SmeltEquipmentItemPageType.Gem:
				{
					this.gemInfoSystemImpl.Init(1, true);
				}
				break;

				case SmeltEquipmentItemPageType.Limitbreak:
				{
					this.materialInfoSystemImpl.Init(1, true);
				}
				break;
				
				// Unknown and any other type leave every system in its reset state.
				default:
				break;
			}
		}

		/// <summary>
		/// The binder calls this before it accepts a selection, and returning false rejects it.
		/// Only the Level page restricts selection, so every other page accepts.
		/// </summary>
		private bool OnVerfiySelectedReceive( int id )
		{
			if( SmeltEquipmentItemPageType.Level != this.page_type_ )
				return true;

			// Each rejection shows a toast whose text comes from the string table.
			if( this.materialInfoSystemImpl.isMaxSelected )
			{
				ToastPopupUI.instance.Show( StringTable.Get("KEY_SMELTEQUIPMENTITEM_48") );
				return false;
			}

			// Projects the item's level from the exp of the materials already selected. If that
			// projection is already at max level, further material is refused, since it could not
			// raise the level any higher.
			var curr_info = selected_info_.GetNextLevelItem( this.materialInfoSystemImpl.useMaterialExp );
			if( curr_info.isMaxLevel )
			{
				ToastPopupUI.instance.Show( StringTable.Get("KEY_SMELTEQUIPMENTITEM_49") );
				return false;
			}

			return true;
		}

		private void OnSelectedReceive()
		{
			// page_ui_ is null before ShowPage assigns it in StateEnter and after StateLeave, so
			// selection events at those times are ignored.
			if( null == this.page_ui_ )
				return;
			
			// The result preview is refreshed before the material list.
			this.page_ui_.RefreshChangeResult();
			this.page_ui_.RefreshMaterialView();
		}

		private void OnDeselectedReceive()
		{
			if( null == this.page_ui_ )
				return;

			this.page_ui_.RefreshChangeResult();
			this.page_ui_.RefreshMaterialView();;
		}

		private void MoveToShop( CurrencyType currency_type )
		{
			// The shop opens on the Box category, with the sub-category set to the name of the
			// CurrencyType that was passed in.
			ShopState.Instance.shopCategory = ShopCategory.Box;
			ShopState.Instance.subCategory = currency_type.ToString();

			OutGameFSM.instance.SetNextState( OutGameFSMType.Shop, true );
		}
		#endregion

	}
}
