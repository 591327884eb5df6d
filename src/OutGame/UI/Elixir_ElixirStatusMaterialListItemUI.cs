/*
 * One material row showing an icon and an owned/required count. The label's colour is captured on
 * the first SetCount and used whenever the count meets the requirement, with red below it: 3/5 is
 * red, while 5/5 or 7/5 keeps the captured colour.
 */
using UnityEngine;

using Common;
using Utility;

namespace OutGame.UI {
	public class Elixir_ElixirStatusMaterialListItemUI : Utility.MonoObject {
		[SerializeField] UITexture icon_texture_ = null;
		[SerializeField] UILabel count_label_ = null;

		bool is_set_default_color_ = false;

		Color default_color_ = Color.white;

		public void SetIconTexture(Texture texture) {
			icon_texture_.mainTexture = texture;
		}

		public void SetCount(int count, int max_count) {
			InitDefaultColor();

			count_label_.text = string.Format("{0:#,##0}/{1:#,##0}", count, max_count);
			count_label_.color = (count < max_count) ? Color.red : default_color_;
		}

		void InitDefaultColor() {
			if (is_set_default_color_ == true) { return; }

			default_color_ = count_label_.color;
			is_set_default_color_ = true;
		}
	}
}
