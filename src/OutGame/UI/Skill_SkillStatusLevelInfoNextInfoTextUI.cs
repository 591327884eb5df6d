#region Header
// スクリプト仕様 : スキルページのスキル詳細画面のレベル情報一覧UI  [Skill_SkillStatusLevelInfoNextInfoTextUI]
// 

//============================================================================
//
/*! @file Skill_SkillStatusLevelInfoNextInfoTextUI.cs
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
	// Skill_SkillStatusLevelInfoNextInfoTextUIクラス.
	//****************************************************************************
	public class Skill_SkillStatusLevelInfoNextInfoTextUI : MonoObject
	{

		//============================================================================
		/*!
			@brief	アビリティ表示
		
			@param[in]	data          
		*/
		//----------------------------------------------------------------------------
		public void SetAbilityText( AbilityData data )
		{
			// The label shows the ability's own formatted text. The data must not be null, because
			// a method is called on it.
			ability_label_.text = data.ToAbilityString();
		}

		// メンバ変数
		[UnityEngine.SerializeField] private UILabel										ability_label_;				// 能力ラベル
	};
};
