/*
 * Looks up attack GameObjects by path: catalog entry first, then Resources.Load.
 */
using UnityEngine;

namespace Common
{
    public class AttackObjectAssetData : GameAssetData<AttackObjectAssetData, GameObject>
    {
        public GameObject GetAttackObjectByPath(string path)
        {
            return GetAssetByPath(path);
        }
    }
}
