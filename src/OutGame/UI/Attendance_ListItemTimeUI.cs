/*
 * Shows the time left until an attendance reward can be taken on a single label. Each
 * SetRemainTime call replaces the label text with the given span as formatted by ToGameText.
 */
namespace OutGame.UI
{
	using Common;
	using Utility;
	using System;

	// ==============================================================.
	// Link Object.
	// ==============================================================.
	
	/// <summary>
	/// 出席ボーナス - リストアイテム - 時間ビュー.
	/// </summary>
	public class Attendance_ListItemTimeUI : Utility.MonoObject
	{
	    // ==============================================================.
		// Variable.
		// ==============================================================.
		// ==============================================================.
	    // 【定型文】.
		// ==============================================================.

		// ==============================================================.
		// Link Object.
		// ==============================================================.

		/// <summary>
		/// 入手までの残り時間ビュー用ラベル.
		/// </summary>
		[UnityEngine.SerializeField]
		private UILabel						remaining_time_label_       = null;

		/// <summary>
		/// Keeps no state of its own: the label only holds the latest text, so the caller must pass
		/// a fresh span each frame for the countdown to move.
		/// </summary>
		public void SetRemainTime(TimeSpan span)
		{
			remaining_time_label_.      text = span.ToGameText();
		}
	}
}
