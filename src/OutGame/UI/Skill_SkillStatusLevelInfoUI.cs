#region Header
// スクリプト仕様 : スキルページのスキル詳細画面のレベル情報一覧UI  [Skill_SkillStatusLevelInfoUI]
// 

//============================================================================
//
/*! @file Skill_SkillStatusLevelInfoUI.cs
    @brief スキルページのスキル詳細画面のレベル情報一覧UIの実装を行う			 			 
    @date 2014/12/07
*/
//
//============================================================================
#endregion Header



using Common;
using Utility;


namespace OutGame.UI
{
	//****************************************************************************
	// Skill_SkillStatusLevelInfoUIクラス.
	//****************************************************************************
	public class Skill_SkillStatusLevelInfoUI : MonoObject
	{
		//============================================================================
		/*!
			@brief	初期化
		
			@param[in]	info スキル情報
		*/
		//----------------------------------------------------------------------------
		public void Init( SkillInfo	info )
		{
			// 現在情報
			current_info_ui_.Init( info.skillLevelTableData );

			// 次の情報
			next_info_ui_.SetActive( false );
			// The next-level panel is shown unless the skill is both learned and at max level. An
			// unlearned skill always shows it, whatever its level.
			if( info.isLearned == false ||	// 未修得の場合
				info.isMaxLevel == false	// 最大レベルに達していない場合
			)	{
				// The panel is activated before it is filled.
				next_info_ui_.SetActive( true );
				// The next-level data is passed straight on, and the next-level panel reads it
				// without a null check.
				next_info_ui_.Init( info.GetNextSkillLevelData() );
			}
		}

		// メンバ変数
		[UnityEngine.SerializeField] private Skill_SkillStatusLevelInfoCurrentInfoUI		current_info_ui_;			// 現在の情報UI			
		/// <summary>
		/// Panel hidden first on every Init and re-shown when a next level applies.
		/// </summary>
		[UnityEngine.SerializeField] private Skill_SkillStatusLevelInfoNextInfoUI			next_info_ui_;				// 次の情報UI
	};
};
