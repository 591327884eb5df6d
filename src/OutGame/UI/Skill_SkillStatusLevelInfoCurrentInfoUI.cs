#region Header
// スクリプト仕様 : スキルページのスキル詳細画面のレベル情報一覧UI  [Skill_SkillStatusLevelInfoCurrentInfoUI]
// 

//============================================================================
//
/*! @file Skill_SkillStatusLevelInfoCurrentInfoUI.cs
    @brief スキルページのスキル詳細画面のレベル情報一覧UIの実装を行う			 			 
    @date 2014/12/07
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
	// Skill_SkillStatusLevelInfoCurrentInfoUIクラス.
	//****************************************************************************
	public class Skill_SkillStatusLevelInfoCurrentInfoUI : MonoObject
	{

		//============================================================================
		/*!
			@brief	初期化
		
			@param[in]	level_data レベルデータ          
		*/
		//----------------------------------------------------------------------------
		public void Init( SkillLevelTableData level_data )
		{
			// データがNullの場合は項目が存在しない場合
			if(level_data == null )
			{
				// A null level entry shows the closed object and returns early, so the MP label
				// and ability rows keep their earlier contents.
				open_obj_.SetActive( false );
				// The closed object is shown only in the null case.
				close_obj_.SetActive( true );
				// Stops here, so nothing below reads from the null data.
				return;
			}

			// 表示変更
			open_obj_.SetActive( true );
			// The open and closed objects are always set to opposite states.
			close_obj_.SetActive( false );

			// MP消費量
			mp_cost_label_.text = string.Format
					(
						"{0} : {1}" ,
						StringTable.Get( "KEY_SKILL_8" ) ,
						string.Format( "{0:#,##0}" , level_data.costMp )
					);

			// 能力リスト
			for( int i = 0; i < text_ui_list_.Count; ++i )
			{
				// Each row is hidden first and shown only if the level has an ability at that
				// index. Example: 4 rows and 2 abilities shows rows 0–1 and hides rows 2–3.
				text_ui_list_[ i ].SetActive( false );
				if( i < level_data.GetCountOfAbilityData() )
				{
					// The row is activated before its text is set.
					text_ui_list_[ i ].SetActive( true );
					// Abilities beyond the number of rows are not shown.
					text_ui_list_[ i ].SetAbilityText( level_data.GetAbilityDataByIndex( i ));
				}
			}
		}

		// メンバ変数
		[UnityEngine.SerializeField] private UILabel										mp_cost_label_;				// MP消費量
		/// <summary>
		/// Ability rows, filled in order from index 0.
		/// </summary>
		[UnityEngine.SerializeField] List<Skill_SkillStatusLevelInfoCurrentInfoTextUI>			text_ui_list_ = new List<Skill_SkillStatusLevelInfoCurrentInfoTextUI>();	// テキストUIリスト
		/// <summary>
		/// Shown when Init receives level data.
		/// </summary>
		[UnityEngine.SerializeField] private UnityEngine.GameObject							open_obj_;					// オープン演出
		/// <summary>
		/// Shown when Init receives null.
		/// </summary>
		[UnityEngine.SerializeField] private UnityEngine.GameObject							close_obj_;					// クローズ演出
	};
};
