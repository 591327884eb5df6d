/*
 * Material half of the property upgrade page. For the bound equipment it either shows a message
 * (no property, or property already at max level) or shows the inventory of possible materials.
 * Candidates are items sharing the same property level table id, excluding the equipment itself.
 * Init must come before Refresh because FillUI dereferences the stored info.
 */
using UnityEngine;
using System.Collections.Generic;
using Common;
using Utility;

namespace OutGame.UI
{
	public class UpgradeItem_PropertyPageMaterialItemViewUI : MonoObject
	{
		[SerializeField]
		private UpgradeItem_PropertyPageMaterialItemViewInfoUI info_ui_;

		[SerializeField]
		private UpgradeItem_PropertyPageMaterialItemViewListUI list_ui_;

		[SerializeField]
		private UpgradeItem_PropertyPageMaterialItemViewNotifyUI norify_ui_;

		[SerializeField]
		private GameObject enable_obj_;

		[SerializeField]
		private GameObject unable_obj_;

		EquipmentItemInfo info_;

		public void Init( EquipmentItemInfo info )
		{
			info_ = info ;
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

		/// <summary>
		/// Refreshes only the list without rebuilding it, so the filtered contents and the count
		/// label stay as FillUI last set them.
		/// </summary>
		public void RefreshMaterialView()
		{
            list_ui_.Refresh();
		}

		/// <summary>
		/// Branches are checked in order: no property, then max level, then the material list. Only
		/// the last branch updates info_ui_ and list_ui_.
		/// </summary>
		private void FillUI()
		{
			//プロパティ付加アイテムでない
			if( !( info_.hasProperty ))
			{
				//素材情報が非表示
				enable_obj_.SetActive( false );
				//エラーメッセージが表示
				unable_obj_.SetActive( true );

				norify_ui_.SetMessage( StringTable.Get( "KEY_SMELTEQUIPMENTITEM_34" ) );
			} else
			if( info_.propertyLevelTableData.isMaxLevel )
			{
				//素材情報が非表示
				enable_obj_.SetActive( false );
				//エラーメッセージが表示
				unable_obj_.SetActive( true );

				norify_ui_.SetMessage( StringTable.Get( "KEY_SMELTEQUIPMENTITEM_35" ) );
			} else {

				//素材情報が表示
				enable_obj_.SetActive( true );
				//エラーメッセージが非表示
				unable_obj_.SetActive( false );

				//同一のプロパティ付加アイテムだけに絞り込む
				List<ItemInfo> list = AccountInfo<ItemInfoManager>.instance.smelter.GetPropertyMaterialItemInfoList( info_.propertyLevelTableData.id );

				//自分自身をデータから削除する
				list.RemoveAll(
					( ItemInfo v ) =>
					{
						// Matching on uniqueID keeps the item being upgraded out of its own
						// material list.
						return v.uniqueID == info_.uniqueID ;
					}
				);

				list.SortInventory();

				// The key is built from the inventory type's name in upper case, so a type named
				// Foo looks up KEY_INVENTORY_FOO.
				info_ui_.SetInventoryName( StringTable.Get( string.Format( "KEY_INVENTORY_{0}" , info_.itemInventoryType.ToString().ToUpper() ) ) );
				info_ui_.SetInventoryCount( list.Count );

				// With no candidates the list view is released instead of being initialised with
				// an empty list, while the count still shows 0.
				if( 0 < list.Count )
				{
					list_ui_.Init( list );
				} else {
					list_ui_.UnInit();
				}
		
			}
		}

	}
}
