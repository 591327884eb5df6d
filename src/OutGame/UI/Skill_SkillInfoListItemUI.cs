#region Header
// スクリプト仕様 : スキルページ 左下にあるスキル情報リストアイテム  [Skill_SkillInfoListItemUI]
// 

//============================================================================
//
/*! @file Skill_SkillInfoListItemUI.cs
    @brief スキルページ 左下にあるスキル情報リストアイテムの実装を行う			 			 
    @date 2014/12/05
*/
//
//============================================================================
#endregion Header



using Common;
using Utility;


namespace OutGame.UI
{
	//****************************************************************************
	// Skill_SkillInfoListItemUIクラス.
	//****************************************************************************
	public class Skill_SkillInfoListItemUI : MonoObject
	{
		//============================================================================
		/*!
			@brief	初期化
		
			@param[in]	info スキル情報          
		*/
		//----------------------------------------------------------------------------
		public void Init( SkillInfo info )
		{
			// The info is kept so Refresh and the click handler can use it without being passed it
			// again.
			info_ = info;
			// Fills the row immediately.
			FillUI();
		}

		//============================================================================
		/*!
			@brief	解放
		*/
		//----------------------------------------------------------------------------
		public void UnInit()
		{
			// After UnInit, Refresh only hides the badge and leaves the last filled text in place,
			// and a click passes null to the owner.
			info_ = null;
		}

		//============================================================================
		/*!
			@brief	リフレッシュ
		*/
		//----------------------------------------------------------------------------
		public void Refresh()
		{
			// Refresh rebuilds the row from the stored info, picking up level or learned-state
			// changes made since Init.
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
			@brief	情報に応じ表示変更
		*/
		//----------------------------------------------------------------------------
		private void FillUI()
		{
			// 取得前にリセット
			notification_obj_.SetActive( false );

			// 情報がない場合は反応させない
			if( info_ == null )
				return;

			// レベルアップ可能か
			notification_obj_.SetActive( AccountInfo<SkillInfoManager>.instance.IsLevelUpable( info_ ));
			
			// 選択されているか
			select_obj_.SetActive	( owner_.IsSelectedSkillInfo( info_ ));

			// 名称
			name_label_.text = info_.name;

			// レベル
			level_label_.text = string.Format( "Lv.{0:#,##0}" , info_.level );

			// アクティブスキルかどうか
			info_ui_.SetActiveSkill( info_.isLearned );
			// Cooldown and MP cost are written only for learned skills. For unlearned skills the
			// info panel shows its closed object, and these labels keep the values from the
			// previous fill.
			if( info_.isLearned )
			{
				// クールタイム
				info_ui_.SetCooltime( info_.coolTime );
			
				// MP消費量
				info_ui_.SetCostMP( info_.costMp );
			}
			// The icon uses the same learned flag, so the icon and the info panel agree on active
			// or closed.
			icon_ui_.SetActiveSkill( info_.isLearned );
			// An unlearned skill at level 0 gets a hidden level label on the icon, while the row's
			// own level label still shows "Lv.0".
			icon_ui_.SetLevel( info_.level );
		
			// アイコンテクスチャ
			icon_ui_.SetIconTexture( info_.iconTexture );
		}

		//============================================================================
		/*!
			@brief	切り替えボタンのクリック	
		*/
		//----------------------------------------------------------------------------
		public void OnChangePageClick()
		{
			// Hands the row's skill to the owning page, which decides the selection. The row's
			// select_obj_ follows on the next fill through IsSelectedSkillInfo.
			owner_.SelectSkillInfo( info_ );
		}
		// メンバ変数
		[UnityEngine.SerializeField] private SkillPageUI							owner_;
		/// <summary>
		/// Icon part of the row, fed the learned flag, level and texture.
		/// </summary>
		[UnityEngine.SerializeField] private Skill_SkillInfoListItemIconUI			icon_ui_;					// アイコンUI
		/// <summary>
		/// Info part of the row, fed the learned flag and, for learned skills, cooldown and MP
		/// cost.
		/// </summary>
		[UnityEngine.SerializeField] private Skill_SkillInfoListItemInfoUI			info_ui_;					// 情報UI
		[UnityEngine.SerializeField] private UILabel								name_label_;				// 名称ラベル
		[UnityEngine.SerializeField] private UILabel								level_label_;				// レベルラベル
		/// <summary>
		/// Badge object, shown when the skill manager reports that this skill can be levelled up.
		/// </summary>
		[UnityEngine.SerializeField] private UnityEngine.GameObject					notification_obj_;			// 通知反応
		/// <summary>
		/// Highlight object, shown when the owning page reports this row's skill as selected.
		/// </summary>
		[UnityEngine.SerializeField] private UnityEngine.GameObject					select_obj_;				// 選択オブジェクト

		/// <summary>
		/// Skill shown in this row; set by Init and cleared by UnInit.
		/// </summary>
		private SkillInfo															info_;
	};
};
