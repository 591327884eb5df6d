#region Header
// スクリプト仕様 : スキルページのスキル詳細画面のレベル情報一覧UI  [Skill_SkillStatusLevelInfoNextInfoUI]
// 

//============================================================================
//
/*! @file Skill_SkillStatusLevelInfoNextInfoUI.cs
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
	// Skill_SkillStatusLevelInfoNextInfoUIクラス.
	//****************************************************************************
	public class Skill_SkillStatusLevelInfoNextInfoUI : MonoObject
	{

		//============================================================================
		/*!
			@brief	初期化
		
			@param[in]	level_data レベルデータ          
		*/
		//----------------------------------------------------------------------------
		public void Init( SkillLevelTableData level_data )
		{
			// Captures the label's starting colour before this method may turn it red, so a later
			// call can restore it.
			InitDefaultColor();
			// The selected avatar's level decides below whether the requirement text is coloured
			// red.
			var avatar = AccountInfo<AvatarInfoManager>.instance.selectedAvatarInfo;

			// 開放条件
			require_level_label_.text = string.Format
					(
						"{0} : {1}" , 
						StringTable.Get( "KEY_SKILL_4" ) , 
						string.Format( "{0:#,##0}" , level_data.unlockLevel )
					);

			// MP消費量
			mp_cost_label_.text = string.Format
					(
						"{0} : {1}" , 
						StringTable.Get( "KEY_SKILL_8" ) , 
						string.Format( "{0:#,##0}" , level_data.costMp )
					);

			// Red marks a requirement the selected avatar has not met. For example, an unlock
			// level of 20 with an avatar at level 15 turns the text red, if IsUnLock compares
			// those two.
			if( !level_data.IsUnLock( avatar.level ))
			{
				// Red replaces the colour captured on first use.
				require_level_label_.color = UnityEngine.Color.red;
			}
			else
			{
				// Restores the captured colour, so a label turned red for one skill does not stay
				// red for the next.
				require_level_label_.color = default_color_;
			}


			// 能力リスト
			for( int i = 0; i < text_ui_list_.Count; ++i )
			{
				// Each row is hidden first and shown only if the level has an ability at that
				// index. Extra abilities beyond the rows are not shown.
				text_ui_list_[ i ].SetActive( false );
				if( i < level_data.GetCountOfAbilityData() )
				{
					// The row is activated before its text is set.
					text_ui_list_[ i ].SetActive( true );
					// Row i shows ability i of the next level.
					text_ui_list_[ i ].SetAbilityText( level_data.GetAbilityDataByIndex( i ));
				}
			}
		}

		//============================================================================
		/*!
			@brief	初期カラー設定
		*/
		//----------------------------------------------------------------------------
		private void InitDefaultColor()
		{
			// Runs only on the first call. Later calls would otherwise capture red as the default
			// colour.
			if( !is_set_default_color_
			)	{
				// The colour the label has on first use, normally the one set in the inspector.
				default_color_ = require_level_label_.color;
				// The colour is not captured again for the life of this component.
				is_set_default_color_ = true;
			}
		}



		// メンバ変数
		[UnityEngine.SerializeField] private UILabel										require_level_label_;		// 開放条件
		/// <summary>
		/// MP cost of the next level, formatted without colour tags.
		/// </summary>
		[UnityEngine.SerializeField] private UILabel										mp_cost_label_;				// MP消費量
		/// <summary>
		/// Ability rows for the next level, filled in order from index 0.
		/// </summary>
		[UnityEngine.SerializeField] List<Skill_SkillStatusLevelInfoNextInfoTextUI>			text_ui_list_ = new List<Skill_SkillStatusLevelInfoNextInfoTextUI>();	// テキストUIリスト
		
		/// <summary>
		/// Set once the default colour has been captured.
		/// </summary>
		private bool																		is_set_default_color_;
		/// <summary>
		/// White is only a starting value; it is overwritten on the first Init.
		/// </summary>
		private UnityEngine.Color															default_color_	= UnityEngine.Color.white;
	};
};
