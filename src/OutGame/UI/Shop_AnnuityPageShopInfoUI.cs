/*
 * Holds the detail area of the annuity page, the purchase panel and the quest list, for whichever
 * shop ID is selected. Init only keeps the shop group; nothing is filled until SelectShopID, which
 * the page calls after Init and on each tab change. Refresh and MoveFrame go to both children.
 */
using UnityEngine;
using Common;
using Common.UI;
using Utility;
using OutGame;

namespace OutGame.UI
{
    /// <summary>
    /// ショップアニュイティページショップ情報UI
    /// </summary>
	[System.Serializable]
    public class Shop_AnnuityPageShopInfoUI : MonoObject
    {
        #region member methods
        /// <summary>
        /// 初期化
        /// </summary>
        public void Init(ShopInfoGroup group)
        {
            group_ = group;
        }

        /// <summary>
        /// 後処理
        /// </summary>
        public void UnInit()
        {
            group_ = null;
        }
        
        /// <summary>
        /// 更新処理
        /// </summary>
        public void Refresh()
        {
            product_info_ui_.Refresh();
            quest_list_ui_.Refresh();
        }

        /// <summary>
        ///  ゲーム中更新処理
        /// </summary>
        public void MoveFrame()
        {
            product_info_ui_.MoveFrame();
            quest_list_ui_.MoveFrame();
        }

        /// <summary>
        /// ショップID選択時コールバック
        /// </summary>
        public void SelectShopID(int shop_id)
        {
            // The lookup is typed to AnnuityShopInfo; when it yields null, e.g. no entry for the
            // ID, both parts are cleared and hidden instead of filled.
            AnnuityShopInfo info = group_.GetShopInfoByID<AnnuityShopInfo>(shop_id);

            if (null != info)
            {
                product_info_ui_.SetActive(true);
                product_info_ui_.Init(info);
                quest_list_ui_.SetActive(true);
                quest_list_ui_.Init(info);
            }
            else
            {
                product_info_ui_.UnInit();
                product_info_ui_.SetActive(false);
                quest_list_ui_.UnInit();
                quest_list_ui_.SetActive(false);
            }
        }
        #endregion

        #region variables
        [SerializeField]
        Shop_AnnuityPageShopInfoProductInfoUI product_info_ui_ = null;
        [SerializeField]
        Shop_AnnuityPageShopInfoQuestListUI quest_list_ui_ = null;
        ShopInfoGroup group_ = null;
        #endregion
    }
}
