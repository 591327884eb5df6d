#region Header
// スクリプト仕様 : ショップ購入品ページ内の下部にあるタブリストのアイテムUIスクリプト  [Shop_ProductPageTabListItemUI]
// 

//============================================================================
//
/*! @file Shop_ProductPageTabListItemUI.cs
    @brief ショップ購入品ページ内の下部にあるタブリストのアイテムUIスクリプトの実装を行う			 			 
    @date 2014/12/03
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
	// Shop_ProductPageTabListItemUIクラス.
	//****************************************************************************
	public class Shop_ProductPageTabListItemUI : MonoObject
	{

		//============================================================================
		/*!
			@brief	サブカテゴリ名
		*/
		//----------------------------------------------------------------------------
		public string subCategory { get { return sub_category_; } }


		//============================================================================
		/*!
			@brief	初期化
		
			@param[in]	group          グループ
			@param[in]	sub_category   サブカテゴリ
		*/
		//----------------------------------------------------------------------------
		public void Init( ShopInfoGroup group , string sub_category	)
		{
			// Group and sub category are kept so later Refresh calls and clicks can query and
			// report without being passed them again.
			group_ = group;
			sub_category_ = sub_category;
			// Every label in the list gets the same localised text, looked up by a key built from
			// the sub category. For example, sub category "ABC" looks up
			// "KEY_SHOP_SUBCATEGORY_ABC".
			foreach( var category_name_label in category_name_label_list_ )
			{
				category_name_label.text	= StringTable.Get	(
						string.Format( "KEY_SHOP_SUBCATEGORY_{0}" , sub_category_ ));	
			}

			// Shows or hides the notification badge right away, so a fresh tab does not show a
			// stale badge from its previous use.
			RefreshNotification();
		}
		//============================================================================
		/*!
			@brief	解放
		*/
		//----------------------------------------------------------------------------
		public void UnInit()
		{
			// After UnInit the group is null, so RefreshNotification and OnSelectSubCategoryClick
			// both return at their guards. The badge keeps whatever state it last had.
			group_ = null;
			// An empty sub category makes CheckSelectedTab report this tab as selected only when
			// the shop state's sub category is also empty.
			sub_category_ = string.Empty;
		}

		//============================================================================
		/*!
			@brief	リフレッシュ
		*/
		//----------------------------------------------------------------------------
		public void Refresh()
		{
			// Refresh only recomputes the badge; the label text set in Init is not rebuilt.
			RefreshNotification();
		}

		//============================================================================
		/*!
			@brief	フレーム移動
		*/
		//----------------------------------------------------------------------------
		public void MoveFrame()
		{
		}

		//============================================================================
		/*!
			@brief	選択されているか確認
		*/
		//----------------------------------------------------------------------------
		public void CheckSelectedTab()
		{
			// 選択されているか
			toggle_object_.Set(( State<OutGame.FSM.ShopState>.Instance.subCategory == sub_category_ ));
		}

		//============================================================================
		/*!
			@brief	通知リフレッシュ
		*/
		//----------------------------------------------------------------------------
		private void RefreshNotification()
		{
			// Skips tabs that were never initialised or have been released, since the badge check
			// needs a group to query.
			if ( group_ == null )
				return;
		
			// 通知反応
			notification_obj_.SetActive( group_.HasGainableBySubCategory( sub_category_ ));
		}

		//============================================================================
		/*!
			@brief	サブカテゴリ切り替えクリック
		*/
		//----------------------------------------------------------------------------
		public void OnSelectSubCategoryClick()
		{
			// Slots the tab list left uninitialised, or tabs already released, ignore clicks, so
			// no page change is requested for an empty sub category.
			if( group_ == null )
				return;

			// リスナーに通知
			owner_.listener.OnChangePageBySubCategory( sub_category_ );
		}
	

		// メンバ変数
		[UnityEngine.SerializeField] private ShopPageUI						owner_;
		/// <summary>
		/// Several labels can show the same name, for example separate labels for the selected and
		/// unselected looks. Each one is given the same text.
		/// </summary>
		[UnityEngine.SerializeField] private List<UILabel>					category_name_label_list_;		// カテゴリ名ラベル
		/// <summary>
		/// Badge object, shown when the group reports something gainable in this tab's sub
		/// category.
		/// </summary>
		[UnityEngine.SerializeField] private UnityEngine.GameObject			notification_obj_;				// 通知反応
		/// <summary>
		/// Receives true when the shop state's sub category equals this tab's sub category, and
		/// false otherwise.
		/// </summary>
		[UnityEngine.SerializeField] private Common.UI.UIToggleObjects		toggle_object_;					// アクティブ 非アクティブ

		/// <summary>
		/// Group passed in by Init; null before Init and after UnInit, which disables the badge
		/// update and the click.
		/// </summary>
		private ShopInfoGroup												group_;
		/// <summary>
		/// Starts as empty rather than null, so the string key and the comparison in
		/// CheckSelectedTab always have a string to work with.
		/// </summary>
		private string														sub_category_	= string.Empty;
	};
};
