/*
 * Base class for slot cells. Each setter forwards to the child SlotInfoUI only when one is
 * assigned, so a slot without one ignores every call. SetActiveItemSlot shows or hides that child
 * as a whole.
 */
using UnityEngine;
using Common;
using Utility;

namespace OutGame
{
	namespace UI
	{
		public class SlotUI : MonoObject
		{
			[SerializeField] protected SlotInfoUI	item_slot_info_ui_	= null;
			[SerializeField] protected int			start_depth_		= 0;
			[SerializeField] protected bool			refresh_depth_		= false;

			public void HideAll()
			{
				if( null != item_slot_info_ui_ )
				{
					item_slot_info_ui_.HideAll();
				}
			}

			public void SetIconTexture( Texture texture )
			{
				if( null != item_slot_info_ui_ )
				{
					item_slot_info_ui_.SetIconTexture( texture );
				}
			}

			public void SetRarity( int rarity )
			{
				if( null != item_slot_info_ui_ )
				{
					item_slot_info_ui_.SetRarity( rarity );
				}
			}

			public void SetGrade( int grade )
			{
				if( null != item_slot_info_ui_ )
				{
					item_slot_info_ui_.SetGrade( grade );
				}
			}

			public void SetLevel( int level )
			{
				if( null != item_slot_info_ui_ )
				{
					item_slot_info_ui_.SetLevel( level );
				}
			}

			public void SetEnhanceLevel( int enhance_level )
			{
				if( null != item_slot_info_ui_ )
				{
					item_slot_info_ui_.SetEnhanceLevel( enhance_level );
				}
			}

			public void SetCount( int count )
			{
				if( null != item_slot_info_ui_ )
				{
					item_slot_info_ui_.SetCount( count );
				}
			}

			public void SetActiveEquipObj( bool active )
			{
				if( null != item_slot_info_ui_ )
				{
					item_slot_info_ui_.SetActiveEquipObj( active );
				}
			}

			/// <summary>
			/// Hides the whole info child, as equip slot cells do for empty slots, without touching
			/// the individual widget settings.
			/// </summary>
			public void SetActiveItemSlot( bool active )
			{
				if( null != item_slot_info_ui_ )
				{
					item_slot_info_ui_.SetActive( active );
				}
			}
		} // class SlotUI
	} // namespace UI
} // namespace OutGame
