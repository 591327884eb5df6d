/*
 * Sets up the limit-break button for an elixir slot. When the slot can be limit-broken it enables
 * the button, shows the enabled visuals, the next level's price and a notification marker from
 * ElixirInfoManager; otherwise it disables the button and labels it with either the max-level text
 * or a text formatted with the slot's max level. Clicks go to the page's listener.
 */
using UnityEngine;

using Common;
using Common.UI;

using Utility;

namespace OutGame.UI {
	public class Elixir_BarStatusButtonUI : Utility.MonoObject {
		[SerializeField] ElixirPageUI owner_ = null;
		[SerializeField] PriceUI price_ui_ = null;
		[SerializeField] UIButton limitbreak_button_ = null;
		[SerializeField] UILabel button_label_;
		[SerializeField] GameObject enable_obj_ = null;
		[SerializeField] GameObject disable_obj_ = null;
		[SerializeField] GameObject notification_obj_ = null;

		public void SetSlot(ElixirSlot slot) {
			if (slot.IsLimitbreakable()) {
				notification_obj_.SetActive(AccountInfo<ElixirInfoManager>.instance.IsElixirSlotLimitbreakable(slot.uniqueID));

				enable_obj_.SetActive(true);
				disable_obj_.SetActive(false);

				limitbreak_button_.isEnabled = true;

				// 价格
				price_ui_.SetPrice(slot.nextLimitbreakLevelData.priceType.ToPriceType(), slot.nextLimitbreakLevelData.price);
			}
			else {
				notification_obj_.SetActive(false);

				enable_obj_.SetActive(false);
				disable_obj_.SetActive(true);

				limitbreak_button_.isEnabled = false;

				// nextLimitbreakLevelData is read in both branches, so the slot must supply it
				// even when it cannot be limit-broken.
				if (slot.nextLimitbreakLevelData.isMaxLevel) {
					button_label_.text = StringTable.Get("KEY_ELIXIR_7");
				}
				else {
					button_label_.text = StringTable.Format("KEY_ELIXIR_6", slot.GetMaxLevel());
				}
			}
		}

		public void OnLimitbreakLevelUpClick() {
			owner_.listener.OnLimitbreakLevelUp();
		}
	}
}
