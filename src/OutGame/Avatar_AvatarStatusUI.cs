/*
 * Writes the avatar's level, name and battle power into three labels.
 */
using UnityEngine;
using Common;
using Utility;

namespace OutGame
{
	namespace UI
	{
		public class Avatar_AvatarStatusUI : MonoObject
		{
			[SerializeField] 
			UILabel					level_label_		= null;

			[SerializeField] 
			UILabel					name_label_			= null;

			[SerializeField] 
			UILabel					battle_power_label_	= null;

			public void SetLevel( int level )
			{
				// No digit grouping here: level 1200 shows as "Lv.1200".
				this.level_label_.text			= string.Format( "Lv.{0}", level );
			}

			public void SetName( string name )
			{
				this.name_label_.text			= name;
			}

			public void SetBattlePower( double battle_power )
			{
				// Prefixes the localized KEY_AVATAR_1 text and rounds to whole numbers with
				// grouping: 1234567.8 shows as "label : 1,234,568".
				this.battle_power_label_.text	= string.Format( "{0} : {1:#,##0}", StringTable.Get( "KEY_AVATAR_1" ), battle_power );
			}
		} // class Avatar_AvatarStatusUI
	} // namespace UI
} // namespace OutGame
