/*
 * Maps path strings to actor part prefab GameObjects. Init copies the inspector-filled list into a
 * dictionary, and GetActorPartObjectByPath answers lookups from it, so lookups before Init find
 * nothing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Common
{
    public class ActorPartObjectAssetData : GameAssetData<ActorPartObjectAssetData>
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

        public ActorPartObjectAssetData()
        {

        }

        public override void Init()
        {
            base.Init();

            // Without this reset, a second Init would re-add the same paths and throw.
            data_dict_.Clear();
            foreach (var iter in data_list_)
            {
                // A repeated or null path in the list makes Add throw, and Init stops partway
                // through.
                data_dict_.Add(iter.path, iter);
            }
        }

        public override void UnInit()
        {
            base.UnInit();
        }

        public GameObject GetActorPartObjectByPath(string path)
        {
            // A null path would throw in TryGetValue, so null and empty paths return null here.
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

        /// <summary>
        /// Appends ".prefab" under Assets and default_path_, e.g. "Arm" with default_path_ "Parts"
        /// gives Assets/Parts/Arm.prefab.
        /// </summary>
        private string MakeAssetPath(string path)
        {
            return Path.Combine(Path.Combine("Assets", default_path_), string.Format("{0}.prefab", path));
        }
        #endregion Data Collection Code
    }
}
