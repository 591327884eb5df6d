using System;
using System.Collections.Generic;
using UnityEngine;

namespace Common
{
    /// <summary>
    /// Base of the asset catalogs (path → asset). Init makes the catalog the shared instance;
    /// GameAssetDataManager calls Init on every catalog.
    /// </summary>
    public abstract class GameAssetData<T> : MonoBehaviour where T : GameAssetData<T>
    {
        public static T instance = null;

        public virtual void Init()
        {
            GameAssetData<T>.instance = this as T;
        }

        public virtual void UnInit()
        {
            if (GameAssetData<T>.instance == this)
            {
                GameAssetData<T>.instance = null;
            }
        }

        public virtual void Collect()
        {
        }
    }

    /// <summary>
    /// A catalog of one kind of asset, looked up by path over its serialized list. A path that
    /// is not in the list (missing art) gets the engine's blank placeholder (Resources.Load).
    /// </summary>
    public abstract class GameAssetData<T, TAsset> : GameAssetData<T>
        where T : GameAssetData<T, TAsset>
        where TAsset : UnityEngine.Object
    {
        [Serializable]
        public class AssetData
        {
            [SerializeField]
            public TAsset asset;

            [SerializeField]
            public string path = string.Empty;
        }

        [SerializeField]
        private List<AssetData> data_list_ = new List<AssetData>();

        private Dictionary<string, AssetData> data_dict_ = new Dictionary<string, AssetData>();

        public override void Init()
        {
            base.Init();

            data_dict_.Clear();
            foreach (var iter in data_list_)
            {
                data_dict_.Add(iter.path, iter);
            }
        }

        protected TAsset GetAssetByPath(string path)
        {
            if (string.IsNullOrEmpty(path))
                return null;

            AssetData data_instance = null;
            if (data_dict_.TryGetValue(path, out data_instance) && null != data_instance.asset)
            {
                return data_instance.asset;
            }
            return Resources.Load<TAsset>(path);
        }
    }
}
