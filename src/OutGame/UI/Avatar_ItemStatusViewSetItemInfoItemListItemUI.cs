/*
 * Drives one row of an item list by toggling an equipped marker and showing an icon texture, with
 * the icon hidden when no texture is given.
 */
using Common;
using UnityEngine;

namespace OutGame.UI
{
    public class Avatar_ItemStatusViewSetItemInfoItemListItemUI : Utility.MonoObject
    {
        [SerializeField, MyGUITextureForResetText, Label("アイコンテクスチャ")]
        private UITexture icon_texture_ = default;

        [SerializeField, MyGUIGameObject, Label("装備オブジェクト")]
        private GameObject equip_obj_ = default;


        public void SetEquipObj(bool is_equipped)
        {
            equip_obj_.SetActive(is_equipped);
        }

        public void SetIconTexture(Texture texture)
        {
            // Hiding first means a null texture leaves the icon hidden instead of still showing
            // the texture set by an earlier call.
            icon_texture_.SetActive(false);
            if (null != texture)
            {
                icon_texture_.SetActive(true);
                icon_texture_.mainTexture = texture;
            }
        }
    }
}
