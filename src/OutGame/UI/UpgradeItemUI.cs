/*
 * Drives the enhancement page for one equipment item: a material view lists the enhancement
 * materials and protection items the account holds, and a result view previews counts, success
 * rate, level loss on failure and price. The material view fetches and sorts binder lists from the
 * smelter and hands them to two matching scroll lists, which drop empty stacks and fill recycled
 * row UIs on demand through the wrap content callback. Rows toggle selection by item ID in the
 * owner listener's material and protection binder systems. The result view reads the first
 * selected binder back from each system. Init must run before Refresh in each view, since FillUI
 * reads info_ without a null check.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace OutGame.UI
{
	public class UpgradeItem_EnhancePageChangeResultSuccessRateUI : Utility.MonoObject
	{
		[SerializeField] private UILabel rate_label_;
		[SerializeField] private UILabel fail_level_label_;
		[SerializeField] private GameObject protect_obj_;
		[SerializeField] private GameObject unprotect_obj_;

		/// <summary>
		/// Set success rate.
		/// </summary>
		public void SetSuccessRate( float rate )
		{
			// The P format multiplies by 100, so rate is a fraction: 0.75 shows as seventy-five
			// percent with two decimals, in the current culture's pattern.
			rate_label_.text = Common.StringTable.Format( "KEY_SMELTEQUIPMENTITEM_20", string.Format( "{0:P}", rate ) );
		}

		/// <summary>
		/// Set fail level.
		/// </summary>
		public void SetFailLevel( int level )
		{
			fail_level_label_.text = Common.StringTable.Format( "KEY_SMELTEQUIPMENTITEM_21", level );
		}

		/// <summary>
		/// Set is protectable.
		/// </summary>
		public void SetProtectable( bool is_protectable )
		{
			// Exactly one of the two objects is visible at a time, chosen by the flag.
			protect_obj_.SetActive( is_protectable );
			unprotect_obj_.SetActive( !is_protectable );
		}
	}

	/// <summary>
	/// マテリアルウィンドウ
	/// </summary>
	public class UpgradeItem_EnhancePageMaterialItemViewMaterialListUI : Utility.MonoObject
	{
		[SerializeField] private UIScrollView scroll_view_;
		[SerializeField] private UIWrapContent wrap_content_;
		[SerializeField] private List<UpgradeItem_EnhancePageMaterialListItemUI> item_ui_list_;
		/// <summary>
		/// blank_obj_ and unblank_obj_ are toggled as a pair: blank after UnInit, unblank after
		/// Init.
		/// </summary>
		[SerializeField] private GameObject blank_obj_;
		[SerializeField] private GameObject unblank_obj_;

		[SerializeField] bool auto_setting_;

		/// <summary>
		/// バインダーリスト.
		/// </summary>
		private List<Common.CombinableItemOverlapBinder> binder_list_ = new List<Common.CombinableItemOverlapBinder>();

		/// <summary>
		/// Count of binders left after filtering; it bounds real_index in OnInitializeItem and
		/// gates Refresh.
		/// </summary>
		private int max_scroll_count_;

		/// <summary>
		/// 初期化.
		/// </summary>
		public void Init( List<Common.CombinableItemOverlapBinder> binder_list )
		{
			// Copies into a private list so the filter below never changes the caller's list;
			// stacks with a count of zero or less are dropped.
			binder_list_.Clear();
			binder_list_.AddRange( binder_list );
			binder_list_.RemoveAll( ( v ) => {
				return ( 0 >= v.count );
			} );

			max_scroll_count_ = binder_list_.Count;
			blank_obj_.SetActive( false );
			unblank_obj_.SetActive( true );
			// Never below 1: three entries give 2, while zero or one entry give 1. The surplus
			// index is hidden in OnInitializeItem because its real_index is not below
			// max_scroll_count_.
			wrap_content_.maxIndex = Mathf.Max( 1, max_scroll_count_ - 1 );
			// The list, the count and the callback must be set before ResetPosition, because its
			// WrapContent call lays out the rows and fires this callback.
			wrap_content_.onInitializeItem = OnInitializeItem;
			ResetPosition();
		}

		public void UnInit()
		{
			binder_list_.Clear();
			blank_obj_.SetActive( true );
			unblank_obj_.SetActive( false );
		}

		/// <summary>
		/// 更新.
		/// </summary>
		public void Refresh()
		{
			// With no entries the rows hold no binder, so refreshing them is skipped.
			if ( 0 < max_scroll_count_ )
			{
				foreach ( var item_ui in item_ui_list_ )
				{
					item_ui.Refresh();
				}
			}
		}

		/// <summary>
		/// アイテムの初期化時に呼ばれる.
		/// </summary>
		private void OnInitializeItem( GameObject go, int wrap_index, int real_index )
		{
			// wrap_index indexes item_ui_list_ directly, so a larger index would throw; such rows
			// are left untouched.
			if ( wrap_index >= item_ui_list_.Count )
			{
				//リングバグの取りあえずの対策.
				return;
			}

			// Example: with one entry, real_index 0 gets binder 0, and real_index 1 (reachable
			// because maxIndex is at least 1) is cleared and hidden.
			if ( real_index < max_scroll_count_ )
			{
				item_ui_list_[wrap_index].SetActive( true );
				item_ui_list_[wrap_index].Init( binder_list_[real_index] );
			}
			else
			{
				item_ui_list_[wrap_index].UnInit();
				item_ui_list_[wrap_index].SetActive( false );
			}
		}

		/// <summary>
		/// Resets the position.
		/// </summary>
		private void ResetPosition()
		{
			scroll_view_.DisableSpring(); // ドラッグによりリストが跳ね返らないようにする
			// Moving by the negated local position returns the view to its origin, so a new list
			// starts at the top.
			scroll_view_.MoveRelative( -scroll_view_.transform.localPosition );
			// Children are sorted by name before wrapping, so the serialized item_ui_list_ must
			// follow that same order for wrap_index to find the right row.
			wrap_content_.SortAlphabetically();
			wrap_content_.WrapContent();
		}
	}

	public class UpgradeItem_EnhancePageMaterialItemViewNotifyUI : Utility.MonoObject
	{
		[SerializeField] private UILabel description_label_;

		public void SetMessage( string message )
		{
			// Sets the label text to the message unchanged.
			description_label_.text = message;
		}
	}

	/// <summary>
	/// プロテクトウィンドウ.
	/// </summary>
	public class UpgradeItem_EnhancePageMaterialItemViewProtectListUI : Utility.MonoObject
	{
		[SerializeField] private UIScrollView scroll_view_;
		[SerializeField] private UIWrapContent wrap_content_;
		[SerializeField] private List<UpgradeItem_EnhancePageProtectListItemUI> item_ui_list_;
		[SerializeField] private GameObject blank_obj_;
		[SerializeField] private GameObject unblank_obj_;

		/// <summary>
		/// Is auto setting.
		/// </summary>
		[SerializeField] bool auto_setting_;

		/// <summary>
		/// Protections.
		/// </summary>
		private List<Common.CombinableItemOverlapBinder> binder_list_ = new List<Common.CombinableItemOverlapBinder>();

		private int max_scroll_count_;

		/// <summary>
		/// 初期化.
		/// </summary>
		public void Init( List<Common.CombinableItemOverlapBinder> binder_list )
		{
			// Same steps as the material list, applied to protection items; each row resolves
			// selection against the protection binder system instead.
			binder_list_.Clear();
			binder_list_.AddRange( binder_list );
			binder_list_.RemoveAll( ( v ) => {
				return ( 0 >= v.count );
			} );

			blank_obj_.SetActive( false );
			unblank_obj_.SetActive( true );
			// Set before maxIndex and ResetPosition, since both the clamp and the row callback
			// read it.
			max_scroll_count_ = binder_list_.Count;
			wrap_content_.maxIndex = Mathf.Max( 1, max_scroll_count_ - 1 );
			wrap_content_.onInitializeItem = OnInitializeItem;
			ResetPosition();
		}

		public void UnInit()
		{
			binder_list_.Clear();
			blank_obj_.SetActive( true );
			unblank_obj_.SetActive( false );
		}

		/// <summary>
		/// 更新.
		/// </summary>
		public void Refresh()
		{
			if ( 0 < max_scroll_count_ )
			{
				foreach ( var item_ui in item_ui_list_ )
				{
					item_ui.Refresh();
				}
			}
		}

		/// <summary>
		/// アイテムの初期化時に呼ばれる.
		/// </summary>
		private void OnInitializeItem( GameObject go, int wrap_index, int real_index )
		{
			if ( wrap_index >= item_ui_list_.Count )
			{
				//リングバグの取りあえずの対策.
				return;
			}

			// Rows past the filtered count are cleared and hidden, the same as in the material
			// list.
			if ( real_index < max_scroll_count_ )
			{
				item_ui_list_[wrap_index].SetActive( true );
				item_ui_list_[wrap_index].Init( binder_list_[real_index] );
			}
			else
			{
				item_ui_list_[wrap_index].UnInit();
				item_ui_list_[wrap_index].SetActive( false );
			}
		}

		/// <summary>
		/// Resets the position.
		/// </summary>
		private void ResetPosition()
		{
			scroll_view_.DisableSpring(); // ドラッグによりリストが跳ね返らないようにする
			scroll_view_.MoveRelative( -scroll_view_.transform.localPosition );
			wrap_content_.SortAlphabetically();
			wrap_content_.WrapContent();
		}
	}

	/// <summary>
	/// 素材.
	/// </summary>
	public class UpgradeItem_EnhancePageMaterialItemViewUI : Utility.MonoObject
	{
		[SerializeField] private UpgradeItem_EnhancePageMaterialItemViewMaterialListUI material_list_ui_;
		[SerializeField] private UpgradeItem_EnhancePageMaterialItemViewProtectListUI protect_list_ui_;
		[SerializeField] private UpgradeItem_EnhancePageMaterialItemViewNotifyUI notify_ui_;
		[SerializeField] private GameObject enable_obj_;
		[SerializeField] private GameObject unable_obj_;

		/// <summary>
		/// Null until Init and again after UnInit; FillUI dereferences it, so Refresh is valid only
		/// between Init and UnInit.
		/// </summary>
		private Common.EquipmentItemInfo info_ = null;

		public void
		Init( Common.EquipmentItemInfo info )
		{
			info_ = info;
			FillUI();
		}

		public void
		UnInit(  )
		{
			info_ = null;
		}

		public void
		Refresh(  )
		{
			FillUI();
		}

		public void MoveFrame(  )
		{
		}

		public void RefreshMaterialView()
		{
			material_list_ui_.Refresh();
			protect_list_ui_.Refresh();
		}

		private void FillUI()
		{
			// At the maximum enhance level the lists are not filled; only the notice is shown.
			if ( info_.isMaxEnhanceLevel )
			{
				enable_obj_.SetActive( false );
				unable_obj_.SetActive( true );
				notify_ui_.SetMessage( Common.StringTable.Get( "KEY_SMELTEQUIPMENTITEM_22" ) );
			}
			else
			{
				enable_obj_.SetActive( true );
				unable_obj_.SetActive( false );

				// The material list is fetched by the type in the equipment's table data, while
				// the protection list always uses the Enhance_Protect type.
				var material_binder_list = Common.AccountInfo<Common.ItemInfoManager>.instance.smelter.GetEnhanceMaterialItemInfoBinderList( info_.equipmentItemTableData.enhanceMaterialType );
				// Sorted in place before each list copies it, so the scroll order follows the
				// inventory sort.
				ExtendMethod.SortInventory( material_binder_list );

				var protection_binder_list = Common.AccountInfo<Common.ItemInfoManager>.instance.smelter.GetEnhanceMaterialItemInfoBinderList( Common.CombinableItemType.Enhance_Protect );
				ExtendMethod.SortInventory( protection_binder_list );
				// An empty result switches that list to its blank state instead of building rows.
				if ( 0 < material_binder_list.Count )
				{
					material_list_ui_.Init( material_binder_list );
				}
				else
				{
					material_list_ui_.UnInit();
				}

				if ( 0 < protection_binder_list.Count )
				{
					protect_list_ui_.Init( protection_binder_list );
				}
				else
				{
					protect_list_ui_.UnInit();
				}
			}
		}
	}

	/// <summary>
	/// 素材リストのアイテムUI
	/// </summary>
	public class UpgradeItem_EnhancePageMaterialListItemUI : Slot_ItemUI
	{
		[SerializeField] private UpgradeItem_PageListItemEnhancePageUI owner_;
		[SerializeField] private GameObject select_obj_;

		/// <summary>
		/// Null after UnInit, which makes FillUI a no-op for rows hidden past the data.
		/// </summary>
		private Common.CombinableItemOverlapBinder binder_ = null;

		public void
		Init( Common.CombinableItemOverlapBinder binder )
		{
			binder_ = binder;

			SetItemOverlapBinder( binder );
			FillUI();
		}

		public void
		UnInit(  )
		{
			binder_ = null;
		}

		public void
		Refresh(  )
		{
			FillUI();
		}

		/// <summary>
		/// 選択オブジェクトの表示.
		/// </summary>
		private void
		SetSelectObj( bool is_selected)
		{
			select_obj_.SetActive( is_selected );
		}


		/// <summary>
		/// UIへ情報を反映.
		/// </summary>
		private void
		FillUI(  )
		{
			if ( null == binder_ )
			{
				return;
			}
			// Selection is looked up by item ID in the owner listener's material binder system, so
			// the highlight follows that shared state, not this row.
			SetSelectObj( owner_.listener.materialBinderSystem.IsSelectedByItemID( binder_.itemID ) );
		}

		public void OnSelectClick()
		{
			// Toggles selection in the shared system; this row's highlight changes only when
			// FillUI runs again through Refresh.
			if ( owner_.listener.materialBinderSystem.IsSelectedByItemID( binder_.itemID ) )
			{
				owner_.listener.materialBinderSystem.DeselectByItemID( binder_.itemID );
			}
			else
			{
				owner_.listener.materialBinderSystem.SelectByItemID( binder_.itemID );
			}
		}
	}

	/// <summary>
	/// プロテクトリストのアイテムUI
	/// </summary>
	public class UpgradeItem_EnhancePageProtectListItemUI : Slot_ItemUI
	{
		[SerializeField] private UpgradeItem_PageListItemEnhancePageUI owner_;
		[SerializeField] private GameObject select_obj_;

		private Common.CombinableItemOverlapBinder binder_ = null;

		public void Init( Common.CombinableItemOverlapBinder binder )
		{
			binder_ = binder;

			SetItemOverlapBinder( binder );
			FillUI();
		}

		public void UnInit()
		{
			binder_ = null;
		}

		public void Refresh()
		{
			FillUI();
		}

		/// <summary>
		/// 選択オブジェクトの表示.
		/// </summary>
		private void SetSelectObj( bool is_selected)
		{
			select_obj_.SetActive( is_selected );
		}


		/// <summary>
		/// UIへ情報を反映.
		/// </summary>
		private void FillUI()
		{
			if ( null == binder_ )
			{
				return;
			}
			// Same as the material row, but reads the protection binder system.
			SetSelectObj( owner_.listener.protectionBinderSystem.IsSelectedByItemID( binder_.itemID ) );
		}

		public void OnSelectClick()
		{
			// Toggles the item in the protection binder system; the highlight waits for the next
			// Refresh.
			if ( owner_.listener.protectionBinderSystem.IsSelectedByItemID( binder_.itemID ) )
			{
				owner_.listener.protectionBinderSystem.DeselectByItemID( binder_.itemID );
			}
			else
			{
				owner_.listener.protectionBinderSystem.SelectByItemID( binder_.itemID );
			}
		}
	}

	public class UpgradeItem_EnhancePageUpgradeItemViewChangeResultUI : Utility.MonoObject
	{
		[SerializeField] private UpgradeItem_PageListItemEnhancePageUI owner_;
		[SerializeField] private UpgradeItem_EnhancePageChangeResultMaterialUI material_ui_;
		[SerializeField] private UpgradeItem_EnhancePageChangeResultProtectUI protect_ui_;
		[SerializeField] private UpgradeItem_EnhancePageChangeResultSuccessRateUI success_rate_ui_;
		[SerializeField] private UpgradeItem_EnhancePageChangeResultAbilityInfoUI ability_info_ui_;
		[SerializeField] private UpgradeItem_EnhancePageChangeResultButtonUI button_ui_;

		/// <summary>
		/// 装備アイテム.
		/// </summary>
		private Common.EquipmentItemInfo info_;

		public void Init( Common.EquipmentItemInfo info )
		{
			info_ = info;
			FillUI();
		}

		public void UnInit()
		{
			info_ = null;
		}

		public void Refresh()
		{
			FillUI();
		}

		public void MoveFrame()
		{
		}

		private void FillUI()
		{
			// Levels from the current level to the next table row; at max level it stays 0.
			// Example: level 3 with the next row at level 5 gives 2.
			int diff = 0;
			if ( !info_.isMaxEnhanceLevel )
			{
				diff = info_.nextEnhanceLevelTableData.enhanceLevel - info_.enhanceLevel;
			}

			var equip_item = info_.GetNextEnhanceItem( diff );

			// Only the binder at index 0 of each selection system feeds this preview.
			var material_binder = owner_.listener.materialBinderSystem.GetItemOverlapBinderByIndex<Common.CombinableItemOverlapBinder>( 0 );
			var protect_binder = owner_.listener.protectionBinderSystem.GetItemOverlapBinderByIndex<Common.CombinableItemOverlapBinder>( 0 );

			// All three panes are hidden first and shown again only below max level, so stale
			// max-level state never lingers.
			material_ui_.SetActive( false );
			protect_ui_.SetActive( false );
			success_rate_ui_.SetActive( false );

			if ( !info_.isMaxEnhanceLevel )
			{
				success_rate_ui_.SetActive( true );
				material_ui_.SetActive( true );
				protect_ui_.SetActive( true );
				material_ui_.SetMaterialInfo( material_binder );
				// A missing selection counts as 0 owned against the next level's required material
				// count.
				material_ui_.SetCount( null == material_binder ? 0 : material_binder.count, equip_item.enhanceLevelTableData.materialItemCount );
				int protect_item_count = null == protect_binder ? 0 : protect_binder.count;
				protect_ui_.SetProtectInfo( protect_binder );
				protect_ui_.SetCount( protect_item_count, equip_item.enhanceLevelTableData.materialProtectItemCount );
				// Protection applies only when owned meets the requirement: with 2 required and 1
				// held, it is not consumable and the unprotected marker shows.
				protect_ui_.SetConsumeable( equip_item.enhanceLevelTableData.materialProtectItemCount <= protect_item_count );
				success_rate_ui_.SetSuccessRate( equip_item.enhanceLevelTableData.probability );
				success_rate_ui_.SetFailLevel( equip_item.enhanceLevelTableData.downLevel );
				success_rate_ui_.SetProtectable( equip_item.enhanceLevelTableData.materialProtectItemCount <= protect_item_count );
			}

			// The ability preview compares against the next item only when a material is selected;
			// otherwise it shows the current item alone.
			if ( null != material_binder )
			{
				ability_info_ui_.SetInfo( info_, equip_item );
				button_ui_.SetActive( false );
				// The button appears only when the selected stack covers the requirement: with 3
				// needed and 2 held it stays hidden.
				if ( material_binder.count >= equip_item.enhanceLevelTableData.materialItemCount )
				{
					button_ui_.SetActive( true );
					button_ui_.SetPrice( equip_item.enhanceLevelTableData.priceType, equip_item.enhanceLevelTableData.price );
				}
			}
			else
			{
				ability_info_ui_.SetInfo( info_ );
				button_ui_.SetActive( false );
			}
		}
	}

	public class UpgradeItem_EnhancePageUpgradeItemViewNameUI : Utility.MonoObject
	{
		[SerializeField] private UILabel name_label_;

		/// <summary>
		/// Sets the name.
		/// </summary>
		public void SetName( string name )
		{
			// Sets the label text to the name unchanged.
			name_label_.text = name;
		}
	}
}
