/*
 * Looks up icon Textures by path: catalog entry first, then Resources.Load.
 */
using UnityEngine;

namespace Common
{
    public class GameIconAssetData : GameAssetData<GameIconAssetData, Texture>
    {
        public Texture GetGameIconByPath(string path)
        {
            return GetAssetByPath(path);
        }
    }
}
