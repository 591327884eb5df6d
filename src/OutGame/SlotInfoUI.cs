/*
 * Draws one slot: icon, rarity and grade sprites, level, enhance and count labels, and an equip
 * marker. Each numeric setter shows its widget only for positive values but always writes the
 * sprite name or text. SetDepth moves all six widgets to a new base depth and keeps their relative
 * order, using save_start_depth_ to remember the previous base.
 */
using UnityEngine;
using Common;
using Utility;

namespace OutGame
{
	namespace UI
	{
		public class SlotInfoUI : MonoObject
		{
			[SerializeField] protected UITexture	icon_texture_	= null;

			[SerializeField] protected UISprite		rarity_sprite_	= null;
			[SerializeField] protected UISprite		grade_sprite_	= null;
			[SerializeField] protected UILabel		level_label_	= null;
			[SerializeField] protected UILabel		enhance_label_	= null;
			[SerializeField] protected UILabel		count_label_	= null;

			[SerializeField] protected GameObject	equip_obj_		= null;

			/// <summary>
			/// Base depth applied by the last SetDepth; it starts at 0, so the prefab's own depths
			/// are treated as offsets from 0.
			/// </summary>
			protected	int			save_start_depth_	= 0;

			public void HideAll()
			{
				// The icon is left alone here; SetIconTexture alone controls it.
				rarity_sprite_.SetActive( false );
				grade_sprite_.SetActive( false );
				level_label_.SetActive( false );
				enhance_label_.SetActive( false );
				count_label_.SetActive( false );
				equip_obj_.SetActive( false );
			}

			public void SetIconTexture( Texture texture )
			{
				// A null texture hides the icon and leaves the old texture assigned.
				this.icon_texture_.SetActive( false );

				if( null != texture )
				{
					this.icon_texture_.SetActive( true );
					this.icon_texture_.mainTexture	= texture;
				}
			}

			public void SetRarity( int rarity )
			{
				this.rarity_sprite_.SetActive( 0 < rarity );
				// The sprite name is built even when hidden: 3 gives "rarity_3", while 0 hides the
				// sprite but still sets "rarity_0".
				this.rarity_sprite_.spriteName	= string.Format( "rarity_{0}", rarity );
			}

			public void SetGrade( int grade )
			{
				this.grade_sprite_.SetActive( 0 < grade );
				this.grade_sprite_.spriteName	= string.Format( "grade_{0}", grade );
			}

			public void SetLevel( int level )
			{
				this.level_label_.SetActive( 0 < level );
				// Level 1500 shows as "Lv.1,500".
				this.level_label_.text			= string.Format( "Lv.{0:#,##0}", level );
			}

			public void SetEnhanceLevel( int enhance_level )
			{
				this.enhance_label_.SetActive( 0 < enhance_level );
				// Enhance level 12 shows as "+12".
				this.enhance_label_.text		= string.Format( "+{0:#,##0}", enhance_level );
			}

			public void SetCount( int count )
			{
				this.count_label_.SetActive( 0 < count );
				this.count_label_.text			= string.Format( "{0:#,##0}", count );
			}

			public void SetActiveEquipObj( bool active )
			{
				this.equip_obj_.SetActive( active );
			}

			public void MarkAsChanged()
			{
				// The equip marker is a plain GameObject, so it is neither marked here nor moved
				// by SetDepth.
				icon_texture_.MarkAsChanged();
				rarity_sprite_.MarkAsChanged();
				grade_sprite_.MarkAsChanged();
				level_label_.MarkAsChanged();
				enhance_label_.MarkAsChanged();
				count_label_.MarkAsChanged();
			}

			public void SetDepth( int depth )
			{
				// Each depth keeps its offset from the base: with base 0, a widget at 5 moves to
				// 15 after SetDepth(10), then to 25 after SetDepth(20).
				icon_texture_.depth		= icon_texture_.depth		- save_start_depth_	+ depth;
				rarity_sprite_.depth	= rarity_sprite_.depth		- save_start_depth_	+ depth;
				grade_sprite_.depth		= grade_sprite_.depth		- save_start_depth_	+ depth;
				level_label_.depth		= level_label_.depth		- save_start_depth_	+ depth;
				enhance_label_.depth	= enhance_label_.depth		- save_start_depth_	+ depth;
				count_label_.depth		= count_label_.depth		- save_start_depth_	+ depth;

				save_start_depth_		= depth;
			}
		} // class SlotInfoUI
	} // namespace UI
} // namespace OutGame
