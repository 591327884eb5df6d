/*
 * Shows the remaining-time countdown on a shop product button: SetRemainingTime formats the span
 * with the ToGameText extension into one inspector-set label, and the owning button calls it every
 * frame while this UI is active.
 */
using Common;
using Common.UI;
using Utility;
using UnityEngine;

namespace OutGame
{
    /// <summary>
    /// ショップ商品ページショップ情報リストアイテムボタン時間UI
    /// </summary>
	[System.Serializable]
    public class Shop_ProductPageShopInfoLisstItemButtonTimeUI : MonoObject
    {
        #region member methods
        /// <summary>
        /// 残り時間セット処理
        /// </summary>
        /// <param name="span">時間</param>
        public void SetRemainingTime(System.TimeSpan span)
        {
            remaining_time_label_.text = span.ToGameText();
        }
        #endregion
        #region variables
        [SerializeField]
        UILabel remaining_time_label_ = null;
        #endregion
    }
}
