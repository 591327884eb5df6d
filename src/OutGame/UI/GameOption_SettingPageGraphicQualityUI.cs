/*
 * Three-way graphic quality selector. Each button stores a quality level in the shared game option
 * and then redraws the toggle list from that stored value.
 */
using System.Collections.Generic;
using UnityEngine;
using Common;
using Utility;

namespace OutGame.UI
{
	/// <summary>
	/// 그래픽 품질 UI.
	/// </summary>
	public class GameOption_SettingPageGraphicQualityUI : MonoObject {

		//! 데이터.
		[SerializeField] private List<Common.UI.UIToggleObjects> option_list_;

		//! 초기화.
		public void Init() {
			Refresh();
		}

		//! 제거.
		public void UnInit() {
			
		}

		public void OnLowClick() {
			Utility.MonoSingleton<Common.GameOption>.instance.graphicQuality = GraphicQualityType.Low;
			Refresh();
		}

		public void OnMiddleClick() {
			Utility.MonoSingleton<Common.GameOption>.instance.graphicQuality = GraphicQualityType.Middle;
			Refresh();
		}

		public void OnHighClick() {
			Utility.MonoSingleton<Common.GameOption>.instance.graphicQuality = GraphicQualityType.High;
			Refresh();
		}

		private void Refresh() {
			GraphicQualityType base_quality = Utility.MonoSingleton<Common.GameOption>.instance.graphicQuality;
			for (int i = 0; i < option_list_.Count; ++i) {
				// A toggle's position in the list must match the quality enum's integer value. If
				// the stored value is 1, only option_list_[1] is switched on and all the others
				// are switched off.
				option_list_[i].Set(i == (int)base_quality);
			}
		}

	}

} // namespace OutGame.UI
