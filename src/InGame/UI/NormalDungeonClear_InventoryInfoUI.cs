/*
 * Shows how full the inventory is as item count over slot count, and switches to the warning
 * colour and message when the inventory is at its maximum.
 */
namespace InGame.UI
{
    using Common;
    using UnityEngine;
    using Utility;

    public class NormalDungeonClear_InventoryInfoUI : MonoObject
    {
        [SerializeField]
        private GameObject max_inventory_msg_obj_;
        [SerializeField]
        private UILabel inventory_count_label_;
        /// <summary>
        /// Both colours are serialized, so these defaults apply only until they are set in the
        /// inspector.
        /// </summary>
        [SerializeField]
        private Color normal_color_ = Color.white;
        [SerializeField]
        private Color max_color_ = Color.red;

        public void Init()
        {
            // With 48 items and 50 slots this reads "48/50".
            this.inventory_count_label_.text = string.Format("{0}/{1}", AccountInfo<ItemInfoManager>.instance.inventory.GetCountOfItemInfo(), AccountInfo<ItemInfoManager>.instance.inventory.maxSlotCount);
            // The same isMaxCount flag drives both the colour and the message, so the two always
            // agree.
            this.inventory_count_label_.color = !AccountInfo<ItemInfoManager>.instance.inventory.isMaxCount ? this.normal_color_ : this.max_color_;
            this.max_inventory_msg_obj_.SetActive(AccountInfo<ItemInfoManager>.instance.inventory.isMaxCount);
        }

        public void MoveFrame()
        {
        }

        public void UnInit()
        {
        }
    }
}
