/*
 * Drives the avatar page. Init hands obj_ to the PlayMaker state machine as its "root_object" and
 * hides it. Active sends the open event, keeps the listener, rebuilds the auto-equip list,
 * initializes the avatar panel and view controller, and switches to the Base view. Deactive tears
 * those panels down, drops the listener and sends the close event. Refresh and MoveFrame forward
 * to the child panels. The two item status views can open each other, and IsAutoEquipInfo answers
 * from the list cached by the last Active or Refresh.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using HutongGames.PlayMaker;
using Common;
using Common.UI;
using Utility;

namespace OutGame
{
	namespace UI
	{
		public class AvatarPageUI : PageUI
		{
			/// <summary>
			/// Receives the OPEN_START_SEQ and CLOSE_START_SEQ events, and gets obj_ through its
			/// "root_object" variable in Init.
			/// </summary>
			[SerializeField] PlayMakerFSM							fsm_							= null;

			[SerializeField] GameObject								obj_							= null;

			[SerializeField] Avatar_AvatarUI						avatar_ui_						= null;

			[SerializeField] Avatar_ViewControllerUI				view_controller_ui_				= null;
			[SerializeField] Avatar_DetailStatsListUI				detail_stats_list_ui_			= null;
			[SerializeField] Avatar_ItemStatusViewUI				inventory_item_status_view_ui_	= null;
			[SerializeField] Avatar_ItemStatusViewUI				equipment_slot_item_view_ui_status_ui_	= null;

			protected AvatarPageEventListener						listener_						= null;

			/// <summary>
			/// Snapshot of the auto-equipable items, replaced on every Active and Refresh;
			/// IsAutoEquipInfo searches only this copy, so it can lag behind inventory changes made
			/// between refreshes.
			/// </summary>
			protected List< Pair< EquipmentItemInfo, int > >		auto_equip_list_				= new List< Pair< EquipmentItemInfo, int > >();

			public AvatarPageEventListener listener
			{
				get
				{
					return this.listener_;
				}
			}

			public override PageUIType Type
			{
				get
				{
					return PageUIType.Avatar;
				}
			}

			/// <summary>
			/// The current view lives in the view controller, so this is only valid while that
			/// controller is set up.
			/// </summary>
			public AvatarPageViewType viewType
			{
				get
				{
					return view_controller_ui_.currentViewType;
				}
			}

			public override void Init()
			{
				// The variable is looked up by name, so renaming it in the state machine breaks
				// this binding.
				FsmGameObject root_object	= this.fsm_.FsmVariables.GetFsmGameObject( "root_object" );

				root_object.Value			= this.obj_;

				this.obj_.SetActive( false );
			}

			public override void UnInit()
			{

			}

			public override void Active( PageEventListener listener )
			{
				this.fsm_.SendEvent( "OPEN_START_SEQ" );

				// The cast yields null for any other listener type, and ChangeViewType needs a
				// non-null listener when switching to BatchSale.
				this.listener_	= listener as AvatarPageEventListener;

				RefreshAutoEquipList();

				avatar_ui_.Init( AccountInfo<AvatarInfoManager>.instance.selectedAvatarInfo );
				view_controller_ui_.Init();

				// Every activation starts from the Base view, which also closes any status view
				// left open from the previous visit.
				ChangeViewType( AvatarPageViewType.Base );
			}

			public override void Deactive()
			{
				avatar_ui_.UnInit();
				view_controller_ui_.UnInit();
				// Cleared before the close event, so BatchSale switches only work between Active
				// and Deactive.
				this.listener_	= null;

				this.fsm_.SendEvent( "CLOSE_START_SEQ" );
			}

			public override void MoveFrame()
			{
				avatar_ui_.MoveFrame();
				view_controller_ui_.MoveFrame();
			}

			public override void Refresh()
			{
				RefreshAutoEquipList();

				avatar_ui_.Refresh();
				view_controller_ui_.Refresh();

				// Only visible status views are refreshed, because ChangeViewType un-initializes
				// the hidden ones and they hold no item.
				if( true == equipment_slot_item_view_ui_status_ui_.isActiveAndEnabled )
				{
					equipment_slot_item_view_ui_status_ui_.Refresh();
				}

				if( true == inventory_item_status_view_ui_.isActiveAndEnabled )
				{
					inventory_item_status_view_ui_.Refresh();
				}
			}

			public void RefreshViewController()
			{
				view_controller_ui_.Refresh();
			}

			public void RefreshSaleView()
			{
				view_controller_ui_.RefreshSaleView();
			}

			public void ChangeViewType( AvatarPageViewType view_type )
			{
				// All three side panels are un-initialized and hidden before any view switch, so a
				// new view never opens with a stale item or stats panel.
				detail_stats_list_ui_.UnInit();
				detail_stats_list_ui_.SetActive( false );

				inventory_item_status_view_ui_.UnInit();
				inventory_item_status_view_ui_.SetActive( false );

				equipment_slot_item_view_ui_status_ui_.UnInit();
				equipment_slot_item_view_ui_status_ui_.SetActive( false );

				// Entering batch sale first clears any earlier sale selection through the
				// listener.
				if( view_type == AvatarPageViewType.BatchSale )
				{
					this.listener.selectSaleItemSystem.DeselectAll( true );
				}

				view_controller_ui_.ChangeViewType( view_type );
			}

			public void ShowDetalStatsView()
			{
				detail_stats_list_ui_.SetActive( true );
				detail_stats_list_ui_.Init( AccountInfo<AvatarInfoManager>.instance.selectedAvatarInfo );
			}

			public void ShowInventoryItemStatusView( ItemInfo info )
			{
				// Each status view's callback opens the other view, so the user can jump from an
				// inventory item to an equipped item and back; both views can then be visible at
				// once.
				this.inventory_item_status_view_ui_.onShowAntherItemStatusView	= ShowEquipmentSlotItemStatusView;

				this.inventory_item_status_view_ui_.SetActive( true );
				this.inventory_item_status_view_ui_.Init( info );
			}

			public void ShowEquipmentSlotItemStatusView( ItemInfo info )
			{
				this.equipment_slot_item_view_ui_status_ui_.onShowAntherItemStatusView	= ShowInventoryItemStatusView;

				this.equipment_slot_item_view_ui_status_ui_.SetActive( true );
				this.equipment_slot_item_view_ui_status_ui_.Init( info );
			}

			public bool IsAutoEquipInfo( ItemInfo info )
			{
				// Items that are null or already equipped are never reported as auto-equip
				// candidates.
				if( null == info || true == info.isEquiped )
				{
					return false;
				}

				if( 0 >= this.auto_equip_list_.Count )
				{
					return false;
				}

				// Matches by uniqueID, so a different ItemInfo object for the same item still
				// counts.
				return ( null != this.auto_equip_list_.Find ( ( Pair< EquipmentItemInfo, int > v ) => { return v.key.uniqueID == info.uniqueID; } ).key ) ? true : false;
			}

			#region Private Interface

			private void RefreshAutoEquipList()
			{
				// Cleared before refilling, so repeated refreshes do not pile up duplicate
				// entries.
				this.auto_equip_list_.Clear();

				this.auto_equip_list_.AddRange( AccountInfo<ItemInfoManager>.instance.equiper.GetAutoEquipableInfoListAll() );
			}

			#endregion
		} // class AvatarPageUI
	} // namespace UI
} // namespace OutGame
