/*
 * One recovery popup variant, tagged with a consumable type. Game_PotionSeqItemUI shows the child
 * whose consumableType matches the used potion and hides the others.
 */
using UnityEngine;
using Common;

namespace InGame.UI
{
	public class Game_PotionSeqItemTypeUI : Utility.MonoObject 
	{
		//-----------------------------------------------------------
		// Info
		//-----------------------------------------------------------
		[UnityEngine.SerializeField]
		private UILabel						recovery_label_ = null;
		[UnityEngine.SerializeField]
		private ConsumableItemType			consumable_type_ = ConsumableItemType.Unknown;

		//-----------------------------------------------------------
		// Get
		//-----------------------------------------------------------
		public ConsumableItemType consumableType
		{
			get { return consumable_type_; }
		}

		//-----------------------------------------------------------
		// Method
		//-----------------------------------------------------------
		public void SetRecovery(int recovery)
		{
			// Grouped format, so 1500 shows as "1,500" where commas group digits, and 0 shows as
			// "0".
			recovery_label_.text = string.Format("{0:#,##0}", recovery);
		}

	}
}
