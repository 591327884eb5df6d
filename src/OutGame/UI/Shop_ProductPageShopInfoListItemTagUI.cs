/*
 * Shows at most one tag badge on a product row by matching a tag name against the names of
 * inspector-listed GameObjects.
 */
using Utility;
using UnityEngine;
using System.Collections.Generic;

namespace OutGame.UI
{
    /// <summary>
    /// ショップ商品ページショップ情報リスト要素タグUI
    /// </summary>
	[System.Serializable]
    public class Shop_ProductPageShopInfoListItemTagUI : MonoObject
    {
        #region member methods
        /// <summary>
        /// タグ名によるオブジェクトのアクティブ化
        /// </summary>
        public void SetActiveTag(string tag_name)
        {
            foreach(var obj in tag_obj_list_)
            {
                obj.SetActive(false);
            }

            // Every tag object is hidden first; the first object named exactly tag_name is shown,
            // and an unknown or null tag leaves all hidden.
            current_tag_obj_ = tag_obj_list_.Find(v => tag_name == v.name);
            if(null != current_tag_obj_)
            {
                current_tag_obj_.SetActive(true);
            }
        }
        #endregion
        #region variables
        [SerializeField]
        List<GameObject> tag_obj_list_ = null;
        [SerializeField]
        bool auto_setting_ = false;
        GameObject current_tag_obj_ = null;
        #endregion
    }
}
