/*
 * Runs one potion slot button. The serialized potion_type_ chooses which potion Init fetches from
 * PotionSystem. MoveFrame mirrors that potion's cooldown, availability and remaining count every
 * frame, and a click hands the potion to the owning page's listener. Between UnInit and the next
 * Init the slot keeps its last visuals, because MoveFrame returns early when there is no potion.
 */
using UnityEngine;
using Common;

namespace InGame.UI
{
	public class Game_PotionItemUI : Utility.MonoObject 
	{
		//-----------------------------------------------------------
		// Owner
		//-----------------------------------------------------------
		[UnityEngine.SerializeField]
		private GamePageUI							owner_ = null;
		//-----------------------------------------------------------
		// Component
		//-----------------------------------------------------------
		[UnityEngine.SerializeField]
		private Game_PotionItemCoolItemUI			cool_time_ui_ = null;
		[UnityEngine.SerializeField]
		private Game_PotionItemDisableUI			disable_ui_ = null;
		[UnityEngine.SerializeField]
		private UITexture							icon_texture_ = null;
		[UnityEngine.SerializeField]
		private UILabel								potion_count_label_ = null;

		private Potion								potion_ = null;

		//-----------------------------------------------------------
		// Slot Setting
		[UnityEngine.SerializeField]
		private ConsumableItemType					potion_type_ = ConsumableItemType.Unknown;

		//-----------------------------------------------------------
		// Method
		//-----------------------------------------------------------
		public void Init()
		{
			potion_ = PotionSystem.instance.GetPotionByConsumableType(potion_type_);

			// The icon is hidden first and shown only when the potion has a texture, so a slot
			// without one stays blank instead of keeping an earlier icon.
			ExtendMethod.SetActive(icon_texture_, false);
			if (null != potion_.iconTexture)
			{
				ExtendMethod.SetActive(icon_texture_, true);
				icon_texture_.mainTexture = potion_.iconTexture;
			}
		}

		public void UnInit()
		{
			if (null != potion_)
			{
				potion_ = null;
			}
		}

		public void MoveFrame()
		{
			if (null == potion_)
			{
				return;
			}

			// Cooldown wins over the inactive state: a potion that is still cooling shows only the
			// cooldown overlay, even if it is also inactive.
			if (potion_.isCoolTime)
			{
				cool_time_ui_.SetActive(true);
				disable_ui_.SetActive(false);

				cool_time_ui_.SetCoolTimeRate(potion_.leftCoolTimeRate);
				cool_time_ui_.SetCoolTime(potion_.leftCoolTime);
			}
			else if (!potion_.isActivate)
			{
				cool_time_ui_.SetActive(false);
				disable_ui_.SetActive(true);
			}
			else
			{
				cool_time_ui_.SetActive(false);
				disable_ui_.SetActive(false);
			}

			potion_count_label_.text = string.Format("{0}", potion_.count);
		}

		//-----------------------------------------------------------
		// EventHandler : UI Event
		//-----------------------------------------------------------
		public void OnClick()
		{
			// Passes potion_ as it is, which is null after UnInit.
			owner_.listener.OnExecutePotion(potion_);
		}

	}
}
