/*
 * Preview panel for a property upgrade. It reads the material at selection index 0 from the owning
 * property page's listener and shows material count, success rate, current and next property, and
 * price. The whole panel is hidden first and is shown again only for equipment that has a
 * property.
 */
using UnityEngine;
using Common;
using Utility;

namespace OutGame.UI
{
	public class UpgradeItem_PropertyPageUpgradeItemViewChangeResultUI : MonoObject
	{
		[SerializeField]
		private UpgradeItem_PageListItemPropertyPageUI owner_;

		[SerializeField]
		private UpgradeItem_PropertyPageChangeResultMaterialUI material_ui_;

		[SerializeField]
		private UpgradeItem_PropertyPageChangeResultSuccessRateUI success_rate_ui_;

		[SerializeField]
		private UpgradeItem_PropertyPageChangeResultPropertyUI current_property_ui_;

		[SerializeField]
		private UpgradeItem_PropertyPageChangeResultPropertyUI next_property_ui_;

		[SerializeField]
		private UpgradeItem_PropertyPageChangeResultButtonUI button_ui_;

		EquipmentItemInfo info_;

		public void Init( EquipmentItemInfo info )
		{
			info_ = info ;
			FillUI();
		}

		public void UnInit()
		{
			info_ = null ;
		}

		public void Refresh()
		{
			FillUI();
		}

		public void MoveFrame()
		{
		}

		private void FillUI()
		{
			ItemPropertyLevelTableData itemPropertyLevelTableData = info_.propertyLevelTableData;

			//一旦見えなくする
			SetActive( false );

			if( info_.hasProperty )
			{
				//情報を表示する
				SetActive( true );

				EquipmentItemInfo nextInfo = info_.GetNextProprtyItem();

				// Only the first selected material is used for the preview.
				ItemInfo itemInfo = owner_.listener.materialInfoSystem.GetItemInfoByIndex(0);
				material_ui_.SetActive( null != itemInfo );
				material_ui_.SetMaterialInfo( itemInfo );
				// Shows the owned count against the required count, with 0 owned when nothing is
				// selected. For example, 3 held against a requirement of 5 passes (3, 5).
				material_ui_.SetCount( itemInfo == null ? 0 : itemInfo.count,itemPropertyLevelTableData.materialCount );

				// At max property level the success rate is hidden, though its values are still
				// set.
				success_rate_ui_.SetActive( !itemPropertyLevelTableData.isMaxLevel );
				success_rate_ui_.SetProb( itemInfo.GetUseMaterialPropertyProb() );
				success_rate_ui_.SetBonusProb( info_.propertyBonusProb );

				current_property_ui_.SetName( itemPropertyLevelTableData.name );
				current_property_ui_.SetDescription( itemPropertyLevelTableData.description );
				current_property_ui_.SetLevel(info_.propertyLevel);
				
				next_property_ui_.SetActive( null != itemInfo );
				// The next-level name, description and level come from GetNextProprtyItem. The
				// current values come from this item's own table data.
				next_property_ui_.SetName( nextInfo.propertyLevelTableData.name );
				next_property_ui_.SetDescription( nextInfo.propertyLevelTableData.description );
				next_property_ui_.SetLevel( nextInfo.propertyLevel );

				button_ui_.SetActive( null != itemInfo );
				// Price type and amount come from the current level's table row.
				button_ui_.SetPrice( itemPropertyLevelTableData.priceType,itemPropertyLevelTableData.price );

			}
		}

	}
}
