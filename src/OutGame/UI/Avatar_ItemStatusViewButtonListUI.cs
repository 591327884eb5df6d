/*
 * Shows or hides an item's action buttons and notification markers based on its ItemType and equip
 * state. The upgrade marker needs the item to be equipped and also either a smeltable or a
 * gem-equippable result from the account's ItemInfoManager. The equip marker asks owner_ whether
 * the item is an auto-equip candidate.
 */
using UnityEngine;
using Common;

namespace OutGame.UI
{
    public class Avatar_ItemStatusViewButtonListUI : Utility.MonoObject
    {
        [SerializeField]
        Avatar_ItemStatusViewUI owner_;
        [SerializeField]
        GameObject upgrade_notification_obj_;
        [SerializeField]
        GameObject equip_item_upgrade_button_obj_;
        [SerializeField]
        GameObject gem_item_upgrade_button_obj_;
        [SerializeField]
        GameObject sale_button_obj_;
        [SerializeField]
        GameObject equip_notification_obj_;
        [SerializeField]
        GameObject equip_button_obj_;
        [SerializeField]
        GameObject unequip_button_obj_;
        [SerializeField]
        GameObject unequip_gem_button_obj_;

        public void Init(ItemInfo info)
        {
            // This is fixed at true, so both unequip buttons show exactly when the item is
            // equipped. For example, an equipped gem shows the gem upgrade and gem unequip
            // buttons, but not the sale or equip buttons.
            bool is_selected_avatar = true;

            upgrade_notification_obj_.SetActive((info.isEquiped) &&
                (AccountInfo<ItemInfoManager>.instance.smelter.HasSmeltable(info.uniqueID) || AccountInfo<ItemInfoManager>.instance.equiper.IsGemItemEquipable(info.uniqueID)));
            equip_item_upgrade_button_obj_.SetActive(ItemType.Equipment == info.itemType);
            gem_item_upgrade_button_obj_.SetActive(ItemType.Gem == info.itemType);
            // Sale is offered only for items that are not equipped, whatever their type.
            sale_button_obj_.SetActive(!info.isEquiped);
            equip_notification_obj_.SetActive(!info.isEquiped && owner_.IsAutoEquipInfo(info));
            equip_button_obj_.SetActive(ItemType.Equipment == info.itemType && !info.isEquiped);
            unequip_button_obj_.SetActive(ItemType.Equipment == info.itemType && is_selected_avatar == info.isEquiped);
            unequip_gem_button_obj_.SetActive(ItemType.Gem == info.itemType && is_selected_avatar == info.isEquiped);
        }

        public void UnInit()
        {
        }
    }
}
