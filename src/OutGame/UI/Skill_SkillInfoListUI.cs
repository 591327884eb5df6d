#region Header
// スクリプト仕様 : スキルページ 左下にあるスキル情報リスト  [Skill_SkillInfoListUI]
// 

//============================================================================
//
/*! @file Skill_SkillInfoListUI.cs
    @brief スキルページ 左下にあるスキル情報リストの実装を行う			 			 
    @date 2014/12/05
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
	// Skill_SkillInfoListUIクラス.
	//****************************************************************************
	public class Skill_SkillInfoListUI : MonoObject
	{

		//============================================================================
		/*!
			@brief	初期化
		*/
		//----------------------------------------------------------------------------
		public void Init()
		{
			// スクロール数割り出し
			max_scroll_count_ = UnityEngine.Mathf.Max	( 0 , AccountInfo<SkillInfoManager>.instance.GetCountOfSkill() - 1 );
			// Real indices run downward from 0, so the lower bound is the negated last index.
			// Example: 10 skills gives max_scroll_count_ 9 and minIndex -9. With 0 or 1 skill,
			// max_scroll_count_ is 0 and minIndex is -1.
			wrap_content_.minIndex				= UnityEngine.Mathf.Min	( -1 , -max_scroll_count_ );
			// The callback is registered before ResetPosition, because the WrapContent call there
			// is what fills the items through it.
			wrap_content_.onInitializeItem		= OnInitializeItem;
			// Each Init scrolls back to the start and refills every slot for the current skill
			// count.
			ResetPosition();
		}

		//============================================================================
		/*!
			@brief	解放
		*/
		//----------------------------------------------------------------------------
		public void UnInit()
		{
		}

		//============================================================================
		/*!
			@brief	リフレッシュ
		*/
		//----------------------------------------------------------------------------
		public void Refresh()
		{
			// リスト更新
			foreach( var item in	list_item_ui_list_ )
			{
				// Only existing row objects are refreshed; the skill bound to each row does not
				// change.
				item.Refresh();
			}
		}

		//============================================================================
		/*!
			@brief	フレーム移動
		*/
		//----------------------------------------------------------------------------
		public void MoveFrame()
		{
			foreach( var item in	list_item_ui_list_ )
			{
				// Forwards the frame tick to every row.
				item.MoveFrame();
			}
		}

		//============================================================================
		/*!
			@brief	アイテムイニシャライズイベント
		
			@param[in]	go         
			@param[in]	wrap_index 
			@param[in]	real_index 
		*/
		//----------------------------------------------------------------------------
		private void OnInitializeItem( UnityEngine.GameObject go , int wrap_index , int real_index )
		{
			// Negating the negative real index gives the skill index. Real index 0 is skill 0, and
			// -3 is skill 3.
			var index = -real_index;

			// 配列番号範囲内
			if( wrap_index <= max_scroll_count_
			)	{
				// The condition tests the slot number, not the skill index. With 3 skills
				// (max_scroll_count_ 2), slots 0–2 are shown and slots 3 and up are released and
				// hidden.
				list_item_ui_list_[ wrap_index ].SetActive( true );
				// The row is activated before Init, so it is active when FillUI writes into it.
				list_item_ui_list_[ wrap_index ].Init		( AccountInfo<SkillInfoManager>.instance.GetSkillInfoByIndex( index ) );
			}
			// 範囲外
			else
			{
				// Out-of-range rows are released before being hidden, so they keep no skill
				// reference.
				list_item_ui_list_[ wrap_index ].UnInit();
				// Hidden rows keep whatever text they last showed.
				list_item_ui_list_[ wrap_index ].SetActive( false );
			}
		}

		//============================================================================
		/*!
			@brief	リスト位置リセット
		*/
		//----------------------------------------------------------------------------
		private void ResetPosition()
		{
			// Stops any spring motion still running, so it does not pull the view away after the
			// reset.
			scroll_view_.DisableSpring();														// プッシュを無くす
			// Moves the view by minus its own local position, which brings the scroll offset back
			// to zero.
			scroll_view_.MoveRelative		( -scroll_view_.transform.localPosition );	// 表示をリセット
			// Re-sorts the wrap content's children by name, so the slot order matches the list
			// before wrapping.
			wrap_content_.SortAlphabetically();													// 改めてソート
			// Lays the items out again, which calls OnInitializeItem for each slot with the new
			// indices.
			wrap_content_.WrapContent();														// アイテムを再表示
		}
		

		// メンバ変数
		[UnityEngine.SerializeField] private SkillPageUI												owner_;
		/// <summary>
		/// Scroll view that ResetPosition moves back to its origin.
		/// </summary>
		[UnityEngine.SerializeField] private UIScrollView												scroll_view_;				// スクロールビュー
		/// <summary>
		/// Wrap content whose minIndex and item callback are set in Init.
		/// </summary>
		[UnityEngine.SerializeField] private UIWrapContent												wrap_content_;				// ラップコンテンツ
		/// <summary>
		/// Rows indexed by wrap index. The list must hold at least as many rows as the wrap content
		/// has slots, because OnInitializeItem indexes it by wrap index.
		/// </summary>
		[UnityEngine.SerializeField] private List<Skill_SkillInfoListItemUI>							list_item_ui_list_	= new List<Skill_SkillInfoListItemUI>();// スキル情報リストアイテムリスト
		[UnityEngine.SerializeField] private bool														auto_setting_;				// インスペクタから自動でスクリプトを追加する用のフラスグ

		/// <summary>
		/// Index of the last skill: the skill count minus one, and never below 0.
		/// </summary>
		private int																						max_scroll_count_;
	};
};
