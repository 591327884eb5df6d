/*
 * Runs the gem upgrade screen as an FSM state with a single material selection system that the
 * page UI fills. On entry the system's handlers are attached and it is initialised before the page
 * is shown, and on leave they are detached. Level-up charges the materials' price and feeds all
 * selected materials to the smelter, while elevation charges the gem's table price and passes no
 * materials. Both open a result popup that compares a clone taken beforehand with the gem, and a
 * currency shortage sends the player to the shop.
 */
using UnityEngine;
using Common;
using Common.UI;
using Utility;
using OutGame.UI;
using Net.Packets;

namespace OutGame.FSM
{
	public class SmeltGemItemState : Utility.State<SmeltGemItemState>, UI.UpgradeGemPageEventListener, UI.BackButtonTopbarEvenetListener, UI.CurrencyTopbarEventListener
	{
		#region variables
		private GemItemInfo selected_info_ = null;		// 선택된 장비
		private UpgradeGemPageUI page_ui_ = null;
		/// <summary>
		/// Unlike the equipment state, one info system is kept directly instead of a binder of
		/// named systems.
		/// </summary>
		private SelectItemInfoSystemImpl select_info_system_ = new SelectItemInfoSystemImpl();

		#endregion
		#region prioerties
		public override int Type { get { return (int)OutGameFSMType.SmeltGemItem; } }
		public GemItemInfo selectedInfo { get { return selected_info_; } set { selected_info_ = value; } }
		public SelectItemInfoSystem selectMaterialSystem { get { return select_info_system_; } }
		#endregion
		
		public override void StateActive()
		{

		}
		
		public override void StateEnter()
		{
			TopBarUIManager.instance.ShowTopBarUI( TopBarFlags.BackButton_Currency, this );

			select_info_system_.onVerifySelected += this.OnVerifySelectedReceive;
			select_info_system_.onSelected += this.OnSelectedReceive;
			select_info_system_.onDeselected += this.OnDeselectedReceive;
			// Configured with 10 and false on every entry, the same as the equipment state's Level
			// page.
			select_info_system_.Init( 10, false );

			this.page_ui_ = PageUIManager<PageUIType, PageUI>.instance.ShowPage<UpgradeGemPageUI>( PageUIType.SmeltGemItem, this );
		}
		
		public override void StateLeave()
		{
			select_info_system_.onVerifySelected -= this.OnVerifySelectedReceive;
			select_info_system_.onSelected -= this.OnSelectedReceive;
			select_info_system_.onDeselected -= this.OnDeselectedReceive;

			select_info_system_.UnInit();
			// selected_info_ is not cleared here, so it stays set after leaving.
			page_ui_ = null;
		}

		public override void StateMoveFrame()
		{
			if( UnityEngine.Input.GetKeyDown(KeyCode.Escape) )
				this.OnBack();
		}

		#region Event handlers
		public void OnBack()
		{
			Common.UI.PopupUIManager<OutGame.UI.PopupUIType, OutGame.UI.PopupUI>.Instance.ClosePopupUIAll();
			// Goes back with SetPrevState, naming Lobby, instead of SetNextState.
			OutGameFSM.instance.SetPrevState( OutGameFSMType.Lobby, true );
		}
		
		public void OnHome()
		{
			OutGameFSM.instance.SetNextState( OutGameFSMType.Lobby, true );
		}
		
		public void OnChargeCurrency( CurrencyType currency_type )
		{
			MoveToShop( currency_type );
		}
		#endregion
		#region UpgradeGemPageEventListener implementation
		public void OnExpUp()
		{
			CurrencyConsumeAgent.instance.onSuccess += ()=>{
				var prev_info = selected_info_.CloneItem();
				
				// All selected materials are consumed, and the popup type reuses
				// SmeltEquipmentItemPageType.Level.
				if( AccountInfo.instance.smelter.ExpUpItem(selected_info_.uniqueID, this.select_info_system_.GetItemInfoList()) )
				{
					this.select_info_system_.DeselectAll();
					this.page_ui_.Refresh();
					
					PopupUIManager<PopupUIType, PopupUI>.Instance.OpenPopupUI( PopupUIType.ItemResult, new Params(new ParamsData("type", SmeltEquipmentItemPageType.Level), new ParamsData("prev_info", prev_info), new ParamsData("curr_info", selected_info_)) );
				}
			};
			
			CurrencyConsumeAgent.instance.onFail += (CurrencyType currency_type, ConsumeFailType fail_type)=>{
				if( ConsumeFailType.CurrencyShortage == fail_type )
					MoveToShop(currency_type);
			};
			
			CurrencyConsumeAgent.instance.AddPriceData(this.select_info_system_.materialPriceType, this.select_info_system_.materialPrice);
			CurrencyConsumeAgent.instance.Consume();
			
			MonoSingleton<AccountInfoManager>.instance.SaveToLocal();
		}

		public void OnElevationUp()
		{
			CurrencyConsumeAgent.instance.onSuccess += ()=>{
				var prev_info = selected_info_.CloneItem();
				
				// Elevation passes null as the materials, so only the currency cost applies.
				if( AccountInfo.instance.smelter.ElevationItem(selected_info_.uniqueID, null) )
				{
					this.page_ui_.Refresh();
					
					PopupUIManager<PopupUIType, PopupUI>.Instance.OpenPopupUI( PopupUIType.ItemResult, new Params(new ParamsData("type", SmeltEquipmentItemPageType.Elevation), new ParamsData("prev_info", prev_info), new ParamsData("curr_info", selected_info_)) );
				}
			};
			
			CurrencyConsumeAgent.instance.onFail += (CurrencyType currency_type, ConsumeFailType fail_type)=>{
				if( ConsumeFailType.CurrencyShortage == fail_type )
					MoveToShop(currency_type);
			};
			
			CurrencyConsumeAgent.instance.AddPriceData(selected_info_.gemItemTableData.elevationPriceType, selected_info_.gemItemTableData.elevationPrice);
			CurrencyConsumeAgent.instance.Consume();
			
			MonoSingleton<AccountInfoManager>.instance.SaveToLocal();
		}
		#endregion

		private bool OnVerifySelectedReceive( int id )
		{
			// Refuses a new material once the selection is full, or once the materials already
			// chosen would take the gem to its max level, showing a different toast for each case.
			if( select_info_system_.isMaxSelected )
			{
				ToastPopupUI.instance.Show( StringTable.Get("KEY_SMETLGEMITEM_10") );
				return false;
			}

			var next_level_info = selected_info_.GetNextLevelItem( select_info_system_.useMaterialExp );
			if( next_level_info.isMaxLevel )
			{
				ToastPopupUI.instance.Show( StringTable.Get("KEY_SMETLGEMITEM_11") );
				return false;
			}
			
			return true;
		}
		
		private void OnSelectedReceive( )
		{
			// The material view is refreshed before the result preview, the reverse of the order
			// the equipment state uses.
			page_ui_.RefreshMaterialView();
			page_ui_.RefreshChangeResult();
		}
		
		private void OnDeselectedReceive( )
		{
			page_ui_.RefreshMaterialView();
			page_ui_.RefreshChangeResult();
		}

		private void MoveToShop( CurrencyType currency_type )
		{
			// Uses the same shop routing as the equipment state: the Box category, with the
			// currency name as the sub-category.
			ShopState.Instance.shopCategory = ShopCategory.Box;
			ShopState.Instance.subCategory = currency_type.ToString();
			
			OutGameFSM.instance.SetNextState( OutGameFSMType.Shop, true );
		}
	}
}
