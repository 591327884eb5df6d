#region Header
// スクリプト仕様 : ショップ購入品ページ内の下部にあるタブリスト  [Shop_ProductPageTabListUI]
// 

//============================================================================
//
/*! @file Shop_ProductPageTabListUI.cs
    @brief ショップ購入品ページ内の下部にあるタブリストの実装を行う			 			 
    @date 2014/12/04
*/
//
//============================================================================
#endregion Header



using System.Collections.Generic;
using Common;
using Utility;


namespace OutGame.UI
{
	//****************************************************************************
	// Shop_ProductPageTabListUIクラス.
	//****************************************************************************
	public class Shop_ProductPageTabListUI : MonoObject
	{

		//============================================================================
		/*!
			@brief	サブカテゴリ名
		*/
		//----------------------------------------------------------------------------
		public string defaultSubCategory
		{
			// Reads the first slot only. Init fills slots in the order of the group's sub-category
			// list, so this is that list's first entry whenever at least one exists.
			get
			{
				// 配列サイズチェック
				if( 0 < item_ui_list_.Count
				&&	item_ui_list_[ 0 ].activeSelf )
					return item_ui_list_[ 0 ].subCategory;
				// Returned when there are no slots, or when slot 0 was hidden because the group
				// has no sub categories.
				return string.Empty;
			}
		}

		//============================================================================
		/*!
			@brief	初期化
		
			@param[in]	group          グループ
		*/
		//----------------------------------------------------------------------------
		public void Init( ShopInfoGroup group )
		{
			// Group reference kept for UnInit to clear. The group must be non-null here, because
			// its sub-category list is read on the next line.
			group_ = group;
			var category_list = group_.GetShopSubCategoryList();
			// リストのアイテム分リストアイテムを生成する
			for( int i = 0; i < item_ui_list_.Count; ++i )
			{
				// Each slot is hidden first and then re-shown only if it has a sub category.
				// Example: with 5 slots and 3 sub categories, slots 0–2 are shown and initialised,
				// and slots 3–4 stay hidden.
				item_ui_list_[ i ].SetActive( false );
				// Sub categories beyond the number of slots get no tab.
				if( i < category_list.Count )
				{
					// The slot is activated before Init, so it is already active when its labels
					// and badge are set.
					item_ui_list_[ i ].SetActive( true );
					// Slot i is bound to sub category i, so tab order follows the order the group
					// returns.
					item_ui_list_[ i ].Init( group_, category_list[ i ] );
				}
			}
		}
		//============================================================================
		/*!
			@brief	解放
		*/
		//----------------------------------------------------------------------------
		public void UnInit()
		{
			// Every slot is released, including hidden ones, so none of them keeps a group
			// reference.
			foreach( var item_ui in item_ui_list_ )
			{
				item_ui.UnInit();
			}
			group_ = null;
		}

		//============================================================================
		/*!
			@brief	リフレッシュ
		*/
		//----------------------------------------------------------------------------
		public void Refresh()
		{
			// Every slot is refreshed, and released slots return early inside their own badge
			// update.
			foreach( var item_ui in item_ui_list_ )
			{
				item_ui.Refresh();
			}
		}

		//============================================================================
		/*!
			@brief	フレーム移動
		*/
		//----------------------------------------------------------------------------
		public void MoveFrame()
		{
			// Forwards the frame tick to every slot, in list order.
			foreach (var item_ui in item_ui_list_)
			{
				item_ui.MoveFrame();
			}
		}

		//============================================================================
		/*!
			@brief	選択されているか確認
		*/
		//----------------------------------------------------------------------------
		public void CheckSelectedTab()
		{
			// Every slot compares its own sub category with the shop state, so exactly the
			// matching tab, if any, is marked.
			foreach (var item_ui in item_ui_list_)
			{
				item_ui.CheckSelectedTab();
			}
		}
	
		// メンバ変数
		[UnityEngine.SerializeField] private List<Shop_ProductPageTabListItemUI>	item_ui_list_;		// アイテムリスト
		[UnityEngine.SerializeField] private bool									auto_setting_;		// インスペクタから自動でスクリプトを追加する用のフラスグ

		/// <summary>
		/// Group from the latest Init; null after UnInit.
		/// </summary>
		private ShopInfoGroup														group_;
	};
};
