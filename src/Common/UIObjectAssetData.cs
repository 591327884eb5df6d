using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Common
{
    public class UIObjectAssetData : GameAssetData<UIObjectAssetData>
    {
        [Serializable]
        public class AssetData
        {
            [SerializeField]
            public GameObject asset;

            [SerializeField]
            public string path = string.Empty;
        }

        [SerializeField]
        private List<AssetData> data_list_ = new List<AssetData>();

        [SerializeField]
        private string default_path_ = string.Empty;

        private Dictionary<string, AssetData> data_dict_ = new Dictionary<string, AssetData>();

        public UIObjectAssetData()
        {

        }

        public override void Init()
        {
            base.Init();

            data_dict_.Clear();
            foreach (var iter in data_list_)
            {
                data_dict_.Add(iter.path, iter);
            }
        }

        public override void UnInit()
        {
            base.UnInit();
        }

        public GameObject GetUIObjectByPath(string path)
        {
            if (string.IsNullOrEmpty(path))
                return null;

            AssetData data_instance = null;
            if (false == data_dict_.TryGetValue(path, out data_instance) || null == data_instance.asset)
            {
                // Missing art: a blank placeholder, kept for the next lookup.
                data_instance = new AssetData();
                data_instance.path = path;
                data_instance.asset = CreateBlankObject(path);
                data_dict_[path] = data_instance;
            }
            return data_instance.asset;
        }
        #region Data Collection Code
        [ContextMenu("Collect")]
        public override void Collect()
        {
        }

        private string MakeAssetPath(string path)
        {
            return Path.Combine(Path.Combine("Assets", default_path_), string.Format("{0}.prefab", path));
        }
        #endregion Data Collection Code
    }
}
