/*
 * Maps path strings to actor prefab GameObjects. The serialized list is filled in the inspector,
 * Init copies it into a dictionary, and GetActorObjectByPath reads that dictionary, so Init must
 * run before any lookup.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Common
{
    public class ActorObjectAssetData : GameAssetData<ActorObjectAssetData>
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
        private List<AssetData> data_list_;

        [SerializeField]
        private string default_path_ = string.Empty;

        private Dictionary<string, AssetData> data_dict_ = new Dictionary<string, AssetData>();

        public ActorObjectAssetData()
        {

        }

        public override void Init()
        {
            base.Init();

            // Clearing first lets Init run again without Add failing on keys left by an earlier
            // call.
            data_dict_.Clear();
            foreach (var iter in data_list_)
            {
                // Add throws on a duplicate or null path, so each list entry needs its own
                // non-null path.
                data_dict_.Add(iter.path, iter);
            }
        }

        public override void UnInit()
        {
            base.UnInit();
        }

        public GameObject GetActorObjectByPath(string path)
        {
            // Returns null before the lookup, because the dictionary throws on a null key.
            if (string.IsNullOrEmpty(path))
                return null;

            AssetData data_instance = null;
            if (data_dict_.TryGetValue(path, out data_instance))
            {
                return data_instance.asset;
            }
            return null;
        }
        #region Data Collection Code
        [ContextMenu("Collect")]
        public override void Collect()
        {
        }

        private string MakeAssetPath(string path)
        {
            // For example, default_path_ "Actors" and path "Hero" give Assets/Actors/Hero.prefab,
            // joined with the platform's separator.
            return Path.Combine(Path.Combine("Assets", default_path_), string.Format("{0}.prefab", path));
        }
        #endregion Data Collection Code
    }
}
