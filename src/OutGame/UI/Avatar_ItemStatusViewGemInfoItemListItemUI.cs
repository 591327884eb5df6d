/*
 * One gem slot row. It shows the gem's grade, level and icon through SlotUI, a closed overlay and
 * the slot's own texture. It keeps the gem so a click can pass it to the owner's callback. Init
 * with null hides the item part and clears the stored gem, so clicks then do nothing.
 */
using Common;
using UnityEngine;

namespace OutGame.UI
{
    public class Avatar_ItemStatusViewGemInfoItemListItemUI : SlotUI
    {
        [SerializeField, MyGUIParent, Label("オーナー")]
        private Avatar_ItemStatusViewUI owner_ = default;

        [SerializeField, MyGUITextureForResetText, Label("スロットテクスチャ")]
        private UITexture slot_texture_ = default;

        [SerializeField, MyGUIGameObject, Label("閉じているUI用のオブジェクト")]
        private GameObject close_ui_ = default;

        private GemItemInfo info_ = null;

        public void Init(GemItemInfo info)
        {
            // Stored before the null check so a null info also clears the previous gem.
            info_ = info;

            // 一度情報を非表示
            SetActiveItemSlot(false);
            if (info_ != null)
            {
                SetActiveItemSlot(true);

                // 一度すべて非表示
                HideAll();

                SetGrade(info.grade);
                SetLevel(info_.level);
                SetIconTexture(info_.gemItemTableData.iconTexture);
            }
        }

        public void UnInit()
        {
            info_ = null;
        }

        public void OpenSlot(bool is_open)
        {
            // The overlay is the inverse of the flag: an open slot hides close_ui_.
            close_ui_.SetActive(!is_open);
        }

        public void SetSlotTexture(Texture texture)
        {
            // Hidden first so a null texture leaves no stale image from an earlier slot.
            slot_texture_.SetActive(false);
            if (null != texture)
            {
                slot_texture_.SetActive(true);
                slot_texture_.mainTexture = texture;
            }
        }

        public void OnShowGemInfoClick()
        {
            // Both checks make a click on an empty slot, or with no listener set, do nothing.
            if (info_ != null && owner_.onShowAntherItemStatusView != null)
            {
                owner_.onShowAntherItemStatusView.Invoke(info_);
            }
        }

    }
}
