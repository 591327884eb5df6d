#region Header
// スクリプト仕様 : スキルページ 下部にあるスキルポイントUI  [Skill_SkillPointUI]
// 

//============================================================================
//
/*! @file Skill_SkillPointUI.cs
    @brief スキルページ 下部にあるスキルポイントUIの実装を行う			 			 
    @date 2014/12/07
*/
//
//============================================================================
#endregion Header



using Common;
using Common.UI;
using Utility;


namespace OutGame.UI
{
	//****************************************************************************
	// Skill_SkillPointUIクラス.
	//****************************************************************************
	public class Skill_SkillPointUI : MonoObject
	{

		//============================================================================
		/*!
			@brief	初期化
		*/
		//----------------------------------------------------------------------------
		public void Init()
		{
			// 情報取得
			info_ = AccountInfo<CurrencyInfoManager>.instance.GetCurrencyInfoOfType( CurrencyType.SkillPoint );
			// The display is filled as soon as the skill-point currency info is fetched.
			FillUI();
		}

		//============================================================================
		/*!
			@brief	解放
		*/
		//----------------------------------------------------------------------------
		public void UnInit()
		{
			// After UnInit, Refresh does nothing and the currency UI keeps its last value.
			info_ = null;
		}

		//============================================================================
		/*!
			@brief	リフレッシュ
		*/
		//----------------------------------------------------------------------------
		public void Refresh()
		{
			// Re-sends the same currency info object, so the display shows its current value.
			FillUI();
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
			@brief	情報を基に表示更新
		*/
		//----------------------------------------------------------------------------
		private void FillUI()
		{
			// Guards against Refresh being called before Init or after UnInit.
			if( info_ == null )
				return;

			// All formatting of the skill-point value is left to the shared currency UI.
			print_ui_.SetCurrencyInfo	( info_ );
		}



		// メンバ変数
		[UnityEngine.SerializeField] private CurrencyInfoUI							print_ui_;				// 通貨UI
		
		/// <summary>
		/// Skill-point currency info fetched in Init.
		/// </summary>
		private CurrencyInfo														info_;
	};
};
