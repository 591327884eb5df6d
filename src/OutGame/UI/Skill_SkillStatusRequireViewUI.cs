#region Header
// スクリプト仕様 : スキルページ 右側のスキル取得上昇用の条件ビューUI  [Skill_SkillStatusRequireViewUI]
// 

//============================================================================
//
/*! @file Skill_SkillStatusRequireViewUI.cs
    @brief スキルページ 右側のスキル取得上昇用の条件ビューUIの実装を行う			 			 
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
	// Skill_SkillStatusRequireViewUIクラス.
	//****************************************************************************
	public class Skill_SkillStatusRequireViewUI : MonoObject
	{

		//============================================================================
		/*!
			@brief	初期化
		
			@param[in]	info スキル情報
		*/
		//----------------------------------------------------------------------------
		public void Init( SkillInfo info )
		{
			// The info is kept so OnUpgradeSkillClick can send it to the listener.
			info_ = info;
			
			// 最大レベルの場合
			if( info_.isMaxLevel )
			{
				// At max level only the max-level object is shown. The price list and both buttons
				// are hidden, so neither button can be clicked.
				max_level_obj_.SetActive( true );
				// The price list is hidden and not refilled, so no next-level data is read.
				price_list_ui_.SetActive( false );
				// The acquire button is hidden at max level.
				acquire_button_obj_.SetActive( false );
				// The upgrade button is hidden at max level.
				upgrade_button_obj_.SetActive( false );
			}
			/// それ以外
			else
			{
				// Below max level, the max-level object is hidden and the price list shows the
				// cost of the next level.
				max_level_obj_.SetActive( false );
				// The price list is activated before it is filled.
				price_list_ui_.SetActive( true );
				// Prices come from the next level's data, which is what the button would buy.
				price_list_ui_.Init( info_.GetNextSkillLevelData() );

				// Exactly one of the two buttons is shown: acquire for an unlearned skill, upgrade
				// for a learned one.
				acquire_button_obj_.SetActive( !info_.isLearned );
				// The upgrade button is shown only for learned skills.
				upgrade_button_obj_.SetActive( info_.isLearned );
			}
		}

		//============================================================================
		/*!
			@brief	スキルレベル上昇ボタンのクリック
		*/
		//----------------------------------------------------------------------------
		public void OnUpgradeSkillClick()
		{
			// Sends the skill stored by the last Init to the page's listener, so it reflects
			// whatever Init last showed.
			owner_.listener.OnSkillLevelUp( info_ );
		}

		// メンバ変数
		[UnityEngine.SerializeField] SkillPageUI												owner_;
		/// <summary>
		/// Price list refilled by Init when the skill is below max level.
		/// </summary>
		[UnityEngine.SerializeField] private Skill_SkillStatusRequireViewPriceListUI			price_list_ui_;				// プライスリストUI
		/// <summary>
		/// Shown only for skills that are not yet learned and below max level.
		/// </summary>
		[UnityEngine.SerializeField] private UnityEngine.GameObject								acquire_button_obj_;		// 取得ボタンオブジェクト
		/// <summary>
		/// Shown only for learned skills below max level.
		/// </summary>
		[UnityEngine.SerializeField] private UnityEngine.GameObject								upgrade_button_obj_;		// アップグレードボタンオブジェクト
		/// <summary>
		/// Shown only at max level.
		/// </summary>
		[UnityEngine.SerializeField] private UnityEngine.GameObject								max_level_obj_;				// 最大レベルオブジェクト

		/// <summary>
		/// Skill from the most recent Init.
		/// </summary>
		private SkillInfo																		info_;
	};
};
