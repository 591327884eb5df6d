/*
 * Lists the materials from an elixir's level table, with row i for the i-th material, its item ID
 * in Item1 and its required count in Item2. The owned count and icon come from ItemInfoManager's
 * overlap binder; when no binder exists for the ID the row stays hidden and the next material is
 * tried. Rows past the material count stay hidden too.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using Common;
using Utility;

namespace OutGame.UI {
	public class Elixir_ElixirStatusMaterialListUI : Utility.MonoObject {
		[SerializeField] List<Elixir_ElixirStatusMaterialListItemUI> item_ui_list_;

		[SerializeField]
		bool auto_setting_ = false;

		public void SetInfo(ElixirInfo info) {
			for (int i=0; i<item_ui_list_.Count; ++i) {
				item_ui_list_[i].SetActive(false);

				if (i < info.levelTableData.GetCountOfMaterialItem()) {
					Utility.Tuple<int, int> material_item_data = info.levelTableData.GetMaterialItemDataByIndex(i);
					ItemOverlapBinder overlap_item = AccountInfo<ItemInfoManager>.instance.GetItemOverlapBinderByItemID(
						material_item_data.Item1
					);
					if (overlap_item == null) { continue; }

					item_ui_list_[i].SetActive(true);
					item_ui_list_[i].SetIconTexture(overlap_item.iconTexture);
					item_ui_list_[i].SetCount(overlap_item.count, material_item_data.Item2);
				}
			}
		}
	}
}
