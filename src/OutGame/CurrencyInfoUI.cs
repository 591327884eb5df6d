/*
 * Shows a currency icon and an amount. The icon can come from a texture, from the first item table
 * entry of the currency's type, or from account currency info. The amount is drawn in the label's
 * original color, or in red when the caller passes false or IsConsume rejects the amount.
 */
using UnityEngine;
using Common;
using Utility;

namespace OutGame
{
	namespace UI
	{
		public class CurrencyInfoUI : MonoObject
		{
			[SerializeField] protected UITexture	icon_texture_	= null;
			[SerializeField] protected UILabel		value_label_	= null;

			public void SetCurrencyIcon( Texture texture )
			{
				this.icon_texture_.mainTexture	= texture;
			}

			public void SetCurrencyIconByCurrencyType( CurrencyType type )
			{
				// Maps the currency type to an item type and takes the first item ID of that type;
				// an invalid ID clears the icon instead of failing.
				int item_id = GameTable<ItemTableDataManager>.instance.GetOtherItemIDOfFirstByType( type.ToOtherItemType() );

				if( GameTable<ItemTableDataManager>.instance.IsInvalidItemID( item_id ) )
				{
					SetCurrencyIcon( null );

					return;
				}

				ItemTableData data = GameTable<ItemTableDataManager>.instance.GetItemTableDataByID( item_id );

				SetCurrencyIcon( data.iconTexture );
			}

			public void SetCurrencyValue( int value )
			{
				// Grouped digits, with no decimals: 12345 shows as "12,345".
				this.value_label_.text = string.Format( "{0:#,##0}", value );
			}

			public void SetCurrencyValueText( string text )
			{
				this.value_label_.text	= text;
			}

			/// <summary>
			/// The label's starting color is captured on the first color call, so switching to red
			/// and back later restores the color from the prefab rather than red.
			/// </summary>
			bool				is_set_default_color_	= false;
			Color				default_color_			= Color.white;

			public void SetCurrencyValueColor( bool is_consumable )
			{
				InitDefaultColor();

				this.value_label_.color	= is_consumable ? this.default_color_ : Color.red;
			}

			public void SetCurrencyInfo( CurrencyInfo info )
			{
				SetCurrencyIcon( info.iconTexture );
				SetCurrencyValue( info.value );

				// Account currency info is always drawn in the default color.
				SetCurrencyValueColor( true );
			}

			public void SetCurrencyData( Tuple< CurrencyType, int > data )
			{
				CurrencyInfo info = AccountInfo<CurrencyInfoManager>.instance.GetCurrencyInfoOfType( data.Item1 );

				SetCurrencyIcon( info.iconTexture );
				// The tuple's amount is what gets shown; the account's currency info supplies only
				// the icon and the IsConsume check for that amount.
				SetCurrencyValue( data.Item2 );

				SetCurrencyValueColor( info.IsConsume( data.Item2 ) );
			}

			#region Private Interface

			private void InitDefaultColor()
			{
				if( !this.is_set_default_color_ )
				{
					this.default_color_	= this.value_label_.color;

					this.is_set_default_color_	= true;
				}
			}

			#endregion
		} // class CurrencyInfoUI
	} // namespace UI
} // namespace OutGame
