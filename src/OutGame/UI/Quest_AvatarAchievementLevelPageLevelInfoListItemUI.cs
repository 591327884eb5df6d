/*
 * One row of the achievement-level list. Init shows the row's level and its ability list, and
 * FillUI marks the row selected when the avatar's current achievement level equals the row's
 * level.
 */
using UnityEngine;
using Common;
using Common.UI;
using Utility;

namespace OutGame.UI
{
	public class Quest_AvatarAchievementLevelPageLevelInfoListItemUI : MonoObject
	{
		[SerializeField] Quest_LevelInfoListItemLevelUI level_ui_ = null;
		[SerializeField] Quest_LevelInfoListItemAbilityListUI ability_list_ui_ = null;
		[SerializeField] GameObject select_obj_ = null;
		AvatarAchievementLevelTableData data_ = null;
		AvatarInfo avatar_ = null;
		/*
		 * public methods.
		 * 
		 */
		public void Init( AvatarInfo avatar, AvatarAchievementLevelTableData data )
		{
			this.avatar_ = avatar;
			this.data_ = data;

			level_ui_.SetLevel( data_.level );
			ability_list_ui_.Init( data_ );

			FillUI();
		}

		/// <summary>
		/// UnInit releases the ability list before dropping the references it was built from.
		/// </summary>
		public void UnInit()
		{
			ability_list_ui_.UnInit();

			avatar_ = null;
			data_ = null;
		}

		public void Refresh()
		{
			FillUI();
		}

		public void MoveFrame()
		{
		}
		/*
		 * private methods.
		 * 
		 */
		private void FillUI()
		{
			select_obj_.SetActive( false );

			// data_ is null after UnInit, so Refresh then leaves the row unselected rather than
			// reading avatar_.
			if ( null != data_ ) {
				select_obj_.SetActive( avatar_.achievementLevel == data_.level );
			}
		}
	}
}
