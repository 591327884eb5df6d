#region Header
// スクリプト仕様 : スキルページ 左下にあるスキル情報リストアイテム  [Skill_SkillInfoListItemIconUI]
// 

//============================================================================
//
/*! @file Skill_SkillInfoListItemIconUI.cs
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
	// Skill_SkillInfoListItemIconUIクラス.
	//****************************************************************************
	public class Skill_SkillInfoListItemIconUI : MonoObject
	{
		//============================================================================
		/*!
			@brief	アクティブスキル設定
		
			@param[in]	active アクティブ
		*/
		//----------------------------------------------------------------------------
		public void SetActiveSkill( bool active )
		{
			// The open and closed objects are always set to opposite states, so exactly one of
			// them is shown.
			open_obj_.SetActive	( true == active );
			// The closed object is shown when the skill is not active.
			close_obj_.SetActive( !active );
		}

		//============================================================================
		/*!
			@brief	レベル設定
		
			@param[in]	level レベル          
		*/
		//----------------------------------------------------------------------------
		public void SetLevel( int level )
		{
			// The label is hidden at level 0 or below, but its text is still written. For example,
			// level 0 gives a hidden "Lv.0", and level 3 gives a visible "Lv.3".
			level_label_.gameObject.SetActive( 0 < level );
			// The level is written without a thousands separator, unlike the list item's own level
			// label, which uses "#,##0".
			level_label_.text = string.Format( "Lv.{0}" , level );
		}

		//============================================================================
		/*!
			@brief	アイコンテクスチャ設定
		
			@param[in]	texture テクスチャ          
		*/
		//----------------------------------------------------------------------------
		public void SetIconTexture( UnityEngine.Texture texture )
		{
			// Hiding the icon first means a null texture leaves it hidden instead of showing the
			// previous texture.
			icon_texture_.SetActive( false );

			// With a null texture, mainTexture is left unchanged and the icon just stays hidden.
			if( null !=	texture
			)	{
				// The icon is shown and then its texture is assigned.
				icon_texture_.SetActive( true );
				// Replaces the texture only when a new one is supplied.
				icon_texture_.mainTexture = texture;
			}
		}

		// メンバ変数
		[UnityEngine.SerializeField] private UITexture				icon_texture_;			// アイコンテクスチャ
		/// <summary>
		/// Level label whose visibility depends on the level being positive.
		/// </summary>
		[UnityEngine.SerializeField] private UILabel				level_label_;			// レベルラベル
		/// <summary>
		/// Shown when SetActiveSkill receives true.
		/// </summary>
		[UnityEngine.SerializeField] private UnityEngine.GameObject	open_obj_;				// オープン演出
		/// <summary>
		/// Shown when SetActiveSkill receives false.
		/// </summary>
		[UnityEngine.SerializeField] private UnityEngine.GameObject	close_obj_;				// クローズ演出
	};
};
