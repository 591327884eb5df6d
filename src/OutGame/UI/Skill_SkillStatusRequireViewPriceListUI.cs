#region Header
// スクリプト仕様 : スキルページ 右側のスキル取得上昇用の条件ビューのプライスリストUI  [Skill_SkillStatusRequireViewPriceListUI]
// 

//============================================================================
//
/*! @file Skill_SkillStatusRequireViewPriceListUI.cs
    @brief スキルページ 右側のスキル取得上昇用の条件ビューのプライスリストUIの実装を行う			 			 
    @date 2014/12/07
*/
//
//============================================================================
#endregion Header



using System.Collections.Generic;
using Common;
using Common.UI;
using Utility;


namespace OutGame.UI
{
	//****************************************************************************
	// Skill_SkillStatusRequireViewPriceListUIクラス.
	//****************************************************************************
	public class Skill_SkillStatusRequireViewPriceListUI : MonoObject
	{
		//============================================================================
		/*!
			@brief	初期化
		
			@param[in]	level_data レベルデータ          
		*/
		//----------------------------------------------------------------------------
		public void Init( SkillLevelTableData level_data )
		{
			// Each price slot is hidden first and shown only if the level has a price entry at
			// that index. Example: 3 slots and 1 price shows slot 0 only.
			for( int i = 0; i < price_ui_list_.Count; ++i )
			{
				// Slots beyond the number of price entries stay hidden.
				price_ui_list_[ i ].SetActive( false );
				if( i < level_data.GetCountOfPriceData() )
				{
					// Each price entry is a pair. The first item is converted to a price type, and
					// the second is passed on to SetPrice unchanged.
					var data = level_data.GetPriceDataByIndex( i );
					// The slot is activated before its price is set.
					price_ui_list_[ i ].SetActive( true );
					// Slot i shows price entry i.
					price_ui_list_[ i ].SetPrice( data.Item1.ToPriceType() , data.Item2 );
				}
			}
			// Re-lays out the grid after the set of active slots changes, so the visible prices
			// are arranged again.
			grid_.Reposition();
		}

		
		//============================================================================
		/*!
			@brief	スクリプトをオブジェクトから見えるように表示時に呼ばれる
		*/
		//----------------------------------------------------------------------------
		void OnDrawGizmos()
		{
			// 実行中は実行しない
			if( UnityEngine.Application.isPlaying )
				return;
			
			// スクリプト自動追加
			if( auto_setting_
			)	{
				// Runs only in the editor outside play mode, and only when auto_setting_ is
				// ticked. The list is emptied before refilling so entries are not duplicated.
				price_ui_list_.Clear();
				// Passing true also collects PriceUI components on inactive children, so hidden
				// slots are included.
				price_ui_list_.AddRange( GetComponentsInChildren<PriceUI>( true ));
				// Clearing the flag makes the refill happen once per tick of the checkbox.
				auto_setting_ = false;
			}
		}
		// メンバ変数
		[UnityEngine.SerializeField] private UIGrid												grid_;							// グリッド
		/// <summary>
		/// Price slots, filled in list order by Init.
		/// </summary>
		[UnityEngine.SerializeField] private List<PriceUI>										price_ui_list_;					// プライスUIリスト
		/// <summary>
		/// Inspector checkbox that triggers the child scan in OnDrawGizmos.
		/// </summary>
		[UnityEngine.SerializeField] private bool												auto_setting_;					// インスペクタから自動でスクリプトを追加する用のフラスグ
	};
};
