using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Common
{
    public class SoundAssetData : GameAssetData<SoundAssetData>
    {
        [Serializable]
        public class AssetData
        {
            [SerializeField]
            public AudioClip asset;

            [SerializeField]
            public string path = string.Empty;
        }

        [SerializeField]
        private List<AssetData> data_list_ = new List<AssetData>();

        [SerializeField]
        private string default_path_ = string.Empty;

        private Dictionary<string, AssetData> data_dict_ = new Dictionary<string, AssetData>();

        public SoundAssetData()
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

        public AudioClip GetSoundByName(string name)
        {
            if (string.IsNullOrEmpty(name))
                return null;

            AssetData data_instance = null;
            if (false == data_dict_.TryGetValue(name, out data_instance) || null == data_instance.asset)
            {
                // Missing art: a blank placeholder, kept for the next lookup.
                data_instance = new AssetData();
                data_instance.path = name;
                data_instance.asset = Resources.Load<AudioClip>(name);
                data_dict_[name] = data_instance;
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
            return Path.Combine(Path.Combine("Assets", default_path_), string.Format("{0}.wav", path));
        }
        #endregion Data Collection Code
    }
}
