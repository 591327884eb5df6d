/*
 * Returns UI GameObjects by asset path through the shared GameAssetData lookup.
 */
using UnityEngine;

namespace Common
{
    public class UIObjectAssetData : GameAssetData<UIObjectAssetData, GameObject>
    {
        public GameObject GetUIObjectByPath(string path)
        {
            return GetAssetByPath(path);
        }
    }
}
