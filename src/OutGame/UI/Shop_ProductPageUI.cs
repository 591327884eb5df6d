#region Header
// スクリプト仕様 : ショップ購入品ページ  [Shop_ProductPageUI]
// 

//============================================================================
//
/*! @file Shop_ProductPageUI.cs
    @brief ショップ購入品ページの実装を行う			 			 
    @date 2014/12/03
*/
//
//============================================================================
#endregion Header



using Common;
using Utility;


namespace OutGame.UI
{
	//****************************************************************************
	// Shop_ProductPageUIクラス.
	//****************************************************************************
	public class Shop_ProductPageUI : Shop_CategoryPageUI
	{

		//============================================================================
		/*!
			@brief	カテゴリタイプ
		*/
		//----------------------------------------------------------------------------
		public override ShopCategory categoryType	{ get { return category_; } }

		//============================================================================
		/*!
			@brief	初期化
		*/
		//----------------------------------------------------------------------------
		public override void Init()
		{
			// グループ取得
			group_ = AccountInfo<ShopInfoManager>.instance.GetShopInfoGroupByCategory( category_ );
			// The tab list is initialised before the state check below, because defaultSubCategory
			// reads whether tab slot 0 is active.
			tab_list_ui_.Init( group_ );
			// The shop info list receives the same group, so the tabs and the product list
			// describe the same category.
			shop_info_list_ui_.Init( group_ );

			// ステートにサブカテゴリが入っていない場合はデフォルトのサブカテゴリを代入
			if( string.IsNullOrEmpty( State<OutGame.FSM.ShopState>.Instance.subCategory ))
			{
				// Only fills an empty state. A sub category chosen earlier is kept across
				// re-initialisation. The value stays empty when the group has no sub categories.
				State<OutGame.FSM.ShopState>.Instance.subCategory = tab_list_ui_.defaultSubCategory;
			}

			// Runs after the state is settled, so the highlighted tab and the product list reflect
			// the sub category just chosen or kept.
			CheckSelectedTab();
		}

		//============================================================================
		/*!
			@brief	解放
		*/
		//----------------------------------------------------------------------------
		public override void UnInit()
		{
			// Children are released before the group reference is dropped.
			tab_list_ui_.UnInit();
			shop_info_list_ui_.UnInit();
			// Clears this page's reference to the group. The children clear their own references
			// in their UnInit calls.
			group_ = null;
		}

		//============================================================================
		/*!
			@brief	リフレッシュ
		*/
		//----------------------------------------------------------------------------
		public override void Refresh()
		{
			// Refresh and the frame tick are forwarded to the tabs first, then to the product
			// list.
			tab_list_ui_.Refresh();
			shop_info_list_ui_.Refresh();
		}

		//============================================================================
		/*!
			@brief	フレーム移動
		*/
		//----------------------------------------------------------------------------
		public override void MoveFrame()
		{
			// Per-frame work is only forwarded; this page keeps no per-frame state.
			tab_list_ui_.MoveFrame();
			shop_info_list_ui_.MoveFrame();
		}

		//============================================================================
		/*!
			@brief	アクティブなタブか確認
		*/
		//----------------------------------------------------------------------------
		public override void CheckSelectedTab()
		{
			// Called by Init and also from outside through the base type, so a change of sub
			// category updates both children.
			tab_list_ui_.CheckSelectedTab();
			shop_info_list_ui_.CheckSelectedTab();
		}

		// メンバ変数
		[UnityEngine.SerializeField] private ShopPageUI						owner_;
		/// <summary>
		/// Strip of sub-category tabs; it supplies the default sub category used in Init.
		/// </summary>
		[UnityEngine.SerializeField] private Shop_ProductPageTabListUI		tab_list_ui_;		// カテゴリタブリスト
		/// <summary>
		/// Product list for the same group; it also re-checks the selected sub category.
		/// </summary>
		[UnityEngine.SerializeField] private Shop_ProductPageShopInfoListUI	shop_info_list_ui_;	// ショップ情報リスト

		/// <summary>
		/// Group looked up by category_ in Init and cleared in UnInit.
		/// </summary>
		private ShopInfoGroup												group_;
		/// <summary>
		/// The category this page instance shows, set in the inspector. It is both the lookup key
		/// for the group and the value categoryType returns.
		/// </summary>
		[UnityEngine.SerializeField] private ShopCategory					category_ = ShopCategory.Unknown;
		
	};
};
