/*
 * Shows the level-up price from an elixir's level table data and forwards the level-up click with
 * that elixir to the page's listener. After UnInit info_ is null, and a click forwards null.
 */
using UnityEngine;

using Common;
using Common.UI;

using Utility;

namespace OutGame.UI {
	public class Elixir_ElixirStatusButtonUI : Utility.MonoObject {
		[SerializeField] ElixirPageUI owner_ = null;
		[SerializeField] PriceUI price_ui_ = null;

		ElixirInfo info_ = null;

		public void Init(ElixirInfo info) {
			info_ = info;

			price_ui_.SetPrice(info_.levelTableData.priceType.ToPriceType(), info_.levelTableData.price);
		}

		public void UnInit() {
			info_ = null;
		}

		public void OnLevelUpClick() {
			owner_.listener.OnLevelUp(info_);
		}
	}
}
