#region Header
// スクリプト仕様 : スキルページ 左下にあるスキル情報リストアイテム  [Skill_SkillInfoListItemInfoUI]
// 

//============================================================================
//
/*! @file Skill_SkillInfoListItemInfoUI.cs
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
	// Skill_SkillInfoListItemInfoUIクラス.
	//****************************************************************************
	public class Skill_SkillInfoListItemInfoUI : MonoObject
	{

		//============================================================================
		/*!
			@brief	アクティブスキル設定
		
			@param[in]	active アクティブ
		*/
		//----------------------------------------------------------------------------
		public void SetActiveSkill( bool active )
		{
			// The open and closed objects are always set to opposite states, so one of them is
			// visible.
			open_obj_.SetActive	( true == active );
			// The closed object is shown when the skill is not active.
			close_obj_.SetActive( !active );
		}

		//============================================================================
		/*!
			@brief	MP消費量設定
		
			@param[in]	cost          
		*/
		//----------------------------------------------------------------------------
		public void SetCostMP( int cost )
		{
			// Negative costs hide the label, but the text below is still written. A cost of 0 is
			// shown.
			mp_cost_label_.SetActive( ( 0 <= cost ) );
			// The result is "<KEY_SKILL_8 text> : [RRGGBB]value[-]". The colour comes from
			// mp_cost_color_ via NGUI colour tags, where [-] closes the colour. For example, a
			// cost of 1500 shows as "1,500" with a culture-dependent separator.
			mp_cost_label_.text	= string.Format
					(
						"{0} : {1}" ,
						StringTable.Get( "KEY_SKILL_8" ) ,
						string.Format( "[{0}]{1:#,##0}[-]" , UnityEngine.ColorUtility.ToHtmlStringRGB( mp_cost_color_ ) , cost )
					);
		}

		//============================================================================
		/*!
			@brief	クールタイム設定
		
			@param[in]	cooltime          
		*/
		//----------------------------------------------------------------------------
		public void SetCooltime( float cooltime )
		{
			// Negative cooldowns hide the label; zero and positive values are shown.
			cooltime_label_.SetActive( ( 0f <= cooltime ) );
			// Same layout as the MP label. The float is formatted with "#,##0", so fractions are
			// rounded to whole numbers; 12.3 shows as "12".
			cooltime_label_.text = string.Format
					(
						"{0} : {1}" ,
						StringTable.Get( "KEY_SKILL_7" ) ,
						string.Format( "[{0}]{1:#,##0}[-]" , UnityEngine.ColorUtility.ToHtmlStringRGB( cooltime_color_ ) , cooltime )
					);
		}

		// メンバ変数
		[UnityEngine.SerializeField] private UILabel				mp_cost_label_;			// MP消費量
		/// <summary>
		/// Cooldown label, coloured by cooltime_color_.
		/// </summary>
		[UnityEngine.SerializeField] private UILabel				cooltime_label_;		// クールタイム
		/// <summary>
		/// Shown when SetActiveSkill receives true.
		/// </summary>
		[UnityEngine.SerializeField] private UnityEngine.GameObject	open_obj_;				// オープン演出
		/// <summary>
		/// Shown when SetActiveSkill receives false.
		/// </summary>
		[UnityEngine.SerializeField] private UnityEngine.GameObject	close_obj_;				// クローズ演出

		/// <summary>
		/// Colour inserted into the MP cost text as an RGB hex tag; its alpha is not used.
		/// </summary>
		[UnityEngine.SerializeField] private UnityEngine.Color		mp_cost_color_			= UnityEngine.Color.yellow;
		/// <summary>
		/// Colour inserted into the cooldown text as an RGB hex tag; its alpha is not used.
		/// </summary>
		[UnityEngine.SerializeField] private UnityEngine.Color		cooltime_color_			= UnityEngine.Color.yellow;
	};
};
