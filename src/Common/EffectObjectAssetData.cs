/*
 * Looks up effect GameObjects by path: catalog entry first, then Resources.Load.
 */
using UnityEngine;

namespace Common
{
    public class EffectObjectAssetData : GameAssetData<EffectObjectAssetData, GameObject>
    {
        public GameObject GetEffectObjectByPath(string path)
        {
            return GetAssetByPath(path);
        }
    }
}
